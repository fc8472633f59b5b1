/*
 * A property panel that shows and edits the attribute fields of the feature being edited, kept in
 * step with the rest of the editor through an IEditorBus. Assigning CurEditorBus moves the event
 * handlers from the old bus to the new one. Bus events for layer, command, feature and deletion
 * changes rebuild the grid through LayerFieldInfoManager, reload values or clear the panel.
 * Editing a grid value enables OK and Cancel: OK writes the values inside the controller's
 * workspace edit and raises ManagePropUpdated on the bus, while Cancel reloads the stored values.
 * A bus must be attached before IniManagePropEdiUICtrl or the handlers run.
 */
using System;
using System.Windows.Forms;

//ArcGIS
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using AxXtremePropertyGrid;


//System Library
using IXVOTEC.MSRP.MSRPCommonSupportLib;

namespace IXVOTEC.MSRP.EditorFramework
{
    public partial class ManagePropEditUICtrl : UserControl,IManagePropEditUI, IEditorComponent
    {
        /// <summary>
        /// Bus whose events drive this panel; it is changed only through CurEditorBus, so handlers
        /// never stay attached to an old bus.
        /// </summary>
        private IEditorBus m_CurEditorBus = null; 
        private bool m_IsManagePropUpdated = false; 
        /// <summary>
        /// Feature whose values are loaded in the grid; OK and Cancel act on it, and while it is
        /// null grid edits leave them disabled.
        /// </summary>
        private IFeature m_pCurEditedFeature = null; 
        private LayerFieldInfoManager m_CurManagePropManager = null; 

        /// <summary>
        /// 初始化类<see cref="ManagePropEditUICtrl"/>类的新实例.
        /// </summary>
        public ManagePropEditUICtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call after CurEditorBus is set. It builds the grid for the bus's current layer and loads
        /// the current feature, leaving the grid disabled when there is no layer or no feature.
        /// </summary>
        public void IniManagePropEdiUICtrl()
        {
            //默认禁止管点属性编辑面板
            this.ManagePropGrid.Enabled = false;
            if (m_CurEditorBus.CurCmdEditedFeatureLayer != null)
            {
                IDataset pDataSet = m_CurEditorBus.CurCmdEditedFeatureLayer.FeatureClass as IDataset;
                String strName = pDataSet.BrowseName;
                this.LayerManagePropManager.InitManagePropGrid(m_CurEditorBus.CurCmdEditedFeatureLayer);
                m_pCurEditedFeature = m_CurEditorBus.CurCmdEditedFeature;
                if (m_CurEditorBus.CurCmdEditedFeature != null)
                {
                    this.LayerManagePropManager.LoadManageFieldValue(m_pCurEditedFeature);
                    this.ManagePropGrid.Enabled = true;
                }
            }
        }
        #region 针对IManagePropEditUI接口的实现

      [System.ComponentModel.Browsable(false)]
        public IEditorBus CurEditorBus
        {
            get
            {
                return m_CurEditorBus;
            }
            set
            {
                //进行事件的反挂接以及挂接操作
                if (m_CurEditorBus != null)
                {
                    // Handlers are removed from the previous bus before switching, so a control
                    // moved between buses does not react to both; delegates made from the same
                    // instance method compare equal, which is why removal with new delegate
                    // instances works.
                    m_CurEditorBus.OnComponentUnAttached -= new ComponentUnAttachDele(CurEditorBus_OnComponentUnAttach);
                    m_CurEditorBus.OnEditCommandChanged -= new EditCommandChangedDele(CurEditorBus_OnEditCommandChanged);
                    m_CurEditorBus.OnCmdEditedFeatLayerChanged-=new EditedFeatLayerChangedDelegate(CurEditorBus_OnEditedFeatLayerChanged);
                    m_CurEditorBus.OnEditedFeatureChanged -= new EditedFeatureChangedDele(CurEditorBus_OnEditedFeatureChanged);
                    m_CurEditorBus.OnEditedFeatureDeleted -= new DeleteFeatureDele(CurEditorBus_OnEditedFeatureDeleted);
                    m_CurEditorBus.OnManagePropUpdated-=new ManagePropUpdatedDele(CurEditorBus_OnManagePropUpdated);
                }
                m_CurEditorBus=value; 
                if (m_CurEditorBus != null)
                {
                    m_CurEditorBus.OnComponentUnAttached += new ComponentUnAttachDele(CurEditorBus_OnComponentUnAttach);
                    m_CurEditorBus.OnEditCommandChanged += new EditCommandChangedDele(CurEditorBus_OnEditCommandChanged);
                    m_CurEditorBus.OnCmdEditedFeatLayerChanged += new EditedFeatLayerChangedDelegate(CurEditorBus_OnEditedFeatLayerChanged);
                    m_CurEditorBus.OnEditedFeatureChanged += new EditedFeatureChangedDele(CurEditorBus_OnEditedFeatureChanged);
                    m_CurEditorBus.OnEditedFeatureDeleted += new DeleteFeatureDele(CurEditorBus_OnEditedFeatureDeleted);
                    m_CurEditorBus.OnManagePropUpdated += new ManagePropUpdatedDele(CurEditorBus_OnManagePropUpdated);
                }
            }
        }
        /// <summary>
        /// 当前编辑的要素
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public IFeature CurEditedFeature
        {
            get
            {
                return m_pCurEditedFeature;
            }
        }

