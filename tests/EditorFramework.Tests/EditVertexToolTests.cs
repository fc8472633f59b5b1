/*
 * Helpers and tests for EditVertexTool, driven through the host's UI instead of being called
 * directly. Edit.Start sets a fixed view and clicks the edit-tool button. The tests then create
 * features in the current edited layer at offsets from (X0, Y0). Mouse input is converted from map
 * offsets to screen pixels and sent by invoking Control's protected On* methods through
 * reflection, so the map control's own handlers run. Panel helpers find controls by name and drive
 * list rows, context menus and text boxes. Results are checked by re-reading the stored feature
 * and comparing its vertices, as whole-unit offset strings, with the panel's list.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using IXVOTEC.MSRP.EditorFramework;
using Xunit;

namespace EditorFramework.Tests
{
    // The editing tool as the start's '编辑工具' button makes it current, on features the tests create
    // (in the seam's edit session, dropped when the host closes) at offsets from (X0, Y0).
    internal static class Edit
    {
        /// <summary>
        /// X0 has eight integer digits and Y0 seven, the lengths the coordinate input accepts
        /// (WrongInput test); other coordinates in the tests are typed as X0 or Y0 plus an offset.
        /// </summary>
        public const double X0 = 38400150, Y0 = 4100400;

        public static EditVertexTool Start(Host host)
        {
            // The view is set before the tool becomes current so every later map-to-pixel
            // conversion uses the same extent.
            View(host);
            host.Form.tsbEditTool.PerformClick();
            return (EditVertexTool)host.Map.CurrentTool;
        }

        public static void View(Host host)
        {
            IEnvelope env = new EnvelopeClass();
            // The view spans offsets −50 to 250 in X and −100 to 100 in Y, which holds most of the
            // shapes the tests build.
            env.PutCoords(X0 - 50, Y0 - 100, X0 + 250, Y0 + 100);
            host.Map.Extent = env;
        }

        public static IFeature New(Host host, IGeometry shape)
        {
            // The feature goes into whatever layer the controller is currently editing; Store
            // writes it so searches and the tool can find it.
            IFeature f = host.Controller.CurEditedFeatLayer.FeatureClass.CreateFeature();
            f.Shape = shape;
            f.Store();
            return f;
        }

        public static IFeature Line(Host host, params double[] dxy)
        {
            IPointCollection pc = new PolylineClass();
            Add(pc, dxy);
            return New(host, (IGeometry)pc);
        }

        public static void Add(IPointCollection pc, double[] dxy)
        {
            object missing = System.Type.Missing;
            // dxy holds x,y pairs, and an odd count makes dxy[i + 1] read past the end;
            // Type.Missing for both before and after appends each point at the end.
            for (int i = 0; i < dxy.Length; i += 2)
                pc.AddPoint(SpatialGeoOpUtilTests.Pt(X0 + dxy[i], Y0 + dxy[i + 1]), ref missing, ref missing);
        }

        public static void Mouse(Host host, string method, MouseButtons button, double dx, double dy)
        {
            int x, y;
            // The pixel depends on the extent current at the time, so a test that zooms must call
            // View before clicking again.
            host.Map.ActiveView.ScreenDisplay.DisplayTransformation.FromMapPoint(SpatialGeoOpUtilTests.Pt(X0 + dx, Y0 + dy), out x, out y);
            Call(host.Map, method, new MouseEventArgs(button, 1, x, y, 0));
        }

        public static void Click(Host host, double dx, double dy, MouseButtons button = MouseButtons.Left)
        {
            // Down and up at the same pixel make a click; the button defaults to left.
            Mouse(host, "OnMouseDown", button, dx, dy);
            Mouse(host, "OnMouseUp", button, dx, dy);
        }

        public static void Call(Control c, string method, EventArgs e)
        {
            // The MethodInfo comes from Control, but Invoke dispatches virtually, so the map
            // control's or list's override handles the event; a name not declared on Control makes
            // GetMethod return null and the call throw.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all descendants and takes the first match; a missing name throws on the [0]
            // index.
            return (T)root.Controls.Find(name, true)[0];
        }

        public static T Field<T>(object o, string name)
        {
            // Walks up the base types because GetField with NonPublic does not return private
            // fields declared on a base class; if no type has the field, the result is default(T).
            for (System.Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi != null) return (T)fi.GetValue(o);
            }
            return default(T);
        }

        public static ListView Vertices(Control panel) { return Find<ListView>(panel, "lvwVertexInfo"); }

        /// <summary>
        /// Menu items are looked up by name in the vertex list's own context menu.
        /// </summary>
        public static ToolStripItem Menu(Control panel, string name) { return Vertices(panel).ContextMenuStrip.Items[name]; }

        public static void SelectRow(Control panel, int i)
        {
            // Setting Selected does not raise Click, so OnClick is invoked to make the panel react
            // to the new row.
            Vertices(panel).Items[i].Selected = true;
            Call(Vertices(panel), "OnClick", EventArgs.Empty);
        }

        // types the texts into the named boxes, then Enter in the last one
        public static void Type(Control panel, params string[] boxAndText)
        {
            // Boxes are filled in the order given and Enter goes only to the last one, so at least
            // one box/text pair is required; with none, box stays null and the call fails.
            TextBox box = null;
            for (int i = 0; i < boxAndText.Length; i += 2)
            {
                box = Find<TextBox>(panel, boxAndText[i]);
                box.Text = boxAndText[i + 1];
            }
            Call(box, "OnKeyUp", new KeyEventArgs(Keys.Return));
        }

        public static IPointCollection Stored(IFeature f)
        {
            // Reads the feature again by OID, so the assertion sees what was stored rather than
            // the in-memory object.
            return (IPointCollection)((IFeatureClass)f.Class).GetFeature(f.OID).Shape;
        }

        // the shape's vertices are the offsets, and the panel's list (if given) shows them
        public static void AssertVertices(IPointCollection pc, ListView list, params double[] dxy)
        {
            // Each vertex becomes "dx dy,"; the shape and the list are rounded to whole units, so
            // a point at (38400250.3, 4100400.4) reads "100 0,", and comparing whole strings
            // checks the count and order at once.
            string expected = "", stored = "", listed = "";
            for (int i = 0; i < dxy.Length; i += 2)
                expected += dxy[i] + " " + dxy[i + 1] + ",";
            for (int i = 0; i < pc.PointCount; i++)
                stored += Offsets(pc.get_Point(i).X, pc.get_Point(i).Y);
            Assert.Equal(expected, stored);
            if (list == null) return;
            // The list's columns 1 and 2 hold X and Y as text.
            foreach (ListViewItem row in list.Items)
                listed += Offsets(double.Parse(row.SubItems[1].Text), double.Parse(row.SubItems[2].Text));
            Assert.Equal(expected, listed);
        }

        public static string Zs(IPointCollection pc)
        {
            string zs = "";
            // "0.##" writes at most two decimals and no trailing zeros, so 5 becomes "5" and 2.5
            // becomes "2.5"; values are joined by spaces.
            for (int i = 0; i < pc.PointCount; i++)
                zs += pc.get_Point(i).Z.ToString("0.##") + " ";
            return zs.Trim();
        }

        private static string Offsets(double x, double y)
        {
            return (x - X0).ToString("0") + " " + (y - Y0).ToString("0") + ",";
        }
    }

    /// <summary>
    /// Each test starts its own host and edit tool, builds features at offsets from (X0, Y0), and
    /// drives the tool and panels as a user would.
    /// </summary>
    public class EditVertexToolTests
    {
        // A click selects the nearest feature of the tool's layer; the panel lists its vertices.
        [Fact]
        public void ClickSelectsTheNearestFeature_PanelListsItsVertices()
        {
            using (Host host = Host.Start())
            {
                Edit.Start(host);
                IFeature f = Edit.Line(host, 0, 0, 100, 0, 100, 60);
                // Offset (50, 1) lies one unit from the first segment, inside the selection
                // tolerance.
                Edit.Click(host, 50, 1);
                Assert.Equal(f.OID, host.Bus.CurCmdEditedFeature.OID);
                Assert.Equal(EnumFeatureSelectedState.Vertex, host.Bus.CurCmdFeatureSelectedState);
                ListView list = Edit.Vertices(host.Form.geoPropEditUICtrl1);
                // Row 1 is the second vertex, at offset (100, 0), so its X and Y are X0+100 and
                // Y0.
                Assert.Equal(new[] { "1", "38400250.00000", "4100400.00000", "0.00000", "90.00000", "100.00000" },
                             list.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                Assert.Equal("0.00000|60.00000", list.Items[2].SubItems[4].Text + "|" + list.Items[2].SubItems[5].Text);
                Assert.Equal(3, list.Items.Count);

                // Offset (50, 50) lies 50 units from the line, so the selection and the vertex
                // list are cleared.
                Edit.Click(host, 50, 50);   // nothing within the tolerance
                Assert.Null(host.Bus.CurCmdEditedFeature);
                Assert.Empty(list.Items);
            }
        }

        // A row's typed X/Y/Z, Enter on Z, moves the vertex in one edit operation.
        [Fact]
        public void ModifyAVertexRow_ChangesTheShape_UndoRestoresIt()
        {
            using (Host host = Host.Start())
            {
                Edit.Start(host);
                IFeature f = Edit.Line(host, 0, 0, 100, 0, 200, 20);
                Edit.Click(host, 50, 1);
                Control panel = host.Form.geoPropEditUICtrl1;
                Edit.SelectRow(panel, 1);
                TextBox x = Edit.Find<TextBox>(panel, "txtF0X");
                Assert.Equal("38400250.00000", x.Text);
                // The X box must be in column 1 of its table layout, the column the Y and Z boxes
                // use.
                Assert.Equal(1, ((TableLayoutPanel)x.Parent).GetColumn(x));   // in the column of Y and Z, not the label's
                // 38400270 and 4100410 are offsets (120, 10); Enter in the Z box applies all three
                // values.
                Edit.Type(panel, "txtF0X", "38400270", "txtF0Y", "4100410", "txtF0Z", "5");
                Edit.AssertVertices(Edit.Stored(f), Edit.Vertices(panel), 0, 0, 120, 10, 200, 20);
                // Only the moved vertex's Z becomes 5.
                Assert.Equal("0 5 0", Edit.Zs(Edit.Stored(f)));
                Assert.True(Edit.Vertices(panel).Items[1].Selected);

                // One Undo restores all three values, so the move was a single edit operation.
                host.Controller.DoEitorControl(EnumEditorControlOperation.Undo);
                Edit.AssertVertices(Edit.Stored(f), null, 0, 0, 100, 0, 200, 20);
            }
        }

        // Add (XYZ), insert (midpoint prefilled), delete (a middle and the last vertex), break.
        [Fact]
        public void AddInsertDeleteVertices_BreakMakesTwoFeatures()
        {
            using (Host host = Host.Start())
            {
                Edit.Start(host);
                IFeature f = Edit.Line(host, 0, 0, 100, 0, 200, 0);
                // The name is set so the break can be checked for copying attributes.
                f.set_Value(f.Fields.FindField("NAME"), "T3");
                f.Store();
                Edit.Click(host, 50, 1);
                Control panel = host.Form.geoPropEditUICtrl1;
                ListView list = Edit.Vertices(panel);

                Edit.Menu(panel, "mnuAddVertex").PerformClick();
                // Add prefills X with the last vertex's X, 38400350 = X0 + 200.
                Assert.Equal("38400350.00000", Edit.Find<TextBox>(panel, "txtF0X").Text);
                // Offsets (250, 50) with Z −3 are appended after the last vertex.
                Edit.Type(panel, "txtF0X", "38400400", "txtF0Y", "4100450", "txtF0Z", "-3");
                Edit.AssertVertices(Edit.Stored(f), list, 0, 0, 100, 0, 200, 0, 250, 50);

                Edit.SelectRow(panel, 1);
                Edit.Menu(panel, "mnuInsertVertex").PerformClick();
                // With row 1 selected, the insert prefills the midpoint of vertices 0 and 1, (0,0)
                // and (100,0), giving X0 + 50 = 38400200; only Y (offset −10) and Z are typed, so
                // the kept X lands the vertex at (50, −10) in position 1.
                Assert.Equal("38400200.00000", Edit.Find<TextBox>(panel, "txtF0X").Text);
                Edit.Type(panel, "txtF0Y", "4100390", "txtF0Z", "4");
                Edit.AssertVertices(Edit.Stored(f), list, 0, 0, 50, -10, 100, 0, 200, 0, 250, 50);
                Assert.Equal("0 4 0 0 -3", Edit.Zs(Edit.Stored(f)));

                // Row 2 is now (100, 0), a middle vertex; row 3 afterwards is the last vertex,
                // (250, 50).
                Edit.SelectRow(panel, 2);
                Edit.Menu(panel, "mnuDeleteVertex").PerformClick();
                Edit.AssertVertices(Edit.Stored(f), list, 0, 0, 50, -10, 200, 0, 250, 50);
                Edit.SelectRow(panel, 3);
                Edit.Menu(panel, "mnuDeleteVertex").PerformClick();
                Edit.AssertVertices(Edit.Stored(f), list, 0, 0, 50, -10, 200, 0);

                Edit.SelectRow(panel, 1);
                // Breaking at row 1, (50, −10), leaves the original feature ending there and
                // starts a new feature at the same vertex.
                Edit.Menu(panel, "mnuBreakPolyline").PerformClick();
                Edit.AssertVertices(Edit.Stored(f), list, 0, 0, 50, -10);
                IFeatureCursor cursor = ((IFeatureClass)f.Class).Search(null, false);
                IFeature last = null;
                // The loop keeps the last feature the cursor returns, which must be the new one,
                // since its OID is higher.
                for (IFeature g = cursor.NextFeature(); g != null; g = cursor.NextFeature()) last = g;
                Assert.True(last.OID > f.OID);
                Edit.AssertVertices((IPointCollection)last.Shape, null, 50, -10, 200, 0);
                // The new feature carries the original's NAME.
                Assert.Equal("T3", last.get_Value(f.Fields.FindField("NAME")));
            }
        }

        // Each of the six extensions appends the computed vertex, with its Z.
        [Fact]
        public void SixExtensions_AppendTheComputedVertex()
        {
            using (Host host = Host.Start())
            {
                Edit.Start(host);
                IFeature f = Edit.Line(host, 0, 0, 100, 0);
                Edit.Click(host, 50, 1);
                Control panel = host.Form.geoPropEditUICtrl1;
                TabControl tabs = Edit.Find<TabControl>(panel, "tabInputCtrl");
                string[][] inputs =
                {
                    new[] { "txtF1L", "10" },                                      // same direction
                    new[] { "txtF2A", "30", "txtF2L", "10" },                      // same azimuth, grade 30
                    new[] { "txtF4B", "90", "txtF4L", "10" },                      // same grade, warp 90
                    new[] { "txtF3B", "90", "txtF3L", "10" },                      // same grade, azimuth 90
                    new[] { "txtF5B", "180", "txtF5A", "0", "txtF5L", "10" },      // azimuth, grade, length
                    new[] { "txtF6B", "90", "txtF6A", "-45", "txtF6Z", "5" },     // azimuth, falling grade, end Z
                };
                // The expected offsets of each appended vertex: the direction keeps east, then the
                // grade 30 step keeps its azimuth, the turn of 90 heads south, azimuth 90 goes
                // east, azimuth 180 goes south, and azimuth 90 with grade −45 from Z 15 down to 5
                // covers 10 horizontally, reaching (140, −20).
                double[] expected = { 110, 0, 120, 0, 120, -10, 130, -10, 130, -20, 140, -20 };
                for (int i = 0; i < 6; i++)
                {
                    // The digit after "txtF" selects the tab, so "txtF1L" picks tab 1.
                    tabs.SelectedIndex = Convert.ToInt32(inputs[i][0].Substring(4, 1));
                    Edit.Type(panel, inputs[i]);
                    IPointCollection pc = Edit.Stored(f);
                    // The line starts with two vertices and each extension appends one, so step i
                    // leaves i + 3 vertices, the new one at index i + 2.
                    Assert.Equal(i + 3, pc.PointCount);
                    Assert.Equal(Edit.X0 + expected[2 * i], pc.get_Point(i + 2).X, 6);
                    Assert.Equal(Edit.Y0 + expected[2 * i + 1], pc.get_Point(i + 2).Y, 6);
                }
                Assert.Equal(8, Edit.Vertices(panel).Items.Count);
                // The Z of all eight vertices: the first three 0, then one per extension, ending
                // at the typed 5.
                Assert.Equal("0 0 0 5 10 15 15 5", Edit.Zs(Edit.Stored(f)));
            }
        }

        // X without 8 integer digits, Y without 7, non-numbers: refused, nothing changes.
        [Fact]
        public void WrongInput_IsRefused_NothingChanges()
        {
            using (Host host = Host.Start())
            {
                Edit.Start(host);
                IFeature f = Edit.Line(host, 0, 0, 100, 0);
                Edit.Click(host, 50, 1);
                Control panel = host.Form.geoPropEditUICtrl1;
                Edit.Menu(panel, "mnuAddVertex").PerformClick();
                string[][] wrong =
                {
                    new[] { "txtF0X", "1234567", "txtF0Y", "4100450", "txtF0Z", "0" },
                    new[] { "txtF0X", "38400400", "txtF0Y", "41004500", "txtF0Z", "0" },
                    new[] { "txtF0X", "38400400", "txtF0Y", "4100450", "txtF0Z", "abc" },
                };
                // The three inputs are an X with seven integer digits, a Y with eight, and a Z
                // that is not a number; each must bring up the coordinate-error message.
                foreach (string[] input in wrong)
                    Assert.Contains(Modal.Close(() => Edit.Type(panel, input)), s => s.Contains("XYZ坐标输入错误"));
                // A non-number length on the first extension tab is refused as well.
                Edit.Find<TabControl>(panel, "tabInputCtrl").SelectedIndex = 1;
                Modal.Close(() => Edit.Type(panel, "txtF1L", "abc"));
                Edit.AssertVertices(Edit.Stored(f), Edit.Vertices(panel), 0, 0, 100, 0);
            }
        }

        // Zoom to the feature, print-preview the vertex list, hide and show a column.
        [Fact]
        public void ZoomToFeature_PreviewList_HideAndShowColumns()
        {
            using (Host host = Host.Start())
            {
                Edit.Start(host);
                Edit.Line(host, 0, 0, 100, 0);
                Edit.Click(host, 50, 1);
                Control panel = host.Form.geoPropEditUICtrl1;
                double width = host.Map.Extent.Width;
                // Zooming to the feature must give less than half the old width while still
                // covering offsets 0 to 100.
                Edit.Menu(panel, "mnuZoomToFullGeo").PerformClick();
                IEnvelope env = host.Map.Extent;
                Assert.True(env.Width < width / 2 && env.XMin <= Edit.X0 && env.XMax >= Edit.X0 + 100);

                // The preview must open exactly one window, closed by Modal.Close.
                Assert.Single(Modal.Close(() => Edit.Menu(panel, "mnuPreviewNodeList").PerformClick()));

                // Drop-down item 1 controls list column 1 (X); unchecking sets its width to 0, and
                // checking restores the width it had.
                ToolStripButton column = (ToolStripButton)((ToolStripMenuItem)Edit.Menu(panel, "mnuDisplayColumn")).DropDownItems[1];
                ColumnHeader x = Edit.Vertices(panel).Columns[1];
                int shown = x.Width;
                column.Checked = false;
                Assert.Equal(0, x.Width);
                column.Checked = true;
                Assert.Equal(shown, x.Width);
            }
        }

        // A row selected in the panel reaches the tool; a click near a vertex selects its row.
        [Fact]
        public void RowSelectionTellsTheTool_ToolsVertexSelectionMovesTheRow()
        {
            using (Host host = Host.Start())
            {
                Edit.Start(host);
                Edit.Line(host, 0, 0, 100, 0, 200, 20);
                Edit.Click(host, 50, 1);
                Control panel = host.Form.geoPropEditUICtrl1;
                Edit.SelectRow(panel, 1);
                Edit.SelectRow(panel, 2);
                // Row 2 is the third vertex, (200, 20) = (38400350, 4100420); the tool reports the
                // selected row's coordinates in the help panel.
                Assert.Equal("节点2: X=38400350.00000 Y=4100420.00000", host.Form.editorHelpUICtrl1.OperateNotifyMsg);

                // A click at (101, 1) is one unit from vertex (100, 0), so its row is selected in
                // the list.
                Edit.Click(host, 101, 1);
                Assert.True(Edit.Vertices(panel).Items[1].Selected);

                Edit.Vertices(panel).Items[1].Selected = false;     // right-click with no row selected
                // Opening the menu with no row selected must disable the break.
                Host.Call(Edit.Vertices(panel).ContextMenuStrip, "OnOpening", new System.ComponentModel.CancelEventArgs());
                Assert.False(Edit.Menu(panel, "mnuBreakPolyline").Enabled);
            }
        }

        // The right-click menus (away from / near the feature) and leaving the tool.
        [Fact]
        public void RightClickMenus_LeavingTheToolUnhooksIt()
        {
            using (Host host = Host.Start())
            {
                EditVertexTool tool = Edit.Start(host);
                IFeature f = Edit.Line(host, 0, 0, 100, 0);
                Edit.Click(host, 50, 1);
                // (50, 60) lies 60 units from the line, so the right-click opens the tool's menu
                // for clicks away from any feature.
                Edit.Click(host, 50, 60, MouseButtons.Right);
                ContextMenuStrip away = Edit.Field<ContextMenuStrip>(tool, "m_pNotNearFeatureRBtn");
                Assert.True(away.Visible);
                Func<string, ToolStripItem> item = text => away.Items.Cast<ToolStripItem>().Single(i => i.Text == text);
                double width = host.Map.Extent.Width;
                item("固定放大").PerformClick();
                // Zooming in gives 0.833 of the width and zooming out 1.2 times that; the two
                // steps nearly cancel (0.9996).
                Assert.Equal(width * 0.833, host.Map.Extent.Width, 3);
                item("固定缩小").PerformClick();
                Assert.Equal(width * 0.833 * 1.2, host.Map.Extent.Width, 3);
                item("缩放到全图").PerformClick();
                Assert.True(host.Map.Extent.Width >= host.Map.FullExtent.Width);
                away.Close();
                // The menu is closed and the view reset so the next clicks map to the same
                // offsets.
                Edit.View(host);

                // near the feature: insert a vertex at the (snapped) point, delete it again
                Edit.Click(host, 30, 1, MouseButtons.Right);
                ContextMenuStrip near = Edit.Field<ContextMenuStrip>(tool, "m_RightButton");
                Assert.True(near.Visible);
                // Only items owned directly by the menu are listed, not sub-menu items; the empty
                // text is the separator.
                Assert.Equal(new[] { "退出当前工具", "", "缩放到全图", "固定放大", "固定缩小", "插入节点", "删除节点" },
                             near.Items.Cast<ToolStripItem>().Where(i => i.Owner == near).Select(i => i.Text));
                // The vertex is inserted where the line was clicked, snapped onto it, at (30, 0).
                near.Items["mnuAddNode"].PerformClick();
                Edit.AssertVertices(Edit.Stored(f), Edit.Vertices(host.Form.geoPropEditUICtrl1), 0, 0, 30, 0, 100, 0);
                Edit.Click(host, 30, 1, MouseButtons.Right);
                // Right-clicking on the new vertex disables the insert, since a vertex is already
                // there, and the delete removes it.
                Assert.False(near.Items["mnuAddNode"].Enabled);
                near.Items["mnuDeleteNode"].PerformClick();
                Edit.AssertVertices(Edit.Stored(f), null, 0, 0, 100, 0);
                near.Close();

                Edit.Click(host, 50, 60, MouseButtons.Right);
                item = text => Edit.Field<ContextMenuStrip>(tool, "m_pNotNearFeatureRBtn").Items.Cast<ToolStripItem>().Single(i => i.Text == text);
                // Leaving the tool clears the current tool, the edited feature, the map selection
                // and the vertex list.
                item("退出当前工具").PerformClick();
                Assert.Null(host.Map.CurrentTool);
                Assert.Null(host.Bus.CurCmdEditedFeature);
                Assert.Equal(0, host.Map.Map.SelectionCount);
                Assert.Empty(Edit.Vertices(host.Form.geoPropEditUICtrl1).Items);
                // A vertex change raised on the bus after leaving must not reach the feature, so
                // the tool has stopped listening.
                host.Bus.RaiseModifyVertexNode(host.Form.geoPropEditUICtrl1, SpatialGeoOpUtilTests.Pt(Edit.X0, Edit.Y0 + 9), 0);
                Edit.AssertVertices(Edit.Stored(f), null, 0, 0, 100, 0);
            }
        }

        // The current tool follows the active layer; its edits close a polygon and turn it
        // clockwise, keeping the typed Z.
        [Fact]
        public void ToolFollowsTheActiveLayer_EditedPolygon_IsClosedOrientedWithZ()
        {
            using (Host host = Host.Start())
            {
                Edit.Start(host);
                ((ToolStripComboBox)host.Button("tscEditedLayer")).SelectedItem = "采空区";
                // Choosing a layer in the combo box makes it the controller's edited layer, and
                // the bus must point at the same layer object.
                Assert.Same(host.Controller.CurEditedFeatLayer, host.Bus.CurCmdEditedFeatureLayer);
                IPointCollection ring = new PolygonClass();
                // The ring runs counter-clockwise and is not closed.
                Edit.Add(ring, new double[] { 0, 0, 100, 0, 100, 50 });   // counter-clockwise, open
                IFeature f = Edit.New(host, (IGeometry)ring);
                Edit.Click(host, 50, 1);
                Control panel = host.Form.geoPropEditUICtrl1;
                Edit.Menu(panel, "mnuAddVertex").PerformClick();
                Edit.Type(panel, "txtF0X", "38400150", "txtF0Y", "4100450", "txtF0Z", "7");
                // After the edit the ring is closed (its first vertex repeated) and runs
                // clockwise, with the typed point (0, 50) as the second vertex.
                Edit.AssertVertices(Edit.Stored(f), null, 0, 0, 0, 50, 100, 50, 100, 0, 0, 0);
                Assert.Equal("0 7 0 0 0", Edit.Zs(Edit.Stored(f)));
                // ArcObjects gives a positive area for a clockwise outer ring.
                Assert.True(((IArea)Edit.Stored(f)).Area > 0);
            }
        }

        // Snapping, the tool's part: with snapping on a click near a vertex lands on it; off, where clicked.
        [Fact]
        public void ClickSnapsToANearVertex_OnlyWhenSnappingIsOn()
        {
            using (Host host = Host.Start())
            {
                Edit.Start(host);
                // The line runs up from (100, 30) to (100, 80).
                IFeature g = Edit.Line(host, 100, 30, 100, 80);
                // At (100, 22) the click is 8 below the line's end; only the snap reaches it.
                Edit.Click(host, 100, 22);   // 8 from g's end: beyond the tolerance, within the snap tolerance
                Assert.Equal(g.OID, host.Bus.CurCmdEditedFeature.OID);
                Assert.Contains("捕捉到了", host.Form.editorHelpUICtrl1.OperateResultMsg);

                // With snapping off, the same click selects nothing.
                host.Form.editorHelpUICtrl1.IsOpenSnap = false;
                Edit.Click(host, 100, 22);
                Assert.Null(host.Bus.CurCmdEditedFeature);
            }
        }

        // The coordinate panel follows the cursor while the tool is current; typed X, Y + Enter
        // adds that point as a vertex of the selected feature.
        [Fact]
        public void CursorInput_FollowsTheCursor_TypedPointIsAdded()
        {
            using (Host host = Host.Start())
            {
                Edit.Start(host);
                IFeature f = Edit.Line(host, 0, 0, 100, 0);
                Edit.Click(host, 50, 1);
                // The coordinate panel exists among the map's controls only while the tool is
                // current.
                CursorInputUICtrl input = host.Map.Controls.OfType<CursorInputUICtrl>().Single();
                Edit.Mouse(host, "OnMouseMove", MouseButtons.None, 60, 20);
                // A tolerance of one unit allows for the pixel rounding of the mouse position.
                Assert.InRange(double.Parse(Edit.Find<TextBox>(input, "txtPosX").Text), Edit.X0 + 59, Edit.X0 + 61);
                Assert.InRange(double.Parse(Edit.Find<TextBox>(input, "txtPosY").Text), Edit.Y0 + 19, Edit.Y0 + 21);

                // 38400300 and 4100450 are offsets (150, 50), appended to the selected line.
                Edit.Type(input, "txtPosX", "38400300", "txtPosY", "4100450");
                Edit.AssertVertices(Edit.Stored(f), Edit.Vertices(host.Form.geoPropEditUICtrl1), 0, 0, 100, 0, 150, 50);

                host.Map.CurrentTool = null;
                // Clearing the current tool removes the panel from the map.
                Assert.Empty(host.Map.Controls.OfType<CursorInputUICtrl>());
            }
        }

        // The floating geometry window lists the selected feature and edits it through the tool.
        [Fact]
        public void FloatingGeometryWindow_EditsTheSelectedFeature()
        {
            using (Host host = Host.Start())
            {
                Edit.Start(host);
                IFeature f = Edit.Line(host, 0, 0, 100, 0, 200, 20);
                Edit.Click(host, 50, 1);
                host.Button("tsbGeoPropEdit").PerformClick();
                Form window = host.Form.OwnedForms.Single(w => w is frmGeoPropEditUI);
                GeoPropEditUICtrl floating = Edit.Find<GeoPropEditUICtrl>(window, "geoPropEditUICtrl");
                // While the floating window is open, the bus points at its panel.
                Assert.Same(floating, host.Bus.CurGeoPropEditUI);
                Assert.Equal(3, Edit.Vertices(floating).Items.Count);

                Edit.SelectRow(floating, 1);
                // An edit made in the floating panel appears in both the floating and the docked
                // lists.
                Edit.Type(floating, "txtF0X", "38400270", "txtF0Y", "4100410", "txtF0Z", "0");
                Edit.AssertVertices(Edit.Stored(f), Edit.Vertices(floating), 0, 0, 120, 10, 200, 20);
                Edit.AssertVertices(Edit.Stored(f), Edit.Vertices(host.Form.geoPropEditUICtrl1), 0, 0, 120, 10, 200, 20);

                window.Close();
                // Closing the window hands the bus back to the docked panel.
                Assert.Same(host.Form.geoPropEditUICtrl1, host.Bus.CurGeoPropEditUI);
            }
        }
    }
}
