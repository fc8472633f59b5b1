/*
 * Shows queried features one at a time as field and value rows, and steps through the results. It
 * also selects and flashes the current feature on the map. ExecuteSearchResult fills the private
 * state, shows the form without blocking and then calls ShowFeature with a clamped index.
 * ShowFeature is the only method that sets m_CurIndex, refills the list and refreshes the buttons,
 * so both navigation and the field dialog go through it. m_strFullFields fixes which fields can be
 * chosen; m_strDisFields starts as a copy of it and holds the fields actually listed.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;

using IXVOTEC.MSRP.GGMS.GGMSSupport;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 查询结果：逐个显示查到的图元的字段（字段名、值，编码字段显示名称），
    /// 上一个/下一个在结果间移动并在地图上选中、闪烁当前图元，可设置显示哪些字段。
    /// </summary>
    public partial class FrmSearchResult : Form
    {
        #region 类成员变量
        private IArray m_pArrayFeature = null;              //查到的图元
        /// <summary>
        /// -1 means no feature is shown yet, which keeps both navigation buttons disabled.
        /// </summary>
        private int m_CurIndex = -1;                        //当前显示的图元序号
        private string[] m_strFullFields = new string[0];   //可显示的字段名
        private string[] m_strDisFields = new string[0];    //显示的字段名
        private IFeatureLayer m_pFeatureLayer = null;
        private IMap m_pMap = null;
        #endregion

        #region 类构造函数
        public FrmSearchResult()
        {
            InitializeComponent();
            // Runs before any data is set, so every button starts disabled: the count is 0, the
            // index is -1 and there is no layer.
            UpdateButtons();
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 显示查询结果
        /// </summary>
        /// <param name="pArrayFeature">查到的图元</param>
        /// <param name="nIndex">先显示的图元序号</param>
        /// <param name="strFieldNames">字段名（前 nFieldCount 个有效；为 null 时取图层的全部字段）</param>
        /// <param name="nFieldCount">字段数</param>
        /// <param name="pFeatureLayer">图层</param>
        /// <param name="pMap">地图</param>
        /// <param name="ParentForm">父窗体</param>
        public static void ExecuteSearchResult(IArray pArrayFeature, int nIndex, string[] strFieldNames, int nFieldCount,
            IFeatureLayer pFeatureLayer, IMap pMap, object ParentForm)
        {
            // A null or empty result shows a message, and no form is created.
            if (pArrayFeature == null || pArrayFeature.Count == 0)
            {
                MessageBox.Show("没有查询结果", "查询结果", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            FrmSearchResult frm = new FrmSearchResult();
            frm.m_pArrayFeature = pArrayFeature;
            frm.m_pFeatureLayer = pFeatureLayer;
            frm.m_pMap = pMap;
            frm.m_strFullFields = GetFullFields(strFieldNames, nFieldCount, pFeatureLayer);
            // Cloned so the full and displayed lists start as separate arrays with the same names.
            frm.m_strDisFields = (string[])frm.m_strFullFields.Clone();
            // The shared ZipFieldName helper is set to this layer before any value is read,
            // because GetFieldText asks it for coded-value text.
            if (pFeatureLayer != null && FeatureLayerFieldInfoManager.ZipFieldName.FeatureLayer != pFeatureLayer)
                FeatureLayerFieldInfoManager.ZipFieldName.FeatureLayer = pFeatureLayer;
            if (pFeatureLayer != null && pFeatureLayer.FeatureClass != null)
                frm.Text = "查询结果 - " + pFeatureLayer.FeatureClass.AliasName;
            frm.Show(ParentForm as IWin32Window);
            // Clamps the start index into range: with 5 results, 9 becomes 4 and -3 becomes 0.
            frm.ShowFeature(Math.Max(0, Math.Min(nIndex, pArrayFeature.Count - 1)));
        }
        #endregion

        #region 私有方法
        private static string[] GetFullFields(string[] strFieldNames, int nFieldCount, IFeatureLayer pFeatureLayer)
        {
            if (strFieldNames != null)
            {
                // Takes at most nFieldCount names and then drops trailing nulls. For example,
                // {"A","B",null} with a count of 5 gives n = 3, then 2, and returns {"A","B"}. A
                // null in the middle is kept.
                int n = Math.Max(0, Math.Min(nFieldCount, strFieldNames.Length));
                while (n > 0 && strFieldNames[n - 1] == null)
                    n--;
                string[] fields = new string[n];
                Array.Copy(strFieldNames, fields, n);
                return fields;
            }
            // Only when no names are passed does it fall back to every field of the feature class,
            // in field order.
            if (pFeatureLayer == null || pFeatureLayer.FeatureClass == null)
                return new string[0];
            IFields pFields = pFeatureLayer.FeatureClass.Fields;
            string[] allFields = new string[pFields.FieldCount];
            for (int i = 0; i < pFields.FieldCount; i++)
                allFields[i] = pFields.get_Field(i).Name;
            return allFields;
        }

        /// <summary>
        /// 字段的显示文本：编码字段为编码的名称，图形字段为几何类型
        /// </summary>
        private static string GetFieldText(IFeature pFeature, int nFieldIndex)
        {
            IField pField = pFeature.Fields.get_Field(nFieldIndex);
            // A geometry field shows its geometry type with the esriGeometry prefix removed, so
            // esriGeometryPolyline shows as Polyline.
            if (pField.Type == esriFieldType.esriFieldTypeGeometry)
                return pFeature.Shape == null ? "" : pFeature.Shape.GeometryType.ToString().Replace("esriGeometry", "");
            // If the coded-value lookup throws, the raw value is shown instead, with null and
            // DBNull as empty text.
            try
            {
                return FeatureLayerFieldInfoManager.ZipFieldName.GetFeatureFieldValue(pFeature, pField.Name);
            }
            catch (Exception)
            {
                object pValue = pFeature.get_Value(nFieldIndex);
                return (pValue == null || pValue is DBNull) ? "" : Convert.ToString(pValue);
            }
        }

        /// <summary>
        /// 显示第 nIndex 个图元的字段，并在地图上选中、闪烁它
        /// </summary>
        private void ShowFeature(int nIndex)
        {
            // An index outside the range is ignored, so moving past either end leaves the display
            // unchanged.
            if (m_pArrayFeature == null || nIndex < 0 || nIndex >= m_pArrayFeature.Count)
                return;
            m_CurIndex = nIndex;
            IFeature pFeature = (IFeature)m_pArrayFeature.get_Element(nIndex);

            lvwFieldValue.BeginUpdate();
            lvwFieldValue.Items.Clear();
            foreach (string strFieldName in m_strDisFields)
            {
                // A name this feature's fields don't contain is skipped rather than listed empty.
                int nFieldIndex = pFeature.Fields.FindField(strFieldName);
                if (nFieldIndex < 0)
                    continue;
                string strAlias = pFeature.Fields.get_Field(nFieldIndex).AliasName;
                ListViewItem pItem = lvwFieldValue.Items.Add(string.IsNullOrEmpty(strAlias) ? strFieldName : strAlias);
                pItem.SubItems.Add(GetFieldText(pFeature, nFieldIndex));
            }
            lvwFieldValue.EndUpdate();
            // The position is one-based: index 0 of 3 results shows 第 1 / 3.
            lblPosition.Text = "第 " + (nIndex + 1) + " / " + m_pArrayFeature.Count + " 个图元";
            UpdateButtons();

            if (m_pMap != null && m_pFeatureLayer != null)
            {
                IActiveView pActiveView = m_pMap as IActiveView;
                // Clearing first leaves only the current feature selected; the partial refresh
                // redraws just the selection.
                m_pMap.ClearSelection();
                m_pMap.SelectFeature(m_pFeatureLayer, pFeature);
                pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeoSelection, null, null);
                if (pFeature.Shape != null && !pFeature.Shape.IsEmpty)
                    AOMapOpUtil.FlashGeometry(pFeature.Shape, pActiveView);
            }
        }

        private void UpdateButtons()
        {
            int nCount = m_pArrayFeature == null ? 0 : m_pArrayFeature.Count;
            btnPrevious.Enabled = m_CurIndex > 0;
            // With 3 features at index 2, Next is disabled because 2 is not below 3 - 1.
            btnNext.Enabled = m_CurIndex >= 0 && m_CurIndex < nCount - 1;
            btnFieldDisplay.Enabled = m_pFeatureLayer != null && m_strFullFields.Length > 0;
        }
        #endregion

        #region 控件事件
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            ShowFeature(m_CurIndex - 1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            ShowFeature(m_CurIndex + 1);
        }

        private void btnFieldDisplay_Click(object sender, EventArgs e)
        {
            // The dialog's result replaces the displayed list, and the same feature is then shown
            // again with it.
            m_strDisFields = frmFieldDisplay.ExecuteFieldDisplay(m_strFullFields, m_strDisFields, m_strFullFields.Length, m_pFeatureLayer);
            ShowFeature(m_CurIndex);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
