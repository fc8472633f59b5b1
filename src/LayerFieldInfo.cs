/*
 * Wraps a single field of a feature class in a LayerFieldInfo that tells the attribute panel how
 * to edit that field. FromField chooses an input type from the field type and returns null for any
 * type it does not handle. The private constructor then sets the display name and the read-only
 * flag. For integer fields that have a coded value domain, it also builds a name-to-code pick
 * list. GetSelectNameFromCode and GetSelectCodeFromName translate between the two sides of that
 * list.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 字段值的输入方式
    /// </summary>
    public enum EnumFieldInputType
    {
        TextBoxInput = 0,       //字符型
        NumberBoxInput = 1,     //整数型(有编码值域时为下拉选择)
        DoubleBoxInput = 2,     //浮点型
        DateBoxInput = 3,       //日期型
    }

    /// <summary>
    /// 图层的一个属性字段的信息:取自要素类的字段(别名为中文名称,字段类型定输入方式,
    /// 整数字段的编码值域为下拉选择的名称与编码)
    /// </summary>
    public class LayerFieldInfo
    {
        #region 成员变量
        private readonly int m_FieldIndex;
        private readonly string m_FieldEnName;
        private readonly string m_FieldChName;
        private readonly EnumFieldInputType m_FieldInputType;
        private readonly bool m_IsReadOnly;
        /// <summary>
        /// The constructor fills this only for NumberBoxInput fields that have a coded value
        /// domain; the dictionary stays empty for every other field, and an empty dictionary is
        /// what makes IsCboInput false.
        /// </summary>
        private readonly Dictionary<string, int> m_SelectItemDict = new Dictionary<string, int>();
        #endregion

        private LayerFieldInfo(IField pField, int FieldIndex, EnumFieldInputType FieldInputType)
        {
            m_FieldIndex = FieldIndex;
            m_FieldEnName = pField.Name;
            m_FieldInputType = FieldInputType;
            //属性表按"OID"列查找行,故OID字段的显示名固定为OID
            if (pField.Type == esriFieldType.esriFieldTypeOID)
                m_FieldChName = "OID";
            else
                m_FieldChName = string.IsNullOrEmpty(pField.AliasName) ? pField.Name : pField.AliasName;
            //分类编码由其它分类字段计算得出,不直接输入
            m_IsReadOnly = pField.Type == esriFieldType.esriFieldTypeOID || !pField.Editable ||
                           string.Compare(pField.Name, LayerFieldManagerBase.CClassCodeFieldName, StringComparison.OrdinalIgnoreCase) == 0;

            ICodedValueDomain pCodedDomain = pField.Domain as ICodedValueDomain;
            // Only integer-type fields get a pick list; a coded domain on a string or double field
            // is ignored, so those fields stay plain text or number boxes.
            if (pCodedDomain != null && FieldInputType == EnumFieldInputType.NumberBoxInput)
            {
                // A later entry with the same name overwrites an earlier one, so a duplicated name
                // keeps the last code; Convert.ToInt32 throws if a coded value is not numeric.
                for (int i = 0; i < pCodedDomain.CodeCount; i++)
                    m_SelectItemDict[pCodedDomain.get_Name(i)] = Convert.ToInt32(pCodedDomain.get_Value(i));
            }
        }

        /// <summary>
        /// 由字段生成字段信息;几何、大对象等不在属性面板中显示的字段返回null
        /// </summary>
        public static LayerFieldInfo FromField(IField pField, int FieldIndex)
        {
            // Any field type not listed here, for example geometry, blob or GUID, falls to default
            // and yields null, which InitManagerBase treats as a field to skip.
            switch (pField.Type)
            {
                case esriFieldType.esriFieldTypeString:
                    return new LayerFieldInfo(pField, FieldIndex, EnumFieldInputType.TextBoxInput);
                case esriFieldType.esriFieldTypeOID:
                case esriFieldType.esriFieldTypeSmallInteger:
                case esriFieldType.esriFieldTypeInteger:
                    return new LayerFieldInfo(pField, FieldIndex, EnumFieldInputType.NumberBoxInput);
                case esriFieldType.esriFieldTypeSingle:
                case esriFieldType.esriFieldTypeDouble:
                    return new LayerFieldInfo(pField, FieldIndex, EnumFieldInputType.DoubleBoxInput);
                case esriFieldType.esriFieldTypeDate:
                    return new LayerFieldInfo(pField, FieldIndex, EnumFieldInputType.DateBoxInput);
                default:
                    return null;
            }
        }

        #region 公共属性
        public int FieldIndex { get { return m_FieldIndex; } }
        public string FieldEnName { get { return m_FieldEnName; } }
        public string FieldChName { get { return m_FieldChName; } }
        public EnumFieldInputType FieldInputType { get { return m_FieldInputType; } }
        public bool IsReadOnly { get { return m_IsReadOnly; } }
        /// <summary>
        /// 是否下拉选择输入(有编码值域)
        /// </summary>
        public bool IsCboInput { get { return m_SelectItemDict.Count > 0; } }
        /// <summary>
        /// 下拉选择项:名称 -> 编码
        /// </summary>
        public Dictionary<string, int> SelectItemDict { get { return m_SelectItemDict; } }
        #endregion

        /// <summary>
        /// 编码对应的名称;编码不在值域中时返回编码本身的文本
        /// </summary>
        public string GetSelectNameFromCode(int Code)
        {
            // This is a linear scan by value because the dictionary is keyed by name; if two names
            // share a code, whichever the enumeration yields first wins.
            foreach (KeyValuePair<string, int> item in m_SelectItemDict)
            {
                if (item.Value == Code)
                    return item.Key;
            }
            // With a pick list of {正断层: 1}, code 5 returns "5", so a code outside the domain still
            // shows as text.
            return Code.ToString();
        }

        /// <summary>
        /// 名称对应的编码;名称不在值域中时返回-1
        /// </summary>
        public int GetSelectCodeFromName(string Name)
        {
            int iCode;
            // Null or unlisted names yield -1. The name is trimmed first, so " 上盘 " matches "上盘",
            // but the lookup itself is case-sensitive.
            if (Name != null && m_SelectItemDict.TryGetValue(Name.Trim(), out iCode))
                return iCode;
            return -1;
        }
    }
}
