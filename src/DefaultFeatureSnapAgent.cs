/*
 * Snaps a point onto the features of one feature class. Snap fills a feature cache around the
 * point and hit-tests each cached shape against the configured hit-part mode. On the first hit it
 * moves the point, records feedback text and raises the snapped event. The feature class, hit mode
 * and on/off flag are state that Snap reads on every call, and changing the feature class makes
 * the next snap rebuild the cache. Agents compare equal by name, and Save and Load stream the
 * name, on/off flag, hit mode and the feature class's name in one fixed order.
 */
using System;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;

namespace IXVOTEC.MSRP.EditorFramework
{
    public class DefaultFeatureSnapAgent : IFeatureSnapAgent, ISnapAgent, ISnapAgentFeedback, ESRI.ArcGIS.esriSystem.IPersistVariant
    {
        /// <summary>
        /// Multicast delegate built up by AddSnapedEventHandler. It stays null until the first
        /// handler is added, which LaunchSnapEvent checks before invoking it.
        /// </summary>
        private GeometrySnapedEventHandler m_snapSubsciber;

        /// <summary>
        /// Created lazily by FillCache and null until the first Snap, so FeatureCache returns null
        /// before then.
        /// </summary>
        private ESRI.ArcGIS.Carto.IFeatureCache m_featureCache;

        private ESRI.ArcGIS.Geodatabase.IFeatureClass m_featureClass;

        /// <summary>
        /// Selects which HitTest part types Snap tries and in what order. With None, no case in
        /// Snap's switch matches, so Snap returns false for every feature.
        /// </summary>
        protected EnumHitPartType m_hitPartType;

        /// <summary>
        /// False means the next FillCache must create a new, empty cache. The FeatureClass setter
        /// and Load clear it so features of the previous class are not reused.
        /// </summary>
        private bool m_bCacheHasCreated;

        private string m_snapAgentName;

        private bool m_isSnapWorking;

        private string m_snapFeedbackText;

        public DefaultFeatureSnapAgent(string name)
            : this(name, null)
        {
        }

        /// <summary>
        /// Uses the class's alias name as the agent name, which then serves as its identity for
        /// Equals and for lookups by name.
        /// </summary>
        public DefaultFeatureSnapAgent(ESRI.ArcGIS.Geodatabase.IFeatureClass feaClass)
            : this(feaClass.AliasName, feaClass)
        {
        }

        public DefaultFeatureSnapAgent(string name, ESRI.ArcGIS.Geodatabase.IFeatureClass feaClass)
        {
            m_snapAgentName = name;
            m_bCacheHasCreated = false;
            // Starts at None, so a new agent snaps nothing until HitPartType is set.
            m_hitPartType = EnumHitPartType.None;            
            m_isSnapWorking = true;
            m_featureClass = feaClass;
            m_snapFeedbackText = "";
        }

        public ESRI.ArcGIS.Carto.IFeatureCache FeatureCache
        {
            get { return m_featureCache; }
        }

        public ESRI.ArcGIS.Geodatabase.IFeatureClass FeatureClass
        {
            get { return m_featureClass; }
            // Clearing the flag makes the next Snap build a fresh cache filled from the new class
            // instead of reusing features of the old one.
            set { m_featureClass = value; m_bCacheHasCreated = false; }
        }
       
        public EnumHitPartType HitPartType
        {
            get { return m_hitPartType; }
            set { m_hitPartType = value; }
        }

        private void CreateFeatureCache()
        {
            m_featureCache = new FeatureCacheClass();
            m_bCacheHasCreated = true;
        }
        /// <summary>
        /// Refills only when the point lies outside the cached area, so repeated snaps near the
        /// same spot reuse the loaded features. A freshly created cache is empty, so it fails
        /// Contains and is initialized around the point.
        /// </summary>
        private void FillCache(ESRI.ArcGIS.Geometry.IPoint point, double size)
        {
            if (!m_bCacheHasCreated)
            {
                CreateFeatureCache();
            }

            if (!m_featureCache.Contains(point))
            {
                // Initialize resets the cache around the point with the given size before the
                // class's features are added to it.
                m_featureCache.Initialize(point, size);
                m_featureCache.AddFeatures(m_featureClass);
            }
        }

