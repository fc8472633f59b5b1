/*
 * Tests three controller features, each on a fresh Host started for seam "M3" and disposed by its
 * using block: turning the point symbols to follow the map rotation, the navigation window, and
 * the seam floor elevation lookup. The symbol test saves the angle file's lines and puts them back
 * in its finally block. It also ends at map rotation 0, so the symbols are left as they were
 * found. Message texts come back as the string lists returned by Modal.Close, and the tests search
 * them for the success text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using IXVOTEC.MSRP.EditorFramework;
using IXVOTEC.MSRP.GGMS.GGMSSupport;
using Xunit;

namespace EditorFramework.Tests
{
    // Gas-geology symbol rotation, the navigation map, the coal-seam floor elevation.
    public class ControllerSymbolNavigationFloorTests
    {
        /// <summary>
        /// Gathers the vertices of every feature in the "M3" symbol layer in cursor order,
        /// flattened into one list; the rotation test pairs vertices of two reads by index, so both
        /// reads must return the features in the same order.
        /// </summary>
        private static List<IPoint> SymbolVertices()
        {
            List<IPoint> points = new List<IPoint>();
            IFeatureCursor cur = MapLayersRefrence.DicGGMSSymbolFeatureLayer["M3"].FeatureClass.Search(null, false);
            for (IFeature f = cur.NextFeature(); f != null; f = cur.NextFeature())
            {
                IPointCollection pc = (IPointCollection)f.ShapeCopy;
                for (int i = 0; i < pc.PointCount; i++) points.Add(pc.get_Point(i));
            }
            return points;
        }

        /// <summary>
        /// The map rotation must be set before the click, because the refresh turns each symbol by
        /// its stored angle minus the current map rotation; the returned strings are what
        /// Modal.Close collected during the click.
        /// </summary>
        private static List<string> RotateSymbols(Host host, double mapRotation)
        {
            host.Map.Rotation = mapRotation;
            return Modal.Close(() => host.Button("tsbRefreshPointSymbol").PerformClick());
        }

        [Fact]
        public void RefreshPointSymbol_TurnsSymbolsByStoredAngleMinusMapRotation_AndStoresTheAngle()
        {
            // The angle file sits beside the test binaries; null in kept means it did not exist,
            // and the finally block then deletes it instead of rewriting it.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GGMSymbolAngel.txt");
            string[] kept = File.Exists(file) ? File.ReadAllLines(file) : null;
            File.WriteAllLines(file, new[] { "M9,5" });   // no angle stored for M3 yet: 0
            try
            {
                using (Host host = Host.Start("M3"))
                {
                    List<IPoint> before = SymbolVertices();
                    // the save fails: no angle is stored and no success is shown
                    string tmp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "msrp.gdb.xml.tmp");
                    // A directory at this path blocks the save, so the first click must fail; it
                    // is removed in the finally block so the next click can save.
                    Directory.CreateDirectory(tmp);
                    try { Assert.DoesNotContain(RotateSymbols(host, 30), s => s.Contains("处理成功")); }
                    finally { Directory.Delete(tmp); }
                    // The failed save must leave the angle file untouched, with no "M3" line
                    // added.
                    Assert.Equal(new[] { "M9,5" }, File.ReadAllLines(file));
                    Assert.Contains(RotateSymbols(host, 30), s => s.Contains("处理成功"));
                    // On success the entry is appended as "name,angle", holding the map rotation
                    // of 30.
                    Assert.Equal(new[] { "M9,5", "M3,30" }, File.ReadAllLines(file));
                    bool hasEdits = true;
                    Host.Workspace.HasEdits(ref hasEdits);
                    // HasEdits fills its ref argument, and false means the symbol edits were saved
                    // as well as stored.
                    Assert.False(hasEdits);   // stored and saved
                    // each symbol turns by 0 - 30 = -30 degrees (clockwise) about its centre
                    List<IPoint> after = SymbolVertices();
                    // Stored angle 0 minus map rotation 30 gives -30 degrees, converted to
                    // radians; a negative angle turns clockwise.
                    double a = -30 * Math.PI / 180;
                    for (int i = 0; i < before.Count; i++)
                    {
                        // Each symbol has five vertices, the fifth closing the ring, so the centre
                        // averages only the first four; with five, the corners of the square
                        // (0,0),(2,0),(2,2),(0,2) plus the repeated (0,0) would put the centre at
                        // (0.8,0.8) instead of (1,1).
                        int f = i / 5;   // five vertices a symbol
                        double cx = before.Skip(f * 5).Take(4).Average(p => p.X), cy = before.Skip(f * 5).Take(4).Average(p => p.Y);
                        double dx = before[i].X - cx, dy = before[i].Y - cy;
                        // Rotation about the centre: x' = cx + dx·cos a − dy·sin a; for dx=1, dy=0
                        // and a=−30° the vertex moves to offset (0.866, −0.5), below and left of
                        // where it was.
                        Assert.Equal(cx + dx * Math.Cos(a) - dy * Math.Sin(a), after[i].X, 6);
                        Assert.Equal(cy + dx * Math.Sin(a) + dy * Math.Cos(a), after[i].Y, 6);
                    }
                    // a second run at the same map rotation turns nothing
                    RotateSymbols(host, 30);
                    // The stored angle is now 30, and 30 − 30 = 0, so neither the file nor any
                    // vertex changes.
                    Assert.Equal(new[] { "M9,5", "M3,30" }, File.ReadAllLines(file));
                    List<IPoint> again = SymbolVertices();
                    for (int i = 0; i < after.Count; i++)
                    {
                        Assert.Equal(after[i].X, again[i].X, 6);
                        Assert.Equal(after[i].Y, again[i].Y, 6);
                    }
                    // With rotation 0 the turn is the stored 30 − 0 = +30 degrees, undoing the
                    // earlier −30.
                    RotateSymbols(host, 0);   // back as they were, for the other tests
                }
            }
            finally
            {
                if (kept == null) File.Delete(file); else File.WriteAllLines(file, kept);
            }
        }

        [Fact]
        public void MapNavigation_ShowsFullExtentAndMainExtent_DragMovesMainMap_ClosingResetsButton()
        {
            using (Host host = Host.Start("M3"))
            {
                ToolStripButton button = (ToolStripButton)host.Button("tsbMapNavigation");
                button.PerformClick();
                // Single requires exactly one navigation window to be open.
                frmMapNavigation nav = Application.OpenForms.OfType<frmMapNavigation>().Single();
                AxMapControl naviMap = (AxMapControl)nav.Controls.Cast<Control>().Single(c => c is AxMapControl);
                Assert.True(nav.Visible && button.Checked);
                Assert.Equal(host.Map.Map.LayerCount, naviMap.Map.LayerCount);
                IEnvelope full = host.Map.FullExtent, naviExtent = naviMap.Extent, main = host.Map.Extent;
                // The navigation map must show at least the main map's full extent.
                Assert.True(naviExtent.XMin <= full.XMin && naviExtent.XMax >= full.XMax && naviExtent.YMin <= full.YMin && naviExtent.YMax >= full.YMax);

                // the main extent's rectangle is the element the navigation tool drags
                EditElement tool = (EditElement)naviMap.CurrentTool;
                // The drag starts at the centre of the main extent and goes right and down by a
                // tenth of the navigation extent's size.
                IPoint from = new PointClass(), to = new PointClass();
                from.PutCoords((main.XMin + main.XMax) / 2, (main.YMin + main.YMax) / 2);
                to.PutCoords(from.X + naviExtent.Width / 10, from.Y - naviExtent.Height / 10);
                int x0, y0, x1, y1;
                naviMap.ActiveView.ScreenDisplay.DisplayTransformation.FromMapPoint(from, out x0, out y0);
                naviMap.ActiveView.ScreenDisplay.DisplayTransformation.FromMapPoint(to, out x1, out y1);
                // Map to screen to map: p0 and p1 are the points the tool actually sees after
                // rounding to pixels, so the expected shift uses them rather than from and to.
                IPoint p0 = naviMap.ActiveView.ScreenDisplay.DisplayTransformation.ToMapPoint(x0, y0);
                IPoint p1 = naviMap.ActiveView.ScreenDisplay.DisplayTransformation.ToMapPoint(x1, y1);
                // A move with no button first lets the tool find the rectangle under the cursor
                // before the down, drag and up.
                tool.OnMouseMove(0, 0, x0, y0);
                tool.OnMouseDown(1, 0, x0, y0);
                tool.OnMouseMove(1, 0, x1, y1);
                tool.OnMouseUp(1, 0, x1, y1);
                IEnvelope moved = host.Map.Extent;
                // The main extent moves by the dragged distance and keeps its width, so only its
                // position changes.
                Assert.Equal(main.XMin + p1.X - p0.X, moved.XMin, 3);
                Assert.Equal(main.YMax + p1.Y - p0.Y, moved.YMax, 3);
                Assert.Equal(main.Width, moved.Width, 3);
                // an element whose geometry is an envelope is hovered over and dragged back as well
                IElement box = new RectangleElementClass();
                box.Geometry = moved;
                tool.Element = box;
                tool.OnMouseMove(0, 0, x1, y1);
                tool.OnMouseDown(1, 0, x1, y1);
                tool.OnMouseMove(1, 0, x0, y0);
                tool.OnMouseUp(1, 0, x0, y0);
                Assert.Equal(main.XMin, host.Map.Extent.XMin, 3);

                // closing the window hides it and resets the button; the button opens and closes it again
                nav.Close();
                // Closing only hides the window, because the same nav object is shown again by the
                // next click.
                Assert.False(nav.Visible || button.Checked);
                button.PerformClick();
                Assert.True(nav.Visible && button.Checked);
                button.PerformClick();
                Assert.False(nav.Visible || button.Checked);
            }
        }

        [Fact]
        public void CoalSoleplateZ_InterpolatesTheSeamFloorRaster_NoRasterGivesZero()
        {
            using (Host host = Host.Start("M3"))
            {
                EditorControllerUICtrl ctrl = host.Controller;
                IPoint p = new PointClass();
                // At a cell centre the interpolation returns that cell's own value.
                p.PutCoords(38400125, 4100875);     // centre of the first cell
                Assert.Equal(-300, ctrl.GetCoalSoleplateZ("M3", p), 6);
                p.PutCoords(38400250, 4100750);     // between the four upper-left centres
                // A point equally far from four cell centres gets the mean of their four values;
                // the lower-case "m3" gives the same result, so the seam name is matched without
                // regard to case.
                Assert.Equal(-307.5, ctrl.GetCoalSoleplateZ("m3", p), 6);

                IRasterLayer layer = ctrl.GetCoalSoleplateRasterLayer("M3");
                Assert.Equal("SUR_M3_SLP_PZ", layer.Name);
                // Both spellings of the name return the same layer object.
                Assert.Same(layer, ctrl.GetCoalSoleplateRasterLayer("m3"));

                // A seam with no floor raster gives a null layer and a Z of 0 rather than an
                // error.
                Assert.Null(ctrl.GetCoalSoleplateRasterLayer("M5"));
                Assert.Equal(0, ctrl.GetCoalSoleplateZ("M5", p));
            }
        }
    }
}