        /// <summary>
        /// 管点属性管理器
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public LayerFieldInfoManager LayerManagePropManager
        {
            get
            {
                if (m_CurManagePropManager == null)
                {
                    // Created on first use and bound to ManagePropGrid, so every caller shares one
                    // manager for the grid.
                    m_CurManagePropManager = new LayerFieldInfoManager(this.ManagePropGrid);
                }
                return m_CurManagePropManager;
            }
        }
        /// <summary>
        /// 获取一个值表示其属性是否更新
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsManagePropUpdated
        {
            get
            {
                return m_IsManagePropUpdated;
            }
        }

        #endregion

        #region 针对IEditorCompont编辑组件接口的实现


        private bool m_IsActived = false; 
        /// <summary>
        /// 获取或设置一个值: 用以标识该编辑组件是否已激活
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
        /// 当前组件的名称(一般为窗体控件的唯一标识), 以便外面通过Name查询得到占位组件的实际组件控件
        /// </summary>
        public string CurEditorCompName
        {
            get
            {
                return this.Name;
            }
        }


        /// <summary>
        /// 编辑组件类型
        /// </summary>
        public EnumEditorCompType CurEditorCompType
        {
            get
            {
                return EnumEditorCompType.ManagePropEditUI;
            }
        }
        /// <summary>
        /// 编辑图层发生改变
        /// </summary>
        /// <param name="pNewFeatLayer">新的编辑图层</param>
        private void CurEditorBus_OnEditedFeatLayerChanged(IFeatureLayer pNewFeatLayer)
        {
            try
            {
                // A null layer clears the grid and the stored feature; otherwise the grid is
                // rebuilt for the new layer's fields without loading any feature values.
                if (pNewFeatLayer == null)
                {
                    ClearManagePropInfo();
                    return;
                }
                this.ManagePropGrid.Enabled = true;
                IDataset pDataSet = pNewFeatLayer.FeatureClass as IDataset;
                string name = pDataSet.BrowseName;
                this.LayerManagePropManager.InitManagePropGrid(pNewFeatLayer);
            }
            catch (Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// 编辑命令发生改变
        /// </summary>
        /// <param name="NewEditorCmdTool">新的编辑命令</param>
        void CurEditorBus_OnEditCommandChanged(EditorCmdToolBase NewEditorCmdTool)
        {
            try
            {
                // Any change of editing command drops the current feature and rebuilds an empty
                // grid for the bus's current layer.
                ClearManagePropInfo();
            }
            catch (Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// Clears the panel; the break point and vertex index are not used.
        /// </summary>
        void CurEditorBus_OnBreakPolyline(IPoint pBreakPoint, int BreakVertexIndex)
        {
            ClearManagePropInfo();
        }



        /// <summary>
        /// 编辑组件被从编辑器总线上卸载掉
        /// </summary>
        /// <param name="senderComponent">被卸载的编辑器组件</param>
        void CurEditorBus_OnComponentUnAttach(object senderComponent)
        {
            // Only an event naming this control detaches it; setting CurEditorBus to null removes
            // all of its handlers from the bus.
            if (senderComponent == this) CurEditorBus = null;    // "断开"和自身的连接
        }

        /// <summary>
        /// 当前编辑的要素被删除事件
        /// </summary>
        /// <param name="pDeletedFeat">被删除的要素</param>
        private void CurEditorBus_OnEditedFeatureDeleted(IFeature pDeletedFeat)
        {
            // Rebuilds the grid for the current layer and forgets the feature, so grid edits
            // cannot enable OK and Cancel until another feature is loaded.
            this.LayerManagePropManager.InitManagePropGrid(m_CurEditorBus.CurCmdEditedFeatureLayer);
            m_pCurEditedFeature = null;
            this.btnOK.Enabled = false;
            this.btnCancel.Enabled = false;
        }
        /// <summary>
        /// 管点属性更新事件
        /// </summary>
        /// <param name="pFeature">被更新的要素</param>
        private void CurEditorBus_OnManagePropUpdated(IFeature pFeature)
        {
            // Values are reloaded only when the bus's command layer and the controller's edited
            // layer have the same feature-class alias, compared case-insensitively; otherwise the
            // grid is emptied and disabled.
            if (m_CurEditorBus.CurCmdEditedFeatureLayer != null && m_CurEditorBus.CurEditorControllerUI.CurEditedFeatLayer != null && m_CurEditorBus.CurCmdEditedFeatureLayer.FeatureClass.AliasName.ToUpper() == m_CurEditorBus.CurEditorControllerUI.CurEditedFeatLayer.FeatureClass.AliasName.ToUpper())
            {
                this.LayerManagePropManager.LoadManageFieldValue(pFeature);
            }
            else
            {
                this.ManagePropGrid.Categories.Clear();
                this.ManagePropGrid.Enabled = false;
            }
        }
        /// <summary>
        /// 编辑要素发生改变
        /// </summary>
        /// <param name="CurEditorComponent">引发改变的编辑组件</param>
        /// <param name="pNewFeat">新的编辑要素</param>
        /// <param name="pOldFeat">原编辑要素</param>
        /// <param name="eEnumFeatureSelectedState">当前编辑要素的选中状态</param>
        private void CurEditorBus_OnEditedFeatureChanged(IEditorComponent CurEditorComponent, IFeature pNewFeat, IFeature pOldFeat, EnumFeatureSelectedState eEnumFeatureSelectedState)
        {
            try
            {
                // && binds tighter than ||, so the test reads (sender is a LayerAttributeEditor
                // and both layers share an alias) or (sender is any other component type); only a
                // LayerAttributeEditor change on a different layer empties the panel.
                if (CurEditorComponent.CurEditorCompType == EnumEditorCompType.LayerAttributeEditor && 
                    CurEditorBus.CurCmdEditedFeatureLayer.FeatureClass.AliasName.ToUpper() == CurEditorBus.CurEditorControllerUI.CurEditedFeatLayer.FeatureClass.AliasName.ToUpper() || 
                    CurEditorComponent.CurEditorCompType != EnumEditorCompType.LayerAttributeEditor)
                {
                    // An empty grid is first rebuilt from the current layer so that values can be
                    // loaded into it.
                    if (this.ManagePropGrid.Categories.Count == 0)
                    {
                        ClearManagePropInfo();
                    }
                    // A null new feature leaves the grid as it is without loading values.
                    if (pNewFeat == null) return;
                    //当修改其它组件使得图层发生改变是该类型内部的记录将继续被修改，但外部的显示面板将无响应变化
                    m_pCurEditedFeature = pNewFeat;
                    this.ManagePropGrid.Enabled = true;
                    this.LayerManagePropManager.LoadManageFieldValue(pNewFeat); 
                }
                else
                {
                    this.ManagePropGrid.Categories.Clear();
                    this.ManagePropGrid.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }

        }

        #endregion

        #region 与用户交互
        /// <summary>
        /// 管点属性显示面板属性发生变化
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">值改变时间类型实例</param>
        private void ManagePropGrid_ValueChanged(object sender, _DPropertyGridEvents_ValueChangedEvent e)
        {
            // Edits count only when a feature is loaded; with no feature the buttons stay
            // disabled.
            if (m_pCurEditedFeature != null)
            {
                this.btnOK.Enabled = true;
                this.btnCancel.Enabled = true;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (m_CurEditorBus == null || m_CurEditorBus.CurEditorControllerUI == null) return;
            // Writes the grid values using the controller's workspace edit; on failure a message
            // is shown and the buttons stay enabled so the user can retry or cancel.
            if (!this.LayerManagePropManager.UpdateManageFieldValue(m_CurEditorBus.CurEditorControllerUI.CurWorkspaceEdit))
            {
                MessageBox.Show("保存属性失败!", "系统提示", MessageBoxButtons.OK);
                return;
            }
            // Other bus listeners are told this feature's attributes changed; the buttons are then
            // disabled until the next grid edit.
            m_CurEditorBus.RaiseManagePropUpdated(this, m_pCurEditedFeature);
            this.btnOK.Enabled = false;
            this.btnCancel.Enabled = false;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel discards grid edits by reloading the values from the feature itself, and
            // re-enables the grid if another handler had disabled it.
            if (m_pCurEditedFeature == null) return;
            if (this.ManagePropGrid.Enabled == false)
                this.ManagePropGrid.Enabled = true;
            this.LayerManagePropManager.LoadManageFieldValue(m_pCurEditedFeature);
            this.btnOK.Enabled = false;
            this.btnCancel.Enabled = false;
        }
        #endregion

        #region 其它成员


        /// <summary>
        /// 清空面板上的信息
        /// </summary>
        private void ClearManagePropInfo()
        {
            this.ManagePropGrid.Categories.Clear();
            this.ManagePropGrid.Enabled = false;
            m_pCurEditedFeature = null;
            // With no current layer the grid stays empty and disabled; otherwise it is rebuilt
            // with the layer's fields but no values.
            if (m_CurEditorBus.CurCmdEditedFeatureLayer == null) return;

            this.LayerManagePropManager.InitManagePropGrid(m_CurEditorBus.CurCmdEditedFeatureLayer);
        }
        #endregion

    }
}
