/*
 * Acts as the central hub of an ArcGIS editing UI. It lets a main controller, attachable property,
 * help and layer-attribute panels, and editing commands notify one another without direct
 * references. Panels are grouped into four lists by interface type, and within each list the
 * getters treat the first panel with IsActived set as the current one. Attaching a panel can
 * switch activation to it, and detaching an active panel hands activation to the first one left.
 * Each Raise method passes a notification to every subscriber except the component that raised it.
 * Several Raise methods also update the shared record of the layer, feature, geometry and
 * selection state the current command is editing.
 */
using IXVOTEC.MSRP.MSRPCommonSupportLib;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
//生成命令消息等触发的自定义事件
namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// Hub object that panels and commands share: panels get it through their CurEditorBus property
    /// on attach, and the controller gets it on construction or through the controller overload of
    /// AttachComponent.
    /// </summary>
    public class EditorBusComp : IEditorBus, IEditorComponent
    { 
        /// <summary>
        /// Fixed component name; CurEditorCompName returns it and nothing else reads it.
        /// </summary>
        private string m_Name = "EditorBusComp";
        /// <summary>
        /// Replaced only by the AttachComponent overload that takes a map control and a controller;
        /// exposed read-only through CurEditMapCtrl.
        /// </summary>
        private ESRI.ArcGIS.Controls.AxMapControl m_CurEditMapCtrl = null;//当前操作的地图控件
        /// <summary>
        /// Null when the map-only constructor is used, until the AttachComponent controller
        /// overload runs. Every assignment is followed by pointing the controller's CurEditorBus
        /// back at this object.
        /// </summary>
        private IEditorController m_CurEditorController = null;
        /// <summary>
        /// Written only through the CurEditorCommand setter, which also notifies
        /// OnEditCommandChanged subscribers.
        /// </summary>
        private EditorCmdToolBase m_CurEditorCommand = null;
        /// <summary>
        /// Plain storage for whichever snapping control is assigned; this class never calls into
        /// it.
        /// </summary>
        private ISnappingUIControl m_CurSnappingUIControl = null;
        private ILayerAttributeEditor m_CurLayerAttributeEditor = null;//增加当前构件类型显示控件

        /// <summary>
        /// Feature the current command is working on. RaiseEditedFeatureChanged sets it, and a
        /// layer change or a deletion clears it to null.
        /// </summary>
        private ESRI.ArcGIS.Geodatabase.IFeature m_pCurCmdEditedFeature = null;
        private IFeatureLayer m_pCurCmdEditedFeatureLayer = null;
        /// <summary>
        /// Holds either a ShapeCopy taken in RaiseEditedFeatureChanged or the geometry passed to
        /// RaiseModifyGeometry as is, so in the latter case it may be the caller's own instance.
        /// </summary>
        private IGeometry m_pCurCmdEditedGeometry = null;
        /// <summary>
        /// Goes back to None on a layer change or a deletion. RaiseEditedFeatureChanged sets it to
        /// the given value, and RaiseAddVertexNode sets it to Vertex.
        /// </summary>
        private EnumFeatureSelectedState m_eEnumFeatureSelectedState = EnumFeatureSelectedState.None;

        /// <summary>
        /// Each list is kept free of duplicates by the Contains checks in AttachComponent. Order
        /// matters: the Cur* getters return the first active entry, and UnAttachComponent promotes
        /// index 0.
        /// </summary>
        private System.Collections.Generic.List<IManagePropEditUI> m_ManagePropEditUIList = new System.Collections.Generic.List<IManagePropEditUI>();
        private System.Collections.Generic.List<IGeoPropEditUI> m_GeoPropEditUIList = new System.Collections.Generic.List<IGeoPropEditUI>();
        private System.Collections.Generic.List<IEditorHelpUI> m_EditorHelpUIList = new System.Collections.Generic.List<IEditorHelpUI>();
        private System.Collections.Generic.List<ILayerAttributeEditor> m_LayerAttributeEditorList = new System.Collections.Generic.List<ILayerAttributeEditor>();//增加当前构件类型显示控件
        #region 自定义事件

        /// <summary>
        /// Raised only when a list actually changes: a duplicate attach or a detach of an unknown
        /// panel fires nothing.
        /// </summary>
        public event ComponentAttachDele OnComponentAttached;
        public event ComponentUnAttachDele OnComponentUnAttached;
        /// <summary>
        /// The events below are raised through the matching Raise methods, which skip handlers
        /// whose target is the sender. The exception is OnEditCommandChanged, which the
        /// CurEditorCommand setter also raises to every subscriber.
        /// </summary>
        public event EditorControllerUIUpdatedDele OnEditorControllerUIUpdated;
        public event AfterDoControlOperationDele OnAfterDoControlOperation;

        /// <summary>
        /// Geometry, creation and extend-operation events carry only values; handlers get no
        /// sender, because the sender is filtered out by reference before invocation.
        /// </summary>
        public event ModifyGeometryDele OnEditEntityModifyGeometry;
        public event CreateFeatureDele OnEditEntityFeatureCreated;
        public event ExtendXYZFinishedDele OnExtendXYZFinished;
        public event ExtendSameAspectFinishedDele OnExtendSameAspectFinished;
        public event ExtendSameAspectGradeFinishedDele OnExtendSameAspectGradeFinished;
        public event ExtendSameGradeAzimuthFinishedDele OnExtendSameGradeAzimuthFinished;
        public event ExtendSameGradeWarpAngleFinishedDele OnExtendSameGradeWarpAngleFinished;
        public event ExtendAzimuthGradeLenFinishedDele OnExtendAzimuthGradeLenFinished;
        public event ExtendAzimuthGradeDestZFinishedDele OnExtendAzimuthGradeDestZFinished;
        public event ManagePropUpdatedDele OnManagePropUpdated;
        public event EditedFeatLayerChangedDelegate OnEditedFeatLayerChanged;
        public event EditedFeatLayerChangedDelegate OnCmdEditedFeatLayerChanged;
        public event EditedFeatureChangedDele OnEditedFeatureChanged;
        public event DeleteFeatureDele OnEditedFeatureDeleted;
        public event EditCommandChangedDele OnEditCommandChanged;
        public event AddVertexNodeDele OnAddVertexNode;
        public event InsertVertexNodeDele OnInsertVertexNode;
        public event DeleteVertexNodeDele OnDeleteVertexNode;
        public event ModifyVertexNodeDele OnModifyVertexNode;
        public event BreakPolylineDele OnBreakPolyline;
        public event SelectVertexNodeDele OnSelectVertexNode;
        #endregion

        /// <summary>
        /// Leaves the controller null and all four panel lists empty, so CurEditorControllerUI and
        /// every Cur* panel getter return null until components are attached.
        /// </summary>
        public EditorBusComp(ESRI.ArcGIS.Controls.AxMapControl pMainMapCtrl)
        {
            this.m_CurEditMapCtrl = pMainMapCtrl;
        }
        //构建EditorBusComp对象的实例
        public EditorBusComp(ESRI.ArcGIS.Controls.AxMapControl pMainMapCtrl, IEditorController CurColtrollerUIComp)
        {
            this.m_CurEditMapCtrl = pMainMapCtrl;
            this.m_CurEditorController = CurColtrollerUIComp;
            // Gives the controller a back-reference so it can reach the bus. A null controller
            // throws NullReferenceException here, and construction fails.
            m_CurEditorController.CurEditorBus = this;
        }
        /// <summary>
        /// Starts each of the three panel lists with one active entry. Since every list is empty at
        /// this point, no other panel needs deactivating. ILayerAttributeEditor panels can only be
        /// added later through AttachComponent.
        /// </summary>
        public EditorBusComp(ESRI.ArcGIS.Controls.AxMapControl pMainMapCtrl, IEditorController CurColtrollerUIComp,  IGeoPropEditUI CurGeoPropEditUICtrl, IManagePropEditUI CurManagePropEditUICtrl, IEditorHelpUI CurEditorHelpUIComp)
        {
            this.m_CurEditMapCtrl = pMainMapCtrl;
            this.m_CurEditorController = CurColtrollerUIComp;
            m_CurEditorController.CurEditorBus = this;
            //地理属性控件 绑定同时激活
            CurGeoPropEditUICtrl.IsActived = true;
            // Each panel is activated before it gets the bus reference, and it is added to its
            // list last.
            CurGeoPropEditUICtrl.CurEditorBus = this;
            m_GeoPropEditUIList.Add(CurGeoPropEditUICtrl);
            //管理属性控件 绑定同时激活
            CurManagePropEditUICtrl.IsActived = true;
            CurManagePropEditUICtrl.CurEditorBus = this;
            m_ManagePropEditUIList.Add(CurManagePropEditUICtrl);
            //帮助控件 绑定同时激活
            CurEditorHelpUIComp.IsActived = true;
            CurEditorHelpUIComp.CurEditorBus = this;
            m_EditorHelpUIList.Add(CurEditorHelpUIComp);
        }
        #region IEditorBus 成员
        //动态附加删除构件
        public bool UnAttachComponent(object senderComp)
        {
            // A null argument returns false with no side effects. An object of a known panel type
            // returns true even if it was never attached, and then no event fires. Any other
            // object returns false.
            if (senderComp == null) return false;
            try
            {
                // The type tests run in a fixed order, so an object implementing several panel
                // interfaces is matched only against the first one: help, then geo-property, then
                // manage-property, then layer-attribute.
                if (senderComp is IEditorHelpUI)
                {
                    IEditorHelpUI CurEditorHelpUIComp = senderComp as IEditorHelpUI;
                    if (m_EditorHelpUIList.Contains(CurEditorHelpUIComp))
                    {
                        m_EditorHelpUIList.Remove(CurEditorHelpUIComp);
                        CurEditorHelpUIComp.CurEditorBus = null;
                        // IsActived is read after removal to decide whether activation must move.
                        // Example: list [A active, B], detaching A promotes B; detaching B instead
                        // leaves A active. If the list is now empty, no panel is active.
                        if (m_EditorHelpUIList.Count > 0 && CurEditorHelpUIComp.IsActived)
                        {
                            m_EditorHelpUIList[0].IsActived = true;
                        }
                        if (OnComponentUnAttached != null)
                            OnComponentUnAttached(senderComp);
                    }
                    // True means the type was recognised, not that something was removed.
                    return true;
                }
                else if (senderComp is IGeoPropEditUI)
                {
                    IGeoPropEditUI CurGeoPropEditUIComp = senderComp as IGeoPropEditUI;
                    if (m_GeoPropEditUIList.Contains(CurGeoPropEditUIComp))
                    {
                        m_GeoPropEditUIList.Remove(CurGeoPropEditUIComp);
                        CurGeoPropEditUIComp.CurEditorBus = null;
                        if (m_GeoPropEditUIList.Count > 0 && CurGeoPropEditUIComp.IsActived)
                            m_GeoPropEditUIList[0].IsActived = true;
                        if (OnComponentUnAttached != null)
                            OnComponentUnAttached(senderComp);
                    }
                    return true;
                }
                else if (senderComp is IManagePropEditUI)
                {
                    IManagePropEditUI CurManagePropEditUIComp = senderComp as IManagePropEditUI;
                    if (m_ManagePropEditUIList.Contains(CurManagePropEditUIComp))
                    {
                        m_ManagePropEditUIList.Remove(CurManagePropEditUIComp);
                        CurManagePropEditUIComp.CurEditorBus = null;
                        if (m_ManagePropEditUIList.Count > 0 && CurManagePropEditUIComp.IsActived)
                            m_ManagePropEditUIList[0].IsActived = true;
                        if (OnComponentUnAttached != null)
                            OnComponentUnAttached(senderComp);
                    }
                    return true;
                }
                else if (senderComp is ILayerAttributeEditor)
                {
                    ILayerAttributeEditor CurLayerAttributeEditor = senderComp as ILayerAttributeEditor;
                    if (m_LayerAttributeEditorList.Contains(CurLayerAttributeEditor))
                    {
                        m_LayerAttributeEditorList.Remove(CurLayerAttributeEditor);
                        CurLayerAttributeEditor.CurEditorBus = null;
                        if (m_LayerAttributeEditorList.Count > 0 && CurLayerAttributeEditor.IsActived)
                            m_LayerAttributeEditorList[0].IsActived = true;
                        if (OnComponentUnAttached != null)
                            OnComponentUnAttached(senderComp);
                    }
                    return true;
                }
                else return false;
            }
            catch (System.Exception ex)
            {
                // Exceptions from panel property setters or event handlers are logged and reported
                // as false. Any list change made before the throw stays in place.
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return false;
            }
        }

        //动态附加构件
        public bool AttachComponent(object senderComp, bool IsActived)
        {
            // Only a panel not already in its list is changed. With IsActived true, every existing
            // panel in that list is deactivated and the new one is activated. With false, the new
            // panel's own IsActived value is left as the caller set it.
            if (senderComp == null) return false;
            try
            {
                if (senderComp is IEditorHelpUI)
                {
                    IEditorHelpUI CurEditorHelpUIComp = senderComp as IEditorHelpUI;
                    // A duplicate attach is ignored entirely: its IsActived request is not
                    // applied, no event fires, and the method still returns true.
                    if (!m_EditorHelpUIList.Contains(CurEditorHelpUIComp))
                    {
                        // Example: list [A active, B] plus C with IsActived true gives [A, B, C]
                        // with only C active, so CurEditorHelpUI returns C. With false and C
                        // inactive, A stays current.
                        if (IsActived)
                        {
                            foreach (IEditorHelpUI item in m_EditorHelpUIList)
                                item.IsActived = false;
                            CurEditorHelpUIComp.IsActived = true;
                        }
                        // The bus reference is set before the panel joins the list and before
                        // OnComponentAttached fires, so handlers see a fully attached panel.
                        CurEditorHelpUIComp.CurEditorBus = this;
                        m_EditorHelpUIList.Add(CurEditorHelpUIComp);
                        //触发动态加载的自定义事件
                        if (OnComponentAttached != null)
                            OnComponentAttached(senderComp);
                    }
                    // True for a recognised panel type whether or not it was newly added.
                    return true;
                }
                else if (senderComp is IGeoPropEditUI)
                {
                    // Same attach rules as for help panels, applied to the geo-property list read
                    // by CurGeoPropEditUI.
                    IGeoPropEditUI CurGeoPropEditUIComp = senderComp as IGeoPropEditUI;
                    if (!m_GeoPropEditUIList.Contains(CurGeoPropEditUIComp))
                    {
                        if (IsActived)
                        {
                            foreach (IGeoPropEditUI item in m_GeoPropEditUIList)
                                item.IsActived = false;
                            CurGeoPropEditUIComp.IsActived = true;
                        }
                        CurGeoPropEditUIComp.CurEditorBus = this;
                        m_GeoPropEditUIList.Add(CurGeoPropEditUIComp);
                        //触发动态加载的自定义事件
                        if (OnComponentAttached != null)
                            OnComponentAttached(senderComp);
                    }
                    return true;
                }
                else if (senderComp is IManagePropEditUI)
                {
                    // Same attach rules, applied to the manage-property list read by
                    // CurManagerPropEditUI.
                    IManagePropEditUI CurManagePropEditUIComp = senderComp as IManagePropEditUI;
                    if (!m_ManagePropEditUIList.Contains(CurManagePropEditUIComp))
                    {
                        if (IsActived)
                        {
                            foreach (IManagePropEditUI item in m_ManagePropEditUIList)
                                item.IsActived = false;
                            CurManagePropEditUIComp.IsActived = true;
                        }
                        CurManagePropEditUIComp.CurEditorBus = this;
                        m_ManagePropEditUIList.Add(CurManagePropEditUIComp);
                        //触发动态加载的自定义事件
                        if (OnComponentAttached != null)
                            OnComponentAttached(senderComp);
                    }
                    return true;
                }
                else if (senderComp is ILayerAttributeEditor)
                {
                    // Same attach rules, applied to the layer-attribute list read by
                    // CurLayerAttributeEditor.
                    ILayerAttributeEditor CurLayerAttributeEditorComp = senderComp as ILayerAttributeEditor;
                    if (!m_LayerAttributeEditorList.Contains(CurLayerAttributeEditorComp))
                    {
                        if (IsActived)
                        {
                            foreach (ILayerAttributeEditor item in m_LayerAttributeEditorList)
                                item.IsActived = false;
                            CurLayerAttributeEditorComp.IsActived = true;
                        }
                        CurLayerAttributeEditorComp.CurEditorBus = this;
                        m_LayerAttributeEditorList.Add(CurLayerAttributeEditorComp);
                        //触发动态加载的自定义事件
                        if (OnComponentAttached != null)
                            OnComponentAttached(senderComp);
                    }
                    return true;
                }
                else return false;
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return false;
            }
        }

        //动态附加主控制栏----
        public bool AttachComponent(ESRI.ArcGIS.Controls.AxMapControl pMainMapCtrl, IEditorController CurEditorControllerComp)
        {
            try
            {
                // Replaces the map control and the controller outright. The previous controller
                // keeps its CurEditorBus reference to this object, because nothing here clears it.
                this.m_CurEditMapCtrl = pMainMapCtrl;
                this.m_CurEditorController = CurEditorControllerComp;
                m_CurEditorController.CurEditorBus = this;
                // Called only after the controller's CurEditorBus has been set to this object.
                m_CurEditorController.OrderWorkspaceEvent();
                return true;
            }
            catch
            {
                // Failures are swallowed without logging. If the controller was null, the map
                // control and the null controller have already been stored, so
                // CurEditorControllerUI then returns null.
                return false;
            }
        }

        //编辑--刷新主控制栏界面
        public void RaiseEditorControllerUIUpdated(IEditorComponent CurEditorComponent, EditorControllerUIArgs e)
        {
            // Shared pattern for every Raise method: copy the invocation list, then call each
            // handler in turn. A handler whose delegate Target is the raising component is
            // skipped, so a component does not get its own notification. Example: X and Y both
            // subscribe and X raises; only Y's handler runs.
            try
            {
                // With no subscribers, nothing is raised. In this method no bus state changes
                // either.
                if (OnEditorControllerUIUpdated == null) return;
                var invokeList = OnEditorControllerUIUpdated.GetInvocationList();
                foreach (var item in invokeList)
                {
                    // A reference comparison against the delegate target. A static handler has a
                    // null Target, so it is skipped only when the raising component is passed as
                    // null.
                    if (item.Target == CurEditorComponent) continue;
                    EditorControllerUIUpdatedDele EditorControllerUIUpdatedEvent = item as EditorControllerUIUpdatedDele;
                    EditorControllerUIUpdatedEvent(e);
                }
            }
            catch (System.Exception ex)
            {
                // One try block wraps the whole loop, so a handler that throws stops the handlers
                // after it. The exception is logged, not rethrown.
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// Notifies about a new edited layer without touching the per-command editing state. That
        /// separates it from RaiseEditedCmdFeatureLayerChanged.
        /// </summary>
        public void RaiseEditedFeatLayerChanged(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Carto.IFeatureLayer pNewFeatLayer)
        {
            try
            {
                if (OnEditedFeatLayerChanged == null) return;
                var invokeList = OnEditedFeatLayerChanged.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    EditedFeatLayerChangedDelegate EditedFeatLayerChangedEvent = item as EditedFeatLayerChangedDelegate;
                    EditedFeatLayerChangedEvent(pNewFeatLayer);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }
        public void RaiseEditedCmdFeatureLayerChanged(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Carto.IFeatureLayer pNewFeatLayer)
        {
            try
            {
                // The state is reset before the subscriber check, so the new layer is recorded and
                // the feature, geometry and selection state are cleared even when nobody listens.
                this.m_pCurCmdEditedFeatureLayer = pNewFeatLayer;
                this.m_pCurCmdEditedFeature = null;
                this.m_pCurCmdEditedGeometry = null;
                this.m_eEnumFeatureSelectedState = EnumFeatureSelectedState.None;
                if (OnCmdEditedFeatLayerChanged == null) return;
                var invokeList = OnCmdEditedFeatLayerChanged.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    EditedFeatLayerChangedDelegate EditedFeatLayerChangedEvent = item as EditedFeatLayerChangedDelegate;
                    EditedFeatLayerChangedEvent(pNewFeatLayer);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }
        public void RaiseEditedFeatureChanged(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geodatabase.IFeature pNewFeat, ESRI.ArcGIS.Geodatabase.IFeature pOldFeat,EnumFeatureSelectedState eEnumFeatureSelectedState)
        {
            try
            {
                // Stores the feature and a ShapeCopy of its geometry. A null feature clears the
                // geometry. All of this happens before the subscriber check.
                this.m_pCurCmdEditedFeature = pNewFeat;
                if (pNewFeat != null)
                    this.m_pCurCmdEditedGeometry = pNewFeat.ShapeCopy;
                else
                    this.m_pCurCmdEditedGeometry = null;
                this.m_eEnumFeatureSelectedState = eEnumFeatureSelectedState;
                if (OnEditedFeatureChanged == null) return;
                var invokeList = OnEditedFeatureChanged.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    EditedFeatureChangedDele EditedFeatureChangedEvent = item as EditedFeatureChangedDele;
                    // Unlike most Raise methods, this one forwards the raising component to
                    // handlers as well as the new and old features and the selection state.
                    EditedFeatureChangedEvent(CurEditorComponent, pNewFeat, pOldFeat,eEnumFeatureSelectedState);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }
        public void RaiseEditedFeatureDeleted(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geodatabase.IFeature pDeletedFeat)
        {
            try
            {
                // Deleting clears the command's feature, geometry and selection state. The edited
                // layer stays as it was.
                this.m_eEnumFeatureSelectedState = EnumFeatureSelectedState.None;
                this.m_pCurCmdEditedFeature = null;
                this.m_pCurCmdEditedGeometry = null;
                if (OnEditedFeatureDeleted == null) return;
                var invokeList = OnEditedFeatureDeleted.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    DeleteFeatureDele EditedFeatureDeletedEvent = item as DeleteFeatureDele;
                    EditedFeatureDeletedEvent(pDeletedFeat);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// Pure notification. The created feature is not recorded as the command's current feature.
        /// </summary>
        public void RaiseEditEntityFeatureCreated(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geodatabase.IFeature pAddFeature)
        {
            try
            {
                if (OnEditEntityFeatureCreated == null) return;
                var invokeList = OnEditEntityFeatureCreated.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    CreateFeatureDele FeatureCreatedEvent = item as CreateFeatureDele;
                    FeatureCreatedEvent(pAddFeature);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// Forwards the control operation value unchanged. No bus state changes.
        /// </summary>
        public void RaiseAfterDoControlOperation(IEditorComponent CurEditorComponent, EnumEditorControlOperation CurControlOp)
        {
            try
            {
                if (OnAfterDoControlOperation == null) return;
                var invokeList = OnAfterDoControlOperation.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    AfterDoControlOperationDele AfterDoControlOperationEvent = item as AfterDoControlOperationDele;
                    AfterDoControlOperationEvent(CurControlOp);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }
        /// <summary>
        /// Notifies about a new command without storing it in m_CurEditorCommand, so
        /// CurEditorCommand keeps its old value unless the setter is also used.
        /// </summary>
        public void RaiseEditEntityCommandChanged(IEditorComponent CurEditorComponent, EditorCmdToolBase NewEditorCmdTool)
        {
            try
            {
                if (OnEditCommandChanged == null) return;
                var invokeList = OnEditCommandChanged.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    EditCommandChangedDele EditCommandChangedEvent = item as EditCommandChangedDele;
                    EditCommandChangedEvent(NewEditorCmdTool);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }
        public void RaiseAddVertexNode(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geometry.IPoint pNewPoint, int NewVertexIndex)   
        {
            try
            {
                // Set before the subscriber check, so adding a vertex always leaves the selection
                // state at Vertex.
                this.m_eEnumFeatureSelectedState = EnumFeatureSelectedState.Vertex;
                if (OnAddVertexNode == null) return;
                var invokeList = OnAddVertexNode.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    AddVertexNodeDele AddVertexNodeEvent = item as AddVertexNodeDele;
                    AddVertexNodeEvent(pNewPoint, NewVertexIndex);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }
        /// <summary>
        /// Insert, delete, modify, break and select vertex notifications, from here down, leave all
        /// the bus state as it was. Only RaiseAddVertexNode changes the selection state.
        /// </summary>
        public void RaiseInsertVertexNode(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geometry.IPoint pNewPoint, int NewVertexIndex)    
        {
            try
            {
                if (OnInsertVertexNode == null) return;
                var invokeList = OnInsertVertexNode.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    InsertVertexNodeDele InsertVertexNodeEvent = item as InsertVertexNodeDele;
                    InsertVertexNodeEvent(pNewPoint, NewVertexIndex);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }
        /// <summary>
        /// Forwards the removed point and its former index as given. The bus does not check the
        /// index.
        /// </summary>
        public void RaiseDeleteVertexNode(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geometry.IPoint pOldPoint, int OldVertexIndex)    
        {
            try
            {
                if (OnDeleteVertexNode == null) return;
                var invokeList = OnDeleteVertexNode.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    DeleteVertexNodeDele DeleteVertexNodeEvent = item as DeleteVertexNodeDele;
                    DeleteVertexNodeEvent(pOldPoint, OldVertexIndex);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }
        /// <summary>
        /// Forwards the moved vertex's new position and index unchanged.
        /// </summary>
        public void RaiseModifyVertexNode(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geometry.IPoint pNewPoint, int VertexIndex)  
        {
            try
            {
                if (OnModifyVertexNode == null) return;
                var invokeList = OnModifyVertexNode.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    ModifyVertexNodeDele ModifyVertexNodeEvent = item as ModifyVertexNodeDele;
                    ModifyVertexNodeEvent(pNewPoint, VertexIndex);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }
        /// <summary>
        /// Forwards the break point and vertex index. The stored feature and geometry stay as they
        /// were, even though the polyline is being split.
        /// </summary>
        public void RaiseBreakPolyline(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geometry.IPoint pBreakPoint, int BreakVertexIndex)  
        {
            try
            {
                if (OnBreakPolyline == null) return;
                var invokeList = OnBreakPolyline.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    BreakPolylineDele BreakPolylineEvent = item as BreakPolylineDele;
                    BreakPolylineEvent(pBreakPoint, BreakVertexIndex);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }
        /// <summary>
        /// Carries only the selected vertex index, not a point.
        /// </summary>
        public void RaiseSelectVertexNode(IEditorComponent CurEditorComponent, int SelectVertexIndex)
        {
            try
            {
                if (OnSelectVertexNode == null) return;
                var invokeList = OnSelectVertexNode.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    SelectVertexNodeDele SelectVertexNodeEvent = item as SelectVertexNodeDele;
                    SelectVertexNodeEvent(SelectVertexIndex);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }
        public void RaiseModifyGeometry(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geodatabase.IFeature pCurFeat, ESRI.ArcGIS.Geometry.IGeometry pNewGeo)
        {
            try
            {
                // Stored by reference, without copying, before the subscriber check. The stored
                // feature is not compared with pCurFeat.
                this.m_pCurCmdEditedGeometry = pNewGeo;
                if (OnEditEntityModifyGeometry == null) return;
                var invokeList = OnEditEntityModifyGeometry.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    ModifyGeometryDele ModifyGeometryEvent = item as ModifyGeometryDele;
                    ModifyGeometryEvent(pCurFeat, pNewGeo);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }
        
        //业务属性反射通知
        public void RaiseManagePropUpdated(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geodatabase.IFeature pFeature)
        {
            // Forwards the feature whose managed properties changed. No bus state changes.
            try
            {
                if (OnManagePropUpdated == null) return;
                var invokeList = OnManagePropUpdated.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    ManagePropUpdatedDele ManagePropUpdatedEvent = item as ManagePropUpdatedDele;
                    ManagePropUpdatedEvent(pFeature);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// Forwards the three coordinates in X, Y, Z order.
        /// </summary>
        public void RaiseExtendXYZFinished(IEditorComponent CurEditorComponent, double dblX, double dblY, double dblZ)
        {
            try
            {
                if (OnExtendXYZFinished == null) return;
                var invokeList = OnExtendXYZFinished.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    ExtendXYZFinishedDele ExtendXYZEvent = item as ExtendXYZFinishedDele;
                    ExtendXYZEvent(dblX, dblY, dblZ);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// The extend notifications from here on differ only in their value arguments. Each is
        /// passed to handlers in the same order as the method's parameters.
        /// </summary>
        public void RaiseExtendSameAspectFinished(IEditorComponent CurEditorComponent, double ExtendLength)
        {
            try
            {
                if (OnExtendSameAspectFinished == null) return;
                var invokeList = OnExtendSameAspectFinished.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    ExtendSameAspectFinishedDele Extend = item as ExtendSameAspectFinishedDele;
                    Extend(ExtendLength);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// Handlers receive length first, then grade.
        /// </summary>
        public void RaiseExtendSameAspectGradeFinished(IEditorComponent CurEditorComponent, double ExtendLength, double GradeValue)
        {
            try
            {
                if (OnExtendSameAspectGradeFinished == null) return;
                var invokeList = OnExtendSameAspectGradeFinished.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    ExtendSameAspectGradeFinishedDele Extend = item as ExtendSameAspectGradeFinishedDele;
                    Extend(ExtendLength, GradeValue);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// Handlers receive length first, then azimuth.
        /// </summary>
        public void RaiseExtendSameGradeAzimuthFinished(IEditorComponent CurEditorComponent, double ExtendLength, double AzimuthValue)
        {
            try
            {
                if (OnExtendSameGradeAzimuthFinished == null) return;
                var invokeList = OnExtendSameGradeAzimuthFinished.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    ExtendSameGradeAzimuthFinishedDele Extend = item as ExtendSameGradeAzimuthFinishedDele;
                    Extend(ExtendLength, AzimuthValue);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// Handlers receive length first, then the warp value.
        /// </summary>
        public void RaiseExtendSameGradeWarpAngleFinished(IEditorComponent CurEditorComponent, double ExtendLength, double WarpValue)
        {
            try
            {
                if (OnExtendSameGradeWarpAngleFinished == null) return;
                var invokeList = OnExtendSameGradeWarpAngleFinished.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    ExtendSameGradeWarpAngleFinishedDele Extend = item as ExtendSameGradeWarpAngleFinishedDele;
                    Extend(ExtendLength, WarpValue);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// Order is length, azimuth, grade. Note that it differs from
        /// RaiseExtendAzimuthGradeDestZFinished.
        /// </summary>
        public void RaiseExtendAzimuthGradeLenFinished(IEditorComponent CurEditorComponent, double ExtendLength, double AzimuthValue, double GradeValue)
        {
            try
            {
                if (OnExtendAzimuthGradeLenFinished == null) return;
                var invokeList = OnExtendAzimuthGradeLenFinished.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    ExtendAzimuthGradeLenFinishedDele Extend = item as ExtendAzimuthGradeLenFinishedDele;
                    Extend(ExtendLength, AzimuthValue, GradeValue);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// Order is destination Z, grade, azimuth, with grade before azimuth, the reverse of the
        /// length variant above.
        /// </summary>
        public void RaiseExtendAzimuthGradeDestZFinished(IEditorComponent CurEditorComponent, double DestZ, double GradeValue, double AzimuthValue)
        {
            try
            {
                if (OnExtendAzimuthGradeDestZFinished == null) return;
                var invokeList = OnExtendAzimuthGradeDestZFinished.GetInvocationList();
                foreach (var item in invokeList)
                {
                    if (item.Target == CurEditorComponent) continue;
                    ExtendAzimuthGradeDestZFinishedDele Extend = item as ExtendAzimuthGradeDestZFinishedDele;
                    Extend(DestZ, GradeValue, AzimuthValue);
                }
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }
        #endregion

        #region IConfigurableComponent 成员

        /// <summary>
        /// Always the fixed name held in m_Name.
        /// </summary>
        public string CurEditorCompName
        {
            get
            {
                return m_Name;
            }
        }

        /// <summary>
        /// Identifies this component as the bus.
        /// </summary>
        public EnumEditorCompType CurEditorCompType
        {
            get
            {
                return EnumEditorCompType.EditorBus;
            }
        }
        #endregion
        #region IEditorBus 成员
        /// <summary>
        /// Returns the first active entry in list order, or null when the list is empty or no entry
        /// is active. Example: [A inactive, B active, C active] returns B.
        /// </summary>
        public IGeoPropEditUI CurGeoPropEditUI
        {
            get
            {
                if (m_GeoPropEditUIList.Count == 0)
                    return null;
                foreach (IGeoPropEditUI item in m_GeoPropEditUIList)
                    if (item.IsActived) return item;
                return null;
            }
        }
        /// <summary>
        /// Same first-active rule, applied to the layer-attribute list.
        /// </summary>
        public ILayerAttributeEditor CurLayerAttributeEditor
        {
            get
            {
                if (m_LayerAttributeEditorList.Count == 0)
                    return null;
                foreach (ILayerAttributeEditor item in m_LayerAttributeEditorList)
                    if (item.IsActived) return item;
                return null;
            }
        }
        /// <summary>
        /// Same first-active rule, applied to the manage-property list.
        /// </summary>
        public IManagePropEditUI CurManagerPropEditUI
        {
            get
            {
                if (m_ManagePropEditUIList.Count == 0)
                    return null;
                foreach (IManagePropEditUI item in m_ManagePropEditUIList)
                    if (item.IsActived) return item;
                return null;
            }
        }

        /// <summary>
        /// Null only if a null map control was passed to a constructor or to the AttachComponent
        /// overload.
        /// </summary>
        public ESRI.ArcGIS.Controls.AxMapControl CurEditMapCtrl
        {
            get
            {
                return m_CurEditMapCtrl;
            }
        }
        /// <summary>
        /// Null until a controller is supplied, and after a failed controller attach that stored
        /// null.
        /// </summary>
        public IEditorController CurEditorControllerUI
        {
            get
            {
                return m_CurEditorController;
            }
        }

        /// <summary>
        /// Plain read and write with no notification.
        /// </summary>
        public ISnappingUIControl CurSnappingUIControl
        {
            get
            {
                return m_CurSnappingUIControl;
            }
            set
            {
                m_CurSnappingUIControl = value;
            }
        }

        /// <summary>
        /// 当前选择的命令
        /// 自定义事件传递最新选择的命令
        /// </summary>
        public EditorCmdToolBase CurEditorCommand
        {
            get
            {
                return m_CurEditorCommand;
            }
            set
            {
                // Unlike RaiseEditEntityCommandChanged, the setter stores the command and notifies
                // every subscriber, including the one that set it. It fires even when the same
                // command is assigned again.
                m_CurEditorCommand = value;
                if (OnEditCommandChanged != null)
                    OnEditCommandChanged(m_CurEditorCommand);
            }
        }

        /// <summary>
        /// Returns the live list, not a copy. Adding or removing through it skips the activation
        /// handling, the CurEditorBus assignment and the attach events that AttachComponent and
        /// UnAttachComponent perform.
        /// </summary>
        public System.Collections.Generic.List<IGeoPropEditUI> GeoPropEditUIList
        {
            get
            {
                return m_GeoPropEditUIList;
            }
        }

        /// <summary>
        /// Live list; the same caveat as GeoPropEditUIList applies.
        /// </summary>
        public System.Collections.Generic.List<IManagePropEditUI> ManagePropEditUIList
        {
            get
            {
                return m_ManagePropEditUIList;
            }
        }
        /// <summary>
        /// Live list; the same caveat as GeoPropEditUIList applies.
        /// </summary>
        public System.Collections.Generic.List<IEditorHelpUI> EditorHelpUIList
        {
            get
            {
                return m_EditorHelpUIList;
            }
        }

        /// <summary>
        /// Live list; the same caveat as GeoPropEditUIList applies.
        /// </summary>
        public System.Collections.Generic.List<ILayerAttributeEditor> LayerAttributeEditorList
        {
            get
            {
                return m_LayerAttributeEditorList;
            }
        }
        
        /// <summary>
        /// Direct writes here update only this field. The geometry and selection state are not
        /// refreshed, and no event fires, unlike RaiseEditedFeatureChanged.
        /// </summary>
        public IFeature CurCmdEditedFeature
        {
            get
            {
                return m_pCurCmdEditedFeature;
            }
            set
            {
                m_pCurCmdEditedFeature = value;
            }
        }

        /// <summary>
        /// A direct write does not clear the feature, geometry or state the way
        /// RaiseEditedCmdFeatureLayerChanged does.
        /// </summary>
        public ESRI.ArcGIS.Carto.IFeatureLayer CurCmdEditedFeatureLayer
        {
            get
            {
                return m_pCurCmdEditedFeatureLayer;
            }
            set
            {
                m_pCurCmdEditedFeatureLayer = value;
            }
        }

        /// <summary>
        /// Returns whatever was stored last: a ShapeCopy from a feature change, a geometry from
        /// RaiseModifyGeometry, or a value written here.
        /// </summary>
        public IGeometry CurCmdEditedGeometry
        {
            get
            {
                return m_pCurCmdEditedGeometry;
            }
            set
            {
                m_pCurCmdEditedGeometry = value;
            }
        }

        /// <summary>
        /// Written by the layer-change, feature-change, delete and add-vertex Raise methods as well
        /// as by this setter. The last write wins.
        /// </summary>
        public EnumFeatureSelectedState CurCmdFeatureSelectedState
        {
            get
            {
                return m_eEnumFeatureSelectedState;
            }
            set
            {
                m_eEnumFeatureSelectedState = value;
            }
        }

        #endregion
    }
}
