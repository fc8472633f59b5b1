/*
 * Runs a modeless dialog that builds an attribute where clause for one feature layer, runs it,
 * lists the matching features and links the rows back to the map. ExcuteAnyOneLayerSearch sets the
 * map, layer and seam name, points the shared FeatureLayerFieldInfoManager.ZipFieldName at the
 * layer, then fills the combos and shows the form. That order matters because InitControl's combo
 * selection already triggers field and value loading. The field combo and m_FieldNameArr share
 * indices, and each added condition extends m_strSqlQuery, which RTxtSql mirrors through its
 * TextChanged handler. A search fills the list view and m_pArrayFeatureSelected in the same cursor
 * order, so a row index picks its feature for selecting, zooming or output.
 */
#region 命名空间
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;

using IXVOTEC.MSRP.MSRPCommonSupportLib;
using IXVOTEC.MSRP.GGMS.GGMSSupport;
#endregion 命名空间

namespace IXVOTEC.MSRP.EditorFramework
{
    public partial class FrmSearchAnyOnOneLayer : Form
    {
        #region 字段
        /// <summary>
        /// 功能描述	:地图
        /// 创建时间	:2005年6月19日
        /// 最后修改	:2005年6月19日
        /// </summary>
        private IMap m_Map = null;
        /// <summary>
        /// Shown in the disabled layer combo only; filled from the feature class alias name when
        /// the dialog is opened.
        /// </summary>
        private string m_strLayerName = "";
        /// <summary>
        /// Shown in the disabled seam combo only; empty when no seam matches the code passed in.
        /// </summary>
        private string m_strCoalSeamName = "";
        /// <summary>
        /// Kept only to be handed on to the result form, which BtnOutResult_Click opens.
        /// </summary>
        private object m_ParentForm = null;
        private IEditorBus m_CurEditorBus = null;
        /// <summary>
        /// 功能描述	:查询语法
        /// 创建时间	:2005年7月12日
        /// 最后修改	:2005年7月12日
        /// </summary>
        private string m_strSqlQuery = "";
        /// <summary>
        /// Snapshot of m_FieldNameArr taken when a search runs. LoadFieldsNameToCbo always
        /// allocates a new array, so this snapshot still describes the listed columns after the
        /// field list is rebuilt.
        /// </summary>
        private string[] m_FieldNameArrLastTime;
        /// <summary>
        /// Real field names, index-aligned with the CmbFieldsName items, which show alias names. It
        /// is sized to the full field count, but the readers in this form stop at the combo's item
        /// count, so trailing slots are not read here.
        /// </summary>
        private string[] m_FieldNameArr;
        /// <summary>
        /// Number of columns in the last search, passed with m_FieldNameArrLastTime to the result
        /// form.
        /// </summary>
        private int m_FieldCount;
        /// <summary>
        /// 功能描述	:要查询的图层
        /// 创建时间	:2005年9月24日
        /// 最后修改	:2005年9月24日
        /// </summary>
        private IFeatureLayer m_Featlayer = null;//要查询的图层
        /// <summary>
        /// 功能描述	:IArray类型
        /// 创建时间	:2005年9月24日
        /// 最后修改	:2005年9月24日
        /// </summary>
        private IArray m_pArrayFeatureSelected = null;//选取的要素
        #endregion 字段

        #region 构造函数
        /// <summary>
        /// 功能描述	:构造函数
        /// 创建时间	:2005年6月17日
        /// 最后修改	:2005年6月17日
        /// </summary>
        public FrmSearchAnyOnOneLayer()
        {
            InitializeComponent();
            // The zoom menu stays disabled until a result row is clicked, because it needs a
            // selected row.
            this.tlmZoomToFeature.Enabled = false;
        }
        #endregion 构造函数

