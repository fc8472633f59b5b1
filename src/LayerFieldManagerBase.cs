/*
 * Holds the attribute-field descriptions of one feature layer and derives a combined class code
 * from that layer's coded-domain fields. InitManagerBase must run first. It resets all state,
 * builds the index-keyed LayerFieldInfo map, and records whether an editable CLASSCODE field
 * exists and at which index. CalcAndSaveCombinClassCode then reads a feature's pick-list values in
 * the map's order and joins them into one integer. It writes that integer to CLASSCODE inside its
 * own edit operation, which needs an edit session already open on the workspace.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using IXVOTEC.MSRP.MSRPCommonSupportLib;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 图层属性字段管理的基类:按字段索引记录图层各字段的信息,并计算组合分类编码
    /// </summary>
    public class LayerFieldManagerBase
    {
        /// <summary>
        /// 分类编码字段名
        /// </summary>
        public const string CClassCodeFieldName = "CLASSCODE";

        #region 成员变量
        protected IFeatureLayer m_pCurFeatLayer = null;
        /// <summary>
        /// 图层是否有(可更新的)分类编码字段
        /// </summary>
        protected bool m_LayerHasClassCode = false;
        /// <summary>
        /// -1 means there is no editable CLASSCODE field; the index is only used after
        /// m_LayerHasClassCode has been checked.
        /// </summary>
        private int m_ClassCodeFieldIndex = -1;
        /// <summary>
        /// Entries are added in increasing field index, and CalcAndSaveCombinClassCode concatenates
        /// codes in this dictionary's enumeration order.
        /// </summary>
        private readonly Dictionary<int, LayerFieldInfo> m_CureLayerFieldList = new Dictionary<int, LayerFieldInfo>();
        #endregion

        /// <summary>
        /// 当前图层的字段信息,以字段索引为键,按字段顺序排列(几何等字段不在其中)
        /// </summary>
        public Dictionary<int, LayerFieldInfo> CureLayerFieldList
        {
            get { return m_CureLayerFieldList; }
        }

        /// <summary>
        /// 读取图层要素类的字段信息
        /// </summary>
        public void InitManagerBase(IFeatureLayer pFeatLayer)
        {
            m_pCurFeatLayer = pFeatLayer;
            // Everything is reset before the null check, so a null layer leaves an empty manager
            // rather than the previous layer's fields.
            m_CureLayerFieldList.Clear();
            m_LayerHasClassCode = false;
            m_ClassCodeFieldIndex = -1;
            if (pFeatLayer == null || pFeatLayer.FeatureClass == null)
                return;

            IFields pFields = pFeatLayer.FeatureClass.Fields;
            for (int i = 0; i < pFields.FieldCount; i++)
            {
                IField pField = pFields.get_Field(i);
                LayerFieldInfo aFieldInfo = LayerFieldInfo.FromField(pField, i);
                if (aFieldInfo == null)
                    continue;
                // The key is the raw field index, so it can be passed straight to
                // IFeature.get_Value; skipped fields leave gaps, for example keys 0, 2, 3 when
                // field 1 is the geometry.
                m_CureLayerFieldList.Add(i, aFieldInfo);
                // A CLASSCODE field that is not editable still gets an entry but does not enable
                // code calculation.
                if (string.Compare(pField.Name, CClassCodeFieldName, StringComparison.OrdinalIgnoreCase) == 0 && pField.Editable)
                {
                    m_LayerHasClassCode = true;
                    m_ClassCodeFieldIndex = i;
                }
            }
        }

        /// <summary>
        /// 按字段名(不区分大小写)查找字段信息,找不到返回null
        /// </summary>
        protected LayerFieldInfo FindFieldInfo(string FieldName)
        {
            foreach (LayerFieldInfo aFieldInfo in m_CureLayerFieldList.Values)
            {
                if (string.Compare(aFieldInfo.FieldEnName, FieldName, StringComparison.OrdinalIgnoreCase) == 0)
                    return aFieldInfo;
            }
            return null;
        }

        /// <summary>
        /// 计算并保存要素的组合分类编码。
        /// 规则: 分类编码 = 图层中除分类编码字段外所有编码值域字段(按字段顺序)的编码依次拼接成的整数,
        /// 例如断层类型(正断层=1) + 盘(上盘=1) -> 11(分类编码值域中的"正断层上盘线")。
        /// 有一个分类字段为空或图层无分类编码字段时不计算,返回0;否则在一个编辑操作中写入(编码未变时不写)并返回该编码。
        /// </summary>
        public int CalcAndSaveCombinClassCode(IWorkspaceEdit pWorkspaceEdit, IFeature pFeature)
        {
            if (!m_LayerHasClassCode || pFeature == null)
                return 0;

            StringBuilder sbCode = new StringBuilder();
            foreach (LayerFieldInfo aFieldInfo in m_CureLayerFieldList.Values)
            {
                // The CLASSCODE field's own pick list is skipped, so its current value is not fed
                // back into the new code.
                if (!aFieldInfo.IsCboInput || aFieldInfo.FieldIndex == m_ClassCodeFieldIndex)
                    continue;
                object pObj = pFeature.get_Value(aFieldInfo.FieldIndex);
                // A single empty category field ends the method with 0 instead of building a
                // partial code.
                if (pObj == null || pObj is DBNull || pObj.ToString().Trim() == "")
                    return 0;
                // Each code is appended as decimal digits: fault type 1 and wall 1 give "11", and
                // codes 12 then 3 give "123".
                sbCode.Append(Convert.ToInt32(pObj));
            }
            int iCode;
            // int.TryParse fails once the digits exceed the int range, for example ten 9s; a
            // result of 0, as when every code is 0, also counts as no code, and neither case
            // writes anything.
            if (sbCode.Length == 0 || !int.TryParse(sbCode.ToString(), out iCode) || iCode == 0)
                return 0;
            //编码未变时不写入,以免留下一个什么也没改的编辑操作(撤销时无反应)
            object pOldCode = pFeature.get_Value(m_ClassCodeFieldIndex);
            if (pOldCode != null && !(pOldCode is DBNull) && Convert.ToInt32(pOldCode) == iCode)
                return iCode;

            try
            {
                pWorkspaceEdit.StartEditOperation();
                // A short-integer CLASSCODE needs an Int16; Convert.ToInt16 throws for values
                // above 32767, which lands in the catch block and returns 0.
                if (pFeature.Fields.get_Field(m_ClassCodeFieldIndex).Type == esriFieldType.esriFieldTypeSmallInteger)
                    pFeature.set_Value(m_ClassCodeFieldIndex, Convert.ToInt16(iCode));
                else
                    pFeature.set_Value(m_ClassCodeFieldIndex, iCode);
                // Store runs before StopEditOperation so the change is part of this operation.
                pFeature.Store();
                pWorkspaceEdit.StopEditOperation();
                return iCode;
            }
            catch (Exception ex)
            {
                // Aborting discards the unfinished operation, so a failure leaves no half-written
                // edit behind; the error is logged and 0 is returned, the same result as when
                // there is no code.
                pWorkspaceEdit.AbortEditOperation();
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return 0;
            }
        }
    }
}
