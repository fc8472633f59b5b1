/*
 * Converts between stored and displayed field values for the current layer, using the
 * LayerFieldInfo entries found by FindFieldInfo. Coded fields are shown by name, and a name typed
 * for a query is turned back into its code. A single shared instance is created on first use of
 * ZipFieldName.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using IXVOTEC.MSRP.EditorFramework;

namespace IXVOTEC.MSRP.GGMS.GGMSSupport
{
    /// <summary>
    /// 图层字段值的显示/编码转换(编码字段显示为名称,查询时名称换回编码),
    /// 与属性面板共用 LayerFieldInfo 的编码表
    /// </summary>
    public class FeatureLayerFieldInfoManager : LayerFieldManagerBase
    {
        private static FeatureLayerFieldInfoManager m_ZipFieldName = null;

        /// <summary>
        /// 共用的实例
        /// </summary>
        public static FeatureLayerFieldInfoManager ZipFieldName
        {
            get
            {
                // Created on first use and then reused by all callers.
                if (m_ZipFieldName == null)
                    m_ZipFieldName = new FeatureLayerFieldInfoManager();
                return m_ZipFieldName;
            }
        }

        /// <summary>
        /// 当前图层(设置时读取其字段信息)
        /// </summary>
        public IFeatureLayer FeatureLayer
        {
            get { return m_pCurFeatLayer; }
            set { InitManagerBase(value); }
        }

        /// <summary>
        /// 要素某字段的显示文本:编码字段为编码的名称,空值为""
        /// </summary>
        public string GetFeatureFieldValue(IFeature pFeature, string FieldName)
        {
            int index = pFeature.Fields.FindField(FieldName);
            // A field the feature lacks gives an empty string instead of an error.
            if (index < 0)
                return "";
            object pObj = pFeature.get_Value(index);
            if (pObj == null || pObj is DBNull)
                return "";
            LayerFieldInfo aFieldInfo = FindFieldInfo(FieldName);
            // Only non-blank values of coded fields are looked up. The stored value must convert
            // to an Int32 for the lookup.
            if (aFieldInfo != null && aFieldInfo.IsCboInput && pObj.ToString().Trim() != "")
                return aFieldInfo.GetSelectNameFromCode(Convert.ToInt32(pObj));
            return Convert.ToString(pObj);
        }

        /// <summary>
        /// 字段的存储值:编码字段的名称换为编码文本,其它原样返回
        /// </summary>
        public string GetFeatureFieldCodeValue(string FieldName, string FieldText)
        {
            LayerFieldInfo aFieldInfo = FindFieldInfo(FieldName);
            if (aFieldInfo != null && aFieldInfo.IsCboInput)
            {
                // A result of -1 means the name was not found; the typed text is then returned
                // unchanged, so plain codes pass through as they are.
                int iCode = aFieldInfo.GetSelectCodeFromName(FieldText);
                if (iCode != -1)
                    return iCode.ToString();
            }
            return FieldText;
        }
    }
}
