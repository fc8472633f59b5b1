// Stand-in for Codejock's Xtreme PropertyGrid ActiveX (namespace XtremePropertyGrid: items, item types,
// flags, combo constraints), written from the framework's callers (LayerFieldInfoManager.cs,
// frmLayerPropertyEditor.cs, ManagePropEditUICtrl.cs). The grid control itself is in AxPropertyGrid.cs.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace XtremePropertyGrid
{
    public enum PropertyItemType { PropertyItemString, PropertyItemNumber, PropertyItemDouble, PropertyItemDate }

    [Flags]
    public enum PropertyItemFlags { PropertyItemHasComboButton = 1 }

    public interface IPropertyGridItems
    {
        int Count { get; }
        void Clear();
    }

    public interface IPropertyGridItem
    {
        string Caption { get; }
        object Value { get; set; }
        bool ReadOnly { get; set; }
        bool Expanded { get; set; }
        object Tag { get; set; }
        PropertyItemFlags Flags { get; set; }
        PropertyGridItemConstraints Constraints { get; }
        bool ConstraintEdit { get; set; }
        PropertyGridItem AddChildItem(PropertyItemType type, string caption, object value);
    }

    // A list of items (the grid's categories, or an item's children); changes are shown by the grid.
    internal class PropertyGridItemList : List<PropertyGridItem>, IPropertyGridItems
    {
        private readonly IItemView m_View;
        internal PropertyGridItemList(IItemView view) { m_View = view; }
        void IPropertyGridItems.Clear() { Clear(); m_View?.Rebuild(); }
    }

    // What an item tells the control that shows it.
    internal interface IItemView
    {
        void Rebuild();
        void ShowItem(PropertyGridItem item);
    }

    // The strings the user picks an item's value from (each with its data, e.g. a code).
    public class PropertyGridItemConstraints
    {
        private readonly PropertyGridItem m_Item;
        internal readonly List<KeyValuePair<string, object>> Entries = new List<KeyValuePair<string, object>>();
        internal PropertyGridItemConstraints(PropertyGridItem item) { m_Item = item; }

        public void Add(string constraint, object data)
        {
            Entries.Add(new KeyValuePair<string, object>(constraint, data));
            m_Item.Changed();
        }
    }

    public class PropertyGridItem : IPropertyGridItem
    {
        private readonly IItemView m_View;
        private object m_Value;
        private bool m_ReadOnly, m_Expanded;
        private PropertyItemFlags m_Flags;
        internal readonly PropertyItemType Type;
        internal readonly bool IsCategory;
        internal readonly PropertyGridItemList Children;

        internal PropertyGridItem(IItemView view, PropertyItemType type, string caption, object value, bool isCategory)
        {
            m_View = view;
            Type = type;
            Caption = caption;
            IsCategory = isCategory;
            Children = new PropertyGridItemList(view);
            Constraints = new PropertyGridItemConstraints(this);
            m_Value = Coerce(value, out object typed) ? typed : value;
        }

        public string Caption { get; }
        public object Tag { get; set; }
        public bool ConstraintEdit { get; set; }
        public PropertyGridItemConstraints Constraints { get; }

        // A value set by the program is kept in the item's type where it converts ("0.00" -> 0.0 for a
        // double item), else as given; null and "" both read back as "" (an empty value).
        public object Value
        {
            get { return m_Value; }
            set { m_Value = Coerce(value, out object typed) ? typed : value; Changed(); }
        }

        public bool ReadOnly { get { return m_ReadOnly; } set { m_ReadOnly = value; Changed(); } }
        public PropertyItemFlags Flags { get { return m_Flags; } set { m_Flags = value; Changed(); } }

        public bool Expanded
        {
            get { return m_Expanded; }
            set { if (m_Expanded == value) return; m_Expanded = value; m_View?.Rebuild(); }
        }

        public PropertyGridItem AddChildItem(PropertyItemType type, string caption, object value)
        {
            var child = new PropertyGridItem(m_View, type, caption, value, false);
            Children.Add(child);
            m_View?.Rebuild();
            return child;
        }

        internal bool IsCombo { get { return Constraints.Entries.Count > 0 || (m_Flags & PropertyItemFlags.PropertyItemHasComboButton) != 0; } }

        internal void Changed() { m_View?.ShowItem(this); }

        internal string DisplayText
        {
            get { return m_Value is DateTime ? ((DateTime)m_Value).ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(m_Value, CultureInfo.CurrentCulture); }
        }

        // Text the user typed or picked, converted to the item's type; false when it does not convert.
        internal bool TryParseText(string text, out object value)
        {
            return Coerce(text, out value);
        }

        private bool Coerce(object raw, out object value)
        {
            value = "";
            if (raw == null || raw is DBNull || (raw is string && ((string)raw).Trim() == "")) return true;
            try
            {
                switch (Type)
                {
                    case PropertyItemType.PropertyItemNumber:
                        var s = raw as string;
                        value = s != null ? (object)int.Parse(s.Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture)
                                          : Convert.ToInt32(raw, CultureInfo.InvariantCulture);
                        return true;
                    case PropertyItemType.PropertyItemDouble:
                        value = Convert.ToDouble(raw is string ? ((string)raw).Trim() : raw, CultureInfo.InvariantCulture);
                        return true;
                    case PropertyItemType.PropertyItemDate:
                        value = Convert.ToDateTime(raw, CultureInfo.CurrentCulture);
                        return true;
                    default:
                        value = raw;        // a string item keeps what it is given (the user's text is a string)
                        return true;
                }
            }
            catch (FormatException) { }
            catch (InvalidCastException) { }
            catch (OverflowException) { }
            value = null;
            return false;
        }
    }
}
