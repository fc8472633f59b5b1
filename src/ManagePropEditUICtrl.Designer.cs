namespace IXVOTEC.MSRP.EditorFramework
{
    partial class ManagePropEditUICtrl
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

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManagePropEditUICtrl));
            this.spcManageProp = new System.Windows.Forms.SplitContainer();
            this.ManagePropGrid = new AxXtremePropertyGrid.AxPropertyGrid();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.spcManageProp.Panel1.SuspendLayout();
            this.spcManageProp.Panel2.SuspendLayout();
            this.spcManageProp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ManagePropGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // spcManageProp
            // 
            this.spcManageProp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcManageProp.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.spcManageProp.Location = new System.Drawing.Point(0, 0);
            this.spcManageProp.Name = "spcManageProp";
            // 
            // spcManageProp.Panel1
            // 
            this.spcManageProp.Panel1.Controls.Add(this.ManagePropGrid);
            // 
            // spcManageProp.Panel2
            // 
            this.spcManageProp.Panel2.Controls.Add(this.btnCancel);
            this.spcManageProp.Panel2.Controls.Add(this.btnOK);
            this.spcManageProp.Size = new System.Drawing.Size(249, 239);
            this.spcManageProp.SplitterDistance = 188;
            this.spcManageProp.TabIndex = 0;
            // 
            // ManagePropGrid
            // 
            this.ManagePropGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ManagePropGrid.Location = new System.Drawing.Point(0, 0);
            this.ManagePropGrid.Name = "ManagePropGrid";
            this.ManagePropGrid.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("ManagePropGrid.OcxState")));
            this.ManagePropGrid.Size = new System.Drawing.Size(188, 239);
            this.ManagePropGrid.TabIndex = 1;
            this.ManagePropGrid.ValueChanged += new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEventHandler(this.ManagePropGrid_ValueChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Enabled = false;
            this.btnCancel.Location = new System.Drawing.Point(3, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(51, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(3, 15);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(51, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // ManagePropEditUICtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.spcManageProp);
            this.Name = "ManagePropEditUICtrl";
            this.Size = new System.Drawing.Size(249, 239);
            this.spcManageProp.Panel1.ResumeLayout(false);
            this.spcManageProp.Panel2.ResumeLayout(false);
            this.spcManageProp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ManagePropGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer spcManageProp;
        private AxXtremePropertyGrid.AxPropertyGrid ManagePropGrid;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
