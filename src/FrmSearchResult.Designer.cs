namespace IXVOTEC.MSRP.EditorFramework
{
    partial class FrmSearchResult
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
            this.lvwFieldValue = new System.Windows.Forms.ListView();
            this.colFieldName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colFieldValue = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.lblPosition = new System.Windows.Forms.Label();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnFieldDisplay = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvwFieldValue
            // 
            this.lvwFieldValue.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFieldName,
            this.colFieldValue});
            this.lvwFieldValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwFieldValue.FullRowSelect = true;
            this.lvwFieldValue.GridLines = true;
            this.lvwFieldValue.Location = new System.Drawing.Point(0, 0);
            this.lvwFieldValue.MultiSelect = false;
            this.lvwFieldValue.Name = "lvwFieldValue";
            this.lvwFieldValue.Size = new System.Drawing.Size(344, 282);
            this.lvwFieldValue.TabIndex = 0;
            this.lvwFieldValue.UseCompatibleStateImageBehavior = false;
            this.lvwFieldValue.View = System.Windows.Forms.View.Details;
            // 
            // colFieldName
            // 
            this.colFieldName.Text = "字段";
            this.colFieldName.Width = 120;
            // 
            // colFieldValue
            // 
            this.colFieldValue.Text = "值";
            this.colFieldValue.Width = 200;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.lblPosition);
            this.pnlButtons.Controls.Add(this.btnPrevious);
            this.pnlButtons.Controls.Add(this.btnNext);
            this.pnlButtons.Controls.Add(this.btnFieldDisplay);
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 282);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(344, 56);
            this.pnlButtons.TabIndex = 1;
            // 
            // lblPosition
            // 
            this.lblPosition.AutoSize = true;
            this.lblPosition.Location = new System.Drawing.Point(6, 6);
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new System.Drawing.Size(0, 12);
            this.lblPosition.TabIndex = 0;
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(6, 26);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(75, 24);
            this.btnPrevious.TabIndex = 1;
            this.btnPrevious.Text = "上一个";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(87, 26);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 24);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "下一个";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnFieldDisplay
            // 
            this.btnFieldDisplay.Location = new System.Drawing.Point(178, 26);
            this.btnFieldDisplay.Name = "btnFieldDisplay";
            this.btnFieldDisplay.Size = new System.Drawing.Size(75, 24);
            this.btnFieldDisplay.TabIndex = 3;
            this.btnFieldDisplay.Text = "显示字段";
            this.btnFieldDisplay.UseVisualStyleBackColor = true;
            this.btnFieldDisplay.Click += new System.EventHandler(this.btnFieldDisplay_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(259, 26);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 24);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmSearchResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(344, 338);
            this.Controls.Add(this.lvwFieldValue);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "FrmSearchResult";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "查询结果";
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lvwFieldValue;
        private System.Windows.Forms.ColumnHeader colFieldName;
        private System.Windows.Forms.ColumnHeader colFieldValue;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Label lblPosition;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnFieldDisplay;
        private System.Windows.Forms.Button btnClose;
    }
}
