/*
 * Lets the user pick a feature on the active layer and edit its vertices, and saves each change as
 * one edit operation. A change can come from the map, the cursor input panel or the property
 * panel. A left click selects the nearest feature within a five-pixel tolerance, or, on a vertex
 * of the current feature, announces that vertex on the editor bus. A right click only runs the hit
 * test that enables the add-node and delete-node menu items. Every vertex change goes through
 * EditVertex, which edits a copy of the shape and passes it to StoreShape to simplify and save.
 * Changes the property panel has already listed itself are saved without raising ModifyGeometry.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using IXVOTEC.MSRP.MSRPCommonSupportLib;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 节点编辑工具:在活动图层上选择图元,并把地物属性面板的节点编辑应用到图元上。
    /// 左键选择容差内最近的图元(靠近已选图元的节点时选择该节点),右键菜单为基类的菜单;
    /// 每次编辑为一个编辑操作,取自地图的点在开启捕捉时经捕捉环境捕捉。
    /// </summary>
    public class EditVertexTool : EditorCmdToolBase
    {
        #region 类成员变量
        private const int m_SearchPixels = 5;                       //选择容差(像素)
        private CursorInputUICtrl m_CursorInputUICtrl = null;       //坐标输入面板
        #endregion

        public EditVertexTool()
        {
            m_caption = "节点编辑";
        }

        public override void OnCreate(object hook)
        {
            base.OnCreate(hook);
            // Without a bus or an add-node menu from the base setup, no menu handlers or cursor
            // input are set up at all.
            if (m_CurEditorBus == null || mnuAddNode == null)
                return;
            mnuAddNode.Click += new EventHandler(mnuAddNode_Click);
            mnuDeleteNode.Click += new EventHandler(mnuDeleteNode_Click);
            // The cursor input panel is built and subscribed only once, so repeated OnCreate calls
            // do not stack point handlers; cursor input itself is restarted on each call.
            if (m_CursorInputUICtrl == null)
            {
                m_CursorInputUICtrl = new CursorInputUICtrl();
                m_CursorInputUICtrl.OnDYNInputPoint += new DYNControlInputPointDele(CurEditorControllerUI_OnDYNPointInputed);
            }
            m_CursorInputUICtrl.StartCursorInput((AxMapControl)m_pMapControl);
        }

        public override bool Deactivate()
        {
            // Cursor input started in OnCreate is stopped here and starts again only when OnCreate
            // runs.
            if (m_CursorInputUICtrl != null)
                m_CursorInputUICtrl.StopCursorInput();
            return base.Deactivate();
        }

        #region 鼠标操作
        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            // Clicks are ignored until the base has bound a bus, a feature layer and an active
            // view.
            if (m_CurEditorBus == null || m_pFeatureLayer == null || m_pActiveView == null)
                return;
            IDisplayTransformation pTransform = m_pActiveView.ScreenDisplay.DisplayTransformation;
            // The tolerance is the map distance spanned by m_SearchPixels screen pixels at the
            // current scale; at 0.2 map units per pixel it is 1.0, so zooming in makes it smaller
            // in map units.
            double dTol = SpatialGeoOpUtil.GetDistance(pTransform.ToMapPoint(x, y), pTransform.ToMapPoint(x + m_SearchPixels, y));
            // GetMapPoint returns the same point object it is given and only adds snap feedback.
            IPoint pPoint = GetMapPoint(pTransform.ToMapPoint(x, y));
            // A left click on a vertex of the current feature selects that vertex; any other left
            // click, including one on an edge of the current feature, searches the layer again,
            // and a miss clears the selection.
            if (button == 2)
                HitEditedFeature(pPoint, dTol);
            else if (button == 1 && HitEditedFeature(pPoint, dTol) && m_IsVertexSelect)
                m_CurEditorBus.RaiseSelectVertexNode(this, m_lngSegIndex);
            else if (button == 1)
                SelectFeature(FindNearestFeature(pPoint, dTol));
        }

        public override bool OnContextMenu(int x, int y)
        {
            // Near the current feature the base menu is shown; elsewhere the not-near menu pops up
            // at the click point.
            if (m_IsNearFeature)
                return base.OnContextMenu(x, y);
            m_pNotNearFeatureRBtn.Show((System.Windows.Forms.Control)m_pMapControl, new System.Drawing.Point(x, y));
            return true;
        }

        /// <summary>
        /// 取自地图的点:开启捕捉时经捕捉环境捕捉,捕捉信息显示为操作结果
        /// </summary>
        private IPoint GetMapPoint(IPoint pPoint)
        {
            // With snapping off or no snapping control, the point passes through and no message
            // changes.
            if (m_pSnappingUIControl == null || !m_pSnappingUIControl.IsOpenSnap)
                return pPoint;
            DefaultSnapAgentEnvironment pSnapEnv = m_pSnappingUIControl.CurDefaultSnapAgentEnvironment;
            GeometrySnapEventArgs pArgs;
            string strSnapText = "";
            // When nothing snaps, strSnapText stays empty, so the result line is cleared rather
            // than left showing an old snap.
            if (pSnapEnv.SnapPoint(pPoint, out pArgs))
            {
                // The agent is looked up by the alias name of the hit feature class; a missing
                // agent or one without feedback gives empty text.
                ISnapAgentFeedback pFeedback = pSnapEnv.GetSnapAgent(pArgs.FeaturClass.AliasName) as ISnapAgentFeedback;
                strSnapText = pFeedback == null ? "" : pFeedback.SnapText;
            }
            ShowOperateMsg(null, strSnapText);
            return pPoint;
        }

        /// <summary>
        /// 点是否靠近当前图元:记下命中的节点(或边)序号和位置
        /// </summary>
        private bool HitEditedFeature(IPoint pPoint, double dTol)
        {
            // Both flags are reset first, so with no current feature the tool counts as near
            // nothing.
            m_IsNearFeature = false;
            m_IsVertexSelect = false;
            if (m_pFeature == null)
                return false;
            IHitTest pHitTest = m_pFeature.Shape as IHitTest;
            IPoint pHitPoint = new PointClass();
            double dHitDist = 0;
            int nPartIndex = 0;
            bool bRightSide = false;
            // Vertices are tested before the boundary, so a click near a vertex counts as a vertex
            // hit; m_lngSegIndex receives the vertex index, or the segment index on a boundary
            // hit.
            m_IsVertexSelect = pHitTest.HitTest(pPoint, dTol, esriGeometryHitPartType.esriGeometryPartVertex, pHitPoint, ref dHitDist, ref nPartIndex, ref m_lngSegIndex, ref bRightSide);
            m_IsNearFeature = m_IsVertexSelect || pHitTest.HitTest(pPoint, dTol, esriGeometryHitPartType.esriGeometryPartBoundary, pHitPoint, ref dHitDist, ref nPartIndex, ref m_lngSegIndex, ref bRightSide);
            // The raw click point, not the nearest point on the boundary, is where an added node
            // will go.
            m_pInsertNodeLocation = pPoint;
            // Adding is enabled only on an edge and deleting only on a vertex, so at most one of
            // the two items is enabled.
            mnuAddNode.Enabled = m_IsNearFeature && !m_IsVertexSelect;
            mnuDeleteNode.Enabled = m_IsVertexSelect;
            return m_IsNearFeature;
        }

        private IFeature FindNearestFeature(IPoint pPoint, double dTol)
        {
            IFeature pNearestFeature = null;
            // Every feature in the layer is read without a spatial filter; recycling is off so the
            // kept feature is not overwritten by the next row.
            IFeatureCursor pFeatureCursor = m_pFeatureLayer.Search(null, false);
            for (IFeature pFeature = pFeatureCursor.NextFeature(); pFeature != null; pFeature = pFeatureCursor.NextFeature())
            {
                if (pFeature.Shape == null || pFeature.Shape.IsEmpty)
                    continue;
                double dDistance = GetDistenceBetweenTwoGeo(pFeature.Shape, pPoint);
                // dTol shrinks to the best distance so far, and with <= a tie goes to the later
                // feature: with tolerance 1.0 and distances 0.8, 0.5, 0.5 the third feature wins,
                // and if none is within 1.0 the result is null.
                if (dDistance <= dTol)
                {
                    dTol = dDistance;
                    pNearestFeature = pFeature;
                }
            }
            return pNearestFeature;
        }

        private void SelectFeature(IFeature pNewFeature)
        {
            IFeature pOldFeature = m_pFeature;
            m_pFeature = pNewFeature;
            // The near flag came from a hit test against the previous feature, so it is cleared.
            m_IsNearFeature = false;
            // Only the new feature stays selected; a null feature leaves nothing selected and is
            // reported with state None.
            m_pMap.ClearSelection();
            if (m_pFeature != null)
                m_pMap.SelectFeature(m_pFeatureLayer, m_pFeature);
            m_pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeoSelection, null, null);
            m_CurEditorBus.RaiseEditedFeatureChanged(this, m_pFeature, pOldFeature,
                m_pFeature == null ? EnumFeatureSelectedState.None : EnumFeatureSelectedState.Vertex);
        }

        /// <summary>
        /// 其它组件(如图层属性表)选择了本图层的图元:以它为当前图元,面板的编辑落在该图元上
        /// </summary>
        public override void m_CurEditorBus_OnEditedFeatureChanged(IEditorComponent CurEditorComponent,
            IFeature pNewFeat, IFeature pOldFeat, EnumFeatureSelectedState eEnumFeatureSelectedState)
        {
            // Null selections and features of other classes are ignored, keeping the current
            // feature; the map selection is not touched here.
            if (pNewFeat != null && m_pFeatureLayer != null && pNewFeat.Class == m_pFeatureLayer.FeatureClass)
                m_pFeature = pNewFeat;
        }

        private void mnuAddNode_Click(object sender, EventArgs e)
        {
            // Rechecked because SelectFeature clears the near flag without disabling the item.
            // Segment i runs from vertex i to i+1, so inserting before i+1 places the clicked
            // point on it: a click on segment 2 becomes vertex 3.
            if (m_IsNearFeature && !m_IsVertexSelect)
                EditVertex(m_pInsertNodeLocation, m_lngSegIndex + 1, true, true);
        }

        private void mnuDeleteNode_Click(object sender, EventArgs e)
        {
            // Deletes the vertex recorded by the last vertex hit or by a selection in the property
            // panel.
            if (m_IsVertexSelect)
                EditVertex(null, m_lngSegIndex, false, true);
        }
        #endregion

        #region 节点编辑
        protected override void CurGeoPropEditUI_OnExtendXYZFinished(double XPos, double YPos, double ZPos)
        {
            IPoint pNewPoint = new PointClass();
            pNewPoint.PutCoords(XPos, YPos);
            // Z is set separately because PutCoords takes only X and Y.
            pNewPoint.Z = ZPos;
            AppendVertex(pNewPoint, false);     //面板自己添加了列表行
        }

        public override void CurEditorControllerUI_OnDYNPointInputed(object sender, IPoint pNewPoint)
        {
            // Unlike the panel-made changes, a cursor input point is appended with a bus notice.
            AppendVertex(pNewPoint, true);
        }

        public override void CurGeoPropEditUI_OnGeoPropInsertVertexNode(IPoint pNewPoint, int NewVertexIndex)
        {
            //面板自己插入了列表行
            EditVertex(pNewPoint, NewVertexIndex, true, false);
        }

        public override void CurGeoPropEditUI_OnGeoPropModifyVertxNode(IPoint pNewPoint, int VertexIndex)
        {
            // Only a successful save reselects the moved vertex on the bus.
            if (EditVertex(pNewPoint, VertexIndex, false, true))
                m_CurEditorBus.RaiseSelectVertexNode(this, VertexIndex);
        }

        public override void CurGeoPropEditUI_OnGeoPropDeleteVertextNode(IPoint pOldPoint, int OldVertexIndex)
        {
            //面板自己删除了列表行
            EditVertex(null, OldVertexIndex, false, false);
        }

        public override void CurGeoPropEditUI_OnGeoPropSelectVertexNode(int SelectVertexIndex)
        {
            IPointCollection pPointColl = m_pFeature == null ? null : m_pFeature.Shape as IPointCollection;
            // Indexes outside the point range and shapes with no point collection, such as point
            // features, leave the selection unchanged.
            if (pPointColl == null || SelectVertexIndex < 0 || SelectVertexIndex >= pPointColl.PointCount)
                return;
            // Recording the index and vertex flag lets the delete-node menu act on a vertex chosen
            // in the panel.
            m_lngSegIndex = SelectVertexIndex;
            m_IsVertexSelect = true;
            IPoint pPoint = pPointColl.get_Point(SelectVertexIndex);
            // Passing null leaves the result line as it was.
            ShowOperateMsg(string.Format("节点{0}: X={1:0.00000} Y={2:0.00000}", SelectVertexIndex, pPoint.X, pPoint.Y), null);
        }

        /// <summary>
        /// 从节点处打断线:原图元保留打断点之前的部分,新图元(属性相同)为之后的部分
        /// </summary>
        public override void CurGeoPropEditUI_OnGeoPropBreakPolyline(IPoint pBreakPoint, int BreakVertexIndex)
        {
            // The two ShapeCopy calls give independent copies to trim, and only polylines are
            // broken.
            IPointCollection pFirstPart = m_pFeature == null ? null : m_pFeature.ShapeCopy as IPointCollection;
            // Breaking at the first or last vertex would leave a one-point part, so only interior
            // vertices are accepted.
            if (!(pFirstPart is IPolyline) || BreakVertexIndex <= 0 || BreakVertexIndex >= pFirstPart.PointCount - 1)
                return;
            IPointCollection pSecondPart = m_pFeature.ShapeCopy as IPointCollection;
            // With 5 points (0 to 4) broken at 2, the first copy drops 2 points from index 3 and
            // keeps 0 to 2, and the second drops 2 from index 0 and keeps 2 to 4, so both parts
            // share the break vertex.
            pFirstPart.RemovePoints(BreakVertexIndex + 1, pFirstPart.PointCount - BreakVertexIndex - 1);
            pSecondPart.RemovePoints(0, BreakVertexIndex);
            IFeature pNewFeature;
            if (!StoreShape((IGeometry)pFirstPart, (IGeometry)pSecondPart, out pNewFeature))
                return;
            // The bus hears of the new feature only after both features are stored.
            m_CurEditorBus.RaiseEditEntityFeatureCreated(this, pNewFeature);
            // Reselecting the shortened feature refreshes the map selection and raises a change in
            // which old and new are the same feature.
            SelectFeature(m_pFeature);
        }
        #endregion

        #region 延伸
        protected override void CurGeoPropEditUI_OnExtendSameAspectFinished(double ExtendLength)
        {
            // Each extension does nothing unless the current feature is a polyline with at least
            // two points, and appends the computed point with a bus notice.
            IPoint[] pLastPoints = GetLastTwoPoints();
            if (pLastPoints != null)
                AppendVertex(SpatialGeoOpUtil.GetPoint(pLastPoints[0], pLastPoints[1], ExtendLength), true);
        }

        protected override void CurGeoPropEditUI_OnExtendSameAspectGradeFinished(double ExtendLength, double GradeValue)
        {
            IPoint[] pLastPoints = GetLastTwoPoints();
            if (pLastPoints != null)
                AppendVertex(SpatialGeoOpUtil.GetPoint(pLastPoints[0], pLastPoints[1], GradeValue, ExtendLength), true);
        }

        protected override void CurGeoPropEditUI_OnExtendSameGradeAzimuthFinished(double ExtendLength, double AzimuthValue)
        {
            IPoint[] pLastPoints = GetLastTwoPoints();
            // The same GetPoint overload is called with true for an azimuth here and false for a
            // warp angle below.
            if (pLastPoints != null)
                AppendVertex(SpatialGeoOpUtil.GetPoint(pLastPoints[0], pLastPoints[1], AzimuthValue, ExtendLength, true), true);
        }

        protected override void CurGeoPropEditUI_OnExtendSameGradeWarpAngleFinished(double ExtendLength, double WarpValue)
        {
            IPoint[] pLastPoints = GetLastTwoPoints();
            if (pLastPoints != null)
                AppendVertex(SpatialGeoOpUtil.GetPoint(pLastPoints[0], pLastPoints[1], WarpValue, ExtendLength, false), true);
        }

        protected override void CurGeoPropEditUI_OnExtendAspectAzimuthLenFinished(double ExtendLength, double AzimuthValue, double GradeValue)
        {
            IPoint[] pLastPoints = GetLastTwoPoints();
            // This and the DestZ variant start from the last point alone, yet still require two
            // points from GetLastTwoPoints.
            if (pLastPoints != null)
                AppendVertex(SpatialGeoOpUtil.GetPoint(pLastPoints[1], GradeValue, AzimuthValue, ExtendLength), true);
        }

        protected override void CurGeoPropEditUI_OnExtendAzimuthGradeDestZFinished(double DestZ, double GradeValue, double AzimuthValue)
        {
            IPoint[] pLastPoints = GetLastTwoPoints();
            if (pLastPoints != null)
                AppendVertex(SpatialGeoOpUtil.GetPoint(pLastPoints[1], GradeValue, AzimuthValue, DestZ, true), true);
        }

        /// <summary>
        /// 线图元的最后两个节点
        /// </summary>
        private IPoint[] GetLastTwoPoints()
        {
            IPointCollection pPointColl = m_pFeature == null ? null : m_pFeature.Shape as IPointCollection;
            // Polygons, points and one-point lines give null.
            if (!(pPointColl is IPolyline) || pPointColl.PointCount < 2)
                return null;
            // Element 0 is the second-to-last vertex and element 1 the last.
            return new IPoint[] { pPointColl.get_Point(pPointColl.PointCount - 2), pPointColl.get_Point(pPointColl.PointCount - 1) };
        }
        #endregion

        #region 保存图形
        /// <summary>
        /// 在图元末尾(面在闭合点之前)添加节点,点图元移到该点
        /// </summary>
        private void AppendVertex(IPoint pNewPoint, bool bRaise)
        {
            IPointCollection pPointColl = m_pFeature == null ? null : m_pFeature.Shape as IPointCollection;
            // A point feature has no point collection, so it gets index 0 and EditVertex replaces
            // the point outright.
            int nIndex = pPointColl == null ? 0 : pPointColl.PointCount;
            // A closed polygon repeats its first point at the end, so a closed triangle stored as
            // 4 points gets the new vertex at index 3, before the closing point.
            if (pPointColl is IPolygon && ((IPolygon)pPointColl).IsClosed)
                nIndex--;
            if (pNewPoint != null)
                EditVertex(pNewPoint, nIndex, true, bRaise);
        }

        /// <summary>
        /// 在VertexIndex处插入(bInsert)、修改或删除(pPoint为null)节点,在一个编辑操作中保存;bRaise时通知总线
        /// </summary>
        private bool EditVertex(IPoint pPoint, int VertexIndex, bool bInsert, bool bRaise)
        {
            if (m_pFeature == null || m_pFeature.Shape == null)
                return false;
            // Edits go to a copy; the feature's shape changes only when StoreShape assigns it.
            IGeometry pGeometry = m_pFeature.ShapeCopy;
            IPointCollection pPointColl = pGeometry as IPointCollection;
            // A point feature is replaced by the new point whatever the index or mode. Inserts
            // accept indexes 0 to PointCount, and updates and deletes accept 0 to PointCount-1:
            // with 4 points, index 4 can be inserted but not updated.
            if (pGeometry is IPoint && pPoint != null)
                pGeometry = pPoint;
            else if (pPointColl == null || VertexIndex < 0 || VertexIndex > pPointColl.PointCount
                     || (!bInsert && VertexIndex == pPointColl.PointCount))
                return false;
            else if (bInsert)
            {
                object before = VertexIndex, missing = Type.Missing;
                // The before argument inserts ahead of that vertex; the after argument is left
                // missing.
                pPointColl.AddPoint(pPoint, ref before, ref missing);
            }
            else if (pPoint != null)
                pPointColl.UpdatePoint(VertexIndex, pPoint);
            else
                pPointColl.RemovePoints(VertexIndex, 1);
            IFeature pNewFeature;
            if (!StoreShape(pGeometry, null, out pNewFeature))
                return false;
            // The raised geometry is a fresh copy of the stored, simplified shape.
            if (bRaise)
                m_CurEditorBus.RaiseModifyGeometry(this, m_pFeature, m_pFeature.ShapeCopy);
            return true;
        }

        /// <summary>
        /// 在一个编辑操作中校验并保存图元的图形;pBreakPart不为空时以它和原图元的属性新建图元
        /// </summary>
        private bool StoreShape(IGeometry pGeometry, IGeometry pBreakPart, out IFeature pNewFeature)
        {
            pNewFeature = null;
            // Both stores below share one edit operation, so a failure aborts them together.
            IWorkspaceEdit pWorkspaceEdit = ((IDataset)m_pFeatureLayer.FeatureClass).Workspace as IWorkspaceEdit;
            try
            {
                pWorkspaceEdit.StartEditOperation();
                // The break part becomes a new feature that is stored before the original is
                // shortened.
                if (pBreakPart != null)
                {
                    pNewFeature = m_pFeatureLayer.FeatureClass.CreateFeature();
                    for (int i = 0; i < m_pFeature.Fields.FieldCount; i++)
                    {
                        // Only editable fields are copied, so the object ID comes from
                        // CreateFeature; any copied shape is then replaced by the break part.
                        if (m_pFeature.Fields.get_Field(i).Editable)
                            pNewFeature.set_Value(i, m_pFeature.get_Value(i));
                    }
                    SimplifyKeepZ(pBreakPart);
                    pNewFeature.Shape = pBreakPart;
                    pNewFeature.Store();
                }
                SimplifyKeepZ(pGeometry);
                m_pFeature.Shape = pGeometry;
                m_pFeature.Store();
                pWorkspaceEdit.StopEditOperation();
            }
            catch (Exception ex)
            {
                // On failure the error is logged and false is returned before the bus and view are
                // updated.
                pWorkspaceEdit.AbortEditOperation();
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return false;
            }
            // After a successful save the bus gets a copy of the stored geometry and the geography
            // is redrawn.
            m_CurEditorBus.CurCmdEditedGeometry = m_pFeature.ShapeCopy;
            m_pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGeography, null, null);
            return true;
        }

        /// <summary>
        /// 同 ValidateGeometry(闭合、定向、简化),但保留面板显示的节点Z
        /// </summary>
        private void SimplifyKeepZ(IGeometry pGeometry)
        {
            ITopologicalOperator2 pTopoOperator = pGeometry as ITopologicalOperator2;
            // Geometries without ITopologicalOperator2 are stored unsimplified.
            if (pTopoOperator == null)
                return;
            ((IZAware)pGeometry).ZAware = true;
            // Z awareness is set first so vertex Z values survive the simplify; clearing
            // IsKnownSimple makes Simplify run instead of trusting a cached flag.
            pTopoOperator.IsKnownSimple = false;
            pTopoOperator.Simplify();
        }

        private void ShowOperateMsg(string strNotifyMsg, string strResultMsg)
        {
            // Every help UI on the bus gets the message; a null argument leaves that line
            // unchanged, while an empty string clears it.
            foreach (IEditorHelpUI pEditorHelpUI in m_CurEditorBus.EditorHelpUIList)
            {
                if (strNotifyMsg != null) pEditorHelpUI.OperateNotifyMsg = strNotifyMsg;
                if (strResultMsg != null) pEditorHelpUI.OperateResultMsg = strResultMsg;
            }
        }
        #endregion
    }
}
