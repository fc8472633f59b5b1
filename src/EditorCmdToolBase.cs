/*
 * Supplies the shared base for map editing tools. OnCreate runs the teardown of the tool that was
 * active before, hooks the after-draw handler, tells the editor bus which feature layer is being
 * edited, builds two right-click menus, and subscribes virtual handlers to the bus events;
 * subclasses override those handlers. TurnOffTrackerHandler reverses this: it clears the selection
 * and the drawn element, releases the map references, marks the tool out of date, and removes
 * every bus subscription. Deactivate stores the tool in GGMSBaseSetting.PreMapTool, unless it is
 * out of date, so that the next tool's OnCreate can tear it down.
 */
using System;
using ESRI.ArcGIS.Carto;
using IXVOTEC.MSRP.BaseCommandAndTool;
using ESRI.ArcGIS.Geometry;
using IXVOTEC.MSRP.GGMS.GGMSSupport;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Geodatabase;
using System.Windows.Forms;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.SystemUI;

namespace IXVOTEC.MSRP.EditorFramework
{
    public abstract class EditorCmdToolBase :BaseTool ,IEditorComponent,ItoolExtension
    {
        /// <summary>
        /// Has to be set before OnCreate runs; when it is null, OnCreate stops right after
        /// base.OnCreate, so no menus or bus handlers are added.
        /// </summary>
        protected IEditorBus m_CurEditorBus;
        public IEditorBus CurEditorBus
        {
            set { m_CurEditorBus = value; }
            get { return m_CurEditorBus; }
        }
        /// <summary>
        /// Write-only. OnCreate passes the value to the bus, and TurnOffTrackerHandler sets it back
        /// to null.
        /// </summary>
        public IFeatureLayer FeatureLayer
        {
            set { m_pFeatureLayer = value; }
        }
        public ISnappingUIControl SnappingUIControl
        {
            set { m_pSnappingUIControl = value; }
        }

        /// <summary>
        /// The graphic element whose selection tracker pAxMapControl_OnAfterDraw draws.
        /// TurnOffTrackerHandler deletes it from the view's graphics container.
        /// </summary>
        protected IElement m_pElement;
        protected IFeature m_pFeature;
        protected int m_lngSegIndex;
        protected bool m_IsInTol;
        protected bool m_IsVertexSelect;
        protected int m_MouseCursor = 0;
        /// <summary>
        /// TurnOffTrackerHandler hides its handles and clears it. TurnOnTrackerHandles needs it to
        /// be non-null.
        /// </summary>
        protected ISelectionTracker m_pSelectionTracker = null;
        protected ISnappingUIControl m_pSnappingUIControl = null;
        protected IPoint m_pInsertNodeLocation = null;

        protected IFeatureLayer m_pFeatureLayer = null;

        /// <summary>
        /// TurnOffTrackerHandler sets this to true, and once it is true Deactivate no longer
        /// records the tool as PreMapTool. Nothing in this class sets it back to false.
        /// </summary>
        protected bool m_bIsThisToolOutOfDate=false;

        public EditorCmdToolBase()
        {
            
        }

        /// <summary>
        /// Recording this tool as PreMapTool lets the next tool's OnCreate remove its after-draw
        /// handler and tracker state.
        /// </summary>
        public override bool Deactivate()
        {
            if (!m_bIsThisToolOutOfDate)
                GGMSBaseSetting.PreMapTool = this;
            return base.Deactivate();
        }
        
