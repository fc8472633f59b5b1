/*
 * Combines snapping and snap feedback with a feature source: one feature class, a feature cache
 * and a hit-part type, plus add and remove methods for snap event handlers.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// Attracts snapping and feedback based on geometry fatures.
    /// </summary>
    public interface IFeatureSnapAgent : ISnapAgent, ISnapAgentFeedback
    {
        IFeatureCache FeatureCache { get; }
        IFeatureClass FeatureClass { get; set; }

        EnumHitPartType HitPartType { get; set; }

        void AddSnapedEventHandler(GeometrySnapedEventHandler handler);

        void RemoveSnapedEventHandler(GeometrySnapedEventHandler handler);
    }
}
