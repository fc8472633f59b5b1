// Stand-in for Codejock's Xtreme PropertyGrid ActiveX wrapper (namespace AxXtremePropertyGrid), written from
// the framework's callers (ManagePropEditUICtrl(.Designer).cs, LayerFieldInfoManager.cs,
// frmLayerPropertyEditor(.Designer).cs). A plain WinForms control: a two-column grid (caption | value) of
// categories and their items; the user edits a value in a text box, or picks it from a combo box when the
// item has constraints; read-only items refuse edits; each accepted edit raises ValueChanged.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XtremePropertyGrid;

namespace AxXtremePropertyGrid
{
    public class _DPropertyGridEvents_ValueChangedEvent
    {
        public _DPropertyGridEvents_ValueChangedEvent(IPropertyGridItem item) { Item = item; }
        public IPropertyGridItem Item { get; }
    }

    public delegate void _DPropertyGridEvents_ValueChangedEventHandler(object sender, _DPropertyGridEvents_ValueChangedEvent e);

    /// <summary>
    /// Derives from Control rather than AxHost, the base of generated ActiveX wrappers, so no
    /// ActiveX control is created and AxHost members such as GetOcx are not present.
    /// </summary>
    public class AxPropertyGrid : Control, ISupportInitialize, IItemView
    {
        private readonly DataGridView m_View = new DataGridView();
        private readonly PropertyGridItemList m_Categories;
        private bool m_Filling;
        private Font m_BoldFont;

        public AxPropertyGrid()
        {
            m_Categories = new PropertyGridItemList(this);
            m_View.Dock = DockStyle.Fill;
            m_View.AllowUserToAddRows = false;
            m_View.AllowUserToDeleteRows = false;
            m_View.AllowUserToResizeRows = false;
            m_View.RowHeadersVisible = false;
            m_View.ColumnHeadersVisible = false;
            m_View.MultiSelect = false;
            m_View.SelectionMode = DataGridViewSelectionMode.CellSelect;
            m_View.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            m_View.EditMode = DataGridViewEditMode.EditOnEnter;
            m_View.BackgroundColor = SystemColors.Window;
            m_View.Columns.Add(new DataGridViewTextBoxColumn { Name = "Caption", ReadOnly = true, FillWeight = 45, SortMode = DataGridViewColumnSortMode.NotSortable });
            m_View.Columns.Add(new DataGridViewTextBoxColumn { Name = "Value", FillWeight = 55, SortMode = DataGridViewColumnSortMode.NotSortable });
            m_View.CellClick += View_CellClick;
            m_View.CellBeginEdit += View_CellBeginEdit;
            m_View.CellValueChanged += View_CellValueChanged;
            m_View.CurrentCellDirtyStateChanged += View_CurrentCellDirtyStateChanged;
            m_View.DataError += (s, e) => e.ThrowException = false;
            Controls.Add(m_View);
        }

        // The designer's saved ActiveX state: accepted and ignored.
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }

        public event _DPropertyGridEvents_ValueChangedEventHandler ValueChanged;

        public IPropertyGridItems Categories { get { return m_Categories; } }

        /// <summary>
        /// Both do nothing here, whereas AxHost's EndInit completes the initialisation of the
        /// ActiveX control.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        public PropertyGridItem AddCategory(string caption)
        {
            var category = new PropertyGridItem(this, PropertyItemType.PropertyItemString, caption, "", true);
            m_Categories.Add(category);
            Rebuild();
            return category;
        }

        // The first category or item (depth first) whose caption is the given one, or null.
        public PropertyGridItem FindItem(string caption)
        {
            return Find(m_Categories, caption);
        }

        private static PropertyGridItem Find(PropertyGridItemList items, string caption)
        {
            foreach (PropertyGridItem item in items)
            {
                if (item.Caption == caption) return item;
                PropertyGridItem found = Find(item.Children, caption);
                if (found != null) return found;
            }
            return null;
        }

        #region showing the items
        void IItemView.Rebuild() { Rebuild(); }

        private void Rebuild()
        {
            m_Filling = true;
            try
            {
                if (m_View.IsCurrentCellInEditMode) m_View.CancelEdit();
                m_View.Rows.Clear();
                foreach (PropertyGridItem category in m_Categories)
                    AddRows(category, 0);
            }
            finally { m_Filling = false; }
        }