        /// <summary>
        /// A second right-click menu with the general items only; the node items go into
        /// m_RightButton alone.
        /// </summary>
        protected ContextMenuStrip m_pNotNearFeatureRBtn = null;
        protected ToolStripItem mnuAddNode = null;
        protected ToolStripItem mnuDeleteNode = null;
        protected bool m_IsNearFeature = false;
        public override void OnCreate(Object hook)
        {
            // The menu is created before the bus check, so it exists even when OnCreate returns
            // early.
            try
            {
                m_pNotNearFeatureRBtn = new ContextMenuStrip();

                base.OnCreate(hook);

                if (m_CurEditorBus == null)
                    return;

                // The cast needs the hook's map control to be an AxMapControl; otherwise the
                // exception is caught below and shown to the user.
                AxMapControl axMapControl1 = (AxMapControl)this.m_pMapControl;
                axMapControl1.Focus();

                // Tears down the tool that is current on the map if it is one of these extensions;
                // otherwise it tears down the one recorded as PreMapTool. This keeps two tools
                // from drawing trackers on the same map.
                if (axMapControl1.CurrentTool is ItoolExtension)
                {
                    ItoolExtension itoolex = axMapControl1.CurrentTool as ItoolExtension;
                    itoolex.RemoveMapControlAfterDrawHandler();
                    itoolex.TurnOffTrackerHandler();
                }
                else if (GGMSBaseSetting.PreMapTool is ItoolExtension)
                {
                    ItoolExtension itoolex = GGMSBaseSetting.PreMapTool as ItoolExtension;
                    itoolex.RemoveMapControlAfterDrawHandler();
                    itoolex.TurnOffTrackerHandler();
                }

                // Subscribed once per OnCreate; RemoveMapControlAfterDrawHandler is its
                // counterpart.
                AddMapControlAfterDrawHandler();
                //通知当前编辑图层
                m_CurEditorBus.RaiseEditedCmdFeatureLayerChanged(this, m_pFeatureLayer);

                ToolStripItem mnuReleaseCurrentTool;
                // For each general item, m_RightButton gets the item itself and the other menu
                // gets a separate ToolStripButton with the same text, handler and name, because a
                // ToolStripItem can belong to only one ToolStrip at a time.
                mnuReleaseCurrentTool = new ToolStripButton("退出当前工具");
                mnuReleaseCurrentTool.Name = "muReleaseCurrentTool";
                mnuReleaseCurrentTool.Click += new EventHandler(muReleaseCurrentTool_Click);
                m_RightButton.Items.Add(mnuReleaseCurrentTool);

                m_pNotNearFeatureRBtn.Items.Add(new ToolStripButton(mnuReleaseCurrentTool.Text, null, muReleaseCurrentTool_Click, mnuReleaseCurrentTool.Name));
                ToolStripItem mnuSeparator0 = new ToolStripSeparator();
                m_RightButton.Items.Add(mnuSeparator0);
                m_pNotNearFeatureRBtn.Items.Add(new ToolStripSeparator());

                ToolStripItem mnuFullExtent;
                mnuFullExtent = new ToolStripButton("缩放到全图");
                mnuFullExtent.Name = "muFullExtent";
                mnuFullExtent.Click += new EventHandler(muFullExtent_Click);
                m_RightButton.Items.Add(mnuFullExtent);

                m_pNotNearFeatureRBtn.Items.Add(new ToolStripButton(mnuFullExtent.Text, null, muFullExtent_Click, mnuFullExtent.Name));

                ToolStripItem mnuFixZoomIn = new ToolStripButton("固定放大");
                mnuFixZoomIn.Name = "muFixZoomIn";
                mnuFixZoomIn.Click += new EventHandler(muFixZoomIn_Click);
                m_RightButton.Items.Add(mnuFixZoomIn);
                m_pNotNearFeatureRBtn.Items.Add(new ToolStripButton(mnuFixZoomIn.Text, null, muFixZoomIn_Click, mnuFixZoomIn.Name));

                ToolStripItem mnuFixZoomOut = new ToolStripButton("固定缩小");
                mnuFixZoomOut.Name = "muFixZoomOut";
                mnuFixZoomOut.Click += new EventHandler(muFixZoomOut_Click);
                m_RightButton.Items.Add(mnuFixZoomOut);
                m_pNotNearFeatureRBtn.Items.Add(new ToolStripButton(mnuFixZoomOut.Text, null, muFixZoomOut_Click, mnuFixZoomOut.Name));

                // The node items are kept in fields so subclasses can reach them; they are added
                // to m_RightButton only.
                mnuAddNode = new ToolStripButton("插入节点");
                mnuAddNode.Name = "mnuAddNode";
                m_RightButton.Items.Add(mnuAddNode);

                mnuDeleteNode = new ToolStripButton("删除节点");
                mnuDeleteNode.Name = "mnuDeleteNode";
                m_RightButton.Items.Add(mnuDeleteNode);

                CreateMore();
                // Every subscription here has a matching removal in TurnOffTrackerHandler. A new
                // bus event added here needs its removal there too, or its handlers build up each
                // time OnCreate runs.
                m_CurEditorBus.OnEditedFeatureChanged += new EditedFeatureChangedDele(m_CurEditorBus_OnEditedFeatureChanged);
                m_CurEditorBus.OnExtendXYZFinished += new ExtendXYZFinishedDele(CurGeoPropEditUI_OnExtendXYZFinished);

                m_CurEditorBus.OnExtendSameAspectFinished += new ExtendSameAspectFinishedDele(CurGeoPropEditUI_OnExtendSameAspectFinished);
                m_CurEditorBus.OnExtendSameAspectGradeFinished += new ExtendSameAspectGradeFinishedDele(CurGeoPropEditUI_OnExtendSameAspectGradeFinished);
                m_CurEditorBus.OnExtendSameGradeAzimuthFinished += new ExtendSameGradeAzimuthFinishedDele(CurGeoPropEditUI_OnExtendSameGradeAzimuthFinished);
                m_CurEditorBus.OnExtendSameGradeWarpAngleFinished += new ExtendSameGradeWarpAngleFinishedDele(CurGeoPropEditUI_OnExtendSameGradeWarpAngleFinished);
                m_CurEditorBus.OnExtendAzimuthGradeLenFinished += new ExtendAzimuthGradeLenFinishedDele(CurGeoPropEditUI_OnExtendAspectAzimuthLenFinished);
                m_CurEditorBus.OnExtendAzimuthGradeDestZFinished += new ExtendAzimuthGradeDestZFinishedDele(CurGeoPropEditUI_OnExtendAzimuthGradeDestZFinished);
                
                m_CurEditorBus.OnAddVertexNode += new AddVertexNodeDele(CurGeoPropEditUI_OnGeoPropAddVertexNode);
                m_CurEditorBus.OnDeleteVertexNode += new DeleteVertexNodeDele(CurGeoPropEditUI_OnGeoPropDeleteVertextNode);
                m_CurEditorBus.OnInsertVertexNode += new InsertVertexNodeDele(CurGeoPropEditUI_OnGeoPropInsertVertexNode);
                m_CurEditorBus.OnModifyVertexNode += new ModifyVertexNodeDele(CurGeoPropEditUI_OnGeoPropModifyVertxNode);
                 
                m_CurEditorBus.OnBreakPolyline += new BreakPolylineDele(CurGeoPropEditUI_OnGeoPropBreakPolyline);
                m_CurEditorBus.OnSelectVertexNode += new SelectVertexNodeDele(CurGeoPropEditUI_OnGeoPropSelectVertexNode);
                m_CurEditorBus.OnManagePropUpdated+=new ManagePropUpdatedDele(CurEditorBus_OnManagePropUpdated);
            }
            catch (Exception ee)
            {
                // Any failure during setup is shown as a warning, and the steps after the failing
                // line are skipped.
                MessageBox.Show(ee.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Polygons go to MakePolygonTopoValid. Polylines are made Z-aware with every Z set to 0
        /// and then simplified. Any other geometry type is left unchanged.
        /// </summary>
        protected void ValidateGeometry(IGeometry pGeometry)
        {
            if (pGeometry is IPolygon)
                MakePolygonTopoValid(pGeometry as IPolygon);
            else if (pGeometry is IPolyline)
            {
                //添加Z
                IZAware pAware = pGeometry as IZAware;
                pAware.ZAware = true;
                IZ pZ = pGeometry as IZ;
                // SetConstantZ overwrites any Z values already present, so every vertex ends up at
                // Z 0.
                pZ.SetConstantZ(0);
                
                ITopologicalOperator2 topoOpreator = pGeometry as ITopologicalOperator2;
                // Clearing IsKnownSimple makes Simplify rework the geometry instead of relying on
                // a flag that says it is already simple.
                topoOpreator.IsKnownSimple = false;
                topoOpreator.Simplify();
            }
        }

        /// <summary>
        /// The order matters: close the ring, fix its orientation, add Z, then simplify, so
        /// Simplify works on a closed ring that is already oriented.
        /// </summary>
        protected void MakePolygonTopoValid(IPolygon pPolygon)
        {
            if (!pPolygon.IsClosed)
            {
                pPolygon.Close();
            }

            //确定多边形的方向，必须和多边形参考类型一致
            IArea area = (IArea)pPolygon;
            // A negative area means the ring runs the opposite way to what the polygon type
            // expects; reversing it makes the area positive.
            if (area.Area < 0)
            {
                pPolygon.ReverseOrientation();
            }
            //添加Z
            IZAware pAware = pPolygon as IZAware;
            pAware.ZAware = true;
            IZ pZ = pPolygon as IZ;
            pZ.SetConstantZ(0);
            //重定义多边形确保其拓扑关系有效
            ITopologicalOperator2 topoOp = (ITopologicalOperator2)pPolygon;
            topoOp.IsKnownSimple = false;
            topoOp.Simplify();
            // SimplifyPreserveFromTo runs after the topological simplify and keeps the start and
            // end points of the parts.
            pPolygon.SimplifyPreserveFromTo();
        }

        /// <summary>
        /// Gives the shortest distance between the two geometries, using the first one's proximity
        /// operator.
        /// </summary>
        protected double GetDistenceBetweenTwoGeo(IGeometry pGeometryOne, IGeometry pGeometryOther)
        {
            IProximityOperator pProximityOper = (IProximityOperator)pGeometryOne;
            double dDistance = pProximityOper.ReturnDistance(pGeometryOther); //got the distance
            return dDistance;
        }
        /// <summary>
        /// Measuring against the boundary polyline gives a point inside the polygon its distance to
        /// the nearest edge instead of zero.
        /// </summary>
        protected double GetDistanceToBoundary(IPolygon pPolygon, IPoint pPoint)
        {
            ITopologicalOperator pTopOper = (ITopologicalOperator)pPolygon;
            IPolyline pPolyline = (IPolyline)pTopOper.Boundary;//got the boundary of x
            IProximityOperator pProximityOper = (IProximityOperator)pPoint;
            double dDistanceToBoundary = pProximityOper.ReturnDistance(pPolyline); //got the distance
            return dDistanceToBoundary;
        }
        #region 弹出框菜单对应的操作
        /// <summary>
        /// Enlarges the extent by 1.2 in each direction and centres it on the midpoint of the
        /// view's Extent; a 100 × 50 extent becomes 120 × 60.
        /// </summary>
        void muFixZoomOut_Click(object sender, EventArgs e)
        {
            IActiveView pActiveView = (IActiveView)m_pMap;
            IEnvelope pEnv = pActiveView.Extent;
            pEnv.Width = pEnv.Width * 1.2;
            pEnv.Height = pEnv.Height * 1.2;
            IPoint pPoint = new PointClass();
            pPoint.X = pActiveView.Extent.XMin + pActiveView.Extent.Width / 2;
            pPoint.Y = pActiveView.Extent.YMin + pActiveView.Extent.Height / 2;
            pEnv.CenterAt(pPoint);
            pActiveView.Extent = pEnv;
            m_pActiveView.Refresh();
        }
        /// <summary>
        /// 0.833 is about 1/1.2, so a fixed zoom-in followed by a fixed zoom-out almost restores
        /// the size: 100 × 0.833 = 83.3, and 83.3 × 1.2 = 99.96.
        /// </summary>
        void muFixZoomIn_Click(object sender, EventArgs e)
        {
            IActiveView pActiveView = (IActiveView)m_pMap;
            IEnvelope pEnv = pActiveView.Extent;
            IPoint pPoint = new PointClass();
            pEnv.Width = 0.833 * pEnv.Width;
            pEnv.Height = 0.833 * pEnv.Height;
            pPoint.X = pActiveView.Extent.XMin + pActiveView.Extent.Width / 2;
            pPoint.Y = pActiveView.Extent.YMin + pActiveView.Extent.Height / 2;
            pEnv.CenterAt(pPoint);
            pActiveView.Extent = pEnv;
            m_pActiveView.Refresh();
        }
        /// <summary>
        /// Sets the view to its full extent and redraws it.
        /// </summary>
        void muFullExtent_Click(object sender, EventArgs e)
        {
            m_pActiveView.Extent = m_pActiveView.FullExtent;
            m_pActiveView.Refresh();
        }
        #endregion
        /// <summary>
        /// Runs only in the foreground draw phase, so the element's selection tracker is drawn over
        /// the map after every redraw.
        /// </summary>
        protected void pAxMapControl_OnAfterDraw(object sender, ESRI.ArcGIS.Controls.IMapControlEvents2_OnAfterDrawEvent e)
        {
            if ((esriViewDrawPhase)e.viewDrawPhase == esriViewDrawPhase.esriViewForeground)
            {
                if (m_pElement!=null)
                {
                    ISelectionTracker pSelectionTracker = m_pElement.SelectionTracker;
                    pSelectionTracker.Draw(m_pActiveView.ScreenDisplay, 0, esriTrackerStyle.esriTrackerDominant);
                }
            }
        }

        //增加弹出框的功能 退出当前的几何编辑工具
        void muReleaseCurrentTool_Click(object sender, EventArgs e)
        {
            // Tears down this tool and clears the map's current tool. Because
            // TurnOffTrackerHandler marks the tool out of date, a later Deactivate will not record
            // it as PreMapTool again.
            this.RemoveMapControlAfterDrawHandler();
            this.TurnOffTrackerHandler();
            GGMSBaseSetting.PreMapTool = null;
            AxMapControl pMapControl = (AxMapControl)m_pMapControl;
            pMapControl.CurrentTool = null;
        }
        #region 几何编辑类的工具所继承的方法
        /// <summary>
        /// 转线时候自动断开
        /// </summary>
        /// <param name="pBreakPoint"></param>
        /// <param name="BreakVertexIndex"></param>
        public virtual void CurGeoPropEditUI_OnGeoPropBreakPolyline(IPoint pBreakPoint, int BreakVertexIndex)
        { 

        }
        /// <summary>
        /// 增加节点
        /// </summary>
        /// <param name="pNewPoint"></param>
        /// <param name="NewVertexIndex"></param>
        public virtual void CurGeoPropEditUI_OnGeoPropAddVertexNode(IPoint pNewPoint, int NewVertexIndex)
        {

        }
        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="pOldPoint"></param>
        /// <param name="OldVertexIndex"></param>
        public virtual void CurGeoPropEditUI_OnGeoPropDeleteVertextNode(IPoint pOldPoint, int OldVertexIndex)
        {

        }
        /// <summary>
        /// 修改节点
        /// </summary>
        /// <param name="pNewPoint"></param>
        /// <param name="VertexIndex"></param>
        public virtual void CurGeoPropEditUI_OnGeoPropModifyVertxNode(IPoint pNewPoint, int VertexIndex)
        {

        }
        /// <summary>
        /// 插入节点
        /// </summary>
        /// <param name="pNewPoint"></param>
        /// <param name="NewVertexIndex"></param>
        public virtual void CurGeoPropEditUI_OnGeoPropInsertVertexNode(IPoint pNewPoint, int NewVertexIndex)
        {

        }
        /// <summary>
        /// 选择节点
        /// </summary>
        /// <param name="SelectVertexIndex"></param>
        public virtual void CurGeoPropEditUI_OnGeoPropSelectVertexNode(int SelectVertexIndex)
        {

        }
        /// <summary>
        /// Empty defaults for the bus's extend events, subscribed in OnCreate; subclasses override
        /// the ones they handle.
        /// </summary>
        protected virtual void CurGeoPropEditUI_OnExtendAzimuthGradeDestZFinished(double DestZ, double GradeValue, double AzimuthValue)
        {

        }
        protected virtual void CurGeoPropEditUI_OnExtendAspectAzimuthLenFinished(double ExtendLength, double AzimuthValue, double GradeValue)
        {

        }
        protected virtual void CurGeoPropEditUI_OnExtendSameGradeWarpAngleFinished(double ExtendLength, double WarpValue)
        {

        }
        protected virtual void CurGeoPropEditUI_OnExtendSameGradeAzimuthFinished(double ExtendLength, double AzimuthValue)
        {

        }
        protected virtual void CurGeoPropEditUI_OnExtendSameAspectGradeFinished(double ExtendLength, double GradeValue)
        {

        }
        protected virtual void CurGeoPropEditUI_OnExtendSameAspectFinished(double ExtendLength)
        {

        }

        protected virtual void CurGeoPropEditUI_OnExtendXYZFinished(double XPos, double YPos, double ZPos)
        {

        }
        /// <summary>
        /// Empty default for the bus's OnManagePropUpdated event; subclasses override it to react
        /// to the updated feature.
        /// </summary>
        public virtual void CurEditorBus_OnManagePropUpdated(ESRI.ArcGIS.Geodatabase.IFeature pFeature)
        {

        }
       
        /// <summary>
        /// Empty default for the bus's OnEditedFeatureChanged event. It is also reached when
        /// TurnOffTrackerHandler raises that event, unless its subscription has already been
        /// removed by then.
        /// </summary>
        public virtual void m_CurEditorBus_OnEditedFeatureChanged(IEditorComponent CurEditorComponent, 
            IFeature pNewFeat, IFeature pOldFeat, EnumFeatureSelectedState eEnumFeatureSelectedState)
        {

        }

        #endregion

        #region IEditorComponent 成员
        /// <summary>
        /// Reports the tool's Name as the editor component name.
        /// </summary>
        public string CurEditorCompName
        {
            get { return this.Name; }
        }

        public EnumEditorCompType CurEditorCompType
        {
            get { return EnumEditorCompType.EditorCmdTool; }
        }


        #endregion

        #region ItoolExtension 成员
        /// <summary>
        /// Empty default; nothing in this class calls it.
        /// </summary>
        public virtual void CurEditorControllerUI_OnDYNPointInputed(object sender, IPoint pNewPoint)
        {
        }

        /// <summary>
        /// Calling this twice without a removal in between would make the tracker draw twice per
        /// redraw.
        /// </summary>
        public void AddMapControlAfterDrawHandler()
        {
            AxMapControl myMap = (AxMapControl)this.m_pMapControl;
            myMap.OnAfterDraw += new IMapControlEvents2_Ax_OnAfterDrawEventHandler(pAxMapControl_OnAfterDraw);
        }

        /// <summary>
        /// The new delegate matches the one added earlier by target and method, so it is removed.
        /// m_pMapControl is never cleared here, so this still works after TurnOffTrackerHandler.
        /// </summary>
        public void RemoveMapControlAfterDrawHandler()
        {
            AxMapControl myMap = (AxMapControl)this.m_pMapControl;
            myMap.OnAfterDraw -= new IMapControlEvents2_Ax_OnAfterDrawEventHandler(pAxMapControl_OnAfterDraw);
        }

        /// <summary>
        /// Each clear or delete is wrapped in partial refreshes before and after it, so the area
        /// that showed the old selection or element is redrawn.
        /// </summary>
        public void TurnOffTrackerHandler()
        {
            try
            {
                if (m_pSelectionTracker != null)
                {
                    m_pSelectionTracker.ShowHandles = false;
                    this.m_pSelectionTracker = null;
                }
                this.m_pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeoSelection, null, this.m_pActiveView.Extent);
                this.m_pMap.ClearSelection();
                this.m_pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeoSelection, null, this.m_pActiveView.Extent);
                if (this.m_pElement != null)
                {
                    this.m_pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGraphics, null, this.m_pActiveView.Extent);
                    this.m_pActiveView.GraphicsContainer.DeleteElement(this.m_pElement);
                    this.m_pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGraphics, null, this.m_pActiveView.Extent);
                }

                // After this block the map, view, element, feature, layer and snapping fields are
                // null.
                IXVOTEC.MSRP.GGMS.GGMSSupport.GGMSBaseSetting.PreMapTool = null;
                this.m_pElement = null;
                this.m_pFeature = null;
                this.m_pFeatureLayer = null;
                this.m_pMap = null;
                this.m_pSelectionTracker = null;
                this.m_pSnappingUIControl = null;
                this.m_pActiveView = null;

                // Set before the bus check, so the tool is marked out of date even when there is
                // no bus.
                m_bIsThisToolOutOfDate = true;
                //以下是与编辑总线中知识的解绑
                if (m_CurEditorBus == null)
                    return;
                m_CurEditorBus.OnEditedFeatureChanged -= new EditedFeatureChangedDele(m_CurEditorBus_OnEditedFeatureChanged);
                m_CurEditorBus.OnExtendXYZFinished -= new ExtendXYZFinishedDele(CurGeoPropEditUI_OnExtendXYZFinished);

                m_CurEditorBus.OnExtendSameAspectFinished -= new ExtendSameAspectFinishedDele(CurGeoPropEditUI_OnExtendSameAspectFinished);
                m_CurEditorBus.OnExtendSameAspectGradeFinished -= new ExtendSameAspectGradeFinishedDele(CurGeoPropEditUI_OnExtendSameAspectGradeFinished);
                m_CurEditorBus.OnExtendSameGradeAzimuthFinished -= new ExtendSameGradeAzimuthFinishedDele(CurGeoPropEditUI_OnExtendSameGradeAzimuthFinished);
                m_CurEditorBus.OnExtendSameGradeWarpAngleFinished -= new ExtendSameGradeWarpAngleFinishedDele(CurGeoPropEditUI_OnExtendSameGradeWarpAngleFinished);
                m_CurEditorBus.OnExtendAzimuthGradeLenFinished -= new ExtendAzimuthGradeLenFinishedDele(CurGeoPropEditUI_OnExtendAspectAzimuthLenFinished);
                m_CurEditorBus.OnExtendAzimuthGradeDestZFinished -= new ExtendAzimuthGradeDestZFinishedDele(CurGeoPropEditUI_OnExtendAzimuthGradeDestZFinished);
                
                m_CurEditorBus.OnAddVertexNode -= new AddVertexNodeDele(CurGeoPropEditUI_OnGeoPropAddVertexNode);
                m_CurEditorBus.OnDeleteVertexNode -= new DeleteVertexNodeDele(CurGeoPropEditUI_OnGeoPropDeleteVertextNode);
                m_CurEditorBus.OnInsertVertexNode -= new InsertVertexNodeDele(CurGeoPropEditUI_OnGeoPropInsertVertexNode);
                m_CurEditorBus.OnModifyVertexNode -= new ModifyVertexNodeDele(CurGeoPropEditUI_OnGeoPropModifyVertxNode);
              
                m_CurEditorBus.OnBreakPolyline -= new BreakPolylineDele(CurGeoPropEditUI_OnGeoPropBreakPolyline);
                m_CurEditorBus.OnSelectVertexNode -= new SelectVertexNodeDele(CurGeoPropEditUI_OnGeoPropSelectVertexNode);
                m_CurEditorBus.OnManagePropUpdated -= new ManagePropUpdatedDele(CurEditorBus_OnManagePropUpdated);
                // Raising the event with null features and the None state tells listeners that
                // nothing is being edited any more.
                m_CurEditorBus.RaiseEditedFeatureChanged(this, null, null, EnumFeatureSelectedState.None);

                // Clears the notify and result messages on every help UI the bus holds.
                foreach (IEditorHelpUI pEditorHelpUI in m_CurEditorBus.EditorHelpUIList)
                {
                    pEditorHelpUI.OperateNotifyMsg = "";
                    pEditorHelpUI.OperateResultMsg = "";
                }
            }
            catch (System.Exception)
            {
                
            }
        }

        /// <summary>
        /// m_pSelectionTracker has to have been set, and not yet cleared by TurnOffTrackerHandler.
        /// </summary>
        public void TurnOnTrackerHandles()
        {
            m_pSelectionTracker.ShowHandles = true;
        }
        #endregion
    }
}