        public void AddSnapedEventHandler(GeometrySnapedEventHandler handler)
        {
            m_snapSubsciber += handler;
        }

        public void RemoveSnapedEventHandler(GeometrySnapedEventHandler handler)
        {
            m_snapSubsciber -= handler;
        }

        public string Name
        {
            get
            {
                return m_snapAgentName;
            }
        }

        public bool IsWorking()
        {
            return m_isSnapWorking;
        }

        #region ISnapAgent 成员

        /// <summary>
        /// Walks the cached features in cache order and stops at the first one whose shape is hit
        /// within tolerance, which need not be the nearest. On success the out args describe the
        /// hit and snapPoint is moved onto it. When the agent is off, has no feature class or finds
        /// no hit, Args is null and the result is false.
        /// </summary>
        public virtual bool Snap(ESRI.ArcGIS.Geometry.IGeometry metry, ESRI.ArcGIS.Geometry.IPoint snapPoint, double tolerance, out GeometrySnapEventArgs Args)
        {
            if (!m_isSnapWorking)
            {
                Args = null;
                return false;
            }
            if (m_featureClass == null)
            {
                Args = null;
                return false;
            }

            // The cache spans ten times the tolerance so that later snaps nearby stay inside it.
            // With a tolerance of 15, the cache is initialized with a size of 150 around the
            // point.
            FillCache(snapPoint, tolerance * 10);

            ESRI.ArcGIS.Geodatabase.IFeature feature = null;
            ESRI.ArcGIS.Geometry.IGeometry aimMetry = null;
            

            int i, len;
            len = m_featureCache.Count;
            for (i = 0; i < len; i++)
            {
                feature = m_featureCache.get_Feature(i);
                if (feature == null)
                {
                    continue;
                }

                aimMetry = feature.Shape;

                // Each feature gets a new point to receive HitTest's output location. That point
                // is stored in the event args, so it must not be shared between iterations.
                ESRI.ArcGIS.Geometry.IPoint aimPoint = new ESRI.ArcGIS.Geometry.PointClass();
                double aimDistR = 0.0;
                int partIndex = -1;
                bool bRightSide = false;
                int nSegmentIndex = -1;
                ESRI.ArcGIS.Geometry.IHitTest hitTest = (ESRI.ArcGIS.Geometry.IHitTest)aimMetry;
                // Holds only the enum's default value until a hit sets it, and is meaningful only
                // when bSnaped is true.
                ESRI.ArcGIS.Geometry.esriGeometryHitPartType eGeomertyHitPartType=new ESRI.ArcGIS.Geometry.esriGeometryHitPartType();
                bool bSnaped = false;
                switch (m_hitPartType)
                {
                    case EnumHitPartType.Edge:
                        if (hitTest.HitTest(snapPoint, tolerance, ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartBoundary, aimPoint, ref aimDistR, ref partIndex, ref nSegmentIndex, ref bRightSide))
                        {
                            bSnaped = true;
                            eGeomertyHitPartType = ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartBoundary;
                        }
                        break;
                    case EnumHitPartType.Vertex:
                        if (hitTest.HitTest(snapPoint, tolerance, ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartVertex, aimPoint, ref aimDistR, ref partIndex, ref nSegmentIndex, ref bRightSide))
                        {
                            bSnaped = true;
                            eGeomertyHitPartType = ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartVertex;
                        }
                        break;
                    case EnumHitPartType.End:
                        if (hitTest.HitTest(snapPoint, tolerance, ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartEndpoint, aimPoint, ref aimDistR, ref partIndex, ref nSegmentIndex, ref bRightSide))
                        {
                            bSnaped = true;
                            eGeomertyHitPartType = ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartEndpoint;
                        }
                        break;
                    // Combined modes try part types in a fixed priority and take the first that
                    // hits. Here endpoints come first, so a line end within tolerance wins even
                    // when another boundary point is closer.
                    case EnumHitPartType.EdgeEnd:
                        if (hitTest.HitTest(snapPoint, tolerance, ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartEndpoint, aimPoint, ref aimDistR, ref partIndex, ref nSegmentIndex, ref bRightSide))
                        {
                            bSnaped = true;
                            eGeomertyHitPartType = ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartEndpoint;
                        }
                        else if (hitTest.HitTest(snapPoint, tolerance, ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartBoundary, aimPoint, ref aimDistR, ref partIndex, ref nSegmentIndex, ref bRightSide))
                        {
                            bSnaped = true;
                            eGeomertyHitPartType = ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartBoundary;
                        }
                        break;
                    case EnumHitPartType.VertexEdge:
                        if (hitTest.HitTest(snapPoint, tolerance, ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartVertex, aimPoint, ref aimDistR, ref partIndex, ref nSegmentIndex, ref bRightSide))
                        {
                            bSnaped = true;
                            eGeomertyHitPartType = ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartVertex;
                        }
                        else if (hitTest.HitTest(snapPoint, tolerance, ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartBoundary, aimPoint, ref aimDistR, ref partIndex, ref nSegmentIndex, ref bRightSide))
                        {
                            bSnaped = true;
                            eGeomertyHitPartType = ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartBoundary;
                        }
                        break;
                    // Endpoints are tried before other vertices, so a part's end vertex is
                    // reported as an endpoint hit rather than a vertex hit.
                    case EnumHitPartType.VertexEnd:
                        if (hitTest.HitTest(snapPoint, tolerance, ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartEndpoint, aimPoint, ref aimDistR, ref partIndex, ref nSegmentIndex, ref bRightSide))
                        {
                            bSnaped = true;
                            eGeomertyHitPartType = ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartEndpoint;
                        }
                        else if (hitTest.HitTest(snapPoint, tolerance, ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartVertex, aimPoint, ref aimDistR, ref partIndex, ref nSegmentIndex, ref bRightSide))
                        {
                            bSnaped = true;
                            eGeomertyHitPartType = ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartVertex;
                        }
                        break;
                    // Priority is endpoint, then vertex, then boundary. Each later test runs only
                    // when all earlier ones missed.
                    case EnumHitPartType.VertexEdgeEnd:
                        if (hitTest.HitTest(snapPoint, tolerance, ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartEndpoint, aimPoint, ref aimDistR, ref partIndex, ref nSegmentIndex, ref bRightSide))
                        {
                            bSnaped = true;
                            eGeomertyHitPartType = ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartEndpoint;
                        }
                        else if (hitTest.HitTest(snapPoint, tolerance, ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartVertex, aimPoint, ref aimDistR, ref partIndex, ref nSegmentIndex, ref bRightSide))
                        {
                            bSnaped = true;
                            eGeomertyHitPartType = ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartVertex;
                        }
                        else if (hitTest.HitTest(snapPoint, tolerance, ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartBoundary, aimPoint, ref aimDistR, ref partIndex, ref nSegmentIndex, ref bRightSide))
                        {
                            bSnaped = true;
                            eGeomertyHitPartType = ESRI.ArcGIS.Geometry.esriGeometryHitPartType.esriGeometryPartBoundary;
                        }
                        break;
                }

                if (bSnaped)
                {
                    // Args records both the agent's configured mode and the specific part type
                    // that hit, along with HitTest's part and segment indexes, distance and side.
                    GeometrySnapEventArgs args = new GeometrySnapEventArgs(aimPoint, aimMetry, feature, m_featureClass, partIndex, nSegmentIndex, tolerance, aimDistR, m_hitPartType,eGeomertyHitPartType,bRightSide);
                    Args = args;
                    SetFeedback("FeatureSnapAgent" + this.Name + "捕捉到了!");
                    // Handlers run before snapPoint is overwritten, so the caller's point still
                    // holds the original location during the event. The hit location is available
                    // as args.HitPoint.
                    LaunchSnapEvent(args);
                    // Moves the caller's point in place, which is how SnapPoint's caller receives
                    // the snapped position. Only X and Y are copied.
                    snapPoint.X = aimPoint.X;
                    snapPoint.Y = aimPoint.Y;

                    return true;
                }
            }
           
            Args = null;
            return false;
        }

