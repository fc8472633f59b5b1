namespace IXVOTEC.MSRP.EditorFramework
{
    partial class frmMapNavigation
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
            this.axNavigationMap = new ESRI.ArcGIS.Controls.AxMapControl();
            this.SuspendLayout();
            // 
            // axNavigationMap
            // 
            this.axNavigationMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axNavigationMap.Location = new System.Drawing.Point(0, 0);
            this.axNavigationMap.Name = "axNavigationMap";
            this.axNavigationMap.Size = new System.Drawing.Size(240, 200);
            this.axNavigationMap.TabIndex = 0;
            // 
            // frmMapNavigation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 200);
            this.Controls.Add(this.axNavigationMap);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "frmMapNavigation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "导航图";
            this.Load += new System.EventHandler(this.frmMapNavigation_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMapNavigation_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMapNavigation_FormClosed);
            this.ResumeLayout(false);

        }

        #endregion

        private ESRI.ArcGIS.Controls.AxMapControl axNavigationMap;
    }
}
