using ESRI.ArcGIS.Geometry;

namespace IXVOTEC.MSRP.EditorFramework
{
    public interface ISnapAgent
    {
        string Name { get; }

        bool IsWorking();

        /// <summary>
        /// ISnapAgent.Snap
        /// </summary>
        /// <param name="metry">捕捉主体,捕捉实体</param>
        /// <param name="snapPoint">参考点，初始点</param>
        /// <param name="tolerance">容差</param>
        /// <param name="Args">事件参数</param>
        /// <returns>捕捉情况</returns>
        bool Snap(IGeometry metry, IPoint snapPoint, double tolerance, out GeometrySnapEventArgs Args);
    }
}