        #region 公共方法
        /// <summary>
        /// 功能描述	:执行在图层查询任意的方法
        /// 创建时间	:2005年6月17日
        /// 最后修改	:2005年6月17日
        /// </summary>
        public static void ExcuteAnyOneLayerSearch(IFeatureLayer pFeatureLayer, IMap pMap, string CoalSeamCode, object ParentForm)
        {
            // The form is shown modeless, so several dialogs can be open at once, each holding its
            // own layer and query.
            FrmSearchAnyOnOneLayer pFrmSearchAnyOnOneLayer = new FrmSearchAnyOnOneLayer();
            pFrmSearchAnyOnOneLayer.m_Map = pMap;
            pFrmSearchAnyOnOneLayer.m_ParentForm = ParentForm;
            pFrmSearchAnyOnOneLayer.m_Featlayer = pFeatureLayer;
            // The seam and layer names must be set before InitControl, which copies them into the
            // combos.
            pFrmSearchAnyOnOneLayer.m_strCoalSeamName = pFrmSearchAnyOnOneLayer.GetCoalSeamNameFromCoalCode(CoalSeamCode);
            pFrmSearchAnyOnOneLayer.m_strLayerName = pFeatureLayer.FeatureClass.AliasName;
            // Value formatting and code lookups below go through this shared object, so it must
            // point at this layer before any field values are loaded.
            FeatureLayerFieldInfoManager.ZipFieldName.FeatureLayer = pFeatureLayer;
            // InitControl selects the first operator, whose handler already calls
            // LoadFieldsNameToCbo. m_Featlayer must therefore be set first, and the call on the
            // next line loads the fields a second time.
            pFrmSearchAnyOnOneLayer.InitControl();
            pFrmSearchAnyOnOneLayer.LoadFieldsNameToCbo();//记住查出来的字段。
            // If ParentForm is not an IWin32Window, the as cast yields null and the form is shown
            // without an owner.
            pFrmSearchAnyOnOneLayer.Show(ParentForm as IWin32Window);
        }                
        /// <summary>
        /// 功能描述	:从煤层代码得到煤层名
        /// 创建时间	:2005年6月20日
        /// 最后修改	:2005年6月20日
        /// </summary>
        /// <param name="strCoalSeamCode"></param>
        /// <returns></returns>
        private string GetCoalSeamNameFromCoalCode(string strCoalSeamCode)
        {
            // Case-insensitive linear search: the first seam whose code matches after ToUpper
            // wins. For example, "m3" matches a stored "M3".
            CoalSeamInfo[] pCoalSeamInfoArr = CoalSeamInfo.AllCoalSeamInfo;
            for (int i = 0; i < pCoalSeamInfoArr.Length; i++)
            {
                CoalSeamInfo pCoalSeamInfo=pCoalSeamInfoArr[i];
                if (pCoalSeamInfo.CoalSeamCode.ToUpper() == strCoalSeamCode.ToUpper())
                {
                    return pCoalSeamInfo.CoalSeamName;
                }
            }
            // Returned when there is no match or the seam list is empty, which leaves the seam
            // combo blank.
            return "";
        }
        /// <summary>
        /// 功能描述	:初始化
        /// 创建时间	:2005年6月20日
        /// 最后修改	:2005年6月20日
        /// </summary>
        private int InitControl()
        {

            try
            {
                this.CmbCoalseamsName.Text = this.m_strCoalSeamName;
                this.CmbLayersName.Text = this.m_strLayerName;
                // Both combos are display-only; this dialog always works on the single layer given
                // at open time.
                this.CmbCoalseamsName.Enabled = false;
                this.CmbLayersName.Enabled = false;
                this.CmbCompare.Items.Clear();
                this.CmbCompare.Items.Add("=");
                this.CmbCompare.Items.Add(">");
                this.CmbCompare.Items.Add("<");
                this.CmbCompare.Items.Add(">=");
                this.CmbCompare.Items.Add("<=");
                this.CmbCompare.Items.Add("<>");
                this.CmbCompare.Items.Add("IS");
                this.CmbCompare.Items.Add("LIKE");
                // Setting the index raises CmbCompare_SelectedIndexChanged, which reloads fields
                // and, through the field combo, the value list.
                this.CmbCompare.SelectedIndex = 0;

                this.CmbFieldCompare.Items.Clear();
                this.CmbFieldCompare.Items.Add("AND");
                this.CmbFieldCompare.Items.Add("OR");
                this.CmbFieldCompare.SelectedIndex = 0;

                // Details view with single full-row selection, so SelectedIndices[0] is the one
                // chosen row and matches an element of m_pArrayFeatureSelected.
                this.lvwSearchOut.View = View.Details;
                lvwSearchOut.MultiSelect = false;
                lvwSearchOut.FullRowSelect = true;
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "查询任意图元时出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returns -1 after showing the error; the combos may be only partly filled at that
                // point.
                return -1;
            }
        }      
        #endregion 公共方法

