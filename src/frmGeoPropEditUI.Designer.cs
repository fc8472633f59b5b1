namespace IXVOTEC.MSRP.EditorFramework
{
    partial class frmGeoPropEditUI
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
            this.geoPropEditUICtrl = new IXVOTEC.MSRP.EditorFramework.GeoPropEditUICtrl();
            this.SuspendLayout();
            // 
            // geoPropEditUICtrl
            // 
            this.geoPropEditUICtrl.CurEditorBus = null;
            this.geoPropEditUICtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.geoPropEditUICtrl.IsActived = false;
            this.geoPropEditUICtrl.Location = new System.Drawing.Point(0, 0);
            this.geoPropEditUICtrl.Name = "geoPropEditUICtrl";
            this.geoPropEditUICtrl.Size = new System.Drawing.Size(459, 230);
            this.geoPropEditUICtrl.TabIndex = 0;
            // 
            // frmGeoPropEditUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(459, 230);
            this.Controls.Add(this.geoPropEditUICtrl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "frmGeoPropEditUI";
            this.ShowIcon = false;
            this.Text = "图元节点编辑";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmGeoPropEditUI_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private GeoPropEditUICtrl geoPropEditUICtrl;
    }
}
