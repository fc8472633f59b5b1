namespace IXVOTEC.MSRP.EditorFramework
{
    partial class CursorInputUICtrl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.txtPosY = new System.Windows.Forms.TextBox();
            this.txtPosX = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtPosY
            // 
            this.txtPosY.Location = new System.Drawing.Point(214, 3);
            this.txtPosY.Name = "txtPosY";
            this.txtPosY.Size = new System.Drawing.Size(75, 21);
            this.txtPosY.TabIndex = 5;
            this.txtPosY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPosY.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtPosY_KeyUp);
            // 
            // txtPosX
            // 
            this.txtPosX.Location = new System.Drawing.Point(108, 3);
            this.txtPosX.Name = "txtPosX";
            this.txtPosX.Size = new System.Drawing.Size(80, 21);
            this.txtPosX.TabIndex = 4;
            this.txtPosX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPosX.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtPosX_KeyUp);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "输入第一个坐标:X=";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(191, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "Y=";
            // 
            // CursorInputUICtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtPosY);
            this.Controls.Add(this.txtPosX);
            this.Name = "TrackPostion";
            this.Size = new System.Drawing.Size(292, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txtPosY;
        private System.Windows.Forms.TextBox txtPosX;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
    }
}