        #endregion

        #region ISnapAgent 成员

        public void TurnOn()
        {
            m_isSnapWorking = true;
        }

        public void TurnOff()
        {
            m_isSnapWorking = false;
        }

        #endregion

        /// <summary>
        /// Raises the snapped event only when handlers exist and args is non-null.
        /// </summary>
        private void LaunchSnapEvent(GeometrySnapEventArgs args)
        {
            if (m_snapSubsciber != null && args != null)
            {
                m_snapSubsciber(this, args);
            }
        }


        #region 重载函数

        /// <summary>
        /// Identity is the agent name alone, so two agents with the same name are equal regardless
        /// of feature class or mode. The environment's duplicate check in AddSnapAgent relies on
        /// this.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is DefaultFeatureSnapAgent))
            {
                return false;
            }

            DefaultFeatureSnapAgent agent = (DefaultFeatureSnapAgent)obj;
            return m_snapAgentName.Equals(agent.m_snapAgentName);
        }

        public override int GetHashCode()
        {
            // Hashes the name so the result stays consistent with Equals.
            return m_snapAgentName.GetHashCode();
        }

        #endregion

        #region ISnapAgentFeedback 成员

        public string SnapText
        {
            get { return m_snapFeedbackText; }
        }
        private void SetFeedback(string feedback)
        {
            m_snapFeedbackText = feedback;
        }
        #endregion

