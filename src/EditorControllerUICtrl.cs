/*
 * Acts as the editor's main toolbar, holding the editor bus, the open map document, the current
 * coal seam code and the workspace's edit state. InitUICtrl builds the buttons and combo boxes,
 * and their handlers act on the bus's CurEditMapCtrl and on the SDE workspace from SdeGDBManager.
 * OpenCoalSeamMapLayers is the main path for opening a layer set: it saves the current mxd, ends
 * any edit session, loads the map, fills the layer combo and starts editing again. After
 * OrderWorkspaceEvent subscribes to the workspace, its edit events enable or disable the toolbar
 * and send the same state to other components through RaiseEditorControllerUIUpdated. CurEditorBus
 * must be assigned before any handler runs, because most handlers use it without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;

using IXVOTEC.MSRP.MSRPCommonSupportLib;
using IXVOTEC.MSRP.ZipName;

using IXVOTEC.MSRP.GGMS.GGMSSupport;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 通用编辑器框架控制功能组件。
    /// </summary>
    public partial class EditorControllerUICtrl : ToolStrip, IEditorController, IEditorComponent
    {
        #region 类成员变量

        /// <summary>
        /// Static, so every instance shares it. OpenCoalSeamMapLayers clears it and then adds only
        /// the code it just handled, so after any open it holds exactly one entry. That entry is
        /// added even when the map failed to load.
        /// </summary>
        private static List<string> m_OpenCoalSeamList = new List<string>();

        /// <summary>
        /// Almost every handler and public method reads CurEditMapCtrl, CurEditorCommand or the
        /// Raise* methods through this field. The CurEditorBus setter moves the attach and unattach
        /// subscriptions from the old bus to the new one.
        /// </summary>
        private IEditorBus m_CurEditorBus = null;

        /// <summary>
        /// Empty until the first successful open. OpenCoalSeamMapLayers checks whether it is empty
        /// to choose FirstLoad or SwithLoad status. It is also the key into
        /// MapLayersRefrence.DicGGMSSymbolFeatureLayer and into the lines of the symbol-angle text
        /// file.
        /// </summary>
        private string m_CurEditedCoalSeamCode = "";
        /// <summary>
        /// Set at the start of every OpenCoalSeamMapLayers call. It stays NotLoadCoalSeamLayer
        /// until the first call, and only the getter CoalSeamLayerStatus exposes it.
        /// </summary>
        private EnumMapLayerStatus m_CoalSeamLayerStatus = EnumMapLayerStatus.NotLoadCoalSeamLayer;   

        //当前活动的要素图层
        private IFeatureLayer m_CurEditedFeatLayer = null;
        //缓存的底板图层
        private Dictionary<string, IRasterLayer> m_CoalSoleplateLayerDict = new Dictionary<string, IRasterLayer>();

        //当前可以编辑的图层的集合
        private List<string> m_CanEditLayerNameList = new List<string>();

        //版本工作空间的编辑事件
        private IWorkspaceEditEvents_Event m_VersionedWorkspaceEvent = null;

        //当前打开的Mxd对象
        private IMapDocument m_pMapDocument = null;
        /// <summary>
        /// Created lazily on the first click of tsbMapNavigation and then reused. Later clicks only
        /// Show or Hide the same instance, so it never gets rebuilt.
        /// </summary>
        private frmMapNavigation m_FrmMapNavigation = null;

        /// <summary>
        /// A value of 0 means the current layer set was opened by coal seam code, and 1 means it
        /// came from a chosen .mxd file. OpenCoalSeamMapLayers skips reopening the same code only
        /// while this is 0. It is public and is also exposed through PreMXDType.
        /// </summary>
        public int m_nPreMXDType = 0;
        #endregion

        #region 类构造函数
        /// <summary>
        /// 构造器。
        /// </summary>
        public EditorControllerUICtrl()
        {
            // The designer part only suspends and resumes layout. All toolbar items are created by
            // InitUICtrl, which runs only when DesignMode is false.
            InitializeComponent();
            if (this.DesignMode == false)
                InitUICtrl();
        }
        /// <summary>
        /// 构造器。
        /// </summary>
        /// <param name="container"></param>
        public EditorControllerUICtrl(System.ComponentModel.IContainer container)
        {
            // Adding the strip to the container lets the container dispose it together with its
            // other components.
            container.Add(this);
            InitializeComponent();
            if (this.DesignMode == false)
                InitUICtrl();
        }
        #endregion

        #region 类属性变量
        /// <summary>
        /// Holds the value of the overridden Text property.
        /// </summary>
        private string m_CompText = "";
        /// <summary>
        /// Get and set use only m_CompText and never call base.Text, so the text stored in the
        /// ToolStrip base is left unchanged.
        /// </summary>
        public override string Text
        {
            get
            {
                return m_CompText;
            }
            set
            {
                m_CompText = value;
            }
        }
        #endregion

        #region 类方法
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitUICtrl()
        {
            // Items are added in two AddRange batches, and their order in those arrays is the
            // order shown on the strip. Only Open and the three property and tips buttons start
            // enabled. Every other control waits for WorkspaceEdit_OnStartEditing or
            // WorkspaceEdit_OnStopEditOperation to enable it.
            this.SuspendLayout();

            tsbOpen = new System.Windows.Forms.ToolStripButton("打开", FrameworkRes.Open);
            tsbOpen.Name = "tsbOpen";
            tsbOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbOpen.Click += new EventHandler(tsbOpen_Click);
            tsbOpen.ToolTipText = "选择并打开一个煤层的图层集";
            tsbOpen.Enabled = true;

            tsbSave = new System.Windows.Forms.ToolStripButton("保存", FrameworkRes.Save);
            tsbSave.Name = "tsbSave";
            tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbSave.Click += new EventHandler(tsbSave_Click);
            tsbSave.ToolTipText = "保存编辑结果,保存后将不能撤销";
            // Save stays disabled until WorkspaceEdit_OnStopEditOperation finds that the workspace
            // has unsaved edits.
            tsbSave.Enabled = false;

            tsbUndo = new System.Windows.Forms.ToolStripButton("撤销", FrameworkRes.Undo.ToBitmap());
            tsbUndo.Name = "tsbUndo";
            tsbUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbUndo.Click += new EventHandler(tsbUndo_Click);
            tsbUndo.ToolTipText = "放弃最近一次编辑操作";
            // Undo and Redo start disabled. The workspace undo, redo and stop-operation events
            // switch them on from the workspace's HasUndos and HasRedos results.
            tsbUndo.Enabled = false;

            tsbRedo = new System.Windows.Forms.ToolStripButton("重复", FrameworkRes.Redo.ToBitmap());
            tsbRedo.Name = "tsbRedo";
            tsbRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbRedo.Click += new EventHandler(tsbRedo_Click);
            tsbRedo.ToolTipText = "重做最近一个编辑操作";
            tsbRedo.Enabled = false;

            tsbRefresh = new System.Windows.Forms.ToolStripButton("刷新", FrameworkRes.刷新); 
            tsbRefresh.Name = "tsbRefresh";
            tsbRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbRefresh.ImageTransparentColor = Color.Silver;
            tsbRefresh.Click += new EventHandler(tsbRefresh_Click);
            tsbRefresh.ToolTipText = "强制刷新地图,及时显示其它用户的修改";
            tsbRefresh.Enabled = false;

            // First batch: file and edit-history buttons, then Refresh between separators.
            this.Items.AddRange(new ToolStripItem[]{                                                                         
                                                         this.tsbOpen, this.tsbSave,                                         
                                                         this.tsbUndo,this.tsbRedo,
                                                         new System.Windows.Forms.ToolStripSeparator(),this.tsbRefresh,
                                                         new System.Windows.Forms.ToolStripSeparator()
                                                         });
        
            //
            //Map Scale 比例尺
            //
            ToolStripLabel tslMapScale = new ToolStripLabel("比例");
            tslMapScale.Name = "tslMapScale";
            //
            tscMapScale = new ToolStripComboBox("比例");
            tscMapScale.Name = "tscMapScale";
            // Each entry must keep the "1:N" form, because tscMapScale_SelectedIndexChanged parses
            // the number after the colon as the map scale.
            string[] selectItemsValue = new string[]{
                "1:" + 100000,
                "1:" + 50000,
                "1:" + 10000,
                "1:" + 5000,
                "1:" + 1000,
                "1:" + 500,
                "1:" + 100,
                "1:" + 1
            };
            tscMapScale.Items.AddRange(selectItemsValue);
            tscMapScale.AutoSize = false;
            tscMapScale.Width = 70;
            // DropDownList means the user can only pick one of the listed scales, so every
            // selection reaches the scale handler in the "1:N" form.
            tscMapScale.DropDownStyle = ComboBoxStyle.DropDownList;
            tscMapScale.SelectedIndexChanged += new EventHandler(tscMapScale_SelectedIndexChanged);
            tscMapScale.Enabled = false;

            //
            //Map Rotation 地图旋转
            //
            ToolStripLabel tslRotateMap = new ToolStripLabel("旋转");
            tslRotateMap.Name = "tslRotateMap";
            //
            tscRotateMap = new ToolStripComboBox("旋转");
            tscRotateMap.Name = "tscRotateMap";
            tscRotateMap.AutoSize = false;
            tscRotateMap.Width = 50;
            // Adds twelve entries, from 0° to 330° in steps of 30°. The combo keeps the default
            // editable style, so typed angles are handled by the KeyUp and Validating handlers.
            for (int i = 0; i < 360; i += 30)
                tscRotateMap.Items.Add((i.ToString() + "°"));
            // Index 0 is selected before the SelectedIndexChanged handler is attached, so filling
            // the list does not rotate any map.
            tscRotateMap.SelectedIndex = 0;
            tscRotateMap.SelectedIndexChanged += new EventHandler(tscRotateMap_SelectedIndexChanged);
            tscRotateMap.KeyUp += new KeyEventHandler(tscRotateMap_KeyUp);
            tscRotateMap.Validating += new CancelEventHandler(tscRotateMap_Validating);
            tscRotateMap.Enabled = false;

            //
            //tsbRefreshPointSymbol 瓦斯地质符号旋转
            //
            tsbRefreshPointSymbol = new System.Windows.Forms.ToolStripButton("旋转瓦斯地质符号");
            tsbRefreshPointSymbol.Name = "tsbAttribute";
            tsbRefreshPointSymbol.Image = FrameworkRes.符号旋转;
            tsbRefreshPointSymbol.ImageTransparentColor = Color.White;
            tsbRefreshPointSymbol.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbRefreshPointSymbol.Enabled = false;
            // The click handler works on the symbol layer of m_CurEditedCoalSeamCode, so it is
            // only enabled once editing has started.
            tsbRefreshPointSymbol.Click += new EventHandler(tsbRefreshPointSymbol_Click);

            //
            //Editor Layer 编辑图层
            //
            ToolStripLabel tslEditedLayer = new ToolStripLabel("活动图层");
            tslEditedLayer.Name = "tslEditedLayer";
            tslEditedLayer.Image = FrameworkRes.活动图层设置;
            tslEditedLayer.ImageTransparentColor = Color.Silver;
            tslEditedLayer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            //
            tscEditedLayer = new ToolStripComboBox("活动图层");
            tscEditedLayer.Name = "tscEditedLayer";
            // Each item in this combo is a feature class alias, at the same index as the layer
            // name stored in m_CanEditLayerNameList. The handler depends on this index match to
            // find the layer by its map name.
            tscEditedLayer.SelectedIndexChanged += new EventHandler(tscEditedLayer_SelectedIndexChanged);
            tscEditedLayer.DropDownStyle = ComboBoxStyle.DropDownList;
            tscEditedLayer.Enabled = false;
            tscEditedLayer.AutoSize = false;
            tscEditedLayer.Width = 160;

            //
            //Layer Attribute 图层属性
            //
            tsbAttribute = new System.Windows.Forms.ToolStripButton("图层属性表");
            tsbAttribute.Name = "tsbAttribute";
            tsbAttribute.Image = FrameworkRes.图层属性表;
            tsbAttribute.ImageTransparentColor = Color.White;
            tsbAttribute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbAttribute.Enabled = false;
            tsbAttribute.Click += new EventHandler(tsbAttribute_Click);

            //
            //MapNavigation 导航图
            //
            tsbMapNavigation = new System.Windows.Forms.ToolStripButton("导航图",FrameworkRes.NaviClose);
            tsbMapNavigation.Name = "tsbMapNavigation";
            tsbMapNavigation.Image = FrameworkRes.NaviClose;
            tsbMapNavigation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbMapNavigation.ImageTransparentColor = Color.Transparent;
            tsbMapNavigation.Click += new EventHandler(tsbMapNavigation_Click);
            tsbMapNavigation.ToolTipText = "开启或关闭导航图";
            tsbMapNavigation.Enabled = false;
            // Checked is toggled by tsbMapNavigation_Click itself rather than by CheckOnClick, and
            // the icon switches between NaviOpen and NaviClose with it.
            tsbMapNavigation.Checked = false;

            //
            //GeoPropEdit 浮动的地物属性编辑器
            //
            tsbGeoPropEdit = new System.Windows.Forms.ToolStripButton("地物属性编辑", FrameworkRes.GeoPropEdit);
            tsbGeoPropEdit.Name = "tsbGeoPropEdit";
            tsbGeoPropEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbGeoPropEdit.Click += new EventHandler(tsbGeoPropEdit_Click);
            tsbGeoPropEdit.ToolTipText = "在浮动窗口中编辑地物的节点坐标";

            //
            //ManagePropEdit 浮动的管理属性编辑器
            //
            tsbManagePropEdit = new System.Windows.Forms.ToolStripButton("管理属性编辑", FrameworkRes.ManagePropEdit);
            tsbManagePropEdit.Name = "tsbManagePropEdit";
            tsbManagePropEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbManagePropEdit.Click += new EventHandler(tsbManagePropEdit_Click);
            tsbManagePropEdit.ToolTipText = "在浮动窗口中编辑地物的管理属性";

            //
            //MapTips 地图提示
            //
            tsbMapTips = new System.Windows.Forms.ToolStripButton("地图提示", FrameworkRes.MapTips);
            tsbMapTips.Name = "tsbMapTips";
            tsbMapTips.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            // With CheckOnClick, ToolStripButton flips Checked before it raises Click, so
            // tsbMapTips_Click reads the new state.
            tsbMapTips.CheckOnClick = true;
            tsbMapTips.Click += new EventHandler(tsbMapTips_Click);
            tsbMapTips.ToolTipText = "开启或关闭地图提示";

            // Second batch: scale, rotation, symbol rotation, active layer, and the layer and
            // feature tools, in display order.
            this.Items.AddRange(new ToolStripItem[]{tslMapScale, tscMapScale,
                                                    tslRotateMap, tscRotateMap,
                                                    this.tsbRefreshPointSymbol, 
                                                    new ToolStripSeparator(),tslEditedLayer, 
                                                    tscEditedLayer,tsbAttribute, tsbMapNavigation,
                                                    tsbGeoPropEdit, tsbManagePropEdit, tsbMapTips});

            // Runs for every item clicked on the strip, on top of that item's own Click handler.
            this.ItemClicked += new ToolStripItemClickedEventHandler(EditorControllerUICtrl_ItemClicked);
            this.ResumeLayout();
        }

        /// <summary>
        /// Copies the clicked item's tooltip text into OperateNotifyMsg of every help UI on the
        /// bus, so the help components show what the chosen control does.
        /// </summary>
        private void EditorControllerUICtrl_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            foreach (IEditorHelpUI pEditorHelpUI in m_CurEditorBus.EditorHelpUIList)
            {
                pEditorHelpUI.OperateNotifyMsg = e.ClickedItem.ToolTipText;
            }
        }

        /// <summary>
        /// Index -1 occurs when the items are cleared, and in that case the current layer is left
        /// as it is. Otherwise the handler searches the map's top-level layers for a feature layer
        /// whose name matches, ignoring case.
        /// </summary>
        private void tscEditedLayer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tscEditedLayer.SelectedIndex == -1)
                return;
            //find the specified feature layer
            m_CurEditedFeatLayer = null;

            // The index is valid for both lists because LoadCanEditLayerInfo fills the combo items
            // and m_CanEditLayerNameList in the same loop.
            string strSelectedName = m_CanEditLayerNameList[tscEditedLayer.SelectedIndex];
            for (int i = 0; i < m_CurEditorBus.CurEditMapCtrl.Map.LayerCount; i++)
            {
                ILayer pLayer = m_CurEditorBus.CurEditMapCtrl.Map.get_Layer(i);
                if (pLayer.Name.ToUpper() == strSelectedName.ToUpper() && pLayer is IFeatureLayer)
                {
                    // m_CurEditedFeatLayer was set to null just above, so this comparison is true
                    // whenever a match is found. The change event is therefore raised on every
                    // selection. If no layer matches, the field stays null and no event is raised.
                    if (m_CurEditedFeatLayer != pLayer as IFeatureLayer)
                    {
                        m_CurEditedFeatLayer = pLayer as IFeatureLayer;
                        m_CurEditorBus.RaiseEditedFeatLayerChanged(this, m_CurEditedFeatLayer);
                    }
                    break;
                }
            }
        }

        //瓦斯地质编录工具
        private void tsbGeoPropEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // The form that contains the map control is passed as the owner of the editing
                // window.
                frmGeoPropEditUI.EditFrmGeoPropEditUI(CurEditorBus, m_CurEditorBus.CurEditMapCtrl.FindForm());
            }
            #region 捕获异常
            catch (Exception ex)
            {
                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
            #endregion
        }

        //地质编录管理属性编辑工具
        private void tsbManagePropEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // The owner passed here is the control five Parent levels above the map control,
                // so this depends on how deeply the map control is nested in its host layout.
                frmManagePropEditUI.EditFrmManagePropEditUI(CurEditorBus,
                    m_CurEditorBus.CurEditMapCtrl.Parent.Parent.Parent.Parent.Parent);
            }
            #region 捕获异常
            catch (Exception ex)
            {
            }
            #endregion
        }

        private void tsbAttribute_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the attribute editor for CurEditedFeatLayer, which is null until a layer
                // has been chosen in tscEditedLayer.
                frmLayerPropertyEditor.EditLayerProperty(m_CurEditorBus.CurEditMapCtrl.ActiveView,
                                                             CurEditedFeatLayer, CurEditorBus,
                                                             m_CurEditorBus.CurEditMapCtrl.Parent.Parent.Parent.
                                                                 Parent.Parent);
            }
            #region 捕获异常
            catch (Exception ex)
            {
                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
            #endregion
        }

        private void tsbMapTips_Click(object sender, EventArgs e)
        {
            // The map control's tip display follows the button's Checked state, which CheckOnClick
            // has already flipped.
            m_CurEditorBus.CurEditMapCtrl.ShowMapTips = tsbMapTips.Checked;
        }

        /// <summary>
        /// 按所选比例尺缩放地图,保持地图中心不变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tscMapScale_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The centre of the current extent is taken before the scale changes, and CenterAt
                // puts the map back on that point afterwards.
                IEnvelope pEnvelope = m_CurEditorBus.CurEditMapCtrl.Extent;
                IPoint pTempPoint = new PointClass();
                pTempPoint.PutCoords((pEnvelope.XMin + pEnvelope.XMax) / 2, (pEnvelope.YMin + pEnvelope.YMax) / 2);

                // Example: "1:10000" has its colon at index 1, so Substring(2) gives "10000" and
                // the scale becomes 10000. Text without a colon keeps the default of 5000. Text
                // that fails to parse makes TryParse set the scale to 0.
                string strScale = tscMapScale.Text;
                
                double dblScale = 5000;
                int nIndex = strScale.IndexOf(":");
                if (nIndex != -1)
                    double.TryParse(strScale.Substring(nIndex + 1), out dblScale);
                                          
                if(m_CurEditorBus.CurEditMapCtrl.Focused == false)
                    m_CurEditorBus.CurEditMapCtrl.Focus();
                // The scale is set first and the map is re-centred on the saved point second.
                m_CurEditorBus.CurEditMapCtrl.MapScale = dblScale;
                m_CurEditorBus.CurEditMapCtrl.CenterAt(pTempPoint);
            }
            #region 捕获异常
            catch(Exception ex)
            {

            }
            #endregion
        } 

        /// <summary>
        /// Normalises typed text to the "N°" form before the map is rotated. For example, "45"
        /// becomes "45°" with the caret placed before the degree sign, and "45°" stays "45°". Text
        /// that does not parse, such as "abc", becomes "0°". The event is never cancelled, so focus
        /// can always leave the field.
        /// </summary>
        private void tscRotateMap_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                string strRotateMap = tscRotateMap.Text;
                double dblRotateMap = 0d;
                if (strRotateMap.IndexOf("°") == -1)
                {
                    double.TryParse(strRotateMap, out dblRotateMap);
                    strRotateMap = dblRotateMap.ToString();
                    tscRotateMap.Text = strRotateMap + "°";
                    tscRotateMap.SelectionStart = tscRotateMap.Text.Length - 1;
                }
                else
                {
                    // This branch assumes the degree sign is the last character and parses
                    // everything before it. A "°" in any other position makes TryParse fail, which
                    // gives 0.
                    double.TryParse(strRotateMap.Substring(0, strRotateMap.Length - 1), out dblRotateMap);
                    strRotateMap = dblRotateMap.ToString();
                    tscRotateMap.Text = strRotateMap + "°";
                }
                // Applies the normalised angle by calling the rotation handler directly, because
                // changing Text does not change the selected index.
                tscRotateMap_SelectedIndexChanged(null, new EventArgs());
            }
            catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// Does the same normalisation as tscRotateMap_Validating, but only when Enter is released.
        /// This applies a typed angle without moving focus out of the combo.
        /// </summary>
        private void tscRotateMap_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyValue != (int)Keys.Enter)
                    return;
                string strRotateMap = tscRotateMap.Text;
                double dblRotateMap = 0d;
                if (strRotateMap.IndexOf("°") == -1)
                {
                    double.TryParse(strRotateMap, out dblRotateMap);
                    strRotateMap = dblRotateMap.ToString();
                    tscRotateMap.Text = strRotateMap + "°";
                    tscRotateMap.SelectionStart = tscRotateMap.Text.Length - 1;
                }
                else
                {
                    double.TryParse(strRotateMap.Substring(0, strRotateMap.Length - 1), out dblRotateMap);
                    strRotateMap = dblRotateMap.ToString();
                    tscRotateMap.Text = strRotateMap + "°";
                }
                tscRotateMap_SelectedIndexChanged(null, new EventArgs());
            }
            catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// Parses the text up to the first degree sign. Text with no degree sign leaves the angle
        /// at 0, so such a value rotates the map back to 0.
        /// </summary>
        private void tscRotateMap_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string strRotateMap = tscRotateMap.Text;
                double dblRotateMap = 0d;
                int nIndex = strRotateMap.IndexOf("°");
                if (nIndex != -1)
                    double.TryParse(strRotateMap.Substring(0, nIndex), out dblRotateMap);
                
                // Both the Validating and KeyUp handlers and the RotateAngle setter call this
                // method. It returns before touching the map when there is no bus or no map
                // control yet.
                if (m_CurEditorBus == null || m_CurEditorBus.CurEditMapCtrl == null)
                    return;

                // A full view Refresh follows, so the whole map is redrawn at the new rotation.
                m_CurEditorBus.CurEditMapCtrl.Rotation = dblRotateMap;

                IActiveView pActiveView = m_CurEditorBus.CurEditMapCtrl.ActiveView;
                pActiveView.Refresh();
            }
            #region 捕获异常
            catch (Exception ex)
            {

            }
            #endregion
        }

        /// <summary>
        /// 旋转瓦斯地质编码点符号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbRefreshPointSymbol_Click(object sender, EventArgs e)
        {
            // The symbols are rotated by the difference between the angle stored for this coal
            // seam and the current map rotation. Example: stored 0 and map rotation 30 give -30
            // degrees, which becomes -30 / 180 * π ≈ -0.5236 radians. After a successful save the
            // current rotation is written back, so the next run rotates only by the change since
            // then.
            double dblAngel = GetGGMSSymbolAngel();
            double dblRotate = dblAngel - m_CurEditorBus.CurEditMapCtrl.Rotation;
            //转换为弧度
            dblRotate = dblRotate / 180 * Math.PI;

            // The symbol layer is looked up by the current coal seam code.
            IFeatureLayer pFeatLayer = MapLayersRefrence.DicGGMSSymbolFeatureLayer[m_CurEditedCoalSeamCode];
            frmProgress frmPro = new frmProgress();
            frmPro.Text = "正在处理瓦斯地质符号旋转。。。";
            int nCount = pFeatLayer.FeatureClass.FeatureCount(null);
            frmPro.ProgressBar.Maximum = nCount;
            frmPro.ProgressBar.Minimum = 1;
            frmPro.ProgressBar.Step = 1;
            frmPro.Show(); 

            // The workspace is cast to IWorkspaceEdit here without a null check.
            IWorkspaceEdit pWorkspaceEdit = SdeGDBManager.Instance.CurSdeWorkspace as IWorkspaceEdit;

            // All features are rotated inside one edit operation, so a single Undo reverts the
            // whole batch. StopEditOperation then raises OnStopEditOperation, which refreshes the
            // Save, Undo and Redo buttons.
            pWorkspaceEdit.StartEditOperation();
	        try
            {
                IFeatureCursor pCur = pFeatLayer.FeatureClass.Search(null, false);
                IFeature pFeature = pCur.NextFeature();
                while (pFeature != null)
                {
                    // Each feature is treated as an annotation feature. Its element is rotated
                    // about the centroid of the feature's shape, assigned back to Annotation, and
                    // written with Store.
                    IAnnotationFeature pAnnoFeature = pFeature as IAnnotationFeature;
                    IElement pElement = pAnnoFeature.Annotation;
                    IArea pArea = pFeature.ShapeCopy as IArea;
                    ITransform2D pTransform = pElement as ITransform2D;
                    pTransform.Rotate(pArea.Centroid, dblRotate);
                    pAnnoFeature.Annotation = pElement;
                    pFeature.Store();
                    frmPro.ProgressBar.PerformStep();
                    // DoEvents lets the progress form repaint and the UI respond during a long
                    // loop.
                    Application.DoEvents();
                    pFeature = pCur.NextFeature();
                }
                pWorkspaceEdit.StopEditOperation();
                // The rotation is committed through the save path. If that fails, the handler
                // returns without updating the angle file, so the stored angle still matches the
                // symbols as last saved.
                if (SaveMapSelftEditAndGetOtherEdit(true) == false)
                {
                    frmPro.Close();
                    return;
                }

                SetGGMSSymbolAngel(m_CurEditorBus.CurEditMapCtrl.Rotation);
                frmPro.Close();
                MessageBox.Show("处理成功", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                frmPro.Close();
                // The catch block discards the open edit operation, so no partial rotation stays
                // in the session.
                pWorkspaceEdit.AbortEditOperation();
                MessageBox.Show("处理失败，请重试", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }  
        }

        /// <summary>
        /// The redo is done only while the workspace is in an edit session and HasRedos reports a
        /// step. RaiseAfterDoControlOperation is sent even when there was nothing to redo.
        /// </summary>
        private void tsbRedo_Click(object sender, EventArgs e)
        {
            IWorkspaceEdit workspaceEdit = (IWorkspaceEdit)(IXVOTEC.MSRP.MSRPCommonSupportLib.SdeGDBManager.Instance.CurSdeWorkspace);

            try
            {
                if (workspaceEdit.IsBeingEdited())
                {
                    bool hasRedo = false;
                    workspaceEdit.HasRedos(ref hasRedo);
                    if (hasRedo == true)
                    {                         
                        //为了避免重做时，当前处于添加点或添加Feature，应该取消焦点
                        if (m_CurEditorBus.CurEditMapCtrl.CurrentTool != null)
                        {
                            m_CurEditorBus.CurEditMapCtrl.CurrentTool.Deactivate();
                            m_CurEditorBus.CurEditMapCtrl.CurrentTool = null;
                        }
                        // The bus's current command is cleared together with the map tool, so no
                        // editor command stays active across the redo.
                        m_CurEditorBus.CurEditorCommand = null;

                        workspaceEdit.RedoEditOperation();

                        IActiveView pActiveView = m_CurEditorBus.CurEditMapCtrl.ActiveView;
                        // Only the geography phase is redrawn, which is enough to show the changed
                        // features.
                        pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeography, null, null);  
                    }
                }
                m_CurEditorBus.RaiseAfterDoControlOperation(this, EnumEditorControlOperation.Redo);
            }
            catch (Exception ex)
            {
                //为了避免重做时，当前处于添加点或添加Feature，应该取消焦点
                if (m_CurEditorBus.CurEditMapCtrl.CurrentTool != null)
                {
                    m_CurEditorBus.CurEditMapCtrl.CurrentTool.Deactivate();
                    m_CurEditorBus.CurEditMapCtrl.CurrentTool = null;
                }
                // On failure the handler clears the tool and command as on success, aborts the
                // edit operation, redraws the geography and logs the exception. It does not raise
                // the after-operation event.
                m_CurEditorBus.CurEditorCommand = null;
                workspaceEdit.AbortEditOperation();
                IActiveView pActiveView = m_CurEditorBus.CurEditMapCtrl.ActiveView;
                pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeography, null, null);  
                
                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// Mirrors tsbRedo_Click, using HasUndos and UndoEditOperation instead.
        /// RaiseAfterDoControlOperation is sent with Undo even when there was nothing to undo.
        /// </summary>
        private void tsbUndo_Click(object sender, EventArgs e)
        {
            IWorkspaceEdit workspaceEdit = (IWorkspaceEdit)(IXVOTEC.MSRP.MSRPCommonSupportLib.SdeGDBManager.Instance.CurSdeWorkspace);

            try
            {
                if (workspaceEdit.IsBeingEdited())
                {
                    bool hasUndo = false;
                    workspaceEdit.HasUndos(ref hasUndo);
                    if (hasUndo == true)
                    {
                        //为了避免重做时，当前处于添加点或添加Feature，应该取消焦点
                        if (m_CurEditorBus.CurEditMapCtrl.CurrentTool != null)
                        {
                            m_CurEditorBus.CurEditMapCtrl.CurrentTool.Deactivate();
                            m_CurEditorBus.CurEditMapCtrl.CurrentTool = null;
                        }
                        m_CurEditorBus.CurEditorCommand = null;

                        workspaceEdit.UndoEditOperation();

                        IActiveView pActiveView = m_CurEditorBus.CurEditMapCtrl.ActiveView;
                        pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeography, null, null); 
                    }
                }
                m_CurEditorBus.RaiseAfterDoControlOperation(this, EnumEditorControlOperation.Undo);
            }
            catch (Exception ex)
            {
                //为了避免重做时，当前处于添加点或添加Feature，应该取消焦点
                if (m_CurEditorBus.CurEditMapCtrl.CurrentTool != null)
                {
                    m_CurEditorBus.CurEditMapCtrl.CurrentTool.Deactivate();
                    m_CurEditorBus.CurEditMapCtrl.CurrentTool = null;
                }
                // On failure the tool and command are cleared, the edit operation is aborted and
                // the view is redrawn before the exception is logged.
                m_CurEditorBus.CurEditorCommand = null;
                workspaceEdit.AbortEditOperation();
                IActiveView pActiveView = m_CurEditorBus.CurEditMapCtrl.ActiveView;
                pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeography, null, null);  
                
                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// 对地图进行刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            // A full Refresh of the active view, unlike the undo and redo handlers, which redraw
            // only the geography phase.
            m_CurEditorBus.CurEditMapCtrl.ActiveView.Refresh();
        }  

        //保存编辑结果的同时,重加载一次Sde上的更新数据
        private void tsbSave_Click(object sender, EventArgs e)
        {
            // The boolean result is not used here. Failures are reported by the save method's own
            // message box.
            SaveMapSelftEditAndGetOtherEdit(true);
        }
 
        /// <summary>
        /// Opens the layer set of the coal seam chosen in the dialog. An empty file name makes
        /// LoadMXDFileToMapControl use that seam's configured mxd. Cancelling the dialog returns
        /// without changing anything.
        /// </summary>
        private void tsbOpen_Click(object sender, EventArgs e)
        {
            try
            {
                frmSelectCoalSeam frmSelCoalSeam = new frmSelectCoalSeam();
                if (frmSelCoalSeam.ShowDialog() != DialogResult.OK)
                    return;

                string strCoalSeamCode = frmSelCoalSeam.CoalSeamCode;
                OpenCoalSeamMapLayers(strCoalSeamCode, "");
            }
            #region 捕获异常
            catch (Exception ex)
            {
                // Resumes the map control's layout in the catch block, in case
                // OpenCoalSeamMapLayers was stopped after it suspended layout.
                m_CurEditorBus.CurEditMapCtrl.ResumeLayout();
                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
            #endregion
        }

        /// <summary>
        /// Toggles the navigation window. Checked is flipped by hand here because the button does
        /// not use CheckOnClick.
        /// </summary>
        private void tsbMapNavigation_Click(object sender, EventArgs e)
        {
            try
            {
                if (tsbMapNavigation.Checked == false)
                {
                    Form parentForm = m_CurEditorBus.CurEditMapCtrl.FindForm();

                    tsbMapNavigation.Image = FrameworkRes.NaviOpen;

                    if (m_FrmMapNavigation == null)
                    {
                        // The button and the NaviClose image are handed to the window together
                        // with the map control and the owner form.
                        m_FrmMapNavigation = new frmMapNavigation(m_CurEditorBus.CurEditMapCtrl,
                                                                  parentForm, tsbMapNavigation,
                                                                  FrameworkRes.NaviClose);
                    }
                    // Showing with the parent form as owner keeps the window tied to the editor's
                    // form.
                    m_FrmMapNavigation.Show(parentForm);

                    tsbMapNavigation.Checked = true;
                }
                else
                {
                    // The window is hidden, not closed, so it can be shown again with its existing
                    // state.
                    m_FrmMapNavigation.Hide();
                    tsbMapNavigation.Image = FrameworkRes.NaviClose;
                    tsbMapNavigation.Checked = false;
                }
            }
            #region 捕获异常
            catch (Exception ex)
            {
                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                // After an error the icon is set back to match whatever Checked state the button
                // has.
                tsbMapNavigation.Image = tsbMapNavigation.Checked ? FrameworkRes.NaviOpen : FrameworkRes.NaviClose;
            }
            #endregion
        }

        #region IEditorController Members

        /// <summary>
        /// Lets other components run toolbar actions without a click. Each action calls its handler
        /// with a null sender, and operations not listed here are ignored.
        /// </summary>
        public void DoEitorControl(EnumEditorControlOperation ControlOperation)
        {
            switch (ControlOperation)
            {
                case EnumEditorControlOperation.Open:
                    this.tsbOpen_Click(null, new EventArgs());
                    break;
                case EnumEditorControlOperation.Save:
                    this.tsbSave_Click(null, new EventArgs());
                    break;
                case EnumEditorControlOperation.Undo:
                    this.tsbUndo_Click(null, new EventArgs());
                    break;
                case EnumEditorControlOperation.Redo:
                    this.tsbRedo_Click(null, new EventArgs());
                    break;
                
                case EnumEditorControlOperation.OpenTempMap:
                    this.OpenTempMXDFile();
                    break;
                case EnumEditorControlOperation.SaveTempMap:
                    this.SaveTempMXDFile();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 订阅当前工作空间的编辑事件,用于更新保存、撤销和重做按钮的状态
        /// </summary>
        public void OrderWorkspaceEvent()
        {
            // Must run after SdeGDBManager has a current workspace, because the cast result is
            // used without a null check. Each call adds another set of handlers. The undo, redo
            // and stop-operation handlers cast this field back to IWorkspaceEdit to query the
            // workspace's state.
            m_VersionedWorkspaceEvent = IXVOTEC.MSRP.MSRPCommonSupportLib.SdeGDBManager.Instance.CurSdeWorkspace as IWorkspaceEditEvents_Event;
            m_VersionedWorkspaceEvent.OnStartEditing += WorkspaceEdit_OnStartEditing;
            m_VersionedWorkspaceEvent.OnStopEditing += WorkspaceEdit_OnStopEditing;
            m_VersionedWorkspaceEvent.OnUndoEditOperation += WorkspaceEdit_OnUndoEditOperation;
            m_VersionedWorkspaceEvent.OnRedoEditOperation += WorkspaceEdit_OnRedoEditOperation;
            m_VersionedWorkspaceEvent.OnStartEditOperation += WorkspaceEdit_OnStartEditOperation;
            m_VersionedWorkspaceEvent.OnStopEditOperation += WorkspaceEdit_OnStopEditOperation;
            m_VersionedWorkspaceEvent.OnAbortEditOperation += WorkspaceEdit_OnAbortEditOperation;
        }

        /// <summary>
        /// Ends any running edit session. If there are unsaved edits, the user is asked whether to
        /// save them: Yes saves and No discards. MapHasUpdated reports whether there were edits,
        /// even when the user chose not to save them. The method returns false only when an
        /// exception is caught.
        /// </summary>
        public bool ProcessMapEditedChanged(out bool MapHasUpdated)
        {
            MapHasUpdated = false;

            try
            {
                IWorkspaceEdit pWorkspaceEdit = CurWorkspaceEdit;
                if (pWorkspaceEdit != null)
                {
                    if (pWorkspaceEdit.IsBeingEdited())
                    {
                        bool hasEdits = false;
                        pWorkspaceEdit.HasEdits(ref hasEdits);
                        if (hasEdits)
                        {
                            // The dialog offers only Yes and No, so one of the two StopEditing
                            // calls always runs.
                            DialogResult rslt = MessageBox.Show("编辑的图元已经修改,是否保存?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (rslt == DialogResult.Yes)
                            {
                                pWorkspaceEdit.StopEditing(true);
                                Application.DoEvents();
                            }
                            else if (rslt == DialogResult.No)
                                pWorkspaceEdit.StopEditing(false);
                            Application.DoEvents();
                        }
                        else
                        {
                            pWorkspaceEdit.StopEditing(false);
                            Application.DoEvents(); 
                        }
                        MapHasUpdated = hasEdits;
                    }
                    else
                        MapHasUpdated = false;
                }
                else
                    MapHasUpdated = false;

                return true;
            }
            catch (Exception ex)
            {
                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);

                MapHasUpdated = false;
                return false;
            }
        }

        /// <summary>
        /// Rasters are cached by upper-cased code, so the lookup ignores case. A null result from
        /// GetRasterLayerFromSde is not cached, so later calls try the workspace again. On error
        /// the method logs the exception and returns null.
        /// </summary>
        public IRasterLayer GetCoalSoleplateRasterLayer(string CoalSeamCode)
        {
            try
            {
                IRasterLayer pSoleplateRasterLayer = null;
                if (m_CoalSoleplateLayerDict.ContainsKey(CoalSeamCode.ToUpper()) == false)
                {
                    //打开底板高度点图层
                    string LayerName1 = ZipClassName.GetLayerFullName(EnumLayerName.LayerUnitSoleplatePoints,
                                                                      CoalSeamCode, EnumGeometryType.PointZ,
                                                                      EnumLayerDataSetType.Surfers);

                    //【底板等高线】
                    pSoleplateRasterLayer = AOMapOpUtil.GetRasterLayerFromSde(SdeGDBManager.Instance.CurSdeWorkspace,
                                                                              LayerName1);
                    if (pSoleplateRasterLayer != null)
                        m_CoalSoleplateLayerDict.Add(CoalSeamCode.ToUpper(), pSoleplateRasterLayer);
                }
                else
                    pSoleplateRasterLayer = m_CoalSoleplateLayerDict[CoalSeamCode.ToUpper()];

                return pSoleplateRasterLayer;
            }
            catch (Exception ex)
            {
                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return null;
            }
        }	

        /// <summary>
        /// 给定煤层代码和二维点位置，获取该处煤层底板Z值,考虑Soleplate等值线图的
        /// </summary>
        /// <param name="CoalSeamCode"></param>
        /// <param name="p2DPoint"></param>
        /// <returns></returns>
        public double GetCoalSoleplateZ(string CoalSeamCode, IPoint p2DPoint)
        {
            // Uses the same cache and loading steps as GetCoalSoleplateRasterLayer and then
            // samples the raster at the given point. When no raster is found or an exception is
            // caught, it returns 0, which a caller cannot tell apart from a real sampled value of
            // 0.
            try
            {
                IRasterLayer pSoleRasterLayer = null;
                if (m_CoalSoleplateLayerDict.ContainsKey(CoalSeamCode.ToUpper()) == false)
                {
                    //打开底板高度点图层
                    string LayerName1 = ZipClassName.GetLayerFullName(EnumLayerName.LayerUnitSoleplatePoints,
                                                                      CoalSeamCode, EnumGeometryType.PointZ,
                                                                      EnumLayerDataSetType.Surfers);

                    //【底板等高线】
                    pSoleRasterLayer = AOMapOpUtil.GetRasterLayerFromSde(SdeGDBManager.Instance.CurSdeWorkspace, LayerName1);
                    if (pSoleRasterLayer != null)
                        m_CoalSoleplateLayerDict.Add(CoalSeamCode.ToUpper(), pSoleRasterLayer);
                }
                else
                    pSoleRasterLayer = m_CoalSoleplateLayerDict[CoalSeamCode.ToUpper()];

                if (pSoleRasterLayer != null)
                    return AOMapOpUtil.GetZFromRasterLayer(pSoleRasterLayer, p2DPoint);
                else
                    return 0;
            }
            catch (Exception ex)
            {
                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return 0;
            }
        }

        #endregion

        #region IEditorController 类属性
        /// <summary>
        /// Unsubscribes from the old bus before subscribing to the new one, so setting the property
        /// again never adds duplicate handlers. Setting it to null only removes the old
        /// subscriptions.
        /// </summary>
        [Browsable(false)]
        public IEditorBus CurEditorBus
        {
            get
            {
                return m_CurEditorBus;
            }
            set
            {
                // Both attach handlers are empty, so these subscriptions have no effect yet.
                if (m_CurEditorBus != null)
                {
                    m_CurEditorBus.OnComponentAttached -= new ComponentAttachDele(CurEditorBus_OnComponentAttach);
                    m_CurEditorBus.OnComponentUnAttached -= new ComponentUnAttachDele(CurEditorBus_OnComponentUnAttach);
                }
                m_CurEditorBus = value;
                if (m_CurEditorBus != null)
                {
                    m_CurEditorBus.OnComponentAttached += new ComponentAttachDele(CurEditorBus_OnComponentAttach);
                    m_CurEditorBus.OnComponentUnAttached += new ComponentUnAttachDele(CurEditorBus_OnComponentUnAttach);
                }
            }
        }

        /// <summary>
        /// 返回当前所编辑的煤层代码
        /// </summary>
        [Browsable(false)]
        public string CurEditedCoalSeamCode
        {
            get
            {
                return m_CurEditedCoalSeamCode;
            }
        }

        //当前打开的Mxd对象
        [Browsable(false)]
        public IMapDocument MapDocument
        {
            get
            {
                return m_pMapDocument;
            }
            set
            {
                m_pMapDocument = value;
            }
        }

        public int PreMXDType
        {
            get
            {
                return m_nPreMXDType;
            }
            set
            {
                m_nPreMXDType = value;
            }
        }
        public EnumMapLayerStatus CoalSeamLayerStatus
        {
            get
            {
                return m_CoalSeamLayerStatus;
            }
        }

        /// <summary>
        /// 当前活动的要素图层
        /// </summary>
        [Browsable(false)]
        public IFeatureLayer CurEditedFeatLayer
        {
            get
            {
                return m_CurEditedFeatLayer;
            }
            // Null is ignored, and so is any layer whose feature class alias is not in
            // tscEditedLayer. Otherwise the combo text is set to the alias, the field is set to
            // the given layer, and the change event is raised directly.
            set
            {
                if (value == null)
                    return;
                string strAliasLayerName = value.FeatureClass.AliasName;
                if (tscEditedLayer.Items.Contains(strAliasLayerName) == false)
                    return;
                tscEditedLayer.Text = strAliasLayerName;
                m_CurEditedFeatLayer = value;
                m_CurEditorBus.RaiseEditedFeatLayerChanged(this, m_CurEditedFeatLayer);
            }
        }


        //当前工作空间的编辑指针
        [Browsable(false)]
        public IWorkspaceEdit CurWorkspaceEdit
        {
            // Read again on every access, so it always reflects the manager's current workspace.
            // It is null when that workspace does not support IWorkspaceEdit.
            get
            {
                return IXVOTEC.MSRP.MSRPCommonSupportLib.SdeGDBManager.Instance.CurSdeWorkspace as IWorkspaceEdit;
            }
        }

        /// <summary>
        /// 地图旋转角度
        /// </summary>
        [Browsable(false)]
        public double RotateAngle
        {
            // Parses the combo text the same way as tscRotateMap_SelectedIndexChanged, up to the
            // first degree sign. It returns 0 when there is no degree sign or the number does not
            // parse.
            get
            {
                string strRotateMap = tscRotateMap.Text;
                double dblRotateMap = 0d;
                int nIndex = strRotateMap.IndexOf("°");
                if (nIndex != -1)
                    double.TryParse(strRotateMap.Substring(0, nIndex), out dblRotateMap);
                return dblRotateMap;
            }
            set
            {
                // Example: 45 gives "45°", with the caret placed before the degree sign, and the
                // rotation handler is then called directly to apply the angle to the map.
                string tmpRotateMap = value.ToString();
                tscRotateMap.Text = tmpRotateMap + "°";
                tscRotateMap.SelectionStart = tscRotateMap.Text.Length - 1;
                tscRotateMap_SelectedIndexChanged(null, new EventArgs());
            }
        }

        #endregion

        #region 私有成员方法

        #region IEditorController类事件
        /// <summary>
        /// 开始编辑时启用相应的工具
        /// </summary>
        /// <param name="withUndoRedo"></param>
        private void WorkspaceEdit_OnStartEditing(bool withUndoRedo)
        {
            // Enables the view and layer tools when a session starts. Save, Undo and Redo stay as
            // they are until an edit operation stops. Other components are told that Print and
            // Preview are now available.
            tscEditedLayer.Enabled = true;
            tscMapScale.Enabled = true;
            tscRotateMap.Enabled = true;

            tsbAttribute.Enabled = true;
            tsbRefreshPointSymbol.Enabled = true;
            tsbRefresh.Enabled = true;
            tsbMapNavigation.Enabled = true;

            Dictionary<EnumEditorControlOperation, bool> pMapEditUIState = new Dictionary<EnumEditorControlOperation, bool>();
            pMapEditUIState.Add(EnumEditorControlOperation.Print, true);
            pMapEditUIState.Add(EnumEditorControlOperation.Preview, true);
            EditorControllerUIArgs pEditorControllerUIArgs = new EditorControllerUIArgs(pMapEditUIState);
            m_CurEditorBus.RaiseEditorControllerUIUpdated(this, pEditorControllerUIArgs);
        }

        /// <summary>
        /// Returns early if no bus is attached. The scale, rotation, attribute and refresh controls
        /// are not disabled here, while the layer combo, symbol rotation, navigation and the Save,
        /// Undo and Redo buttons are.
        /// </summary>
        private void WorkspaceEdit_OnStopEditing(bool saveEdits)
        {
            if (m_CurEditorBus == null)
                return;

            tscEditedLayer.Enabled = false;

            tsbRefreshPointSymbol.Enabled = false;
            tsbMapNavigation.Enabled = false;
            tsbSave.Enabled = false;
            tsbUndo.Enabled = false;
            tsbRedo.Enabled = false;

            // Redraws the map after the session ends and then tells other components to disable
            // Save, Undo, Redo, Print and Preview.
            m_CurEditorBus.CurEditMapCtrl.ActiveView.Refresh();

            Dictionary<EnumEditorControlOperation, bool> pMapEditUIState = new Dictionary<EnumEditorControlOperation, bool>();
            pMapEditUIState.Add(EnumEditorControlOperation.Save, false);
            pMapEditUIState.Add(EnumEditorControlOperation.Undo, false);
            pMapEditUIState.Add(EnumEditorControlOperation.Redo, false);
            pMapEditUIState.Add(EnumEditorControlOperation.Print, false);
            pMapEditUIState.Add(EnumEditorControlOperation.Preview, false);

            EditorControllerUIArgs pEditorControllerUIArgs = new EditorControllerUIArgs(pMapEditUIState);
            m_CurEditorBus.RaiseEditorControllerUIUpdated(this, pEditorControllerUIArgs);
        }

        /// <summary>
        /// Runs after an undo. Undo stays enabled only if further undo steps remain. Redo is
        /// enabled unconditionally, since the step just undone can be redone.
        /// </summary>
        private void WorkspaceEdit_OnUndoEditOperation()
        {
            //当Undo完毕时
            IWorkspaceEdit pWorkspaceEdit = m_VersionedWorkspaceEvent as IWorkspaceEdit;

            bool bHasUndo = false;
            pWorkspaceEdit.HasUndos(ref bHasUndo);
            tsbUndo.Enabled = bHasUndo;

            tsbRedo.Enabled = true;

            Dictionary<EnumEditorControlOperation, bool> pMapEditUIState = new Dictionary<EnumEditorControlOperation, bool>();
            pMapEditUIState.Add(EnumEditorControlOperation.Undo, bHasUndo);
            pMapEditUIState.Add(EnumEditorControlOperation.Redo, true);

            EditorControllerUIArgs pEditorControllerUIArgs = new EditorControllerUIArgs(pMapEditUIState);
            m_CurEditorBus.RaiseEditorControllerUIUpdated(this, pEditorControllerUIArgs);
        }

        /// <summary>
        /// Runs after a redo. Redo stays enabled only if further redo steps remain, and Undo is
        /// enabled unconditionally.
        /// </summary>
        private void WorkspaceEdit_OnRedoEditOperation()
        {
            //当Redo完毕时
            IWorkspaceEdit pWorkspaceEdit = m_VersionedWorkspaceEvent as IWorkspaceEdit;

            bool bHasRedo = false;
            pWorkspaceEdit.HasRedos(ref bHasRedo);
            tsbRedo.Enabled = bHasRedo;
            tsbUndo.Enabled = true;

            Dictionary<EnumEditorControlOperation, bool> pMapEditUIState = new Dictionary<EnumEditorControlOperation, bool>();
            pMapEditUIState.Add(EnumEditorControlOperation.Undo, true);
            pMapEditUIState.Add(EnumEditorControlOperation.Redo, bHasRedo);

            EditorControllerUIArgs pEditorControllerUIArgs = new EditorControllerUIArgs(pMapEditUIState);
            m_CurEditorBus.RaiseEditorControllerUIUpdated(this, pEditorControllerUIArgs);
        }

        /// <summary>
        /// Subscribed in OrderWorkspaceEvent but has no body, so starting an operation does not
        /// change any button.
        /// </summary>
        private void WorkspaceEdit_OnStartEditOperation()
        {
        }

        /// <summary>
        /// 编辑操作完成后,更新保存、撤销和重做按钮的状态
        /// </summary>
        private void WorkspaceEdit_OnStopEditOperation()
        {
            // Queries the workspace again after every completed edit operation and sets Undo, Redo
            // and Save from HasUndos, HasRedos and HasEdits. The same three states are then sent
            // to the other components.
            IWorkspaceEdit pWorkspaceEdit = m_VersionedWorkspaceEvent as IWorkspaceEdit;

            bool bHasUndo = false;
            pWorkspaceEdit.HasUndos(ref bHasUndo);
            tsbUndo.Enabled = bHasUndo;

            bool bHasRedo = false;
            pWorkspaceEdit.HasRedos(ref bHasRedo);
            tsbRedo.Enabled = bHasRedo;

            bool bHasEdits = false;
            pWorkspaceEdit.HasEdits(ref bHasEdits);
            tsbSave.Enabled = bHasEdits;

            Dictionary<EnumEditorControlOperation, bool> pMapEditUIState = new Dictionary<EnumEditorControlOperation, bool>();
            pMapEditUIState.Add(EnumEditorControlOperation.Save, bHasEdits);
            pMapEditUIState.Add(EnumEditorControlOperation.Undo, bHasUndo);
            pMapEditUIState.Add(EnumEditorControlOperation.Redo, bHasRedo);

            EditorControllerUIArgs pEditorControllerUIArgs = new EditorControllerUIArgs(pMapEditUIState);
            m_CurEditorBus.RaiseEditorControllerUIUpdated(this, pEditorControllerUIArgs);
        }

        /// <summary>
        /// Subscribed but empty, so an aborted operation leaves the buttons as they were.
        /// </summary>
        private void WorkspaceEdit_OnAbortEditOperation()
        {
        }
        #endregion

        #region IEditorComponent 类属性
        /// <summary>
        /// Returns the control's Name as its component name.
        /// </summary>
        public string CurEditorCompName
        {
            get 
            {
                return this.Name;
            }
        }

        public EnumEditorCompType CurEditorCompType
        {
            get 
            {
                // Always reports this component as the EditorController type.
                return EnumEditorCompType.EditorController;
            }
        }
        #endregion

        #region IEditorComponent 类方法

        private void CurEditorBus_OnComponentUnAttach(object senderComponent)
        {

        }

        private void CurEditorBus_OnComponentAttach(object senderComponent)
        {

        }
        #endregion

        /// <summary>
        /// 保存当前的编辑结果,并重新开始编辑以获取SDE上的更新数据
        /// </summary>
        /// <param name="IsNotifyOther"></param>
        private bool SaveMapSelftEditAndGetOtherEdit(bool IsNotifyOther)
        {
            // The workspace is cast here, outside the try block.
            IWorkspaceEdit pWorkspaceEdit = (IWorkspaceEdit)IXVOTEC.MSRP.MSRPCommonSupportLib.SdeGDBManager.Instance.CurSdeWorkspace;
            try
            {
                bool hasEdits = false;
                // If the session has edits, StopEditing(true) commits them and StartEditing(true)
                // opens a new session at once. If no session is running, one is started. A session
                // without edits is left as it is.
                if (pWorkspaceEdit.IsBeingEdited())
                {
                    bool hasedits = false;
                    pWorkspaceEdit.HasEdits(ref hasedits);
                    if (hasedits)
                    {
                        hasEdits = hasedits;
                        pWorkspaceEdit.StopEditing(true);
                        pWorkspaceEdit.StartEditing(true);
                    }
                }
                else
                    pWorkspaceEdit.StartEditing(true);

                // The refresh and the Save notification happen even when there was nothing to
                // commit.
                IActiveView pActiveView = m_CurEditorBus.CurEditMapCtrl.ActiveView;
                pActiveView.Refresh();
                m_CurEditorBus.RaiseAfterDoControlOperation(this, EnumEditorControlOperation.Save);
                return true;
            }
            catch (Exception ex)
            {
                // On failure the user is warned, the open operation is aborted, the session is
                // stopped without saving and restarted, the view is refreshed, and the method
                // returns false.
                MessageBox.Show("在保存本次地图更新过程中发生错误:" + ex.Message + ",请重试", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                pWorkspaceEdit.AbortEditOperation();
                pWorkspaceEdit.StopEditing(false);
                pWorkspaceEdit.StartEditing(true);
                IActiveView pActiveView = m_CurEditorBus.CurEditMapCtrl.ActiveView;
                pActiveView.Refresh();

                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return false;
            }
        }

        /// <summary>
        /// 加载可以编辑的图层
        /// </summary>
        private void LoadCanEditLayerInfo()
        {
            // Rebuilds both the combo and m_CanEditLayerNameList in one pass, so an item's index
            // in one list matches its index in the other. Only top-level feature layers from
            // get_Layer are listed.
            try
            {
                tscEditedLayer.Items.Clear();
                m_CanEditLayerNameList.Clear();
                IMap pMap = m_CurEditorBus.CurEditMapCtrl.Map;
                for (int i = 0; i < pMap.LayerCount; i++)
                {
                    ILayer pLayer = pMap.get_Layer(i);
                    if (pLayer is IFeatureLayer)
                    {
                        IFeatureLayer pFeatLayer = pLayer as IFeatureLayer;
                        m_CanEditLayerNameList.Add(pFeatLayer.Name);
                        tscEditedLayer.Items.Add(pFeatLayer.FeatureClass.AliasName);
                    }
                }
                // Selecting index 0 raises tscEditedLayer_SelectedIndexChanged, which makes the
                // first feature layer the active edited layer.
                if (tscEditedLayer.Items.Count > 0)
                    tscEditedLayer.SelectedIndex = 0;
            }
            catch(Exception ex)
            {
                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// 加载地图文档到地图上
        /// </summary>
        /// <param name="strCoalSeamCode"></param>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        private bool LoadMXDFileToMapControl(string strCoalSeamCode, string strFileName)
        {
            // An empty file name means "open this coal seam's configured mxd": the path is the
            // application base directory plus the MXDFileName from CoalSeamInfo. A non-empty name
            // means OpenCoalSeamMapLayers has already opened that file into m_pMapDocument.
            try
            {
                //强制读取本机上的基础工程
                if (strFileName == "")
                {
                    strFileName = AppDomain.CurrentDomain.BaseDirectory + CoalSeamInfo.DicAllCoalSeamInfo[strCoalSeamCode].MXDFileName;
                    if (m_pMapDocument == null)
                        m_pMapDocument = new MapDocumentClass();
                    m_pMapDocument.Open(strFileName, "");
                }

                //标记煤层代码
                m_pMapDocument.get_Map(0).Description = strCoalSeamCode;
                // The coal seam code is written into the first map's Description just above.
                // OpenCoalSeamMapLayers reads that Description back to get the code when a saved
                // .mxd file is reopened.
                m_CurEditorBus.CurEditMapCtrl.Map = m_pMapDocument.get_Map(0);
                //加载到地图上,显示比例尺和旋转角度
                tscMapScale.Text = "1:" + m_CurEditorBus.CurEditMapCtrl.MapScale.ToString();
                // Shows the loaded map's own scale and rotation in the toolbar, in the same "1:N"
                // and "N°" forms the handlers parse.
                tscRotateMap.Text = m_CurEditorBus.CurEditMapCtrl.Rotation.ToString() + "°";

                return true;
            }
            catch(Exception ex)
            {
                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return false;
            }
        }

        /// <summary>
        /// Read-only access to the shared list of opened codes. Callers get the list itself, so
        /// they can change its contents.
        /// </summary>
        public static List<string> OpenCoalSeamList
        {
            get
            {
                return m_OpenCoalSeamList;
            }
        }

        /// <summary>
        /// Reads GGMSymbolAngel.txt from the application directory. Each line has the form
        /// "code,angle", and codes are compared without regard to case. The first matching line
        /// wins, and an empty angle, no matching line or no file all give 0. Example: line "a1,30"
        /// with code "A1" gives 30.
        /// </summary>
        private double GetGGMSSymbolAngel()
        {
            if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "GGMSymbolAngel.txt"))
            {
                string[] tmpAllLines = System.IO.File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "GGMSymbolAngel.txt");
                for (int i = 0; i < tmpAllLines.Length; i++)
                {
                    string tmpLine = tmpAllLines[i];
                    string[] tmpTwo = tmpLine.Split(',');

                    if (m_CurEditedCoalSeamCode.ToUpper() == tmpTwo[0].ToUpper())
                    {
                        string strAngle = tmpTwo[1];
                        if (strAngle == "")
                            return 0;
                        return Convert.ToDouble(strAngle);
                    }
                }
                return 0;
            }
            else
                return 0;
        }

        /// <summary>
        /// Overwrites every line whose code matches, ignoring case. If no line matches, one line is
        /// appended, and if the file is missing it is created. Written lines use the current code's
        /// own casing, so "A1,0" for code "a1" and angle 30 becomes "a1,30".
        /// </summary>
        private void SetGGMSSymbolAngel(double dblAngel)
        {
            if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "GGMSymbolAngel.txt"))
            {
                string[] tmpAllLines = System.IO.File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "GGMSymbolAngel.txt");

                bool isAdded = false;
                for (int i = 0; i < tmpAllLines.Length; i++)
                {
                    string tmpLine = tmpAllLines[i];
                    string[] tmpTwo = tmpLine.Split(',');

                    if (m_CurEditedCoalSeamCode.ToUpper() == tmpTwo[0].ToUpper())
                    {
                        tmpAllLines[i] = m_CurEditedCoalSeamCode + "," + dblAngel.ToString();
                        isAdded = true;
                    }
                }

                if (isAdded)
                {
                    System.IO.File.WriteAllLines(AppDomain.CurrentDomain.BaseDirectory + "GGMSymbolAngel.txt", tmpAllLines);
                }
                else
                {
                    string[] allLines = new string[tmpAllLines.Length + 1];
                    tmpAllLines.CopyTo(allLines, 0);
                    allLines[tmpAllLines.Length] = m_CurEditedCoalSeamCode + "," + dblAngel.ToString();
                    System.IO.File.WriteAllLines(AppDomain.CurrentDomain.BaseDirectory + "GGMSymbolAngel.txt", allLines);
                }
            }
            else
            {
                string[] allLines = new string[1];
                allLines[0] = m_CurEditedCoalSeamCode + "," + dblAngel.ToString();
                System.IO.File.WriteAllLines(AppDomain.CurrentDomain.BaseDirectory + "GGMSymbolAngel.txt", allLines);
            }
        }

        /// <summary>
        /// Saves the shared map document only after a coal seam code has been set. It returns true
        /// both when it saved and when there was nothing to save.
        /// </summary>
        public bool SaveMXDFileFromMapControl()
        {
            try
            {
                if (m_CurEditedCoalSeamCode.ToString() != "")
                {
                    m_pMapDocument.Save(true, true);
                }
                return true;
            }
            catch(Exception ex)
            {
                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return false;
            }
        }

        /// <summary>
        /// 获取要素类名
        /// </summary>
        /// <param name="strLayerName"></param>
        /// <returns></returns>
        private string GetFeatEdsName(string strLayerName)
        {
            // Compares layer names with exact case and returns the feature class alias of the
            // first top-level feature layer that matches, or an empty string if none does.
            IMap pMap = m_CurEditorBus.CurEditMapCtrl.Map;
            for (int i = 0; i < pMap.LayerCount; i++)
            {
                ILayer pLayer = pMap.get_Layer(i);
                if (pLayer is IFeatureLayer)
                {
                    if (pLayer.Name == strLayerName)
                    {
                        return (pLayer as IFeatureLayer).FeatureClass.AliasName;
                    }
                }
            }
            return ""; 
        }
 
        /// <summary>
        /// An empty coal seam code is passed, so OpenCoalSeamMapLayers gets the code from the
        /// opened map's Description.
        /// </summary>
        public void OpenTempMXDFile()
        {
            OpenFileDialog pOpenFileDialog = new OpenFileDialog();
            pOpenFileDialog.Filter = "地图文件(*.mxd)|*.mxd";
            if (pOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                OpenCoalSeamMapLayers("", pOpenFileDialog.FileName);
            }
        }
      
        public void SaveTempMXDFile()
        {
            try
            {                
                SaveFileDialog pFileSaveDialog = new SaveFileDialog();
                pFileSaveDialog.Filter = "地图文件(*.mxd)|*.mxd";
                if (pFileSaveDialog.ShowDialog() == DialogResult.OK)
                { 
                    // Uses Save when the chosen path is the document's current file and SaveAs for
                    // any other path, so the document then points at the new file.
                    if (m_pMapDocument.DocumentFilename == pFileSaveDialog.FileName)
                        m_pMapDocument.Save(false, false);
                    else
                        m_pMapDocument.SaveAs(pFileSaveDialog.FileName, false, false);
                    MessageBox.Show("保存成功！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// 打开一个煤层的图层集
        /// </summary>
        /// <param name="strCoalSeamCode"></param>
        /// <param name="strFileName"></param>
        public bool OpenCoalSeamMapLayers(string strCoalSeamCode, string strFileName)
        {
            // The wait form is created before the try block so the catch block can close it.
            frmWaitForOpenMap TempFrmWaitForOpenMap = new frmWaitForOpenMap();
            try
            {
                // Status is chosen from whether a coal seam has been opened before. The wait form
                // uses it to pick a 1000 ms or 500 ms update interval.
                if (string.IsNullOrEmpty(m_CurEditedCoalSeamCode))
                    m_CoalSeamLayerStatus = EnumMapLayerStatus.FirstLoadCoalSeamLayer;
                else
                    m_CoalSeamLayerStatus = EnumMapLayerStatus.SwithLoadCoalSeamLayer;
                #region 准备打开的地图文档
                // When a file is given, the current document is saved first, then the file is
                // opened into the same shared document. The coal seam code is read from the file's
                // first map Description and stored at once.
                if (strFileName != "")
                {
                    if (m_pMapDocument == null)
                        m_pMapDocument = new MapDocumentClass();
                    //替换共用的地图文档之前先保存当前的mxd
                    SaveMXDFileFromMapControl();
                    m_pMapDocument.Open(strFileName, "");

                    strCoalSeamCode = m_pMapDocument.get_Map(0).Description;
                    m_CurEditedCoalSeamCode = strCoalSeamCode;
                }
                #endregion
                //如果新打开的煤层和当前编辑的煤层代码相同,不进行任何处理
                if (strCoalSeamCode == m_CurEditedCoalSeamCode && strFileName == "" && m_nPreMXDType == 0)
                    return true;

                //检测是否属于储层分析导入的图层集
                if (strFileName != "")
                    m_nPreMXDType = 1;
                else
                    m_nPreMXDType = 0;
                #region 保存当前的mxd，如果编辑过程崩溃，不会丢失图形数据
                // The current document is saved before the edit session is closed and the map is
                // replaced.
                SaveMXDFileFromMapControl();
                #endregion 保存当前的mxd，如果编辑过程崩溃，不会丢失图形数据

                // Map layout is suspended until the method finishes. Both the success path and the
                // catch block call ResumeLayout.
                m_CurEditorBus.CurEditMapCtrl.SuspendLayout();

                #region 弹出等待打开地图的窗体
                TempFrmWaitForOpenMap.TopLevel = true;
                TempFrmWaitForOpenMap.ShowInTaskbar = false;
                if (m_CoalSeamLayerStatus == EnumMapLayerStatus.FirstLoadCoalSeamLayer)
                    TempFrmWaitForOpenMap.UpdateInterval = 1000;
                else
                    TempFrmWaitForOpenMap.UpdateInterval = 500;
                Application.DoEvents();
                TempFrmWaitForOpenMap.Show(m_CurEditorBus.CurEditMapCtrl.FindForm());
                #endregion

                #region 将当前编辑工作空间和缓存中的临时数据保存
                bool bMapHasUpdated = false;
                
                // Ends the current edit session, asking the user about unsaved edits. A failure is
                // only reported, and the open continues.
                if (ProcessMapEditedChanged(out bMapHasUpdated) == false)
                {
                    MessageBox.Show("保存当前更新失败,请重新保存", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                #endregion

                if (LoadMXDFileToMapControl(strCoalSeamCode, strFileName) == false)
                {
                    // The failure message takes the seam name from CoalSeamInfo using
                    // strCoalSeamCode, and the layer combo is cleared so no stale layers stay
                    // selectable.
                    string strOpenLayerFailedMsg = "打开" + CoalSeamInfo.DicAllCoalSeamInfo[strCoalSeamCode].CoalSeamName + "的图层集合失败,以下是此错误存在的可能:\n" +
                        "1.本地计算机防火墙设置错误,如果启用了Windows或第三方防火墙,请根据SDE服务设置打开相应的TCP端口.\n" +
                        "2.预警服务器上SDE服务未启动,询问系统管理员可以知道是否属于此种可能.\n" +
                        "3.预警服务器数据库中有关于SDE服务的配置信息设置错误,询问系统管理员可以知道是否属于此种可能.\n" +
                        "如果已经改正上述某个可能的错误,必须重新启动系统才能生效.";
                    MessageBox.Show(strOpenLayerFailedMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tscEditedLayer.Items.Clear();
                }
                else
                {
                    Application.DoEvents();
                    // The code is stored before LoadCanEditLayerInfo, so the layer-change handlers
                    // it triggers already see the new coal seam.
                    m_CurEditedCoalSeamCode = strCoalSeamCode;
               
                    LoadCanEditLayerInfo();
                    Application.DoEvents();
                    IMap pMap = m_CurEditorBus.CurEditMapCtrl.Map;
                    
                    #region 判断工作空间            
                    //启动编辑
                    if (CurWorkspaceEdit != null)
                    {
                        // Starting the session raises OnStartEditing once OrderWorkspaceEvent has
                        // subscribed, and that handler enables the toolbar.
                        CurWorkspaceEdit.StartEditing(true);
                        Application.DoEvents();
                    }
                    #endregion 判断工作空间

                    #region 判断编辑状态
                    //为了避免重载数据，当前处于添加点或添加Feature，应该取消焦点
                    if (m_CurEditorBus.CurEditMapCtrl.CurrentTool != null)
                    {
                        m_CurEditorBus.CurEditMapCtrl.CurrentTool.Deactivate();
                        m_CurEditorBus.CurEditMapCtrl.CurrentTool = null;
                    }
                    // Any active map tool and bus command are cleared so they do not act on the
                    // newly loaded layers.
                    m_CurEditorBus.CurEditorCommand = null;
                    Application.DoEvents();
                    #endregion 判断编辑状态

                    // Snapping is set up again for the map control with the new layers before
                    // other components are told that the open has finished.
                    m_CurEditorBus.CurSnappingUIControl.InitSnappingUICtrl(m_CurEditorBus.CurEditMapCtrl);
                    m_CurEditorBus.RaiseAfterDoControlOperation(this, EnumEditorControlOperation.Open);
                    Application.DoEvents();
                }
                Application.DoEvents();
                // The list is updated whether or not loading succeeded.
                m_OpenCoalSeamList.Clear();
                m_OpenCoalSeamList.Add(strCoalSeamCode);

                TempFrmWaitForOpenMap.Close();
                m_CurEditorBus.CurEditMapCtrl.ResumeLayout();

                // Returns true whether or not the map loaded. False is returned only when an
                // exception is caught.
                return true;
            }
            #region 捕获异常
            catch (Exception ex)
            {
                // On an exception the wait form is closed, map layout is resumed and the error is
                // logged.
                TempFrmWaitForOpenMap.Close();
                m_CurEditorBus.CurEditMapCtrl.ResumeLayout();
                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return false;
            }
            #endregion
        }
        #endregion
        #endregion
    }
}
