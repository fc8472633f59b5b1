/*
 * Declares a geometry-change callback and a snapping control that is set up with an AxMapControl
 * and exposes a tolerance, an on/off switch and its snap environment.
 */
using ESRI.ArcGIS.Controls;

namespace IXVOTEC.MSRP.EditorFramework
{
    public delegate void ModifyGeometryDele(ESRI.ArcGIS.Geodatabase.IFeature pCurFeat, ESRI.ArcGIS.Geometry.IGeometry pNewGeo);

    public interface ISnappingUIControl
    {
        double SnapTolerance { get; set; }

        DefaultSnapAgentEnvironment CurDefaultSnapAgentEnvironment { get; }

        bool IsOpenSnap{get;set;}

        void InitSnappingUICtrl(AxMapControl pMap);
    }
}
