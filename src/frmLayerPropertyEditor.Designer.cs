namespace IXVOTEC.MSRP.EditorFramework
{
    partial class frmLayerPropertyEditor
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLayerPropertyEditor));
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tlbDel = new System.Windows.Forms.ToolStripButton();
            this.tlbSave = new System.Windows.Forms.ToolStripButton();
            this.tlbFilter = new System.Windows.Forms.ToolStripButton();
            this.tlbHeader = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tlbPrint = new System.Windows.Forms.ToolStripButton();
            this.RightButtonMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tlmSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tlmDel = new System.Windows.Forms.ToolStripMenuItem();
            this.tlmZoomToFeature = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.grdFeaturesInfo = new System.Windows.Forms.DataGridView();
            this.progrdFeatureInfo = new AxXtremePropertyGrid.AxPropertyGrid();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbUpdateClassCode = new System.Windows.Forms.ToolStripButton();
            this.tlbExport = new System.Windows.Forms.ToolStripButton();
            this.tlbAdQuery = new System.Windows.Forms.ToolStripButton();
            this.tlbClose = new System.Windows.Forms.ToolStripButton();
            this.RightButtonMenu.SuspendLayout();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdFeaturesInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progrdFeatureInfo)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tlbDel
            // 
            this.tlbDel.Image = FrameworkRes.删除;
            this.tlbDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbDel.Name = "tlbDel";
            this.tlbDel.Size = new System.Drawing.Size(65, 22);
            this.tlbDel.Text = "删除(&D)";
            this.tlbDel.Click += new System.EventHandler(this.tlbDelete_Click);
            // 
            // tlbSave
            // 
            this.tlbSave.Image = FrameworkRes.Save;
            this.tlbSave.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tlbSave.Name = "tlbSave";
            this.tlbSave.Size = new System.Drawing.Size(65, 22);
            this.tlbSave.Text = "保存(&S)";
            this.tlbSave.Click += new System.EventHandler(this.tlbSave_Click);
            // 
            // tlbFilter
            // 
            this.tlbFilter.Image = FrameworkRes.查询;
            this.tlbFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbFilter.Name = "tlbFilter";
            this.tlbFilter.Size = new System.Drawing.Size(67, 22);
            this.tlbFilter.Text = "查询(&Q)";
            this.tlbFilter.Click += new System.EventHandler(this.tlbFilter_Click);
            // 
            // tlbHeader
            // 
            this.tlbHeader.Image = ((System.Drawing.Image)(resources.GetObject("tlbHeader.Image")));
            this.tlbHeader.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tlbHeader.Name = "tlbHeader";
            this.tlbHeader.Size = new System.Drawing.Size(66, 22);
            this.tlbHeader.Text = "表头(&G)";
            this.tlbHeader.ToolTipText = "表头";
            this.tlbHeader.Click += new System.EventHandler(this.tlbHeader_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tlbPrint
            // 
            this.tlbPrint.Image = ((System.Drawing.Image)(resources.GetObject("tlbPrint.Image")));
            this.tlbPrint.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tlbPrint.Name = "tlbPrint";
            this.tlbPrint.Size = new System.Drawing.Size(89, 22);
            this.tlbPrint.Text = "打印预览(&P)";
            this.tlbPrint.Click += new System.EventHandler(this.tlbPrint_Click);
            // 
            // RightButtonMenu
            // 
            this.RightButtonMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlmSave,
            this.tlmDel,
            this.tlmZoomToFeature});
            this.RightButtonMenu.Name = "RightButtonMenu";
            this.RightButtonMenu.Size = new System.Drawing.Size(135, 70);
            // 
            // tlmSave
            // 
            this.tlmSave.Name = "tlmSave";
            this.tlmSave.Size = new System.Drawing.Size(134, 22);
            this.tlmSave.Text = "保存";
            this.tlmSave.Click += new System.EventHandler(this.tlbSave_Click);
            // 
            // tlmDel
            // 
            this.tlmDel.Name = "tlmDel";
            this.tlmDel.Size = new System.Drawing.Size(134, 22);
            this.tlmDel.Text = "删除";
            this.tlmDel.Click += new System.EventHandler(this.tlbDelete_Click);
            // 
            // tlmZoomToFeature
            // 
            this.tlmZoomToFeature.Name = "tlmZoomToFeature";
            this.tlmZoomToFeature.Size = new System.Drawing.Size(134, 22);
            this.tlmZoomToFeature.Text = "定位到图元";
            this.tlmZoomToFeature.Click += new System.EventHandler(this.tlmZoomToFeature_Click);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip2);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer3);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(718, 378);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(718, 425);
            this.toolStripContainer1.TabIndex = 3;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // statusStrip2
            // 
            this.statusStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip2.Location = new System.Drawing.Point(0, 0);
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.Size = new System.Drawing.Size(718, 22);
            this.statusStrip2.TabIndex = 2;
            this.statusStrip2.Text = "statusStrip2";
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.grdFeaturesInfo);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.progrdFeatureInfo);
            this.splitContainer3.Size = new System.Drawing.Size(718, 378);
            this.splitContainer3.SplitterDistance = 488;
            this.splitContainer3.TabIndex = 1;
            // 
            // grdFeaturesInfo
            // 
            this.grdFeaturesInfo.AllowUserToAddRows = false;
            this.grdFeaturesInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdFeaturesInfo.ContextMenuStrip = this.RightButtonMenu;
            this.grdFeaturesInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdFeaturesInfo.Location = new System.Drawing.Point(0, 0);
            this.grdFeaturesInfo.MultiSelect = false;
            this.grdFeaturesInfo.Name = "grdFeaturesInfo";
            this.grdFeaturesInfo.ReadOnly = true;
            this.grdFeaturesInfo.RowTemplate.Height = 23;
            this.grdFeaturesInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdFeaturesInfo.Size = new System.Drawing.Size(488, 378);
            this.grdFeaturesInfo.TabIndex = 0;
            this.grdFeaturesInfo.Sorted += new System.EventHandler(this.grdFeaturesInfo_Sorted);
            this.grdFeaturesInfo.Click += new System.EventHandler(this.grdFeaturesInfo_Click);
            // 
            // progrdFeatureInfo
            // 
            this.progrdFeatureInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progrdFeatureInfo.Location = new System.Drawing.Point(0, 0);
            this.progrdFeatureInfo.Name = "progrdFeatureInfo";
            this.progrdFeatureInfo.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("progrdFeatureInfo.OcxState")));
            this.progrdFeatureInfo.Size = new System.Drawing.Size(226, 378);
            this.progrdFeatureInfo.TabIndex = 1;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlbSave,
            this.tlbDel,
            this.tsbUpdateClassCode,
            this.toolStripSeparator2,
            this.tlbPrint,
            this.tlbExport,
            this.toolStripSeparator1,
            this.tlbFilter,
            this.tlbHeader,
            this.tlbAdQuery,
            this.tlbClose});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(681, 25);
            this.toolStrip1.TabIndex = 5;
            // 
            // tsbUpdateClassCode
            // 
            this.tsbUpdateClassCode.Image = FrameworkRes.检查更新;
            this.tsbUpdateClassCode.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tsbUpdateClassCode.Name = "tsbUpdateClassCode";
            this.tsbUpdateClassCode.Size = new System.Drawing.Size(99, 22);
            this.tsbUpdateClassCode.Text = "更新分类编码";
            this.tsbUpdateClassCode.ToolTipText = "    分类编码是指图层中每类地物由多个属性组合形成的综合分类编码。例如地质构造图层中，断层是一个大类，而断层可以分为正断层，逆断层，平移断层。而每类断层都有上下盘二条，因此正断层上盘线需要组合多个属性才能判断，而综合分类编码中直接定义了正断层上下盘线。";
            this.tsbUpdateClassCode.Click += new System.EventHandler(this.tsbUpdateClassCode_Click);
            // 
            // tlbExport
            // 
            this.tlbExport.Image = FrameworkRes.导出1;
            this.tlbExport.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tlbExport.Name = "tlbExport";
            this.tlbExport.Size = new System.Drawing.Size(51, 22);
            this.tlbExport.Text = "导出";
            this.tlbExport.Click += new System.EventHandler(this.tlbExport_Click);
            // 
            // tlbAdQuery
            // 
            this.tlbAdQuery.Image = ((System.Drawing.Image)(resources.GetObject("tlbAdQuery.Image")));
            this.tlbAdQuery.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tlbAdQuery.Name = "tlbAdQuery";
            this.tlbAdQuery.Size = new System.Drawing.Size(90, 22);
            this.tlbAdQuery.Text = "高级查询(&A)";
            this.tlbAdQuery.Click += new System.EventHandler(this.tlbAdQuery_Click);
            // 
            // tlbClose
            // 
            this.tlbClose.Image = FrameworkRes.CmdClose;
            this.tlbClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbClose.Name = "tlbClose";
            this.tlbClose.Size = new System.Drawing.Size(65, 22);
            this.tlbClose.Text = "退出(&E)";
            this.tlbClose.Click += new System.EventHandler(this.tlbClose_Click);
            // 
            // frmLayerPropertyEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(718, 425);
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "frmLayerPropertyEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "图层属性编辑器";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLayerPropertyEditor_FormClosing);
            this.Load += new System.EventHandler(this.frmLayerPropertyEditor_Load);
            this.RightButtonMenu.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdFeaturesInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progrdFeatureInfo)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tlbDel;
        private System.Windows.Forms.ToolStripButton tlbSave;
        private System.Windows.Forms.ToolStripButton tlbFilter;
        private System.Windows.Forms.ToolStripButton tlbHeader;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tlbPrint;
        private System.Windows.Forms.ContextMenuStrip RightButtonMenu;
        private System.Windows.Forms.ToolStripMenuItem tlmSave;
        private System.Windows.Forms.ToolStripMenuItem tlmDel;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.DataGridView grdFeaturesInfo;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tlbAdQuery;
        private System.Windows.Forms.ToolStripButton tlbClose;
        private System.Windows.Forms.ToolStripMenuItem tlmZoomToFeature;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.StatusStrip statusStrip2;
        private AxXtremePropertyGrid.AxPropertyGrid progrdFeatureInfo;
        private System.Windows.Forms.ToolStripButton tlbExport;
        private System.Windows.Forms.ToolStripButton tsbUpdateClassCode;
    }
}
