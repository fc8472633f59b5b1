/*
 * Drives the single-layer query window through its named controls. Open clicks the main form's
 * search button and takes the one open query window. Add fills the connector, operator, field and
 * value boxes and adds the condition. Search runs the query and returns the first column of each
 * result row. The tests check the SQL built from display names and coded values, the matching
 * rows, map selection and zoom, the result form's paging and field chooser, the syntax-check
 * message boxes, and the full field list.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using IXVOTEC.MSRP.EditorFramework;
using Xunit;

namespace EditorFramework.Tests
{
    // The query window on the active layer (FAULT_L of seam M3), opened by the start's '查询' button.
    public class SearchTests
    {
        /// <summary>
        /// Find searches nested controls; indexing [0] throws if no control has that name.
        /// </summary>
        private static T C<T>(Form f, string name) where T : Control { return (T)f.Controls.Find(name, true)[0]; }

        private static FrmSearchAnyOnOneLayer Open(Host host)
        {
            host.Form.tsbSearch.PerformClick();
            // Single throws unless exactly one query window is open, so each test closes its
            // window before the host is disposed.
            return Application.OpenForms.OfType<FrmSearchAnyOnOneLayer>().Single();
        }

        // picks the operator, then the field (the operator resets the field list), types the value, adds the condition
        private static void Add(Form f, string andOr, string op, string field, string value)
        {
            C<ComboBox>(f, "CmbFieldCompare").SelectedItem = andOr;
            C<ComboBox>(f, "CmbCompare").SelectedItem = op;
            C<ComboBox>(f, "CmbFieldsName").SelectedItem = field;
            C<ComboBox>(f, "CmbValue").Text = value;
            C<Button>(f, "BtnAddSql").PerformClick();
        }

        private static string[] Search(Form f)
        {
            C<Button>(f, "BtnSearch").PerformClick();
            // Only each row's Text, the first column, is returned, in list order.
            return C<ListView>(f, "lvwSearchOut").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private static string[] Items(ComboBox c) { return c.Items.Cast<object>().Select(o => o.ToString()).ToArray(); }

        [Fact]
        public void QueryFromTheStart_FindsTheMatches_SelectsZoomsAndOutputsThem()
        {
            using (Host host = Host.Start("M3"))
            {
                FrmSearchAnyOnOneLayer f = Open(host);
                // The window is not modal, so the click returns and the test keeps driving it.
                Assert.False(f.Modal);
                Assert.Equal("断层", C<ComboBox>(f, "CmbLayersName").Text);
                // The list shows display names without OBJECTID and SHAPE; 388 shows the list once
                // ChkCField is cleared.
                Assert.Equal(new[] { "名称", "断层类型", "盘", "分类代码", "落差" }, Items(C<ComboBox>(f, "CmbFieldsName")));
                C<ComboBox>(f, "CmbFieldsName").SelectedItem = "断层类型";
                // Selecting a field with coded values fills the value box with the code names.
                Assert.Equal(new[] { "正断层", "逆断层" }, Items(C<ComboBox>(f, "CmbValue")));   // coded values by name

                Add(f, "AND", "=", "断层类型", "正断层");
                Add(f, "AND", "LIKE", "名称", "F");
                // Display names become field names and code names become codes, e.g. the
                // fault-type name becomes FAULTKIND='1'. LIKE wraps the value in % on both sides.
                Assert.Equal("FAULTKIND='1' AND NAME LIKE '%F%'", C<RichTextBox>(f, "RTxtSql").Text);
                Assert.Equal(new[] { "F1", "DF3" }, Search(f));

                // a click on DF3 selects it on the map; zoom to it
                ListView lvw = C<ListView>(f, "lvwSearchOut");
                lvw.Items[1].Selected = true;
                System.Drawing.Rectangle r = lvw.Items[1].Bounds;
                // The private click handler is invoked with a point 2 pixels inside row 1's
                // bounds, after the row is marked Selected.
                typeof(FrmSearchAnyOnOneLayer).GetMethod("lvwSearchOut_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(f, new object[] { lvw, new MouseEventArgs(MouseButtons.Left, 1, r.X + 2, r.Y + 2, 0) });
                IFeatureLayer layer = host.Controller.CurEditedFeatLayer;
                Assert.Equal(1, host.Map.Map.SelectionCount);
                // IsSelected is a non-public member of the layer; feature 3 is the row DF3.
                Assert.True((bool)layer.GetType().GetMethod("IsSelected", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(layer, new object[] { layer.FeatureClass.GetFeature(3) }));
                lvw.ContextMenuStrip.Items["tlmZoomToFeature"].PerformClick();
                IEnvelope ext = host.Map.Extent;
                // The extent must cover the box from x 38400100 to 38400500 and y 4100850 to
                // 4100900, while YMin above 4100100 rules out an extent that reaches far south.
                Assert.True(ext.XMin <= 38400100 && ext.XMax >= 38400500 && ext.YMin <= 4100850 && ext.YMax >= 4100900 && ext.YMin > 4100100);

                // output DF3, step back to F1, choose the fields shown
                C<Button>(f, "BtnOutResult").PerformClick();
                // The result form opens on the selected row, DF3; btnPrevious steps back to F1,
                // whose fault type shows by name in row 1.
                FrmSearchResult res = Application.OpenForms.OfType<FrmSearchResult>().Single();
                ListView fields = C<ListView>(res, "lvwFieldValue");
                Assert.Equal("DF3", fields.Items[0].SubItems[1].Text);
                C<Button>(res, "btnPrevious").PerformClick();
                Assert.Equal("F1", fields.Items[0].SubItems[1].Text);
                Assert.Equal("正断层", fields.Items[1].SubItems[1].Text);
                // The field chooser is modal, so it is answered from Modal's timer. Checking only
                // index 4 leaves a single row, the throw field with 5.5.
                Modal.Answer(() => C<Button>(res, "btnFieldDisplay").PerformClick(), d =>
                {
                    CheckedListBox lst = C<CheckedListBox>(d, "chklstFieldDisplay");
                    for (int i = 0; i < lst.Items.Count; i++) lst.SetItemChecked(i, i == 4);
                    C<Button>(d, "btnOK").PerformClick();
                });
                Assert.Equal(new[] { "落差|5.5" }, fields.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text).ToArray());
                res.Close();
                C<Button>(f, "BtnExit").PerformClick();   // closes and clears the selection
                Assert.Equal(0, host.Map.Map.SelectionCount);
            }
        }

        [Fact]
        public void Conditions_OrLikeIsNull_FindExactlyTheMatches_AndTheCheckReportsSyntaxErrors()
        {
            using (Host host = Host.Start("M3"))
            {
                FrmSearchAnyOnOneLayer f = Open(host);
                Button clear = C<Button>(f, "BtnClear");
                // quoted numbers compare as numbers: '12' > '6'
                Add(f, "AND", "=", "盘", "上盘");
                Add(f, "OR", ">", "落差", "6");
                Assert.Equal("WALL='1' OR THROW>'6'", C<RichTextBox>(f, "RTxtSql").Text);
                Assert.Equal(new[] { "F1", "F2" }, Search(f));
                // Clearing empties the SQL, and the next first condition is written without its
                // connector, as 366 shows.
                clear.PerformClick();
                Add(f, "AND", "LIKE", "名称", "DF");
                Add(f, "OR", "LIKE", "分类代码", "逆断层下盘线");   // coded names are searched by their codes
                Assert.Equal("NAME LIKE '%DF%' OR CLASSCODE LIKE '%22%'", C<RichTextBox>(f, "RTxtSql").Text);
                Assert.Equal(new[] { "F2", "DF3" }, Search(f));
                clear.PerformClick();
                // IS chosen with a later field selected keeps that field and offers NULL / NOT NULL
                C<ComboBox>(f, "CmbFieldsName").SelectedItem = "落差";
                C<ComboBox>(f, "CmbCompare").SelectedItem = "IS";
                // IS keeps the throw field selected and offers only NULL and NOT NULL as values.
                Assert.Equal(new[] { "落差", "NULL", "NOT NULL" }, new[] { C<ComboBox>(f, "CmbFieldsName").Text }.Concat(Items(C<ComboBox>(f, "CmbValue"))));
                Add(f, "AND", "IS", "落差", "NULL");
                Assert.Equal("THROW IS NULL", C<RichTextBox>(f, "RTxtSql").Text);
                Assert.Equal(new[] { "DF3" }, Search(f));
                // DF3's null throw appears in column 4 as an empty string.
                Assert.Equal("", C<ListView>(f, "lvwSearchOut").Items[0].SubItems[4].Text);

                Button check = C<Button>(f, "BtnQuerryInfo");
                // Modal.Close answers the message box, and element 0 holds its caption, control
                // texts and message text.
                Assert.Contains("语法检查成功", Modal.Close(() => check.PerformClick())[0]);
                // The lock is cleared before the SQL is typed by hand; the doubled "=" must then
                // fail the check, and a valid query with no match reports a count of 0.
                C<CheckBox>(f, "ChkLockSqltext").Checked = false;
                C<RichTextBox>(f, "RTxtSql").Text = "NAME = = 'F1'";
                Assert.Contains("语法检查失败", Modal.Close(() => check.PerformClick())[0]);
                C<RichTextBox>(f, "RTxtSql").Text = "NAME = 'F9'";
                Assert.Contains("查询到0个图元", Modal.Close(() => check.PerformClick())[0]);

                // all fields, with the shape and OBJECTID
                C<CheckBox>(f, "ChkCField").Checked = false;
                // Unchecked, the list starts with OBJECTID and SHAPE, followed by the display
                // names.
                Assert.Equal(new[] { "OBJECTID", "SHAPE", "名称", "断层类型", "盘", "分类代码", "落差" }, Items(C<ComboBox>(f, "CmbFieldsName")));
                f.Close();
            }
        }
    }
}
