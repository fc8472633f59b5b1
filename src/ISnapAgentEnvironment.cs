/*
 * Holds a collection of snap agents that can be found by index or name and a shared snap
 * tolerance, and snaps a point, returning success plus event arguments.
 */
using ESRI.ArcGIS.Geometry;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// Manages a collection of snap agents.
    /// </summary>
    public interface ISnapAgentEnvironment
    {
        double SnapAgentTolerance { get; set; }

        void AddSnapAgent(ISnapAgent agent);

        void ClearSnapAgent();

        ISnapAgent GetSnapAgent(int index);

        ISnapAgent GetSnapAgent(string name);

        void RemoveSnapAgent(string name);

        bool SnapPoint(IPoint point, out GeometrySnapEventArgs Args);

        int SnapAgentCount { get; }
    }
}
