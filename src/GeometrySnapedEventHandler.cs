/*
 * Defines the snapped-event delegate and its read-only argument object.
 * DefaultFeatureSnapAgent.Snap builds one argument object for each successful snap from its
 * HitTest outputs. It passes the object to the event handlers and also returns it through the out
 * parameter. All values are fixed at construction and exposed only through getters.
 */
namespace IXVOTEC.MSRP.EditorFramework
{
    public delegate void GeometrySnapedEventHandler(object sender, GeometrySnapEventArgs args);

    #region GeometrySnapEventArgs
    /// <summary>
    /// The constructor stores the given hit point, geometry and feature references directly, so
    /// later changes to those objects are visible through this object.
    /// </summary>
    public class GeometrySnapEventArgs
    {
        private int m_HitPartIndex;
        private int m_HitSegmentIndex;
        /// <summary>
        /// The tolerance the agent was called with, not the larger size the agent used for its
        /// feature cache.
        /// </summary>
        private double m_Tolerance;
        /// <summary>
        /// Distance reported by HitTest between the query point and the hit point.
        /// </summary>
        private double m_HitDist;
        private bool m_bRightSide;
        private ESRI.ArcGIS.Geometry.IPoint m_HitPoint;
        private ESRI.ArcGIS.Geometry.IGeometry m_CurGeometry;
        private ESRI.ArcGIS.Geodatabase.IFeature m_pFeature;
        private ESRI.ArcGIS.Geodatabase.IFeatureClass m_pFeatureClass;
        /// <summary>
        /// Two hit types are kept. m_HitPartType is the agent's configured mode, which may combine
        /// several parts. m_eGeometryHitPartType is the single part type that matched, such as
        /// endpoint for an EdgeEnd agent that hit a line end.
        /// </summary>
        private EnumHitPartType m_HitPartType;
        private ESRI.ArcGIS.Geometry.esriGeometryHitPartType m_eGeometryHitPartType;
        public GeometrySnapEventArgs(ESRI.ArcGIS.Geometry.IPoint hitPoint, ESRI.ArcGIS.Geometry.IGeometry curMetry, ESRI.ArcGIS.Geodatabase.IFeature pFeature,
            ESRI.ArcGIS.Geodatabase.IFeatureClass pFeatureClass, int HitPartIndex, int HitSegmentIndex, double Tolerance, double HitDist,
             EnumHitPartType HitPartType, ESRI.ArcGIS.Geometry.esriGeometryHitPartType eGeometryHitPartType, bool bRightSide)
        {
            m_HitPoint = hitPoint;
            m_CurGeometry = curMetry;
            m_pFeature = pFeature;
            m_pFeatureClass = pFeatureClass;
            m_Tolerance = Tolerance;
            m_HitDist = HitDist;
            m_HitPartIndex = HitPartIndex;            
            m_HitPartType = HitPartType;
            m_bRightSide = bRightSide;
            m_HitSegmentIndex = HitSegmentIndex;
            m_eGeometryHitPartType = eGeometryHitPartType;            
            
        }
        
        #region "GeometrySnapEventArgs类属性定义"
        /// <summary>
        /// 捕捉点对象
        /// </summary>
        public ESRI.ArcGIS.Geometry.IPoint HitPoint
        {
            get { return m_HitPoint; }
        }

        /// <summary>
        /// 当前几何对象
        /// </summary>
        public ESRI.ArcGIS.Geometry.IGeometry CurGeometry
        {
            get { return m_CurGeometry; }
        }

        /// <summary>
        /// 捕捉到的要素对象
        /// </summary>
        public ESRI.ArcGIS.Geodatabase.IFeature  Feature
        {
            get { return m_pFeature; }
        }

        /// <summary>
        /// 捕捉到的要素类
        /// </summary>
        public ESRI.ArcGIS.Geodatabase.IFeatureClass FeaturClass
        {
            get { return m_pFeatureClass; }
        }
        /// <summary>
        /// 照射线的序号
        /// </summary>
        public int HitPartIndex
        {
            get { return m_HitPartIndex; }
        }
        public int HitSegmentIndex
        {
            // Segment index reported by HitTest for the hit. The agent sets it to -1 before
            // running the test.
            get { return m_HitSegmentIndex; }
        }
        /// <summary>
        /// 捕捉容差
        /// </summary>
        public double Tolerance
        {
            get { return m_Tolerance; }
        }

        /// <summary>
        /// 捕捉距离
        /// </summary>
        public double HitDist
        {
            get { return m_HitDist; }
        }        

        /// <summary>
        /// 照射类型
        /// </summary>
        public EnumHitPartType GeometryHitPartType
        {
            // Returns the agent's configured mode; the part actually hit is exposed by
            // esriGeometryHitPartType.
            get { return m_HitPartType; }
        }
        public ESRI.ArcGIS.Geometry.esriGeometryHitPartType esriGeometryHitPartType
        {
            get { return m_eGeometryHitPartType; }
        }
        /// <summary>
        /// 当前点是否点在另一个线段的右侧
        /// </summary>
        public bool IsBeRightSide
        {
            get { return m_bRightSide; }
        }
        #endregion
    }
    #endregion

}
