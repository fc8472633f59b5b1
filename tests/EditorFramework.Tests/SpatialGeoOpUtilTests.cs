/*
 * Tests the geometry helpers of SpatialGeoOpUtil, the layer-kind and grid helpers of CommonUtil,
 * and the workspace check in AOMapOpUtil. Pt and Line build in-memory points and polylines for
 * these tests. They are internal because the snapping tests in another class call them too. Each
 * test feeds in small shapes whose answers are worked out by hand and compares the results to six
 * decimal places.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using IXVOTEC.MSRP.EditorFramework;
using Xunit;

namespace EditorFramework.Tests
{
    // SpatialGeoOpUtil and CommonUtil.
    public class SpatialGeoOpUtilTests
    {
        /// <summary>
        /// X, Y and Z are all set explicitly, with Z defaulting to 0 for flat tests.
        /// </summary>
        internal static IPoint Pt(double x, double y, double z = 0)
        {
            IPoint p = new PointClass();
            p.X = x; p.Y = y; p.Z = z;
            return p;
        }

        /// <summary>
        /// Coordinates come as flat x,y pairs, so the count must be even; for example,
        /// Line(0,0,10,0) is one segment from (0,0) to (10,0).
        /// </summary>
        internal static IPolyline Line(params double[] xy)
        {
            IPointCollection pc = new PolylineClass();
            // Passing Type.Missing by ref for both position arguments of AddPoint appends each
            // point after the previous one.
            object missing = Type.Missing;
            for (int i = 0; i < xy.Length; i += 2)
                pc.AddPoint(Pt(xy[i], xy[i + 1]), ref missing, ref missing);
            return (IPolyline)pc;
        }

        [Fact]
        public void Distances_PointToPoint_PointToLine_LineToLine()
        {
            Assert.Equal(5, SpatialGeoOpUtil.TwoPointDistance(Pt(0, 0), Pt(3, 4)), 6);
            Assert.Equal(0, SpatialGeoOpUtil.TwoPointDistance(Pt(0, 0), new PointClass()));
            Assert.Equal(5, SpatialGeoOpUtil.GetDistance(Pt(0, 0), Pt(3, 4)), 6);
            // nearest distance from a point to a polyline, not the distance along it
            Assert.Equal(2, SpatialGeoOpUtil.GetDistance(Line(0, 0, 10, 0), Pt(7, 2)), 6);
            Assert.Equal(3, SpatialGeoOpUtil.GetDistance(Line(0, 0, 10, 0), Line(0, 3, 10, 3)), 6);
            Assert.Equal(0, SpatialGeoOpUtil.GetDistance(Line(0, 0, 10, 0), Line(5, -5, 5, 5)), 6);
        }

        [Fact]
        public void Azimuth_IsClockwiseFromNorth()
        {
            Assert.Equal(0, SpatialGeoOpUtil.GetAzimuth(Pt(0, 0), Pt(0, 10)), 6);
            Assert.Equal(90, SpatialGeoOpUtil.GetAzimuth(Pt(0, 0), Pt(10, 0)), 6);
            // (-1,-1) lies to the south-west: measured clockwise from north, that is 180 + 45 =
            // 225, a value within 0 to 360 rather than a negative angle.
            Assert.Equal(225, SpatialGeoOpUtil.GetAzimuth(Pt(0, 0), Pt(-1, -1)), 6);
        }

        [Fact]
        public void AzimuthAndEdgeLengthList_OneEntryPerVertex()
        {
            // The path (0,0)→(0,10)→(10,10) has three vertices, so the list has three entries.
            // Each entry's Key is the azimuth and its Value the length of the edge that ends at
            // that vertex. The first vertex gets length 0, the second gets 0 degrees and 10, and
            // the third gets 90 degrees.
            var list = SpatialGeoOpUtil.CalcGeoAzimuthAndEdgeLength(Line(0, 0, 0, 10, 10, 10));
            Assert.Equal(3, list.Count);
            Assert.Equal(0, list[0].Value);
            Assert.Equal(0, list[1].Key, 6);
            Assert.Equal(10, list[1].Value, 6);
            Assert.Equal(90, list[2].Key, 6);
            // A point has no edges, so the result is an empty list rather than null.
            Assert.Empty(SpatialGeoOpUtil.CalcGeoAzimuthAndEdgeLength(Pt(1, 1)));
        }

        [Fact]
        public void LayerCompatibility_FollowsTheCommandsLayerKind()
        {
            // AllFeatLayer accepts even dimension features, while NoneFeatLayer refuses a plain
            // point layer.
            Assert.True(CommonUtil.IsFeatLayerCompatible(EnumAllowEditFeatLayerType.AllFeatLayer, esriFeatureType.esriFTDimension, esriGeometryType.esriGeometryPolygon));
            Assert.False(CommonUtil.IsFeatLayerCompatible(EnumAllowEditFeatLayerType.NoneFeatLayer, esriFeatureType.esriFTSimple, esriGeometryType.esriGeometryPoint));
            Assert.True(CommonUtil.IsFeatLayerCompatible(EnumAllowEditFeatLayerType.SimplePolylineFeatLayer, esriFeatureType.esriFTSimple, esriGeometryType.esriGeometryPolyline));
            Assert.False(CommonUtil.IsFeatLayerCompatible(EnumAllowEditFeatLayerType.SimplePolylineFeatLayer, esriFeatureType.esriFTSimple, esriGeometryType.esriGeometryPoint));
            Assert.True(CommonUtil.IsFeatLayerCompatible(EnumAllowEditFeatLayerType.SimplePolylineAndPolygonFeatLayer, esriFeatureType.esriFTSimple, esriGeometryType.esriGeometryPolygon));
            Assert.True(CommonUtil.IsFeatLayerCompatible(EnumAllowEditFeatLayerType.DimesionFeatLayer, esriFeatureType.esriFTDimension, esriGeometryType.esriGeometryPolygon));
            // SimplePointFeatLayer checks the feature type as well as the geometry, so a dimension
            // feature with point geometry is refused.
            Assert.False(CommonUtil.IsFeatLayerCompatible(EnumAllowEditFeatLayerType.SimplePointFeatLayer, esriFeatureType.esriFTDimension, esriGeometryType.esriGeometryPoint));
            Assert.Equal("支持线图层", CommonUtil.GetFeatLayerTypeDescription(EnumAllowEditFeatLayerType.SimplePolylineFeatLayer));
            Assert.Equal("支持点，线，面图层，但不支持尺寸标注图层", CommonUtil.GetFeatLayerTypeDescription(EnumAllowEditFeatLayerType.ToolAutoSelectLayer));
            // the kinds are flags: the wider kinds hold the narrower ones, polygon is not polyline
            Assert.True(EnumAllowEditFeatLayerType.AllFeatLayer.HasFlag(EnumAllowEditFeatLayerType.SimplePolygonFeatLayer | EnumAllowEditFeatLayerType.SimplePolylineAndPolygonFeatLayer));
            Assert.True(EnumAllowEditFeatLayerType.AllSimpleFeatLayer.HasFlag(EnumAllowEditFeatLayerType.SimplePointFeatLayer | EnumAllowEditFeatLayerType.SimplePolylineFeatLayer));
            Assert.False(EnumAllowEditFeatLayerType.SimplePolygonFeatLayer.HasFlag(EnumAllowEditFeatLayerType.SimplePolylineFeatLayer));
        }

        [Fact]
        public void WorkspaceReconnectCheck_KeepsAReachableWorkspace_RefusesALostOne()
        {
            // TestGdb.Open gives a workspace backed by a file, so deleting its PathName makes the
            // workspace unreachable. The check then returns false with a null output, as it does
            // for a null workspace, while a reachable workspace comes back as the same object.
            IWorkspace ws = (IWorkspace)TestGdb.Open();
            IWorkspace pNew;
            Assert.True(AOMapOpUtil.CheckAndReConnectToSdeWorkspace(ws, out pNew));
            Assert.Same(ws, pNew);
            System.IO.File.Delete(ws.PathName);
            Assert.False(AOMapOpUtil.CheckAndReConnectToSdeWorkspace(ws, out pNew));
            Assert.Null(pNew);
            Assert.False(AOMapOpUtil.CheckAndReConnectToSdeWorkspace(null, out pNew));
        }

        [Fact]
        public void GridTable_IsFoundBehindEachKindOfDataSource()
        {
            // GetDataTableFromGrid has to find the same table whether the grid is bound to a
            // DataSet holding it, to its DefaultView, or to the table itself.
            DataTable table = new DataTable("t");
            DataSet ds = new DataSet();
            ds.Tables.Add(table);
            DataGridView grid = new DataGridView();
            grid.DataSource = ds;
            Assert.Same(table, CommonUtil.GetDataTableFromGrid(grid));
            grid.DataSource = table.DefaultView;
            Assert.Same(table, CommonUtil.GetDataTableFromGrid(grid));
            grid.DataSource = table;
            Assert.Same(table, CommonUtil.GetDataTableFromGrid(grid));
        }
    }
}
