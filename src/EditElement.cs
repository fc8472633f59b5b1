/*
 * A map tool that lets the user drag a rectangle graphic element to a new place. The caller sets
 * Element and MainAview, and CreateMore caches the screen display and graphics container from the
 * base view. OnMouseMove hit-tests the pointer against the element and sets m_IsCanMove and the
 * cursor. OnMouseDown starts a polygon move feedback when m_IsCanMove is set, later OnMouseMove
 * calls drag that feedback, and OnMouseUp stops it, writes the moved geometry back to the element,
 * zooms MainAview to it and redraws. Only elements that are IRectangleElement or whose geometry is
 * an IEnvelope are handled; others are ignored by all three handlers.
 */
using System;
using System.Reflection;

//
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;

//
using IXVOTEC.MSRP.BaseCommandAndTool;
using IXVOTEC.MSRP.MSRPCommonSupportLib;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 编辑标注对象
    /// </summary>
    public class EditElement: BaseTool
    {
        #region 成员变量
        private IScreenDisplay m_pScreenDisplay = null;          //屏幕显示
        /// <summary>
        /// Holds the active drag feedback between OnMouseDown and OnMouseUp; a non-null value tells
        /// OnMouseMove and OnMouseUp that a move is in progress, and OnMouseUp clears it.
        /// </summary>
        private IDisplayFeedback m_pDisplayFeedback = null;      //用于显示图元，主要指移动和编辑图元用
        private IElement m_pElement = null;                      //待移动编辑的图元
        private IGraphicsContainer m_pGraphicsContainer = null;  //图形容器
        private IResizeEnvelopeFeedback m_pResEnvelopeFB = null; //用于处理矩形的调整顶点
        /// <summary>
        /// Vertex index reported by the last successful vertex hit test in OnMouseMove.
        /// </summary>
        private int m_lngSegIndex;                               //记录对象顶点的索引
        private bool m_IsInTol = false;                          //是否靠近顶点
        /// <summary>
        /// Set by OnMouseMove when the pointer lies within tolerance of the element; OnMouseDown
        /// only starts a move while it is true.
        /// </summary>
        private bool m_IsCanMove = false;                        //能否移动
        private bool m_IsVertexSelect = false;                   //是否选中顶点
        /// <summary>
        /// Win32 cursor handle returned by Cursor; CreateMore starts it as the normal arrow and
        /// OnMouseMove switches it to the move cursor while the pointer is near the element.
        /// </summary>
        private int m_MouseCursor;                               //画图幅时的光标类型
        /// <summary>
        /// While true, left-button presses do not start a move in OnMouseDown.
        /// </summary>
        private bool m_IsRightButtonDown = false;					//如果鼠标右键按下，鼠标左键无效

        private ILineMovePointFeedback m_pLineMovePF = null;
        private IPolygonMovePointFeedback m_pPolygonMovePF = null;
        #endregion 成员变量结束

        #region 公共属性
        /// <summary>
        /// 工具标题
        /// </summary>
        public override string Caption
        {
            get
            {
                return "编辑标注";
            }
        }
        /// <summary>
        /// 设置图元对象
        /// </summary>
        public IElement Element
        {
            set
            {
                m_pElement = value;
            }
        }
        public IActiveView MainAview
        {
            set
            {
                m_pMainAview = value;
            }
        }
        /// <summary>
        /// View whose extent is set to the moved element's envelope in OnMouseUp, so it must be
        /// assigned before a move ends.
        /// </summary>
        private IActiveView m_pMainAview = null;
        /// <summary>
        /// 鼠标类型
        /// </summary>
        public override int Cursor
        {
            get
            {
                return m_MouseCursor;
            }
        }
        #endregion 公共属性结束

        #region 公共函数
        /// <summary>
        /// 初始化
        /// </summary>
        public override void CreateMore()
        {
            // Relies on m_pActiveView already being available; the display and the graphics
            // container used later by OnMouseUp both come from it.
            m_pScreenDisplay = m_pActiveView.ScreenDisplay;             //设置屏幕显示
            m_pGraphicsContainer = m_pActiveView.GraphicsContainer;     //设置图形容器
            //初始化鼠标的类型
            m_MouseCursor = FrameworkRes.wsnormal.Handle.ToInt32();      //设置鼠标为普通的箭头鼠标
        }

        /// <summary>
        /// 失效
        /// </summary>
        /// <returns>失效标记</returns>
        public override bool Deactivate()
        {            
            return base.Deactivate();
        }

        /// <summary>
        /// 鼠标按键按下（左键、右键和滚键都可）
        /// </summary>
        /// <param name="button">按下的键</param>
        /// <param name="shift">按下的键</param>
        /// <param name="x">鼠标位置的横坐标</param>
        /// <param name="y">鼠标位置的纵坐标</param>
        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            m_pScreenDisplay = m_pActiveView.ScreenDisplay;                      //引用屏幕显示
            // Screen pixels are converted to map units so the feedback start point uses the same
            // coordinates as the element.
            IPoint pPoint = m_pScreenDisplay.DisplayTransformation.ToMapPoint(x, y);   //引用鼠标按下弹起的位置
            //＝＝＝＝＝＝＝＝＝判断选取图元为所需编辑的图元类型矩形＝＝＝＝＝＝＝＝＝＝＝＝＝＝
            if (m_pElement != null)
            {
                IGeometry pEditGeo = m_pElement.Geometry;
                if (m_pElement is IRectangleElement || pEditGeo is IEnvelope)
                {
                    //调整顶点
                    if (m_IsVertexSelect && button == 1 && !m_IsRightButtonDown)
                    {
                    }
                    //移动图元
                    else if (m_IsCanMove && button == 1 && !m_IsRightButtonDown)
                    {
                        m_pDisplayFeedback = new MoveEnvelopeFeedbackClass();
                        m_pDisplayFeedback = new MovePolygonFeedbackClass();
                        m_pDisplayFeedback.Display = m_pScreenDisplay;
                        IMovePolygonFeedback pMoveEnvlFB = (IMovePolygonFeedback)m_pDisplayFeedback;
                        // An element whose geometry is an IEnvelope rather than a polygon is
                        // copied into a new rectangular polygon, because
                        // IMovePolygonFeedback.Start takes an IPolygon.
                        IPolygon pMovePolygon = pEditGeo as IPolygon;
                        if (pMovePolygon == null)       //矩形范围转为多边形
                        {
                            pMovePolygon = new PolygonClass();
                            ((ISegmentCollection)pMovePolygon).SetRectangle(pEditGeo.Envelope);
                        }
                        // The anchor is where the button went down; later MoveTo calls shift the
                        // outline by the pointer's offset from it.
                        pMoveEnvlFB.Start(pMovePolygon, pPoint);
                    }
                }
            }
        }

        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="button">按下的键</param>
        /// <param name="shift">按下的键</param>
        /// <param name="x">鼠标位置的横坐标</param>
        /// <param name="y">鼠标位置的纵坐标</param>
        public override void OnMouseMove(int button, int shift, int x, int y)
        {
            m_pScreenDisplay = m_pActiveView.ScreenDisplay;                      //引用屏幕显示
            if (m_pElement == null)	//如果正在编辑的图元为null的话，则不执行任何操作
                return;
            //定义变量
            IGeometry pEditGeo = m_pElement.Geometry;
            IPoint pPointMove = m_pScreenDisplay.DisplayTransformation.ToMapPoint(x, y);
            //判断矩形
            if (pEditGeo is IEnvelope || m_pElement is IRectangleElement)
            {
                if (m_pResEnvelopeFB != null && button == 1 && m_IsVertexSelect)
                {
                }
                //移动矩形
                else if (m_pDisplayFeedback != null && button == 1 && m_IsCanMove)
                {
                    // Left button held with a move started: drag the feedback outline to the
                    // pointer.
                    m_pDisplayFeedback.MoveTo(pPointMove);
                }
                else			//当选择为矩形时默认光标显示类型
                {
                    //以矩形的左上和右下点建立一个范围envelope
                    IEnvelope pEvl = pEditGeo.Envelope;
                    //设定选点租的范围
                    IHitTest pHitTest = (IHitTest)pEvl;
                    //设定删格到地图单位的转换比率
                    IPointCollection pPntColl = pEditGeo as IPointCollection;
                    // The tolerance is 1/200 of the visible width in map units, e.g. a
                    // 1000-unit-wide extent gives 5 units, so it stays the same size on screen at
                    // any zoom.
                    double dTol = m_pActiveView.Extent.Width / 200;
                    IPoint pPoint = new PointClass();
                    double dblDistance = -1;
                    int index = -1;
                    int segIndex = -1;
                    bool bRightSide = false;
                    // Tests the pointer against the vertices of the element's envelope; on a hit,
                    // segIndex receives the vertex index, dblDistance the distance and pPoint the
                    // hit location.
                    bool bRes = pHitTest.HitTest(pPointMove, dTol, esriGeometryHitPartType.esriGeometryPartVertex, pPoint, ref dblDistance, ref index, ref segIndex, ref bRightSide);
                    if (bRes)			//如果光标靠近顶点
                    {
                        // Near a vertex the move state is cleared, so a press there does not start
                        // a drag.
                        m_lngSegIndex = segIndex;
                        m_IsCanMove = false;
                        m_IsInTol = false;
                    }
                    else
                    {
                        m_IsVertexSelect = false;
                        // For a polygon geometry ReturnDistance is zero anywhere inside, so the
                        // move cursor shows over the whole rectangle and within the tolerance band
                        // around its edge.
                        double dis = GetDistenceBetweenTwoGeo(pEditGeo, pPointMove);
                        if (dis < (m_pActiveView.Extent.Width / 200))
                        {
                            m_MouseCursor = FrameworkRes.cui_allMove.Handle.ToInt32();      //设置鼠标为十字交叉鼠标
                            m_IsCanMove = true;
                        }
                        else
                        {
                            m_IsCanMove = false;
                            m_MouseCursor = FrameworkRes.wsnormal.Handle.ToInt32();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 鼠标按键弹起（左键、右键和滚键都可）
        /// </summary>
        /// <param name="button">弹起的键</param>
        /// <param name="shift">弹起的键</param>
        /// <param name="x">鼠标位置的横坐标</param>
        /// <param name="y">鼠标位置的纵坐标</param>
        public override void OnMouseUp(int button, int shift, int x, int y)
        {
            m_pScreenDisplay = m_pActiveView.ScreenDisplay;                                     //引用屏幕显示
            IPoint pPointMove = m_pScreenDisplay.DisplayTransformation.ToMapPoint(x, y);//引用鼠标按下弹起的位置
            if (m_pElement != null)
            {
                IGeometry pEditGeo = m_pElement.Geometry;
                if (pEditGeo is IEnvelope || m_pElement is IRectangleElement)
                {
                    //鼠标左键弹起
                    if (button == 1)
                    {
                        //调整顶点
                        if (m_pResEnvelopeFB != null)
                        {
                        }
                        //移动矩形
                        else if (m_pDisplayFeedback != null)
                        {
                            IGeometry pMovedGeo;
                            //引用被移动矩形反馈
                            IMovePolygonFeedback pMoveEvlFB = m_pDisplayFeedback as IMovePolygonFeedback;
                            // Stop ends the drag and returns the moved polygon, which replaces the
                            // element's geometry; an envelope-based element therefore ends up
                            // holding a polygon.
                            pMovedGeo = pMoveEvlFB.Stop();
                            m_pElement.Geometry = pMovedGeo;
                            // The main view is zoomed to exactly the moved rectangle's envelope
                            // before it is redrawn.
                            m_pMainAview.Extent = pMovedGeo.Envelope;
                            m_pMainAview.Refresh(); 
                            m_pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGraphics, null, null);
                            // UpdateElement tells the container the element changed; clearing
                            // m_pDisplayFeedback afterwards ends the move state that OnMouseMove
                            // checks.
                            m_pGraphicsContainer.UpdateElement(m_pElement);
                            m_pDisplayFeedback = null;
                            m_pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGraphics, null, null);
                        }
                    }
                }
            }
        }
        #endregion 公共函数结束
        #region 私有函数
        /// <summary>
        /// 求出两个几何对象之间的距离
        /// </summary>
        /// <param name="pGeometryOne">第一个几何对象</param>
        /// <param name="pGeometryOther">第二个几何对象</param>
        /// <returns>两个几何对象的距离</returns>
        private double GetDistenceBetweenTwoGeo(IGeometry pGeometryOne, IGeometry pGeometryOther)
        {
            // The first geometry must support IProximityOperator, or the cast throws; the result
            // is the shortest distance between the two geometries.
            IProximityOperator pOne = (IProximityOperator)pGeometryOne;
            double dis=pOne.ReturnDistance(pGeometryOther);
            return dis;
        }
        /// <summary>
        /// 得到多边形边界到某点到距离
        /// </summary>
        /// <param name="pPolygon">多边形</param>
        /// <param name="pPoint">判定点</param>
        /// <returns>点到边界的距离</returns>
        public double GetDistanceToBoundary(IPolygon pPolygon, IPoint pPoint)
        {
            ITopologicalOperator pTopo = (ITopologicalOperator)pPolygon;
            // A polygon's boundary is its outline as a polyline, so the distance is measured to
            // the edge whether the point lies inside or outside; dblTo receives that distance and
            // dblAlong the position along the outline.
            IPolyline pBoundary = (IPolyline)pTopo.Boundary;
            ICurve pCurve;
            IPoint pNewPnt = new PointClass();
            double dblTo = -1;
            bool bRightSide = false;
            double dblAlong = -1;
            pCurve = pBoundary as ICurve;
            pCurve.QueryPointAndDistance(esriSegmentExtension.esriNoExtension, pPoint, false, pNewPnt, ref dblAlong, ref dblTo, ref bRightSide);
            return dblTo;
        }
        /// <summary>
        /// 判断两个点是否足够近
        /// </summary>
        /// <param name="pPoint">判定点</param>
        /// <param name="Ppoint2">判定点公差范围内的点</param>
        /// <returns>判定结果</returns>
        private bool IsNearToFeature(IPoint pPoint, IPoint Ppoint2, IActiveView pActiveView)
        {
            //比较两个点的距离
            if (TwoPointDistance(pPoint, Ppoint2) < pActiveView.Extent.Width / 200)
                return true;
            return false;
        }
        /// <summary>
        /// 求出两个点之间的距离
        /// </summary>
        /// <param name="InPoint1">第一个点</param>
        /// <param name="InPoint2">第二个点</param>
        /// <returns>两个点的距离</returns>
        private double TwoPointDistance(IPoint InPoint1, IPoint InPoint2)
        {
            //判断点是否为空，零返回
            if (InPoint1 == null)
                return 0;
            if (InPoint2 == null)
                return 0;
            if (InPoint1.IsEmpty)
                return 0;
            if (InPoint2.IsEmpty)
                return 0;
            // Together with the checks above, null, empty or coincident points give a distance of
            // zero, which IsNearToFeature reads as near whenever the visible extent has positive
            // width.
            if ((InPoint1.X == InPoint2.X) && (InPoint1.Y == InPoint2.Y))
                return 0;
            else
            {
                // The distance is the length of a two-vertex polyline, which is the straight-line
                // distance; for (0,0) and (3,4) it is 5.
                IPointCollection pPointCol = new PolylineClass();
                object missing = Type.Missing;
                pPointCol.AddPoint(InPoint1, ref missing, ref missing);
                pPointCol.AddPoint(InPoint2, ref missing, ref missing);
                IPolyline pLine = (IPolyline)pPointCol;
                return pLine.Length;
            }
        }
        #endregion 私有函数结束

    }
}
