/*
 * Lists the features of one feature layer in a read-only grid and edits the selected feature's
 * attributes in a property grid, while keeping the grid, the map selection and other editor
 * components in step through a shared editor bus. EditLayerProperty closes any editor already
 * owned by the parent window, builds a new form, sets CurEditorBus (which subscribes six bus
 * events) and attaches the form before showing it; Load then builds the field manager, the
 * property grid and the DataTable. grdFeaturesInfo_Click is the central path: save, delete, sort
 * and most bus handlers end by calling it to reload the property grid and re-highlight the
 * feature. m_pCurEditedFeature and m_SelectRowIdx hold the current feature and row that these
 * methods share.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using XtremePropertyGrid;
using IXVOTEC.MSRP.MSRPCommonSupportLib;
using IXVOTEC.MSRP.CommonUI;
using IXVOTEC.MSRP.CommonUI.SimpleReport;
using IXVOTEC.MSRP.GGMS.GGMSSupport;
namespace IXVOTEC.MSRP.EditorFramework
{
    public partial class frmLayerPropertyEditor : Form, ILayerAttributeEditor, IEditorComponent
    {
        /// <summary>
        /// Keeps the layer, the view and the view's focus map for later refreshes and selection
        /// changes; if the layer or its feature class is null, the exception is logged and the form
        /// is still built.
        /// </summary>
        public frmLayerPropertyEditor(IActiveView pActiveView, IFeatureLayer pFeatureLayer)
        {
            // Creates the controls first, so the title set below replaces the designer's Text.
            InitializeComponent();
            try
            {
                m_pFeatureLayer = pFeatureLayer;
                m_pActiveView = pActiveView;
                m_pMap = pActiveView.FocusMap;
                this.Text = "图层属性编辑器-" + pFeatureLayer.FeatureClass.AliasName;
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }
        IFeatureLayer m_pFeatureLayer;
        IMap m_pMap;
        IActiveView m_pActiveView;
        /// <summary>
        /// Grid row index of the feature being edited; tlbSave_Click uses it to find the bound
        /// DataRowView, and it is -1 after the bus selects a feature from another layer.
        /// </summary>
        int m_SelectRowIdx = 0;
        /// <summary>
        /// Backing field for IsActived.
        /// </summary>
        bool m_IsActived = false;
        //记录当前要编辑的图元
        IFeature m_pCurEditedFeature = null;
        /// <summary>
        /// Created in Load rather than in the constructor, so it is null until the form loads; it
        /// fills the property grid and supplies the field list that becomes the DataTable's
        /// columns.
        /// </summary>
        LayerFieldInfoManager m_CurManagePropManager = null;
        /// <summary>
        /// Assigned only through CurEditorBus so that the event subscriptions follow the value.
        /// </summary>
        IEditorBus m_CurEditorBus = null;
        //打开编辑框
        public static void EditLayerProperty( IActiveView pActiveView, IFeatureLayer pFeatureLayer, IEditorBus CurEditorBus, IWin32Window ParentForm)
        {
            try
            {
              // ParentForm must be a Form, or the loop throws and the message box shows the error;
              // every owned form whose Name matches (case-insensitive) is closed, so each parent
              // keeps one editor open.
              System.Windows.Forms.Form ParentFormObj = ParentForm as System.Windows.Forms.Form;
              foreach (Form frmExistForm in ParentFormObj.OwnedForms)
              {
                  if (frmExistForm.Name.ToUpper()== "frmLayerPropertyEditor".ToUpper())
                      frmExistForm.Close();
              }
                // CurEditorBus is set before AttachComponent and Show, so the bus handlers are
                // subscribed before Load runs and before any bus event can reach the form.
                frmLayerPropertyEditor CurForm = new frmLayerPropertyEditor(pActiveView, pFeatureLayer);
                CurForm.CurEditorBus = CurEditorBus;
                CurEditorBus.AttachComponent(CurForm, true);
                // Showing with an owner puts the form in ParentForm.OwnedForms, which is where the
                // loop above finds it next time.
                CurForm.Show(ParentForm);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        
        #region "窗体事件"
        private void frmLayerPropertyEditor_Load(object sender, EventArgs e)
        {
            try
            {
                // InitManagePropGrid must run before LoadFeaturesInfoToGrid, because it fills the
                // field list that supplies the grid's columns.
                m_CurManagePropManager = new LayerFieldInfoManager(this.progrdFeatureInfo);
                ////对管理属性表进行填充
                m_CurManagePropManager.InitManagePropGrid(m_pFeatureLayer);
                //加载当前选中图元到datagreed
                LoadFeaturesInfoToGrid();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        
        private void frmLayerPropertyEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // With no tool active, or a tool that is not an ItoolExtension, the map selection
                // is cleared and the selection layer repainted both before and after clearing;
                // with such a tool active, the selection is left as it is.
                if (m_CurEditorBus.CurEditMapCtrl.CurrentTool == null || !(m_CurEditorBus.CurEditMapCtrl.CurrentTool is ItoolExtension))
                {
                    m_pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeoSelection, null, null);
                    m_pMap.ClearSelection();
                    m_pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeoSelection, null, null);
                }
                // Runs whichever branch was taken, so the bus drops this form when it closes.
                m_CurEditorBus.UnAttachComponent(this);
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }
       

        private void grdFeaturesInfo_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns without changing the current feature when no row is selected or the
                // first cell is null or empty, for example when the grid has no rows.
                if (grdFeaturesInfo.SelectedRows.Count < 1 ||grdFeaturesInfo.SelectedRows[0].Cells[0].Value==null || grdFeaturesInfo.SelectedRows[0].Cells[0].Value.ToString()=="")
                {
                    return;
                }
                m_SelectRowIdx = grdFeaturesInfo.SelectedRows[0].Index;
                // The feature object comes from the last column by index, the hidden 图元 column
                // that LoadFeaturesInfoToGrid adds after all field columns; adding a column after
                // it would break this cast.
                IFeature pNewFeature =(IFeature) grdFeaturesInfo.SelectedRows[0].Cells[grdFeaturesInfo.ColumnCount-1].Value;
                // A bus state of None is mapped to Feature, and any other state is passed on
                // unchanged.
                EnumFeatureSelectedState eEnumFeatureSelectedState;
                //提出状态取值
                if (m_CurEditorBus.CurCmdFeatureSelectedState == EnumFeatureSelectedState.None)
                {
                    eEnumFeatureSelectedState = EnumFeatureSelectedState.Feature;
                }
                else
                {
                    eEnumFeatureSelectedState = m_CurEditorBus.CurCmdFeatureSelectedState;
                }
                //清除上次高亮显示对象
                m_CurEditorBus.RaiseEditedFeatureChanged(this, pNewFeature, m_pCurEditedFeature, eEnumFeatureSelectedState);
                // The repaint area is the union of the old and the new feature's extents, so both
                // the old and the new highlight are redrawn; for example, an old extent
                // (0,0)-(10,10) and a new one (20,5)-(30,15) give (0,0)-(30,15).
                IEnvelope ToRefreshEnvelope = null;
                if (m_pCurEditedFeature != null)
                    ToRefreshEnvelope = m_pCurEditedFeature.Extent;
                if (ToRefreshEnvelope != null)
                    ToRefreshEnvelope.Union(pNewFeature.Extent);
                else
                    ToRefreshEnvelope = pNewFeature.Extent;
                // Updated only after the bus event, so listeners receive the previous feature as
                // pOldFeat.
                m_pCurEditedFeature = pNewFeature;
                //加载属性信息
                m_CurManagePropManager.LoadManageFieldValue(pNewFeature);
                // Repainting before and after the selection change lets the old highlight
                // disappear and the new one appear in the same area.
                m_pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeoSelection, null, ToRefreshEnvelope);
                //刷新地图选择集并高化选择集
                m_pActiveView.FocusMap.ClearSelection();
                // The layer must implement IFeatureSelection; the new feature becomes the only
                // selected feature on the map.
                IFeatureSelection pFeatSel = (IFeatureSelection)m_pFeatureLayer;
                pFeatSel.Add(pNewFeature);
                m_pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeoSelection, null, ToRefreshEnvelope);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        //表格升序或者降序后，刷新地图高亮
       private  void grdFeaturesInfo_Sorted(object sender, EventArgs e)
        {
            // Sorting moves rows, so running the click again brings m_SelectRowIdx to the selected
            // row's new index, which tlbSave_Click depends on.
            grdFeaturesInfo_Click(this, new System.EventArgs());
        }
       /// <summary>
       /// Builds one column per non-null LayerFieldInfo, named by FieldChName in the list's order,
       /// plus a last hidden object column 图元 that holds each row's feature; two fields with the
       /// same FieldChName, or one named 图元, would make Columns.Add throw.
       /// </summary>
       private void LoadFeaturesInfoToGrid()
       {
            //初始化datatable表
           DataTable dbTable = new DataTable();
           
               foreach (LayerFieldInfo FieldItem in m_CurManagePropManager.CureLayerFieldList.Values)
               {
                   if (FieldItem == null)
                   { continue; }
                   dbTable.Columns.Add(FieldItem.FieldChName);
               }
           //添加一列存储当前对象，多一列来装对象
           dbTable.Columns.Add("图元", typeof(object));
           // The manager fills the rows, so the column order here must match the order it writes
           // values in.
           m_CurManagePropManager.LoadFeatueFieldValueToDataGridView(dbTable);
           this.grdFeaturesInfo.DataSource = dbTable;
           grdFeaturesInfo.Columns["图元"].Visible = false;
       }
        //初始化属性表格的字段
       private void InitProgrdField(IFeatureLayer pFeaturelayer)
       {
           // Places all editable fields under one expanded category.
           PropertyGridItem piRoot = this.progrdFeatureInfo.AddCategory("属性");
           piRoot.Expanded = true;
           for (int i = 0; i < pFeaturelayer.FeatureClass.Fields.FieldCount; i++)
           {
               // Skips every field whose upper-cased name contains SHAPE, which covers the
               // geometry field and any other field with that text in its name.
               if (!this.m_pFeatureLayer.FeatureClass.Fields.get_Field(i).Name.ToUpper().Contains("SHAPE"))
               {
                   //根据数据类型指定数据控件类型
                   XtremePropertyGrid.PropertyItemType eItemType = ConvertEsriFieldTypeToPropertyItemType(pFeaturelayer.FeatureClass.Fields.get_Field(i));
                   // Each item is labelled with the field's alias and starts with an empty value.
                   piRoot.AddChildItem(eItemType, pFeaturelayer.FeatureClass.Fields.get_Field(i).AliasName, "");
               }
           }
       }
       //转化字段的数据类型到属性编辑表格的类型
       private XtremePropertyGrid.PropertyItemType ConvertEsriFieldTypeToPropertyItemType(IField pField)
       {
           // Double and Single map to a double item; Integer, SmallInteger and OID map to a number
           // item; String to a string item; Date to a date item; any other type falls back to a
           // string item.
           switch (pField.Type)
           {
               case esriFieldType.esriFieldTypeDouble:
                   return PropertyItemType.PropertyItemDouble;
               case esriFieldType.esriFieldTypeInteger:
                   return PropertyItemType.PropertyItemNumber;
               case esriFieldType.esriFieldTypeSingle:
                   return PropertyItemType.PropertyItemDouble;
               case esriFieldType.esriFieldTypeSmallInteger:
                   return PropertyItemType.PropertyItemNumber;
               case esriFieldType.esriFieldTypeString:
                   return PropertyItemType.PropertyItemString;
               case esriFieldType.esriFieldTypeDate:
                   return PropertyItemType.PropertyItemDate;
               case esriFieldType.esriFieldTypeOID:
                   return PropertyItemType.PropertyItemNumber;
               default:
                   return PropertyItemType.PropertyItemString;
           }  
       }
       //清除属性区域的数据
       private void ClearManagePropInfo()
       {
            IDataset pDataSet = m_CurEditorBus.CurEditorControllerUI.CurEditedFeatLayer?.FeatureClass as IDataset;
            string sName = pDataSet?.BrowseName;
            if (m_CurEditorBus != null && m_CurEditorBus.CurEditorControllerUI != null)
            m_CurManagePropManager.InitManagePropGrid(m_CurEditorBus.CurEditorControllerUI.CurEditedFeatLayer);
            progrdFeatureInfo.Enabled = false; 
       }
        #endregion

        #region "按钮事件"
        //保存操作
        private void tlbSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing to save until a row has been clicked or a feature chosen through the
                // bus.
                if (m_pCurEditedFeature == null)
                {
                    MessageBox.Show("当前选择图元为空!", "系统提示", MessageBoxButtons.OK);
                    return;
                }
                //更新属性
                if (!m_CurManagePropManager.UpdateManageFieldValue(m_CurEditorBus.CurEditorControllerUI.CurWorkspaceEdit))
                {
                    MessageBox.Show("保存属性失败!", "系统提示", MessageBoxButtons.OK);
                    return;
                }
                // Copies the saved feature's values into the row at m_SelectRowIdx, so that index
                // must still point at the edited feature's row.
                m_CurManagePropManager.UpdateFeatureValueToDataTable(grdFeaturesInfo.Rows[m_SelectRowIdx].DataBoundItem as DataRowView, m_pCurEditedFeature);
                grdFeaturesInfo.DataSource = grdFeaturesInfo.DataSource;
                //刷下属性
                grdFeaturesInfo_Click(this, new System.EventArgs());
                //通知对象更新了

                m_CurEditorBus.RaiseManagePropUpdated(this, m_pCurEditedFeature);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        //定位图元操作
        private void tlmZoomToFeature_Click(object sender, EventArgs e)
        {
            try
            {
                // With no current feature, the grid's selected row is tried first; only if that
                // also gives nothing is the message shown.
                if (m_pCurEditedFeature == null)
                {
                    grdFeaturesInfo_Click(this, new System.EventArgs());
                    if (m_pCurEditedFeature == null)
                    {
                        MessageBox.Show("当前选择图元为空!", "系统提示", MessageBoxButtons.OK);
                        return;
                    }
                }
                IGeometry pGeo = m_pCurEditedFeature.Shape;
                IEnvelope pEnvelop = pGeo.Envelope;
                // With asRatio false the envelope grows by a fixed amount on each side, 1% of the
                // full extent's width and height; for a full extent 5000 wide, 50 units are added
                // left and right, which also gives a point feature a visible area.
                pEnvelop.Expand(m_pActiveView.FullExtent.Width / 100, m_pActiveView.FullExtent.Height / 100, false);
                // Setting the map control's extent zooms the map to the padded envelope.
                m_CurEditorBus.CurEditMapCtrl.Extent = pEnvelop;
            }
            catch (System.Exception)
            {

            }
        }
        //删除图元操作
        private void tlbDelete_Click(object sender, EventArgs e)
        {
            // Returns silently when no feature is current, for example after the last row was
            // deleted.
            if (m_pCurEditedFeature == null)
            {
                return;
            }
            try
            {
                //保存要刷新的区域
                IEnvelope ReFreshEnvelope = m_pCurEditedFeature.Extent;
                IFeature pDeletedFeat = m_pCurEditedFeature;
                // With asRatio true the envelope is scaled around its center to 120% of its size;
                // a 100×50 extent becomes 120×60.
                ReFreshEnvelope.Expand(1.2, 1.2, true);
                //调用编辑器删除endit命令
                m_CurEditorBus.CurEditorControllerUI.CurWorkspaceEdit.StartEditOperation();
                m_pCurEditedFeature.Delete();
                m_CurEditorBus.CurEditorControllerUI.CurWorkspaceEdit.StopEditOperation();
                //清空当前地图的选择集
                m_pActiveView.FocusMap.ClearSelection();
                //清除图形容器中对象
                m_pActiveView.GraphicsContainer.DeleteAllElements();
                //刷新对象删除后的影响区域
                m_pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeography | esriViewDrawPhase.esriViewGeoSelection | esriViewDrawPhase.esriViewGraphics | esriViewDrawPhase.esriViewGraphicSelection, null, ReFreshEnvelope);
                //清空datatable的对象
                DataTable dt = grdFeaturesInfo.DataSource as DataTable;
                // The filter needs a column named OID among the field columns and compares its
                // value as text; matching rows drop out of the bound view, so the grid's row count
                // shrinks.
                DataRow[] rows = dt.Select("OID='" + m_pCurEditedFeature.OID.ToString() + "'");
                foreach(DataRow row in rows)
                {
                    row.Delete();
                }
                // Resets the property grid so it no longer shows the deleted feature's values.
                m_CurManagePropManager.InitManagePropGrid(m_pFeatureLayer);
                //清空属性表中值获取选择行
                if (grdFeaturesInfo.Rows.Count == 0)
                {
                    tlbDel.Enabled = false;
                    RightButtonMenu.Items[1].Enabled = false;
                    m_pCurEditedFeature = null;
                }
                // The next current feature is the row that stays selected or, when none is
                // selected, the first row.
                if (grdFeaturesInfo.SelectedRows.Count > 0)
                {
                    m_SelectRowIdx = grdFeaturesInfo.SelectedRows[0].Index;
                    m_pCurEditedFeature = (IFeature)grdFeaturesInfo.Rows[m_SelectRowIdx].Cells["图元"].Value;
                }
                else  //如果用户删掉的是排序里面最后一行而没有用户选择第一行的情况
                {
                    m_SelectRowIdx = 0;
                    if (grdFeaturesInfo.Rows.Count > 0)
                    {
                        grdFeaturesInfo.Rows[m_SelectRowIdx].Selected = true;
                        m_pCurEditedFeature = (IFeature)grdFeaturesInfo.Rows[m_SelectRowIdx].Cells["图元"].Value;
                    }
                }
                // Loads the new current row into the property grid and the map; with zero rows the
                // click's guard returns at once.
                grdFeaturesInfo_Click(this, new System.EventArgs());
                //发送对象已经删除的消息
                m_CurEditorBus.RaiseEditedFeatureDeleted(this, pDeletedFeat);
            }
            catch (System.Exception ex)
            {
                m_CurEditorBus.CurEditorControllerUI.CurWorkspaceEdit.AbortEditOperation();
                MessageBox.Show(ex.Message);
            }
        }
        //退出编辑管理信息窗口
        private void tlbClose_Click(object sender, System.EventArgs e)
        {
            // Closing runs frmLayerPropertyEditor_FormClosing, which clears the selection and
            // detaches the form from the bus.
            Close();
        }
        //导出表格信息
        private void tlbExport_Click(object sender, System.EventArgs e)
        {
            // Exports the grid as currently shown, under the title 图元查询结果.
            SimpleReport.ExportReport(this.grdFeaturesInfo, "图元查询结果");
        }
        //打印按钮点击事件
		private void tlbPrint_Click(object sender, System.EventArgs e)
        {
            SimpleReport.PreviewReport(this.grdFeaturesInfo, "图元查询结果");
        }
        //表头筛选按钮
        private void tlbHeader_Click(object sender, System.EventArgs e)
        {
            // Lets the user choose which grid columns are visible.
            frmGrdColSelect.GridColSelect(grdFeaturesInfo, this);
        }
        //查询按钮
        private void tlbFilter_Click(object sender, System.EventArgs e)
        {
            // Filters the grid's rows through frmFilterRow.
            frmFilterRow.FilterRow(this, grdFeaturesInfo);
        }
        //更新分类编码点击事件
        private void tsbUpdateClassCode_Click(object sender, EventArgs e)
        {
            try
            {
                //逐个图元计算并保存组合分类编码(图层无分类编码字段时不变),再重新加载表格
                IFeatureCursor pFeatureCursor = m_pFeatureLayer.Search(null, false);
                for (IFeature pFeature = pFeatureCursor.NextFeature(); pFeature != null; pFeature = pFeatureCursor.NextFeature())
                    m_CurManagePropManager.CalcAndSaveCombinClassCode(m_CurEditorBus.CurEditorControllerUI.CurWorkspaceEdit, pFeature);
                // Rebuilds the grid so the newly computed codes appear.
                LoadFeaturesInfoToGrid();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        //高级查询急点击事件
        private void tlbAdQuery_Click(object sender, EventArgs e)
        {
            // The layer is null after the bus switches to no layer, and then the search is not
            // opened.
            if (m_pFeatureLayer != null)
                FrmSearchAnyOnOneLayer.ExcuteAnyOneLayerSearch(m_pFeatureLayer, m_pActiveView.FocusMap, m_CurEditorBus.CurEditorControllerUI.CurEditedCoalSeamCode, this);
        }
        #endregion      

        #region "相应系统事件"
        void CurEditorBus_OnFeatureDeleted(IFeature pDeletedFeat)
        {
            try
            {
                // Acts only when the bus's current command layer has the same alias as this form's
                // layer, compared case-insensitively; two layers that share an alias are treated
                // as the same layer.
                if (m_pFeatureLayer.FeatureClass.AliasName.ToUpper() != m_CurEditorBus.CurCmdEditedFeatureLayer.FeatureClass.AliasName.ToUpper())
                    return;
                // Same row removal and reselection as tlbDelete_Click, but without editing the
                // workspace or the map; if the row is already gone, Select returns no rows.
                DataTable dt = grdFeaturesInfo.DataSource as DataTable;
                DataRow[] rows = dt.Select("OID='" + pDeletedFeat.OID.ToString() + "'");
                foreach (DataRow row in rows)
                { row.Delete(); }
                if (grdFeaturesInfo.Rows.Count == 0)
                {
                    tlbDel.Enabled = false;
                    RightButtonMenu.Items[1].Enabled = false;
                    m_pCurEditedFeature = null;
                }
                if (grdFeaturesInfo.SelectedRows.Count > 0)
                {
                    m_SelectRowIdx = grdFeaturesInfo.SelectedRows[0].Index;
                    m_pCurEditedFeature = (IFeature)grdFeaturesInfo.Rows[m_SelectRowIdx].Cells["图元"].Value;
                }
                else  //如果用户删掉的是排序里面最后一行而没有用户选择第一行的情况
                {
                    m_SelectRowIdx = 0;
                    if (grdFeaturesInfo.Rows.Count > 0)
                    {
                        grdFeaturesInfo.Rows[m_SelectRowIdx].Selected = true;
                        m_pCurEditedFeature = (IFeature)grdFeaturesInfo.Rows[m_SelectRowIdx].Cells["图元"].Value;
                    }
                }
                // Loads whichever row ended up selected into the property grid and the map.
                grdFeaturesInfo_Click(this, new System.EventArgs());
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);

            }

        }

        void CurEditorBus_OnEditedFeatureChanged(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geodatabase.IFeature pNewFeat, ESRI.ArcGIS.Geodatabase.IFeature pOldFeat, EnumFeatureSelectedState eEnumFeatureSelectedState)
        {
            try
            {
                // A null feature or a feature from another layer clears the grid's selection, sets
                // the row index to -1 and clears the current feature, so tlbSave_Click then stops
                // at its null check.
                if (pNewFeat == null || m_pFeatureLayer.FeatureClass.AliasName.ToUpper() != m_CurEditorBus.CurCmdEditedFeatureLayer.FeatureClass.AliasName.ToUpper())
                {
                    m_SelectRowIdx = -1;
                    grdFeaturesInfo.ClearSelection();
                    m_pCurEditedFeature = null;
                }
                else
                {
                    // Finds the row by a linear scan comparing the OID of each row's stored
                    // feature; if none matches, the selection stays as it was and the click below
                    // reloads it.
                    for (int i = 0; i < grdFeaturesInfo.Rows.Count; i++)
                    {
                        IFeature pFeature = (IFeature)grdFeaturesInfo.Rows[i].Cells["图元"].Value;
                        if (pFeature.OID == pNewFeat.OID)
                        {
                            grdFeaturesInfo.Rows[i].Selected = true;
                            m_pCurEditedFeature = pFeature;
                            m_SelectRowIdx = i;
                            break;
                        }
                    }
                    grdFeaturesInfo_Click(this, new System.EventArgs());
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        void CurEditorBus_OnManagePropUpdated(ESRI.ArcGIS.Geodatabase.IFeature pFeature)
        {
            try
            {
                if (m_pFeatureLayer.FeatureClass.AliasName.ToUpper() != m_CurEditorBus.CurCmdEditedFeatureLayer.FeatureClass.AliasName.ToUpper())
                    return;
                // Every row whose stored feature has the same OID is refreshed from that stored
                // feature object, not from the object passed in.
                for (int i = 0; i < grdFeaturesInfo.Rows.Count; i++)
                {
                    IFeature ptempFeat = (IFeature)grdFeaturesInfo.Rows[i].Cells["图元"].Value;
                    if (ptempFeat.OID == pFeature.OID)
                    {
                        m_CurManagePropManager.UpdateFeatureValueToDataTable(grdFeaturesInfo.Rows[i].DataBoundItem as System.Data.DataRowView, ptempFeat);
                        grdFeaturesInfo.DataSource = grdFeaturesInfo.DataSource;
                    }
                }
                // Reloads the selected row so the property grid shows the updated values.
                grdFeaturesInfo_Click(this, new System.EventArgs());
            }
            catch(System.Exception)
            {
            }
        }

        void CurEditorBus_OnEditedFeatLayerChanged(ESRI.ArcGIS.Carto.IFeatureLayer pNewFeatLayer)
        {
            //删除主表但没刷新相关表情况，这里考虑在新图层中有删除图元的时候，先要表清空在加载值
            try
            {
                // The old rows are cleared and the grid is unbound before anything else, so rows
                // from the previous layer are never shown.
                m_pCurEditedFeature = null;
                DataTable dt = grdFeaturesInfo.DataSource as DataTable;
                dt?.Rows.Clear();
                grdFeaturesInfo.DataSource = null;

               
                // With no new layer, the form keeps no layer and the property grid is reset and
                // disabled.
                if (pNewFeatLayer == null)
                {
                    m_pFeatureLayer = null;
                    //控制属性框跟着变
                    ClearManagePropInfo();
                    return;
                }
                //对相应的变量进行赋值
                m_pFeatureLayer = pNewFeatLayer;
                //改变标题的的值
                this.Text = this.Text = "图层属性编辑器-" + m_pFeatureLayer.FeatureClass.AliasName;
                // Enables the property grid again after ClearManagePropInfo may have disabled it.
                progrdFeatureInfo.Enabled = true; 
                ////进一步重读该图层数据
                IDataset pDataSet = pNewFeatLayer.FeatureClass as IDataset;
                string sName = pDataSet.BrowseName;
                //重新加载管理图层字段信息
                m_CurManagePropManager.InitManagePropGrid(pNewFeatLayer);
                //把主管理表数据加载到fgd的表格中来了
                LoadFeaturesInfoToGrid();
                //如果表格有行删除按钮可用
                if (grdFeaturesInfo.Rows.Count > 0)
                    tlbDel.Enabled = true;
            }
            catch (Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        void CurEditorBus_OnEditEntityFeatureCreated(ESRI.ArcGIS.Geodatabase.IFeature pAddFeature)
        {
            try
            {
                // Makes the new feature current before the grid row is added.
                m_pCurEditedFeature = pAddFeature;
                DataTable dt = grdFeaturesInfo.DataSource as DataTable;
                
                //保存图元信息
                m_CurManagePropManager.AddFeatureValueToDataTable(dt, pAddFeature);
                //设置选择行为最后一行
                int iSelectRow = grdFeaturesInfo.Rows.Count - 1;
                if(iSelectRow !=-1)
                grdFeaturesInfo.Rows[iSelectRow].Selected = true;
                grdFeaturesInfo_Click(this, new System.EventArgs());
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);

            }
        }
        //被取消加载时候的事件
        void CurEditorBus_OnComponentUnAttach(object senderComponent)
        {
            // Reference comparison; setting CurEditorBus to null runs its setter, which
            // unsubscribes all six handlers.
            if (senderComponent == this)
                CurEditorBus = null;
        }
        #endregion
        #region"属性"

        /// <summary>
        /// Plain get and set over m_IsActived.
        /// </summary>
        public bool IsActived
        {
            get
            {
                return m_IsActived;
            }
            set
            {
                m_IsActived = value;
            }
        }
        /// <summary>
        /// The setter removes all six handlers from the old bus before storing the new one and
        /// adding them again, so reassigning never leaves double subscriptions; the -= calls work
        /// with new delegate instances because delegates compare equal by target and method.
        /// </summary>
        public IEditorBus CurEditorBus
        {
            get
            {
                return m_CurEditorBus;
            }
            set
            {
                if (m_CurEditorBus != null)
                {
                    m_CurEditorBus.OnComponentUnAttached -= new ComponentUnAttachDele(CurEditorBus_OnComponentUnAttach);
                    m_CurEditorBus.OnEditedFeatLayerChanged -= new EditedFeatLayerChangedDelegate(CurEditorBus_OnEditedFeatLayerChanged);
                    m_CurEditorBus.OnEditedFeatureChanged -= new EditedFeatureChangedDele(CurEditorBus_OnEditedFeatureChanged);
                    m_CurEditorBus.OnEditedFeatureDeleted -= new DeleteFeatureDele(CurEditorBus_OnFeatureDeleted);
                    m_CurEditorBus.OnManagePropUpdated -= new ManagePropUpdatedDele(CurEditorBus_OnManagePropUpdated);
                    m_CurEditorBus.OnEditEntityFeatureCreated -= new CreateFeatureDele(CurEditorBus_OnEditEntityFeatureCreated);
                }
                m_CurEditorBus = value;
                if (m_CurEditorBus != null)
                {
                    m_CurEditorBus.OnComponentUnAttached += new ComponentUnAttachDele(CurEditorBus_OnComponentUnAttach);
                    m_CurEditorBus.OnEditedFeatLayerChanged += new EditedFeatLayerChangedDelegate(CurEditorBus_OnEditedFeatLayerChanged);
                    m_CurEditorBus.OnEditedFeatureChanged += new EditedFeatureChangedDele(CurEditorBus_OnEditedFeatureChanged);
                    m_CurEditorBus.OnEditedFeatureDeleted += new DeleteFeatureDele(CurEditorBus_OnFeatureDeleted);
                    m_CurEditorBus.OnManagePropUpdated += new ManagePropUpdatedDele(CurEditorBus_OnManagePropUpdated);
                    m_CurEditorBus.OnEditEntityFeatureCreated += new CreateFeatureDele(CurEditorBus_OnEditEntityFeatureCreated);
                }
            }
        }

        /// <summary>
        /// Returns the form's Name set by the designer, the same name EditLayerProperty looks for
        /// among owned forms.
        /// </summary>
        public string CurEditorCompName
        {
            get{return this.Name;}
            
        }

        /// <summary>
        /// Always reports this component as a layer attribute editor.
        /// </summary>
        public EnumEditorCompType CurEditorCompType
        {
            get{return EnumEditorCompType.LayerAttributeEditor;}

        }
        #endregion
    }
}
