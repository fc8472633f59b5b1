/*
 * Drives the attribute-editing UI through xUnit facts: each fact starts a host on "M3", acts on
 * controls by performing button clicks, writing property-grid cells and answering modal dialogs,
 * then checks what the feature class stores, what the grids show and which bus events were raised.
 * The helpers locate controls by name across nested children, write text into a property grid's
 * underlying DataGridView as a user would, and read stored field values back from freshly fetched
 * features. Several facts depend on the fault layer's fields FAULTKIND, WALL, NAME, THROW and
 * CLASSCODE, and expect the class code to be kind * 10 + wall. Facts that undo assume each OK,
 * save or delete produced the number of edit operations they undo.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AxXtremePropertyGrid;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using IXVOTEC.MSRP.EditorFramework;
using XtremePropertyGrid;
using Xunit;

namespace EditorFramework.Tests
{
    // The management-attribute panel and its floating window; the layer attribute table.
    public class AttributeTests
    {
        #region helpers
        private static T Find<T>(Control root, string name) where T : Control
        {
            // Controls.Find searches all descendants; indexing [0] throws when no control has the
            // name, which fails the test, and with duplicate names the first one found is used.
            return (T)root.Controls.Find(name, true)[0];
        }

        // the user types (or picks) a value in the value cell of the grid item with this caption
        private static void Type(AxPropertyGrid grid, string caption, string text)
        {
            // Relies on the grid's first child being a DataGridView whose rows carry their
            // IPropertyGridItem in Tag, with the value in cell 1; writing the cell rather than
            // setting Value lets the grid apply whatever conversion it gives typed text.
            foreach (DataGridViewRow row in ((DataGridView)grid.Controls[0]).Rows)
                if (((IPropertyGridItem)row.Tag).Caption == caption) row.Cells[1].Value = text;
        }

        /// <summary>
        /// FindItem looks the item up by caption; Value reads back in the item's type where the
        /// value converted, so the asserts compare typed values.
        /// </summary>
        private static object Shown(AxPropertyGrid grid, string caption) { return grid.FindItem(caption).Value; }

        private static object Stored(IFeatureLayer layer, int oid, string field)
        {
            // Fetching the feature again on each call makes the read reflect what was stored, not
            // the state of a feature object the test already holds.
            IFeature f = layer.FeatureClass.GetFeature(oid);
            return f.get_Value(f.Fields.FindField(field));
        }

        private static void Click(Control c)
        {
            // Control.OnClick is protected and DataGridView has no PerformClick, so reflection
            // raises the Click event directly, without mouse input.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        private static void ClickRow(DataGridView grd, int index)
        {
            // The current cell is set first so the Click handler sees this row as current; an
            // index of -1 from RowOf makes Rows[index] throw.
            grd.CurrentCell = grd.Rows[index].Cells[0];
            Click(grd);
        }

        /// <summary>
        /// Maps code 1 to its kind name and every other code to the second name; the facts only use
        /// codes 1 and 2.
        /// </summary>
        private static string Kind(short code) { return code == 1 ? "正断层" : "逆断层"; }

        /// <summary>
        /// Single throws when no undisposed owned form, or more than one, has the name, so finding
        /// the form also proves it opened exactly once.
        /// </summary>
        private static Form Owned(Host host, string name) { return host.Form.OwnedForms.Single(f => f.Name == name && !f.IsDisposed); }

        // a goaf layer whose coded field is stored as a 32-bit integer
        private static IFeatureLayer GoafLayer()
        {
            // Builds a layer from inline geodatabase XML whose coded STATE field is an Integer
            // with codes 1 and 2; the only row has STATE 2, so the name expected later is the one
            // given for code 2.
            IFeatureLayer layer = new FeatureLayerClass();
            layer.FeatureClass = TestGdb.Open(@"<Geodatabase><FeatureClass name='GOAF_A' alias='采空区' geometry='Polygon' featureType='Simple'>
    <Field name='OBJECTID' type='OID'/><Field name='SHAPE' type='Geometry'/>
    <Field name='STATE' alias='状态' type='Integer'><Code value='1' name='已封闭'/><Code value='2' name='未封闭'/></Field>
    <Row OBJECTID='1' SHAPE='0 0 0, 0 10 0, 10 10 0, 0 0 0' STATE='2'/></FeatureClass></Geodatabase>").OpenFeatureClass("GOAF_A");
            return layer;
        }
        #endregion

        [Fact]
        public void Panel_ShowsSelectedFeature_OkStoresInEditOperations_CancelReloads_UndoRestores()
        {
            // The using block disposes the host even when an assert fails part-way through.
            using (Host host = Host.Start("M3"))
            {
                IFeatureLayer layer = host.Controller.CurEditedFeatLayer;
                IFeature feature = layer.FeatureClass.GetFeature(1);
                // The original values are captured before any edit so the undo checks at the end
                // can compare against them; Convert.ToInt16 accepts whatever numeric type the
                // field returns.
                short kind = Convert.ToInt16(Stored(layer, 1, "FAULTKIND")), wall = Convert.ToInt16(Stored(layer, 1, "WALL"));
                object name = Stored(layer, 1, "NAME"), throwValue = Stored(layer, 1, "THROW"), classCode = Stored(layer, 1, "CLASSCODE");
                IFeature updated = null;
                // Records the last feature the bus reports as updated; it stays null while no save
                // succeeds.
                host.Bus.OnManagePropUpdated += f => updated = f;

                // the editing tool selects the feature: the panel shows its fields, coded ones by name
                EditVertexTool tool = host.Form.StartEditTool();
                // Raising the change as the tool makes the panel load this feature's fields, as a
                // selection with the tool would.
                host.Bus.RaiseEditedFeatureChanged(tool, feature, null, EnumFeatureSelectedState.Vertex);
                ManagePropEditUICtrl panel = host.Form.managePropEditUICtrl1;
                AxPropertyGrid grid = Find<AxPropertyGrid>(panel, "ManagePropGrid");
                Assert.Equal(1, Shown(grid, "OID"));
                Assert.True(grid.FindItem("OID").ReadOnly);
                Assert.Equal(name, Shown(grid, "名称"));
                Assert.Equal(Kind(kind), Shown(grid, "断层类型"));

                // OK with a value longer than the field allows: the failure is told, nothing is reported as updated
                Type(grid, "名称", new string('长', 21));
                // A 21-character name is expected to be rejected; Modal.Close performs the click
                // and yields the dialog texts it closed, one of which must report the failed save.
                Assert.Contains(Modal.Close(() => Find<Button>(panel, "btnOK").PerformClick()), s => s.Contains("保存属性失败"));
                Assert.Null(updated);

                // OK: the coded name is stored as its code, the emptied THROW stays as it was, the class code follows
                short newKind = (short)(3 - kind);
                Type(grid, "断层类型", Kind(newKind));
                Type(grid, "名称", "E1");
                // An emptied value cell is expected to leave the stored THROW unchanged.
                Type(grid, "落差", "");
                Find<Button>(panel, "btnOK").PerformClick();
                Assert.Equal(newKind, Stored(layer, 1, "FAULTKIND"));
                Assert.Equal("E1", Stored(layer, 1, "NAME"));
                Assert.Equal(throwValue, Stored(layer, 1, "THROW"));
                Assert.Equal((short)(newKind * 10 + wall), Stored(layer, 1, "CLASSCODE"));
                Assert.Equal(Kind(newKind) + (wall == 1 ? "上盘线" : "下盘线"), Shown(grid, "分类代码"));
                Assert.Same(feature, updated);

                // Cancel: the grid shows the stored values again
                Type(grid, "名称", "not kept");
                Find<Button>(panel, "btnCancel").PerformClick();
                Assert.Equal("E1", Shown(grid, "名称"));

                // Undo: the values' edit operation and the class code's edit operation
                host.Button("tsbUndo").PerformClick();
                host.Button("tsbUndo").PerformClick();
                Assert.Equal(kind, Stored(layer, 1, "FAULTKIND"));
                Assert.Equal(name, Stored(layer, 1, "NAME"));
                Assert.Equal(classCode, Stored(layer, 1, "CLASSCODE"));

                // a coded field stored as a 32-bit integer is shown by name as well
                IFeatureLayer goaf = GoafLayer();
                // Re-initialising the panel's manager on another layer checks the coded-name
                // display without changing the edited layer.
                panel.LayerManagePropManager.InitManagePropGrid(goaf);
                panel.LayerManagePropManager.LoadManageFieldValue(goaf.FeatureClass.GetFeature(1));
                Assert.Equal("未封闭", Shown(grid, "状态"));
            }
        }

        [Fact]
        public void ManagePropWindow_EditsTheSelectedFeature_AndHandsBackOnClosing()
        {
            using (Host host = Host.Start("M3"))
            {
                IFeatureLayer layer = host.Controller.CurEditedFeatLayer;
                short kind = Convert.ToInt16(Stored(layer, 2, "FAULTKIND")), wall = Convert.ToInt16(Stored(layer, 2, "WALL"));
                // Feature 2 is selected through the tool so the floating window opens on it.
                host.Bus.RaiseEditedFeatureChanged(host.Form.StartEditTool(), layer.FeatureClass.GetFeature(2), null, EnumFeatureSelectedState.Vertex);

                host.Button("tsbManagePropEdit").PerformClick();
                // The window is owned by the main form; Owned also proves only one instance is
                // open.
                Form window = Owned(host, "frmManagePropEditUI");
                ManagePropEditUICtrl windowPanel = Find<ManagePropEditUICtrl>(window, "managePropEditUICtrl");
                // While the window is open, the bus's current management-attribute panel is
                // expected to be the window's panel.
                Assert.Same(windowPanel, host.Bus.CurManagerPropEditUI);
                AxPropertyGrid grid = Find<AxPropertyGrid>(windowPanel, "ManagePropGrid");
                Assert.Equal(Stored(layer, 2, "NAME"), Shown(grid, "名称"));

                // 3 - wall swaps wall codes 1 and 2; the picked text is the name shown for the new
                // code.
                short newWall = (short)(3 - wall);
                Type(grid, "盘", newWall == 1 ? "上盘" : "下盘");
                Find<Button>(windowPanel, "btnOK").PerformClick();
                Assert.Equal(newWall, Stored(layer, 2, "WALL"));
                Assert.Equal((short)(kind * 10 + newWall), Stored(layer, 2, "CLASSCODE"));
                // the main panel hears of it
                Assert.Equal(newWall == 1 ? "上盘" : "下盘", Shown(Find<AxPropertyGrid>(host.Form.managePropEditUICtrl1, "ManagePropGrid"), "盘"));

                window.Close();
                // Closing the window hands the bus's current panel back to the main form's panel.
                Assert.Same(host.Form.managePropEditUICtrl1, host.Bus.CurManagerPropEditUI);
            }
        }

        [Fact]
        public void AttributeButton_OpensTheTableOfTheActiveLayer_Once_FollowsALayerChange()
        {
            using (Host host = Host.Start("M3"))
            {
                IFeatureLayer faults = host.Controller.CurEditedFeatLayer;
                // Clicking twice must not open a second table; Owned below fails if it did.
                host.Button("tsbAttribute").PerformClick();
                host.Button("tsbAttribute").PerformClick();
                Form table = Owned(host, "frmLayerPropertyEditor");
                DataGridView grd = Find<DataGridView>(table, "grdFeaturesInfo");
                // A row is made current before the layer change so the test can check that the
                // change drops it.
                ClickRow(grd, RowOf(grd, 2));
                host.Combo("tscEditedLayer").SelectedItem = "钻孔";
                Assert.Equal("图层属性编辑器-钻孔", table.Text);
                // FeatureCount(null) counts every feature, so each feature of the new layer must
                // have a row.
                Assert.Equal(host.Controller.CurEditedFeatLayer.FeatureClass.FeatureCount(null), grd.Rows.Count);
                // after the layer change no feature is current: 保存 writes nothing
                ToolStrip tools = Find<ToolStrip>(table, "toolStrip1");
                Assert.Contains(Modal.Close(() => tools.Items["tlbSave"].PerformClick()), s => s.Contains("当前选择图元为空"));
                // Feature 2 of the fault layer is expected to keep kind 2, showing the save wrote
                // nothing.
                Assert.Equal((short)2, Stored(faults, 2, "FAULTKIND"));
                Assert.Same(table, host.Bus.CurLayerAttributeEditor);
                table.Close();
                // Closing the table clears the bus's reference to it.
                Assert.Null(host.Bus.CurLayerAttributeEditor);
            }
        }

        private static int RowOf(DataGridView grd, int oid)
        {
            // Compares cell text because the OID cell's value type is not fixed; returns -1 when
            // no row holds the OID, which the facts use to assert a row is gone.
            foreach (DataGridViewRow row in grd.Rows)
                if (row.Cells["OID"].Value.ToString() == oid.ToString()) return row.Index;
            return -1;
        }

        [Fact]
        public void Table_RowClickSelectsAndLoads_Save_ZoomTo_Delete()
        {
            using (Host host = Host.Start("M3"))
            {
                IFeatureLayer layer = host.Controller.CurEditedFeatLayer;
                object name = Stored(layer, 2, "NAME");
                IFeature updated = null, deleted = null;
                host.Bus.OnManagePropUpdated += f => updated = f;
                host.Bus.OnEditedFeatureDeleted += f => deleted = f;
                host.Button("tsbAttribute").PerformClick();
                Form table = Owned(host, "frmLayerPropertyEditor");
                DataGridView grd = Find<DataGridView>(table, "grdFeaturesInfo");
                AxPropertyGrid grid = Find<AxPropertyGrid>(table, "progrdFeatureInfo");
                ToolStrip tools = Find<ToolStrip>(table, "toolStrip1");
                Assert.Equal(layer.FeatureClass.FeatureCount(null), grd.Rows.Count);

                ClickRow(grd, RowOf(grd, 2));
                // Clicking a row is expected to select exactly that feature on the map.
                Assert.Equal(1, host.Map.Map.SelectionCount);
                Assert.Equal(Stored(layer, 2, "NAME"), Shown(grid, "名称"));

                // a value longer than the field allows: the failure is told, nothing is reported as updated
                Type(grid, "名称", new string('长', 21));
                Assert.Contains(Modal.Close(() => tools.Items["tlbSave"].PerformClick()), s => s.Contains("保存属性失败"));
                Assert.Null(updated);

                Type(grid, "名称", "E2");
                tools.Items["tlbSave"].PerformClick();
                Assert.Equal("E2", Stored(layer, 2, "NAME"));
                Assert.Equal("E2", grd.Rows[RowOf(grd, 2)].Cells["名称"].Value);
                Assert.Equal(2, updated.OID);

                grd.ContextMenuStrip.Items["tlmZoomToFeature"].PerformClick();
                ESRI.ArcGIS.Geometry.IEnvelope extent = host.Map.Extent, shape = layer.FeatureClass.GetFeature(2).Shape.Envelope;
                // The extent must contain the shape's X range and be narrower than the shape plus
                // a twentieth of the full extent: with a full width of 2000 the slack is 100.
                Assert.True(extent.XMin <= shape.XMin && extent.XMax >= shape.XMax && extent.Width < shape.Width + host.Map.ActiveView.FullExtent.Width / 20);

                int count = grd.Rows.Count;
                // The row is clicked again so the delete acts on feature 2.
                ClickRow(grd, RowOf(grd, 2));
                tools.Items["tlbDel"].PerformClick();
                Assert.Equal(count - 1, layer.FeatureClass.FeatureCount(null));
                Assert.Equal(-1, RowOf(grd, 2));
                Assert.Equal(2, deleted.OID);

                // Two undos: the delete and the earlier name save, after which the original name
                // is back.
                host.Button("tsbUndo").PerformClick();
                host.Button("tsbUndo").PerformClick();
                Assert.Equal(name, Stored(layer, 2, "NAME"));
            }
        }

        [Fact]
        public void Table_Export_PrintPreview_ColumnChooser_RowFilter()
        {
            using (Host host = Host.Start("M3"))
            {
                host.Button("tsbAttribute").PerformClick();
                Form table = Owned(host, "frmLayerPropertyEditor");
                DataGridView grd = Find<DataGridView>(table, "grdFeaturesInfo");
                ToolStrip tools = Find<ToolStrip>(table, "toolStrip1");
                // A unique temporary file keeps runs from colliding; it is deleted once read.
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");

                // the save dialog is answered with a file name
                Modal.Answer(() => tools.Items["tlbExport"].PerformClick(), f =>
                {
                    // The save dialog's combo box showing the default name is found by that text
                    // and given the full path instead.
                    f.Controls.OfType<ComboBox>().Single(c => c.Text == "图元查询结果").Text = file;
                    f.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                });
                string[] lines = File.ReadAllLines(file);
                File.Delete(file);
                // The export writes a title line and a header line before the rows, so a grid with
                // 5 rows gives 7 lines.
                Assert.Equal(new[] { "图元查询结果", "OID,名称,断层类型,盘,分类代码,落差" }, lines.Take(2));
                Assert.Equal(grd.Rows.Count + 2, lines.Length);
                Assert.StartsWith(grd.Rows[0].Cells["OID"].Value + "," + grd.Rows[0].Cells["名称"].Value + ",", lines[2]);

                Assert.Contains(Modal.Close(() => tools.Items["tlbPrint"].PerformClick()), s => s.StartsWith("图元查询结果 - 打印预览"));

                Modal.Answer(() => tools.Items["tlbHeader"].PerformClick(), f =>
                {
                    CheckedListBox columns = Find<CheckedListBox>(f, "chklstColumns");
                    // The column is found by its text in the list and unchecked by index; hiding
                    // it must leave the other columns visible.
                    columns.SetItemChecked(columns.Items.Cast<object>().Select(o => o.ToString()).ToList().IndexOf("落差"), false);
                    Find<Button>(f, "btnOK").PerformClick();
                });
                Assert.False(grd.Columns["落差"].Visible);
                Assert.True(grd.Columns["名称"].Visible);

                Modal.Answer(() => tools.Items["tlbFilter"].PerformClick(), f =>
                {
                    Find<ComboBox>(f, "cboField").SelectedItem = "断层类型";
                    Find<ComboBox>(f, "cboOperator").SelectedItem = "=";
                    Find<ComboBox>(f, "cboValue").Text = "正断层";
                    Find<Button>(f, "btnFilter").PerformClick();
                    Find<Button>(f, "btnClose").PerformClick();
                });
                var rows = grd.Rows.Cast<DataGridViewRow>();
                // The filter must show exactly the rows with the chosen kind name: the visible
                // count equals the count of matching rows, and each visible row matches.
                Assert.Equal(rows.Count(r => (string)r.Cells["断层类型"].Value == "正断层"), rows.Count(r => r.Visible));
                Assert.All(rows.Where(r => r.Visible), r => Assert.Equal("正断层", r.Cells["断层类型"].Value));

                // the table of a layer whose coded field is stored as a 32-bit integer shows the names
                frmLayerPropertyEditor.EditLayerProperty(host.Map.ActiveView, GoafLayer(), host.Bus, host.Form);
                Assert.Equal("未封闭", Find<DataGridView>(Owned(host, "frmLayerPropertyEditor"), "grdFeaturesInfo").Rows[0].Cells["状态"].Value);
            }
        }

        [Fact]
        public void Table_FollowsTheBus_Created_UpdatedAndDeletedElsewhere_LayerChanged()
        {
            using (Host host = Host.Start("M3"))
            {
                IFeatureLayer layer = host.Controller.CurEditedFeatLayer;
                EditVertexTool tool = host.Form.StartEditTool();
                host.Button("tsbAttribute").PerformClick();
                Form table = Owned(host, "frmLayerPropertyEditor");
                DataGridView grd = Find<DataGridView>(table, "grdFeaturesInfo");

                // The feature is created in its own edit operation outside the UI, then announced
                // on the bus as the tool would.
                Host.Workspace.StartEditOperation();
                IFeature created = layer.FeatureClass.CreateFeature();
                created.set_Value(created.Fields.FindField("NAME"), "NEW");
                created.Store();
                Host.Workspace.StopEditOperation();
                host.Bus.RaiseEditEntityFeatureCreated(tool, created);
                // The new feature is expected as the last row, and that row selected.
                Assert.Equal(grd.Rows.Count - 1, RowOf(grd, created.OID));
                Assert.True(grd.Rows[grd.Rows.Count - 1].Selected);

                // the table's selection reaches the panel, whose OK reaches the table
                AxPropertyGrid panelGrid = Find<AxPropertyGrid>(host.Form.managePropEditUICtrl1, "ManagePropGrid");
                Assert.Equal("NEW", Shown(panelGrid, "名称"));
                Type(panelGrid, "名称", "NEWER");
                Find<Button>(host.Form.managePropEditUICtrl1, "btnOK").PerformClick();
                Assert.Equal("NEWER", grd.Rows[RowOf(grd, created.OID)].Cells["名称"].Value);

                Host.Workspace.StartEditOperation();
                created.Delete();
                Host.Workspace.StopEditOperation();
                host.Bus.RaiseEditedFeatureDeleted(tool, created);
                Assert.Equal(-1, RowOf(grd, created.OID));

                // with DF3 selected by the tool, a row picked in the table becomes the tool's feature:
                // the panel's edit lands on it
                host.Map.Extent = layer.FeatureClass.GetFeature(3).Shape.Envelope;
                Edit.Click(host, 150, 475);
                Assert.Equal(3, host.Bus.CurCmdEditedFeature.OID);
                ClickRow(grd, RowOf(grd, 2));
                // The first vertex's Z is edited in the geometry panel; it must land on feature 2,
                // the row picked in the table, not on feature 3.
                Edit.SelectRow(host.Form.geoPropEditUICtrl1, 0);
                Edit.Type(host.Form.geoPropEditUICtrl1, "txtF0Z", "5");
                ESRI.ArcGIS.Geometry.IPoint first = ((ESRI.ArcGIS.Geometry.IPointCollection)layer.FeatureClass.GetFeature(2).Shape).get_Point(0);
                Assert.Equal("38400200 5", first.X + " " + first.Z);

                ((ToolStripComboBox)host.Button("tscEditedLayer")).SelectedItem = "钻孔";
                Assert.Equal("图层属性编辑器-钻孔", table.Text);
                Assert.Equal(host.Controller.CurEditedFeatLayer.FeatureClass.FeatureCount(null), grd.Rows.Count);
            }
        }

        [Fact]
        public void Table_UpdateClassCode_StoresTheCombinedCodes_AdvancedQueryOpensOnItsLayer()
        {
            using (Host host = Host.Start("M3"))
            {
                IFeatureLayer layer = host.Controller.CurEditedFeatLayer;
                IFeature f1 = layer.FeatureClass.GetFeature(1);
                Host.Workspace.StartEditOperation();
                // A class code that does not match the feature's kind and wall, stored in its own
                // edit operation.
                f1.set_Value(f1.Fields.FindField("CLASSCODE"), (short)22);   // a wrong code set by hand
                f1.Store();
                Host.Workspace.StopEditOperation();
                host.Button("tsbAttribute").PerformClick();
                Form table = Owned(host, "frmLayerPropertyEditor");
                DataGridView grd = Find<DataGridView>(table, "grdFeaturesInfo");
                ToolStrip tools = Find<ToolStrip>(table, "toolStrip1");
                Assert.Equal("逆断层下盘线", grd.Rows[RowOf(grd, 1)].Cells["分类代码"].Value);

                tools.Items["tsbUpdateClassCode"].PerformClick();
                // Updating class codes stores kind * 10 + wall; feature 1's expected 11 means kind
                // 1 and wall 1.
                Assert.Equal((short)11, Stored(layer, 1, "CLASSCODE"));
                Assert.Equal("正断层上盘线", grd.Rows[RowOf(grd, 1)].Cells["分类代码"].Value);

                tools.Items["tlbAdQuery"].PerformClick();
                // The advanced query is expected to open as the only instance, with the edited
                // layer chosen.
                FrmSearchAnyOnOneLayer query = Application.OpenForms.OfType<FrmSearchAnyOnOneLayer>().Single();
                Assert.Equal("断层", Find<ComboBox>(query, "CmbLayersName").Text);
                query.Close();
            }
        }
    }
}