        #region 控件事件
        /// <summary>
        /// 功能描述	:返回图层字段结构
        /// 创建时间	:2005年6月17日
        /// 最后修改	:2005年9月27日
        /// </summary>
        private void LoadFieldsNameToCbo()
        {
            // Rebuilds the field list from scratch. Its own SelectedIndex change then reloads the
            // value list for the first field.
            this.CmbFieldsName.Items.Clear();
            this.m_FieldNameArr = new string[this.m_Featlayer.FeatureClass.Fields.FieldCount ];
            // When checked, geometry fields (any name containing SHAPE) and OBJECTID are hidden.
            // For example, fields OBJECTID, SHAPE, NAME, DEPTH give combo items [NAME alias, DEPTH
            // alias] and array slots 0 and 1 set to NAME and DEPTH.
            if(this.ChkCField.Checked )
            {
                for (int i = 0; i < this.m_Featlayer.FeatureClass.Fields.FieldCount; i++)
                {
                    IField pField = m_Featlayer.FeatureClass.Fields.get_Field(i);
                    if (pField.Name.ToUpper().Contains("SHAPE") || pField.Name.ToUpper() == "OBJECTID")
                    {
                        continue;
                    }
                    this.CmbFieldsName.Items.Add(pField.AliasName);
                    // The index is the combo position just added, not i, so skipped fields leave
                    // no gaps in the array's front part.
                    this.m_FieldNameArr[this.CmbFieldsName.Items.Count - 1] = pField.Name;
                }
            }
            else
            {
                for (int i = 0; i < this.m_Featlayer.FeatureClass.Fields.FieldCount; i++)
                {
                    IField pField = m_Featlayer.FeatureClass.Fields.get_Field(i);
                    this.CmbFieldsName.Items.Add(pField.AliasName);
                    // With no filtering, combo index and field index are the same.
                    this.m_FieldNameArr[i] = pField.Name;
                }
            }
            if (this.CmbFieldsName.Items.Count > 0)
            {
                // Selecting 0 raises CmbFieldsName_SelectedIndexChanged, which fills CmbValue with
                // that field's values.
                this.CmbFieldsName.SelectedIndex = 0;
            }
        }    

