/*
 * Shows a dialog that lists every coal seam in CoalSeamInfo.AllCoalSeamInfo and lets the user pick
 * one. A single click copies the selected item's tag and two column texts into private fields and
 * enables Open. A double click does the same and closes the dialog with OK at once. Open closes
 * with OK using the values from the last click, and Cancel closes with Cancel. Callers read the
 * result through the three read-only properties after the dialog returns.
 */
using System;
using System.Windows.Forms;
using IXVOTEC.MSRP.GGMS.GGMSSupport;

namespace IXVOTEC.MSRP.EditorFramework
{
    public partial class frmSelectCoalSeam : Form
    {
        /// <summary>
        /// The selection fields stay empty until an item is clicked.
        /// </summary>
        private string m_CoalEName = "";
        private string m_CoalCName = "";
        private string m_CoalSeamCode = "";

        public frmSelectCoalSeam()
        {
            InitializeComponent();
        }

        #region 公开属性
        public string CoalSeamEnName
        {
            get
            {
                return m_CoalEName;
            }
        }

        public string CoalSeamChsName
        {
            get
            {
                return m_CoalCName;
            }
        }

        public string CoalSeamCode
        {
            get
            {
                return m_CoalSeamCode;
            }
        }
        #endregion

        /// <summary>
        /// 窗体载入（初始化各项控件、属性）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmCoalSel_Load(object sender, EventArgs e)
        {
            try
            {
                this.lvwCoalSeamInfo.Items.Clear();
                // Each seam becomes one row: its name in the first column with image 0, a second
                // column from the seam's data, and its code kept in the tag.
                for (int i = 0; i < CoalSeamInfo.AllCoalSeamInfo.Length; i++)
                {
                    string sCode = CoalSeamInfo.AllCoalSeamInfo[i].CoalSeamCode;
                    string sCoalName = CoalSeamInfo.AllCoalSeamInfo[i].CoalSeamName;
                    string sLayerName = CoalSeamInfo.AllCoalSeamInfo[i].CoalSeamCode;

                    ListViewItem aItem = new ListViewItem(sCoalName,0);

                    aItem.SubItems.Add(sLayerName);
                    aItem.Tag = sCode;

                    this.lvwCoalSeamInfo.Items.Add(aItem);
                }

                // Open stays disabled until a click selects an item, so it cannot confirm an empty
                // selection.
                this.btnOpen.Enabled = false;
            }
            catch (Exception ex)
            {
                // Load errors are shown to the user instead of being thrown, and the list may then
                // be only partly filled.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 响应“打开”按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            // No values are read here; the result relies on what the last click stored.
            this.DialogResult = DialogResult.OK;
            this.btnOpen.Enabled = false;
            this.btnCancel.Enabled = false;
            this.Close();
        }

        private void lvwCoalSeamInfo_DoubleClick(object sender, EventArgs e)
        {
            // A double click that leaves nothing selected is ignored, and the dialog stays open.
            if (this.lvwCoalSeamInfo.SelectedItems.Count == 0)
                return;

            ListViewItem item = this.lvwCoalSeamInfo.SelectedItems[0];
            m_CoalSeamCode = item.Tag.ToString();
            m_CoalCName = item.SubItems[0].Text;
            m_CoalEName = item.SubItems[1].Text;
            this.btnOpen.Enabled = false;
            this.btnCancel.Enabled = false;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void lvwCoalSeamInfo_Click(object sender, EventArgs e)
        {
            if (this.lvwCoalSeamInfo.SelectedItems.Count == 0)
                return;

            ListViewItem item = this.lvwCoalSeamInfo.SelectedItems[0];
            m_CoalSeamCode = item.Tag.ToString();
            m_CoalCName = item.SubItems[0].Text;
            m_CoalEName = item.SubItems[1].Text;
            this.btnOpen.Enabled = true;
        }

    }
}