        #region IPersistVariant 成员

        public ESRI.ArcGIS.esriSystem.UID ID
        {
            get
            {
                ESRI.ArcGIS.esriSystem.UID uID = new ESRI.ArcGIS.esriSystem.UIDClass();
                // The UID value joins a fixed prefix with the agent name, so it differs for each
                // agent name.
                uID.Value = "ls.gis.Editor.DefaultFeatureSnapAgent" + this.m_snapAgentName;
                return uID;
            }
        }

        /// <summary>
        /// Reads values in exactly the order Save writes them, so a change to either method must be
        /// mirrored in the other.
        /// </summary>
        public void Load(ESRI.ArcGIS.esriSystem.IVariantStream vs)
        {
            //system name
            this.m_snapAgentName = (string)vs.Read();

            //whether it is working
            this.m_isSnapWorking = (bool)vs.Read();

            //hit part type
            string hitPartType = (string)vs.Read();
            // Save stores the enum's ToString() text, and ignoreCase is false, so the stored text
            // must match a member name's casing.
            this.m_hitPartType = (EnumHitPartType)Enum.Parse(m_hitPartType.GetType(), hitPartType, false);

            //feature class
            bool bFeaCls = (bool)vs.Read();
            // When no class was saved, the current m_featureClass is left unchanged.
            if (bFeaCls == true)
            {
                ESRI.ArcGIS.esriSystem.IName name = (ESRI.ArcGIS.esriSystem.IName)vs.Read();
                // Opening the stored name object yields the feature class. Clearing the cache flag
                // makes the next Snap load its features.
                this.m_featureClass = (ESRI.ArcGIS.Geodatabase.IFeatureClass)name.Open();
                this.m_bCacheHasCreated = false;
            }
        }

        public void Save(ESRI.ArcGIS.esriSystem.IVariantStream vs)
        {
            //system name
            vs.Write(this.Name);

            //whether it is working
            vs.Write(this.m_isSnapWorking);

            //hit part type
            vs.Write(HitPartType.ToString());

            //feature class
            if (this.m_featureClass != null)
            {
                vs.Write(true);
                ESRI.ArcGIS.Geodatabase.IDataset dataset = (IDataset)this.m_featureClass;
                // Writes the dataset's name object rather than the class itself, and Load opens
                // that name again.
                vs.Write(dataset.FullName);
            }
            else
            {
                // The false flag tells Load that no name follows.
                vs.Write(false);
            }
        }
        #endregion
    }
}
