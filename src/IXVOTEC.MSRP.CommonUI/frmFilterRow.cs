/*
 * Dialog that hides grid rows that fail one condition: a column, an operator and a value. Opening
 * it lists the grid's visible text columns, and picking a column fills the value box with that
 * column's distinct cell texts. Filter and show-all both go through SetRowsVisible. It first moves
 * the current row onto a row that stays visible, then sets every row's visibility. If no row would
 * remain, the grid is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace IXVOTEC.MSRP.CommonUI
{
    /// <summary>
    /// 表格行过滤：选择列、比较符和值，隐藏不满足条件的行；“全部显示”恢复所有行。
    /// </summary>
    public partial class frmFilterRow : Form
    {
        #region 类成员变量
        private DataGridView m_Grid = null;
        /// <summary>
        /// Parallel to cboField's items: entry i is the column for item i, so both lists must be
        /// filled together.
        /// </summary>
        private List<DataGridViewColumn> m_ColumnList = new List<DataGridViewColumn>();
        #endregion

        #region 类构造函数
        public frmFilterRow()
        {
            InitializeComponent();
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 按条件过滤表格的行
        /// </summary>
        /// <param name="owner">父窗体</param>
        /// <param name="grid">表格</param>
        public static void FilterRow(IWin32Window owner, DataGridView grid)
        {
            if (grid == null)
                return;
            using (frmFilterRow frm = new frmFilterRow())
            {
                // The grid is set before LoadGridColumns, because choosing the first field can
                // raise the field change handler, which reads m_Grid.
                frm.m_Grid = grid;
                frm.LoadGridColumns();
                frm.ShowDialog(owner);
            }
        }
        #endregion

        #region 私有方法
        private void LoadGridColumns()
        {
            cboField.Items.Clear();
            m_ColumnList.Clear();
            foreach (DataGridViewColumn col in m_Grid.Columns)
            {
                if (!col.Visible || !frmGrdColSelect.IsTextColumn(col))
                    continue;
                m_ColumnList.Add(col);
                cboField.Items.Add(string.IsNullOrEmpty(col.HeaderText) ? col.Name : col.HeaderText);
            }
            if (cboField.Items.Count > 0)
                cboField.SelectedIndex = 0;
            // The operator list has no items added in this file; this picks its first entry.
            cboOperator.SelectedIndex = 0;
        }

        private static string CellText(DataGridViewRow row, DataGridViewColumn col)
        {
            object value = row.Cells[col.Index].Value;
            // Trimmed, so stray spaces do not break equality, and so the value list matches the
            // trimmed value typed by the user.
            return (value == null || value is DBNull) ? "" : Convert.ToString(value).Trim();
        }

        /// <summary>
        /// 单元格值与条件值比较：两者都是数字时按数值比较，否则按文本比较
        /// </summary>
        private static bool IsMatch(string cellText, string op, string value)
        {
            // The containment operators ignore case and never compare numbers. An empty value is
            // found in every cell, so it keeps every row.
            if (op == "包含")
                return cellText.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
            if (op == "不包含")
                return cellText.IndexOf(value, StringComparison.OrdinalIgnoreCase) < 0;

            int nCompare;
            double dblCell, dblValue;
            // Numbers compare as numbers only when both sides parse in the current culture. "10" >
            // "9" is then true, while as text "10" would sort before "9".
            if (double.TryParse(cellText, NumberStyles.Float, CultureInfo.CurrentCulture, out dblCell) &&
                double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out dblValue))
                nCompare = dblCell.CompareTo(dblValue);
            else
                nCompare = string.Compare(cellText, value, StringComparison.OrdinalIgnoreCase);

            switch (op)
            {
                case "=": return nCompare == 0;
                case "<>": return nCompare != 0;
                case ">": return nCompare > 0;
                case ">=": return nCompare >= 0;
                case "<": return nCompare < 0;
                case "<=": return nCompare <= 0;
            }
            // An operator not listed above keeps the row.
            return true;
        }

        /// <summary>
        /// 设置行的可见性。绑定数据源时，数据管理器当前位置的行不能隐藏，
        /// 所以先把当前行移到第一个保留显示的行；没有满足条件的行时表格不变。
        /// </summary>
        private void SetRowsVisible(Predicate<DataGridViewRow> visible)
        {
            // Commits any cell being edited, so the condition sees its new value.
            m_Grid.EndEdit();
            List<bool> visibleList = new List<bool>();
            int nFirstVisible = -1, nCount = 0;
            foreach (DataGridViewRow row in m_Grid.Rows)
            {
                // The new-row placeholder is always kept visible and is not counted as a match.
                bool bVisible = row.IsNewRow || visible(row);
                visibleList.Add(bVisible);
                if (bVisible && !row.IsNewRow)
                {
                    nCount++;
                    if (nFirstVisible < 0)
                        nFirstVisible = row.Index;
                }
            }
            // When nothing matches, the grid keeps its current rows and the label says so.
            if (nFirstVisible < 0)
            {
                lblResult.Text = "没有满足条件的行，表格未改变";
                return;
            }

            DataGridViewColumn firstCol = m_Grid.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            // Shown before it becomes the current cell, since the current cell must sit in a
            // visible row.
            m_Grid.Rows[nFirstVisible].Visible = true;
            if (firstCol != null)
                m_Grid.CurrentCell = m_Grid.Rows[nFirstVisible].Cells[firstCol.Index];
            if (m_Grid.DataSource != null && m_Grid.BindingContext != null)
            {
                CurrencyManager cm = m_Grid.BindingContext[m_Grid.DataSource, m_Grid.DataMember] as CurrencyManager;
                // Guarded by cm.Count, since the grid's row list can be longer than the bound
                // list, for example by the new-row placeholder.
                if (cm != null && nFirstVisible < cm.Count)
                    cm.Position = nFirstVisible;
            }
            // visibleList follows the row order captured in the first pass, so index i still
            // refers to the same row.
            for (int i = 0; i < visibleList.Count; i++)
            {
                if (!m_Grid.Rows[i].IsNewRow)
                    m_Grid.Rows[i].Visible = visibleList[i];
            }
            // The total is m_Grid.Rows.Count, which includes the new-row placeholder when there is
            // one.
            lblResult.Text = "显示 " + nCount + " / " + m_Grid.Rows.Count + " 行";
        }
        #endregion

        #region 控件事件
        private void cboField_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboValue.Items.Clear();
            cboValue.Text = "";
            if (cboField.SelectedIndex < 0)
                return;
            // The field index selects the column through the parallel m_ColumnList.
            DataGridViewColumn col = m_ColumnList[cboField.SelectedIndex];
            List<string> values = new List<string>();
            foreach (DataGridViewRow row in m_Grid.Rows)
            {
                if (row.IsNewRow)
                    continue;
                string strText = CellText(row, col);
                // Keeps one entry per distinct trimmed text, including the empty string for blank
                // cells.
                if (!values.Contains(strText))
                    values.Add(strText);
            }
            // Sorted as text, so numeric values appear in text order, for example 10 before 9.
            values.Sort();
            cboValue.Items.AddRange(values.ToArray());
        }

        private void btnFilter_Click(object sender, EventArgs e)
        {
            if (cboField.SelectedIndex < 0)
                return;
            try
            {
                DataGridViewColumn col = m_ColumnList[cboField.SelectedIndex];
                string op = cboOperator.Text;
                string value = cboValue.Text.Trim();
                // The column, operator and value are read once and captured, so every row is
                // tested against the same condition.
                SetRowsVisible(delegate(DataGridViewRow row) { return IsMatch(CellText(row, col), op, value); });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "过滤", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnShowAll_Click(object sender, EventArgs e)
        {
            try
            {
                SetRowsVisible(delegate(DataGridViewRow row) { return true; });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "过滤", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
