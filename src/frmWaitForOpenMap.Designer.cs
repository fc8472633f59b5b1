namespace IXVOTEC.MSRP.EditorFramework
{
    partial class frmWaitForOpenMap
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblWait = new System.Windows.Forms.Label();
            this.prgWait = new System.Windows.Forms.ProgressBar();
            this.m_Timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblWait
            // 
            this.lblWait.AutoSize = true;
            this.lblWait.Location = new System.Drawing.Point(12, 14);
            this.lblWait.Name = "lblWait";
            this.lblWait.Size = new System.Drawing.Size(149, 12);
            this.lblWait.TabIndex = 0;
            this.lblWait.Text = "正在打开地图，请稍候...";
            // 
            // prgWait
            // 
            this.prgWait.Location = new System.Drawing.Point(12, 36);
            this.prgWait.Maximum = 20;
            this.prgWait.Name = "prgWait";
            this.prgWait.Size = new System.Drawing.Size(276, 16);
            this.prgWait.Step = 1;
            this.prgWait.TabIndex = 1;
            // 
            // m_Timer
            // 
            this.m_Timer.Interval = 500;
            this.m_Timer.Tick += new System.EventHandler(this.m_Timer_Tick);
            // 
            // frmWaitForOpenMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 64);
            this.ControlBox = false;
            this.Controls.Add(this.lblWait);
            this.Controls.Add(this.prgWait);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmWaitForOpenMap";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "打开地图";
            this.Shown += new System.EventHandler(this.frmWaitForOpenMap_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmWaitForOpenMap_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblWait;
        private System.Windows.Forms.ProgressBar prgWait;
        private System.Windows.Forms.Timer m_Timer;
    }
}
