/*
 * Dialog that lists the grid's text columns with check boxes. Each box starts out reflecting
 * whether its column is visible now; OK writes the checked states back as visibility. IsTextColumn
 * is also used by the report and row-filter code, so all three agree on which columns count as
 * text. Column objects are held in the list items themselves, so each check box maps straight back
 * to its column.
 */
using System;
using System.Windows.Forms;

namespace IXVOTEC.MSRP.CommonUI
{
    /// <summary>
    /// 表格列选择：勾选要显示的列，确定后显示/隐藏表格的列。
    /// </summary>
    public partial class frmGrdColSelect : Form
    {
        #region 类成员变量
        private DataGridView m_Grid = null;
        #endregion

        #region 类构造函数
        public frmGrdColSelect()
        {
            InitializeComponent();
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 选择表格要显示的列
        /// </summary>
        /// <param name="grid">表格</param>
        /// <param name="owner">父窗体</param>
        public static void GridColSelect(DataGridView grid, IWin32Window owner)
        {
            if (grid == null)
                return;
            using (frmGrdColSelect frm = new frmGrdColSelect())
            {
                frm.m_Grid = grid;
                frm.LoadGridColumns();
                frm.ShowDialog(owner);
            }
        }

        /// <summary>
        /// 列是否可供显示（存放对象的列，如图元列，不显示）
        /// </summary>
        internal static bool IsTextColumn(DataGridViewColumn col)
        {
            // A column with no declared value type counts as text. Otherwise any type whose
            // TypeCode is Object is left out. An Int32 or String column is listed, but a column
            // holding arbitrary objects is not.
            return col.ValueType == null || Type.GetTypeCode(col.ValueType) != TypeCode.Object;
        }
        #endregion

        #region 私有方法
        private void LoadGridColumns()
        {
            chklstColumns.Items.Clear();
            foreach (DataGridViewColumn col in m_Grid.Columns)
            {
                if (!IsTextColumn(col))
                    continue;
                // Hidden text columns are listed too, unchecked, so they can be shown again.
                chklstColumns.Items.Add(new ColumnItem(col), col.Visible);
            }
        }
        #endregion

        #region 控件事件
        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            // Sets every box to match the "all" box, so unticking it clears every box.
            for (int i = 0; i < chklstColumns.Items.Count; i++)
                chklstColumns.SetItemChecked(i, chkAll.Checked);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < chklstColumns.Items.Count; i++)
                {
                    ColumnItem item = (ColumnItem)chklstColumns.Items[i];
                    // Columns already changed before an exception keep their new visibility; the
                    // dialog stays open with a message.
                    item.Column.Visible = chklstColumns.GetItemChecked(i);
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "列选择", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region 列表项
        private class ColumnItem
        {
            public readonly DataGridViewColumn Column;
            public ColumnItem(DataGridViewColumn col)
            {
                Column = col;
            }
            /// <summary>
            /// Supplies the list text: the header, or the column Name when the header is empty.
            /// </summary>
            public override string ToString()
            {
                return string.IsNullOrEmpty(Column.HeaderText) ? Column.Name : Column.HeaderText;
            }
        }
        #endregion
    }
}