        /// <summary>
        /// 功能描述	:不让更改查询语法
        /// 创建时间	:2005年6月17日
        /// 最后修改	:2005年9月27日
        /// </summary>
        private void RTxtSql_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {  
                // Replacing the key with '\0' swallows typed characters while locked, in addition
                // to the ReadOnly flag set by ChkLockSqltext_CheckedChanged.
                if (this.ChkLockSqltext.Checked)
                {
                    e.KeyChar = '\0';//只读
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 最后修改	:2005年9月27日
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TViewSearchOut_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            FrmSearchResult pFrmSearchMessage = new FrmSearchResult();
            pFrmSearchMessage.Show(this);
        }

        /// <summary>
        /// 功能描述	:返回图层字段中文名
        /// 创建时间	:2005年6月17日
        /// 最后修改	:2005年6月17日
        /// </summary>
        /// <param name="pFLayer"></param>
        /// <param name="FieldID"></param>
        private string GetFLayerChName(IFeatureLayer pFLayer, int FieldID)
        {

            string strChName = pFLayer.FeatureClass.Fields.get_Field(FieldID).AliasName;
            if (strChName.Trim() == "") strChName = pFLayer.FeatureClass.Fields.get_Field(FieldID).Name;
            return strChName;
        }       

        /// <summary>
        /// 功能描述	:选择字段改变时重新加载字段不同的值
        /// 创建时间	:2005年6月17日
        /// 最后修改	:2005年9月27日
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbFieldsName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The value combo is emptied first, so any early return below leaves it empty or
            // partly filled.
            this.CmbValue.Items.Clear();
            this.CmbValue.Text = "";
            // Guards the designer-time and pre-open calls, when no layer has been assigned yet.
            if (this.m_Featlayer == null) return;
            IFeatureLayer pFeatLayer = this.m_Featlayer;
            IFeatureClass pFeatClass = pFeatLayer.FeatureClass;
            IQueryFilter pQueryFilter = new QueryFilterClass();
            string strFieldName = this.m_FieldNameArr[this.CmbFieldsName.SelectedIndex].ToString();
            IFeatureCursor pFeatCursor = null;
            try
            {
                // Asks the data source for the distinct values of the chosen field only, with no
                // where clause, so every stored value is offered.
                pQueryFilter.SubFields = "DISTINCT("+strFieldName+")";
                pQueryFilter.WhereClause ="";
                pFeatCursor = pFeatClass.Search(pQueryFilter, false);
            }
            catch (Exception ex)
            {
                // A field or data source that cannot run the DISTINCT sub-field query leaves the
                // value list empty without a message.
                return;
            }
            if (pFeatCursor == null) 
            {
                return;
            }
            IFeature pFeature;
            IArray pArray = new ArrayClass();
            string strvalue = "";
            try
            {
                pFeature = pFeatCursor.NextFeature();
                while (pFeature != null)
                {
                    try
                    {
                        // Values are formatted through the shared ZipFieldName helper, so the list
                        // shows what that helper returns rather than raw stored values. A failing
                        // conversion counts as blank.
                        strvalue = System.Convert.ToString(FeatureLayerFieldInfoManager.ZipFieldName.GetFeatureFieldValue(pFeature,strFieldName));
                    }
                    catch
                    {
                        strvalue = "";
                    }
                    // Blank values are skipped, and each value is checked against the list before
                    // it is added.
                    if (strvalue.Trim() != "")
                    {
                        if (!this.CmbValue.Items.Contains(strvalue))
                        {
                            this.CmbValue.Items.Add(strvalue.Trim());
                        }
                    }
                    pFeature = pFeatCursor.NextFeature();
                }

            }
            catch (Exception ex)
            {
                // An error while reading stops the loop and keeps whatever values were already
                // added.
                return;
            }
            if (this.CmbValue.Items.Count > 0)
                this.CmbValue.SelectedIndex = 0;
        }  
        /// <summary>
        /// 功能描述	:语法检查
        /// 创建时间	:2005年6月15日
        /// 最后修改	:2005年7月12日
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void BtnQuerryInfo_Click(object sender, EventArgs e)
        {
            // Runs the current clause against the layer and reads at most one feature. An
            // exception is reported as a syntax failure, and an empty clause matches all features.
            try
            {
                IQueryFilter pQueryFilter = new QueryFilterClass();
                pQueryFilter.WhereClause = m_strSqlQuery;
                IFeatureCursor pFeatCursor = this.m_Featlayer.Search(pQueryFilter, false);
                IFeature pFeature = pFeatCursor.NextFeature();
                if (pFeature != null)
                {
                    MessageBox.Show("语法检查成功");
                }
                else
                {
                    MessageBox.Show("语法检查成功,但查询到0个图元");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("语法检查失败" + ex.Message);
            }

        }

        /// <summary>
        /// 功能描述	:转义查询值中的单引号
        /// </summary>
        private static string EscapeSqlText(string strValue)
        {
            // Doubles single quotes so a value can sit inside '...' literals. For example, a'b
            // becomes a''b; null passes through unchanged.
            return strValue == null ? null : strValue.Replace("'", "''");
        }

        /// <summary>
        /// 功能描述	:增加查询条件
        /// 创建时间	:2005年6月17日
        /// 最后修改	:2005年7月12日
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddSql_Click(object sender, EventArgs e)
        {
            // The first condition has no leading AND/OR; later ones are joined with the connective
            // chosen in CmbFieldCompare.
            if (this.m_strSqlQuery == "")
            {
                switch (this.CmbCompare.Text.Trim())
                {
                    case ">":
                    case "<":
                    case "=":
                    case ">=":
                    case "<=":
                    case "<>":
                        // Comparison operators get no spaces and a quoted value. For example,
                        // field NAME, "=" and value v give NAME='v'. The value first passes
                        // through GetFeatureFieldCodeValue for that field, and then through
                        // EscapeSqlText.
                        this.m_strSqlQuery = this.m_FieldNameArr[this.CmbFieldsName.SelectedIndex] + this.CmbCompare.Text.Trim() +"'"+ EscapeSqlText(FeatureLayerFieldInfoManager.ZipFieldName.GetFeatureFieldCodeValue(this.m_FieldNameArr[this.CmbFieldsName.SelectedIndex], this.CmbValue.Text.Trim())) + "'";
                        break;
                    case "LIKE":
                        // LIKE wraps the value in % on both sides, giving a contains-match. For
                        // example: NAME LIKE '%v%'.
                        this.m_strSqlQuery = this.m_FieldNameArr[this.CmbFieldsName.SelectedIndex] + " " + this.CmbCompare.Text.Trim() + " '%" + EscapeSqlText(FeatureLayerFieldInfoManager.ZipFieldName.GetFeatureFieldCodeValue(this.m_FieldNameArr[this.CmbFieldsName.SelectedIndex], this.CmbValue.Text.Trim())) + "%'";
                        break;
                    case "IS":
                        // IS puts the value in unquoted, so it reads NAME IS NULL or NAME IS NOT
                        // NULL.
                        this.m_strSqlQuery = this.m_FieldNameArr[this.CmbFieldsName.SelectedIndex] + " " + this.CmbCompare.Text.Trim() + " " + this.CmbValue.Text.Trim();
                        break;
                }
            }
            else
            {
                switch (this.CmbCompare.Text.Trim())
                {
                    case ">":
                    case "<":
                    case "=":
                    case ">=":
                    case "<=":
                    case "<>":
                        // Appending: an existing clause NAME='a' with OR, DEPTH and ">" and value
                        // 5 becomes NAME='a' OR DEPTH>'5'.
                        this.m_strSqlQuery = this.m_strSqlQuery + " " + this.CmbFieldCompare.Text.Trim() + " " + this.m_FieldNameArr[this.CmbFieldsName.SelectedIndex] + this.CmbCompare.Text.Trim() + "'" + EscapeSqlText(FeatureLayerFieldInfoManager.ZipFieldName.GetFeatureFieldCodeValue(this.m_FieldNameArr[this.CmbFieldsName.SelectedIndex], this.CmbValue.Text.Trim())) + "'";
                        break;
                    case "LIKE":
                        this.m_strSqlQuery = this.m_strSqlQuery + " " + this.CmbFieldCompare.Text.Trim() + " " + this.m_FieldNameArr[this.CmbFieldsName.SelectedIndex] + " " + this.CmbCompare.Text.Trim() + " '%" + EscapeSqlText(FeatureLayerFieldInfoManager.ZipFieldName.GetFeatureFieldCodeValue(this.m_FieldNameArr[this.CmbFieldsName.SelectedIndex], this.CmbValue.Text.Trim())) + "%'";
                        break;
                    case "IS":
                        this.m_strSqlQuery = this.m_strSqlQuery + " " + this.CmbFieldCompare.Text.Trim() + " " + this.m_FieldNameArr[this.CmbFieldsName.SelectedIndex] + " " + this.CmbCompare.Text.Trim() + " " + this.CmbValue.Text.Trim();
                        break;
                }
            }
            // Setting the text also runs RTxtSql_TextChanged, which writes the trimmed text back
            // into m_strSqlQuery.
            this.RTxtSql.Text = this.m_strSqlQuery;
        }   

        /// <summary>
        /// 功能描述	:清空查询语法
        /// 创建时间	:2005年6月17日
        /// 最后修改	:2005年7月12日
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClear_Click(object sender, EventArgs e)
        {
            // The field is cleared directly as well as through the text box's TextChanged, so the
            // two stay equal.
            this.m_strSqlQuery = "";
            this.RTxtSql.Text = "";
        }       

        /// <summary>
        /// 功能描述	:只读
        /// 创建时间	:2005年6月17日
        /// 最后修改	:2005年9月27日
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChkLockSqltext_CheckedChanged(object sender, EventArgs e)
        {
            // The box starts read-only and the checkbox starts checked, so the two begin in step.
            RTxtSql.ReadOnly = ChkLockSqltext.Checked ;
        }       
             
        /// <summary>
        /// 功能描述	:查询
        /// 创建时间	:2005年6月16日
        /// 最后修改	:2005年9月27日
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSearch_Click(object sender, EventArgs e)
        {
            // Snapshot the field layout used for this search. The result form gets these, not the
            // live array, which a later field reload replaces.
            m_FieldNameArrLastTime = m_FieldNameArr;
            m_FieldCount = this.CmbFieldsName.Items.Count;
            // Output is enabled from the first search on, even when it finds nothing.
            this.BtnOutResult.Enabled = true;
            // The zoom menu waits for a new row click, because the previous row indices refer to
            // the old results.
            tlmZoomToFeature.Enabled = false;
            // A fresh array replaces the old one, so row i of the list view is always element i
            // here.
            this.m_pArrayFeatureSelected = new ArrayClass();
            try
            {
                this.lvwSearchOut.Items.Clear();
                //添加表头
                AddHeaderToLv();
              //显示表记录
                ListViewItem pItem;
                IFeature pFeature = null;
                IQueryFilter pQueryFilter = new QueryFilterClass();
                pQueryFilter.WhereClause = this.m_strSqlQuery;
                IFeatureCursor pFeatCursor = this.m_Featlayer.Search(pQueryFilter,false);
                pFeature = pFeatCursor.NextFeature();
                while (pFeature != null)
                {
                    // Column 0 is the first listed field; a null value object is shown as the text
                    // "null".
                    if (pFeature.get_Value(pFeature.Fields.FindField(m_FieldNameArr[0])) != null)
                    {
                        pItem = this.lvwSearchOut.Items.Add(FeatureLayerFieldInfoManager.ZipFieldName.GetFeatureFieldValue(pFeature, m_FieldNameArr[0]));
                    }
                    else
                    {
                        pItem = this.lvwSearchOut.Items.Add("null");
                    }
                    // The remaining columns follow the combo order up to its item count, matching
                    // the headers from AddHeaderToLv.
                    for (int k = 1; k < this.CmbFieldsName.Items.Count; k++)
                    {
                        if (pFeature.get_Value(pFeature.Fields.FindField(m_FieldNameArr[k])) != null)
                        {
                            pItem.SubItems.Add(FeatureLayerFieldInfoManager.ZipFieldName.GetFeatureFieldValue(pFeature, m_FieldNameArr[k]));
                        }
                        else
                        {
                            pItem.SubItems.Add("null");
                        }
                    }
                    // Features are stored in the same order as the rows are added, which lets the
                    // row index pick the feature later.
                    this.m_pArrayFeatureSelected.Add(pFeature);
                    pFeature = pFeatCursor.NextFeature();
                }
                
            }
            catch (Exception ex)
            {
                // On failure, the rows and features added so far stay in place.
                MessageBox.Show("查询失败" + ex.Message);
            }
        }

        /// <summary>
        /// 功能描述	:添加表头
        /// 创建时间	:2005年9月24日
        /// 最后修改	:2005年9月27日
        /// </summary>
        private void AddHeaderToLv()
        {
            this.lvwSearchOut.Columns.Clear();
            for (int i = 0; i < this.CmbFieldsName.Items.Count; i++)
            {
                // Looks the field up by its real name so the header shows the alias. Every column
                // is a fixed 120 pixels wide.
                IField pField = this.m_Featlayer.FeatureClass.Fields.get_Field(this.m_Featlayer.FeatureClass.Fields.FindField(this.m_FieldNameArr[i]));
                this.lvwSearchOut.Columns.Add(pField.AliasName, 120, HorizontalAlignment.Left);
            }
        }

        /// <summary>
        /// 功能描述	:退出
        /// 创建时间	:2005年6月17日
        /// 最后修改	:2005年9月27日
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnExit_Click(object sender, EventArgs e)
        {
            IActiveView pActiveView = this.m_Map as IActiveView;
            // Refreshing the selection draw phase both before and after clearing makes the map
            // redraw the highlighted features as unselected before the dialog closes.
            pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeoSelection, null, null);
            m_Map.ClearSelection();
            pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeoSelection, null, null);
            this.Close();
        }