        private void AddRows(PropertyGridItem item, int level)
        {
            int index = m_View.Rows.Add();
            DataGridViewRow row = m_View.Rows[index];
            row.Tag = item;
            FillRow(row, item, level);
            if (item.Expanded || !item.IsCategory)
                foreach (PropertyGridItem child in item.Children)
                    AddRows(child, level + 1);
        }

        private void FillRow(DataGridViewRow row, PropertyGridItem item, int level)
        {
            string indent = new string(' ', level * 3);
            if (item.IsCategory)
            {
                row.Cells[0].Value = (item.Expanded ? "[-] " : "[+] ") + item.Caption;
                row.DefaultCellStyle.BackColor = SystemColors.Control;
                row.DefaultCellStyle.Font = m_BoldFont ?? (m_BoldFont = new Font(Font, FontStyle.Bold));
                row.Cells[1].ReadOnly = true;
                return;
            }
            row.Cells[0].Value = indent + item.Caption;
            DataGridViewCell cell = row.Cells[1];
            if (item.IsCombo)
            {
                var combo = cell as DataGridViewComboBoxCell ?? new DataGridViewComboBoxCell { FlatStyle = FlatStyle.Flat };
                combo.Items.Clear();
                foreach (var entry in item.Constraints.Entries) combo.Items.Add(entry.Key);
                if (!combo.Items.Contains(item.DisplayText)) combo.Items.Insert(0, item.DisplayText);
                cell = combo;
            }
            else if (!(cell is DataGridViewTextBoxCell))
                cell = new DataGridViewTextBoxCell();
            if (cell != row.Cells[1]) row.Cells[1] = cell;
            cell.Value = item.DisplayText;
            cell.ReadOnly = item.ReadOnly;
            cell.Style.ForeColor = item.ReadOnly ? SystemColors.GrayText : SystemColors.WindowText;
        }

        void IItemView.ShowItem(PropertyGridItem item)
        {
            foreach (DataGridViewRow row in m_View.Rows)
            {
                if (row.Tag != item) continue;
                m_Filling = true;
                try
                {
                    if (m_View.CurrentCell != null && m_View.CurrentCell.RowIndex == row.Index && m_View.IsCurrentCellInEditMode)
                        m_View.CancelEdit();
                    FillRow(row, item, Level(item));
                }
                finally { m_Filling = false; }
                return;
            }
        }

        private int Level(PropertyGridItem item)
        {
            foreach (PropertyGridItem category in m_Categories)
            {
                if (category == item) return 0;
                if (category.Children.Contains(item)) return 1;
            }
            return 2;
        }
        #endregion

        #region the user's edits
        private PropertyGridItem ItemAt(int rowIndex)
        {
            return rowIndex < 0 ? null : m_View.Rows[rowIndex].Tag as PropertyGridItem;
        }

        private void View_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            PropertyGridItem item = ItemAt(e.RowIndex);
            if (item == null || !item.IsCategory) return;
            if (IsHandleCreated) BeginInvoke(new Action(() => item.Expanded = !item.Expanded));   // expand / collapse
            else item.Expanded = !item.Expanded;
        }

        private void View_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            PropertyGridItem item = ItemAt(e.RowIndex);
            if (item == null || item.IsCategory || item.ReadOnly || e.ColumnIndex != 1) e.Cancel = true;
        }

        // A combo box's pick is taken at once, not when the cell is left.
        private void View_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (m_View.IsCurrentCellDirty && m_View.CurrentCell is DataGridViewComboBoxCell)
                m_View.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void View_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_Filling || e.ColumnIndex != 1) return;
            PropertyGridItem item = ItemAt(e.RowIndex);
            if (item == null || item.IsCategory) return;
            string text = Convert.ToString(m_View.Rows[e.RowIndex].Cells[1].Value);
            object value;
            if (item.ReadOnly || !item.TryParseText(text, out value))
            {
                BeginShow(item);    // refused: the cell shows the item's value again
                return;
            }
            bool changed = !Equals(value, item.Value);
            item.Value = value;
            if (changed) ValueChanged?.Invoke(this, new _DPropertyGridEvents_ValueChangedEvent(item));
        }

        private void BeginShow(PropertyGridItem item)
        {
            if (IsHandleCreated) BeginInvoke(new Action(() => ((IItemView)this).ShowItem(item)));
            else ((IItemView)this).ShowItem(item);
        }
        #endregion
    }
}
