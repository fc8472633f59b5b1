namespace IXVOTEC.MSRP.EditorExample
{
    partial class frmMain
    {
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
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.axMapControl1 = new ESRI.ArcGIS.Controls.AxMapControl();
            this.splitPanels = new System.Windows.Forms.SplitContainer();
            this.geoPropEditUICtrl1 = new IXVOTEC.MSRP.EditorFramework.GeoPropEditUICtrl();
            this.managePropEditUICtrl1 = new IXVOTEC.MSRP.EditorFramework.ManagePropEditUICtrl();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenTempMap = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveTempMap = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.editorControllerUICtrl1 = new IXVOTEC.MSRP.EditorFramework.EditorControllerUICtrl();
            this.tsTools = new System.Windows.Forms.ToolStrip();
            this.tsbEditTool = new System.Windows.Forms.ToolStripButton();
            this.tsbSearch = new System.Windows.Forms.ToolStripButton();
            this.editorHelpUICtrl1 = new IXVOTEC.MSRP.EditorFramework.EditorHelpUICtrl();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            this.splitPanels.Panel1.SuspendLayout();
            this.splitPanels.Panel2.SuspendLayout();
            this.splitPanels.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.tsTools.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitMain);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.editorControllerUICtrl1);
            // 
            // splitMain
            // 
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.Name = "splitMain";
            this.splitMain.Panel1.Controls.Add(this.axMapControl1);
            this.splitMain.Panel2.Controls.Add(this.splitPanels);
            this.splitMain.Size = new System.Drawing.Size(1000, 600);
            this.splitMain.SplitterDistance = 680;
            // 
            // axMapControl1
            // 
            this.axMapControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axMapControl1.Name = "axMapControl1";
            // 
            // splitPanels
            // 
            this.splitPanels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitPanels.Name = "splitPanels";
            this.splitPanels.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitPanels.Panel1.Controls.Add(this.geoPropEditUICtrl1);
            this.splitPanels.Panel2.Controls.Add(this.managePropEditUICtrl1);
            this.splitPanels.SplitterDistance = 330;
            // 
            // geoPropEditUICtrl1
            // 
            this.geoPropEditUICtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.geoPropEditUICtrl1.Name = "geoPropEditUICtrl1";
            // 
            // managePropEditUICtrl1
            // 
            this.managePropEditUICtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.managePropEditUICtrl1.Name = "managePropEditUICtrl1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuFile });
            this.menuStrip1.Name = "menuStrip1";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpenTempMap, this.mnuSaveTempMap, this.mnuExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Text = "文件";
            // 
            // mnuOpenTempMap
            // 
            this.mnuOpenTempMap.Name = "mnuOpenTempMap";
            this.mnuOpenTempMap.Text = "打开地图文件...";
            this.mnuOpenTempMap.Click += new System.EventHandler(this.mnuOpenTempMap_Click);
            // 
            // mnuSaveTempMap
            // 
            this.mnuSaveTempMap.Name = "mnuSaveTempMap";
            this.mnuSaveTempMap.Text = "地图文件另存为...";
            this.mnuSaveTempMap.Click += new System.EventHandler(this.mnuSaveTempMap_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Text = "退出";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // editorControllerUICtrl1
            // 
            this.editorControllerUICtrl1.Dock = System.Windows.Forms.DockStyle.None;
            this.editorControllerUICtrl1.Name = "editorControllerUICtrl1";
            // 
            // tsTools
            // 
            this.tsTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsbEditTool, this.tsbSearch });
            this.tsTools.Name = "tsTools";
            // 
            // tsbEditTool
            // 
            this.tsbEditTool.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbEditTool.Name = "tsbEditTool";
            this.tsbEditTool.Text = "编辑工具";
            this.tsbEditTool.ToolTipText = "选择活动图层的图元并编辑其节点";
            this.tsbEditTool.Click += new System.EventHandler(this.tsbEditTool_Click);
            // 
            // tsbSearch
            // 
            this.tsbSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSearch.Name = "tsbSearch";
            this.tsbSearch.Text = "查询";
            this.tsbSearch.ToolTipText = "在活动图层上按条件查询";
            this.tsbSearch.Click += new System.EventHandler(this.tsbSearch_Click);
            // 
            // editorHelpUICtrl1
            // 
            this.editorHelpUICtrl1.Name = "editorHelpUICtrl1";
            // 
            // frmMain
            // 
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.editorHelpUICtrl1);
            this.Controls.Add(this.tsTools);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.Text = "煤矿地图编辑器";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.splitMain.Panel1.ResumeLayout(false);
            this.splitMain.Panel2.ResumeLayout(false);
            this.splitMain.ResumeLayout(false);
            this.splitPanels.Panel1.ResumeLayout(false);
            this.splitPanels.Panel2.ResumeLayout(false);
            this.splitPanels.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tsTools.ResumeLayout(false);
            this.tsTools.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.SplitContainer splitMain;
        private System.Windows.Forms.SplitContainer splitPanels;
        internal ESRI.ArcGIS.Controls.AxMapControl axMapControl1;
        internal IXVOTEC.MSRP.EditorFramework.EditorControllerUICtrl editorControllerUICtrl1;
        internal IXVOTEC.MSRP.EditorFramework.GeoPropEditUICtrl geoPropEditUICtrl1;
        internal IXVOTEC.MSRP.EditorFramework.ManagePropEditUICtrl managePropEditUICtrl1;
        internal IXVOTEC.MSRP.EditorFramework.EditorHelpUICtrl editorHelpUICtrl1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenTempMap;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveTempMap;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStrip tsTools;
        internal System.Windows.Forms.ToolStripButton tsbEditTool;
        internal System.Windows.Forms.ToolStripButton tsbSearch;
    }
}