        /// <summary>
        /// 功能描述	:输出
        /// 创建时间	:2005年6月19日
        /// 最后修改	:2005年9月27日
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOutResult_Click(object sender, EventArgs e)
        {
            // Null only before the first search. The chosen row, or row 0 when none is chosen,
            // tells the result form which feature to start from.
            if (this.m_pArrayFeatureSelected != null)
            {
                if (this.lvwSearchOut.SelectedIndices.Count > 0)
                {
                    FrmSearchResult.ExecuteSearchResult(this.m_pArrayFeatureSelected, lvwSearchOut.SelectedIndices[0], this.m_FieldNameArrLastTime, this.m_FieldCount, this.m_Featlayer, this.m_Map, this.m_ParentForm);
                }
                else
                {
                    FrmSearchResult.ExecuteSearchResult(this.m_pArrayFeatureSelected, 0, this.m_FieldNameArrLastTime, this.m_FieldCount, this.m_Featlayer, this.m_Map, this.m_ParentForm);
                }
            }

        }        

        /// <summary>
        /// 最后修改	:2005年9月27日
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RTxtSql_TextChanged(object sender, EventArgs e)
        {
            // Keeps m_strSqlQuery equal to the trimmed box text, so edits made while unlocked
            // become the clause used by check and search.
            this.m_strSqlQuery = this.RTxtSql.Text.Trim();
        }

        private void lvwSearchOut_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a click on a row counts. A click on empty list space keeps the current
            // selection and the menu state.
            ListViewHitTestInfo pInfo = this.lvwSearchOut.HitTest(e.Location);
            if (pInfo.Item != null)//选中要素
            {
                this.tlmZoomToFeature.Enabled = true; 
                // Relies on the row index matching m_pArrayFeatureSelected, as built in
                // BtnSearch_Click.
                IFeature pFeature = (IFeature)this.m_pArrayFeatureSelected.get_Element(pInfo.Item.Index);
                // The map selection is cleared first, so exactly this one feature is highlighted
                // on this layer.
                m_Map.ClearSelection();
                IActiveView pActiveView = m_Map as IActiveView;
                pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeoSelection, null, null);
                m_Map.SelectFeature(this.m_Featlayer, pFeature);
                pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeoSelection, null, null);
            }
        }

        private void ChkCField_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Reloading changes which fields the combo indices refer to, so the built clause
                // is also cleared and conditions start fresh.
                LoadFieldsNameToCbo();
                this.RTxtSql.Text = "";
                this.m_strSqlQuery = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "返回图层字段结构错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CmbCompare_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching operators discards the typed value, because comparison and IS take
            // different kinds of value.
            this.CmbValue.Text = "";
            switch (this.CmbCompare.Text.Trim())
            {
                case ">":
                case "<":
                case "=":
                case ">=":
                case "<=":
                case "<>":
                case "LIKE":
                    // Comparison operators reload the fields, which resets the field choice to the
                    // first field and refills its value list.
                    LoadFieldsNameToCbo();
                    break;
                case "IS":
                    // IS offers only NULL and NOT NULL, which BtnAddSql_Click inserts without
                    // quotes.
                    this.CmbValue.Items.Clear();
                    this.CmbValue.Items.Add("NULL");
                    this.CmbValue.Items.Add("NOT NULL");
                    // A field must be selected, because BtnAddSql_Click indexes m_FieldNameArr
                    // with the field combo's SelectedIndex.
                    if (this.CmbFieldsName.SelectedIndex < 0 && this.CmbFieldsName.Items.Count > 0)
                    {
                        this.CmbFieldsName.SelectedIndex = 0;
                    }
                    break;
            }
        }

        private void tlmZoomToFeature_Click(object sender, EventArgs e)
        {
            if (this.lvwSearchOut.SelectedItems.Count > 0)
            {
                IFeature pFeature = (IFeature)this.m_pArrayFeatureSelected.get_Element(this.lvwSearchOut.SelectedIndices[0]);
                IGeometry pGeometry = pFeature.Shape;
                IEnvelope pEnvelope = pGeometry.Envelope;
                IActiveView pView = this.m_Map as IActiveView;
                // The margin is a twentieth of the full extent on each axis. For example, with a
                // full extent 2000 wide and 1000 high, 100 and 50 are added on each side. This
                // also gives a point feature's empty envelope a usable size.
                double dblSpaceX = pView.FullExtent.Width / 20d;
                double dblSpaceY = pView.FullExtent.Height / 20d;
                // With asRatio false, the expansion is additive: each side moves out by the given
                // distance.
                pEnvelope.Expand(dblSpaceX, dblSpaceY, false);
                pView.Extent = pEnvelope;
                pView.Refresh();
            }
        }

        private void CmbCoalseamsName_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
       #endregion 控件事件



    }

}
