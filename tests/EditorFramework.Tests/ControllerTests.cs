using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using IXVOTEC.MSRP.EditorFramework;
using Xunit;

namespace EditorFramework.Tests
{
    // The controller toolbar as the start joins it, closing, and the help/snapping strip.
    public class ControllerTests
    {
        private static string DataFile(string name) { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name); }

        /// <summary>
        /// Feature OID 1 is shared across tests, and tests that rename it set it back to F1.
        /// </summary>
        private static IFeature FirstFault(Host host)
        {
            return host.Controller.CurEditedFeatLayer.FeatureClass.GetFeature(1);
        }

        /// <summary>
        /// The change is made inside an edit operation, so it goes onto the undo stack and enables
        /// Save.
        /// </summary>
        private static void SetName(IFeature feature, string name)
        {
            Host.Workspace.StartEditOperation();
            feature.set_Value(feature.Fields.FindField("NAME"), name);
            feature.Store();
            Host.Workspace.StopEditOperation();
        }

        [Fact]
        public void OpenButton_OpensTheChosenSeam_CancelLeavesAllAsIs()
        {
            using (Host host = Host.Start("M3"))
            {
                List<EnumEditorControlOperation> ops = new List<EnumEditorControlOperation>();
                host.Bus.OnAfterDoControlOperation += op => ops.Add(op);
                // Cancelling the dialog keeps the seam and raises no control operation.
                Modal.Close(() => host.Button("tsbOpen").PerformClick(), DialogResult.Cancel);
                Assert.Equal("M3", host.Controller.CurEditedCoalSeamCode);
                Assert.Empty(ops);

                frmSelectCoalSeam chosen = null;
                Modal.Answer(() => host.Button("tsbOpen").PerformClick(), f =>
                {
                    chosen = (frmSelectCoalSeam)f;
                    ListView list = f.Controls.OfType<ListView>().Single();
                    list.Items[1].Selected = true;                       // 9号煤层
                    // Setting Selected raises no click, and the form acts on the click. So the
                    // click is raised by hand before the enabled open button is pressed.
                    Host.Call(list, "OnClick", EventArgs.Empty);
                    f.Controls.OfType<Button>().First(b => b.Enabled && b.Text.Contains("打开")).PerformClick();
                });
                Assert.Equal("9号煤层|M9|M9", chosen.CoalSeamChsName + "|" + chosen.CoalSeamEnName + "|" + chosen.CoalSeamCode);
                Assert.Equal("M9", host.Controller.CurEditedCoalSeamCode);
                Assert.Equal("M9", host.Map.Map.Description);
                Assert.Equal(2, host.Map.Map.LayerCount);
                Assert.Equal(new[] { "断层", "9号煤瓦斯地质符号" }, host.Combo("tscEditedLayer").Items.Cast<string>());
                Assert.True(Host.Workspace.IsBeingEdited());
                Assert.Equal(2, host.Bus.CurSnappingUIControl.CurDefaultSnapAgentEnvironment.SnapAgentCount);
                Assert.Equal(EnumEditorControlOperation.Open, ops.Single());
            }
        }

        [Fact]
        public void SeamWithoutItsMapDocument_ShowsTheFailure_AndAnEmptyLayerList()
        {
            string mxd = DataFile("M9.mxd");
            // The map document is moved back in finally, even when an assertion fails, so later
            // tests find it.
            File.Move(mxd, mxd + ".away");
            try
            {
                using (Host host = Host.Start("M3"))
                {
                    List<string> shown = Modal.Close(() => host.Controller.OpenCoalSeamMapLayers("M9", ""));
                    Assert.Contains(shown, s => s.Contains("打开9号煤层的图层集合失败"));
                    // The failure leaves an empty edited-layer list, not the previous seam's
                    // layers.
                    Assert.Empty(host.Combo("tscEditedLayer").Items);
                }
            }
            finally { File.Move(mxd + ".away", mxd); }
        }

        [Fact]
        public void ActiveLayer_Scale_Rotation_Refresh()
        {
            using (Host host = Host.Start("M3"))
            {
                List<IFeatureLayer> heard = new List<IFeatureLayer>();
                host.Bus.OnEditedFeatLayerChanged += l => heard.Add(l);
                host.Combo("tscEditedLayer").SelectedIndex = 2;
                // Index 2 is GOAF_A, and the change is announced once.
                Assert.Equal("GOAF_A", heard.Single().Name);
                Assert.Same(heard[0], host.Controller.CurEditedFeatLayer);

                IEnvelope before = host.Map.Extent;
                ToolStripComboBox scale = host.Combo("tscMapScale");
                scale.SelectedIndex = scale.Items.IndexOf("1:5000");
                Assert.Equal(5000, host.Map.MapScale, 3);
                IEnvelope after = host.Map.Extent;
                // Changing the scale keeps the extent's centre.
                Assert.Equal((before.XMin + before.XMax) / 2, (after.XMin + after.XMax) / 2, 3);
                Assert.Equal((before.YMin + before.YMax) / 2, (after.YMin + after.YMax) / 2, 3);

                ToolStripComboBox rotate = host.Combo("tscRotateMap");
                rotate.SelectedIndex = 3;                                    // 90°
                Assert.Equal(90, host.Map.Rotation, 6);
                rotate.Text = "45";                                          // typed, Enter
                // A typed rotation applies on Enter key-up or when the box validates. The text is
                // then rewritten with a degree sign.
                Host.Call(rotate.ComboBox, "OnKeyUp", new KeyEventArgs(Keys.Enter));
                Assert.Equal(45, host.Map.Rotation, 6);
                Assert.Equal("45°", rotate.Text);
                // A trailing degree sign in typed text is accepted.
                rotate.Text = "12.5°";                                       // typed, leaving the box
                Host.Call(rotate.ComboBox, "OnValidating", new CancelEventArgs());
                Assert.Equal(12.5, host.Map.Rotation, 6);

                int draws = 0;
                host.Map.OnAfterDraw += (s, e) => draws++;
                Application.DoEvents();
                // Pending draws are flushed first and the count reset, so only the refresh's
                // redraw is counted.
                draws = 0;
                host.Button("tsbRefresh").PerformClick();
                Application.DoEvents();
                Assert.True(draws > 0);
            }
        }

        [Fact]
        public void SavedEdits_Persist_AndEditingGoesOn()
        {
            // The name is built from ticks, so the data file is unlikely to hold it from an
            // earlier run.
            string name = "S" + DateTime.Now.Ticks % 100000;
            using (Host host = Host.Start("M3"))
            {
                SetName(FirstFault(host), name);
                Assert.True(host.Button("tsbSave").Enabled);
                host.Button("tsbSave").PerformClick();
                // Saving keeps the edit session open; with nothing pending, Save turns off.
                Assert.True(Host.Workspace.IsBeingEdited());
                Assert.False(host.Button("tsbSave").Enabled);
            }
            // This is checked after the host is disposed, so the saved name must be in the data
            // file itself.
            Assert.Contains("NAME=\"" + name + "\"", File.ReadAllText(DataFile("msrp.gdb.xml")));
            using (Host host = Host.Start("M3"))
            {
                IFeature fault = FirstFault(host);
                Assert.Equal(name, fault.get_Value(fault.Fields.FindField("NAME")));
                SetName(fault, "F1");                                        // as the other tests expect
                host.Button("tsbSave").PerformClick();
            }
        }

        [Fact]
        public void UndoRedo_RestoreTheEdit_ButtonsAndBusFollowTheWorkspace()
        {
            using (Host host = Host.Start("M3"))
            {
                List<Dictionary<EnumEditorControlOperation, bool>> states = new List<Dictionary<EnumEditorControlOperation, bool>>();
                // Each update carries the whole state map, and the last one reflects the latest
                // change.
                host.Bus.OnEditorControllerUIUpdated += e => states.Add(e.MapEditUIState);
                IFeature fault = FirstFault(host);
                int nameField = fault.Fields.FindField("NAME");
                object old = fault.get_Value(nameField);
                Assert.False(host.Button("tsbUndo").Enabled);

                SetName(fault, "undo-me");
                Assert.True(host.Button("tsbUndo").Enabled);
                Assert.False(host.Button("tsbRedo").Enabled);
                Assert.True(states.Last()[EnumEditorControlOperation.Undo]);
                Assert.True(states.Last()[EnumEditorControlOperation.Save]);

                host.Button("tsbUndo").PerformClick();
                Assert.Equal(old, FirstFault(host).get_Value(nameField));
                Assert.False(host.Button("tsbUndo").Enabled);
                Assert.True(host.Button("tsbRedo").Enabled);
                Assert.False(states.Last()[EnumEditorControlOperation.Undo]);
                Assert.True(states.Last()[EnumEditorControlOperation.Redo]);

                host.Button("tsbRedo").PerformClick();
                Assert.Equal("undo-me", FirstFault(host).get_Value(nameField));
                Assert.True(host.Button("tsbUndo").Enabled);
                Assert.False(host.Button("tsbRedo").Enabled);
            }
        }

        [Fact]
        public void MapFile_OpensItsLayers_SavedAsReopensWithTheSameLayers_NotAMapDocumentIsRefused()
        {
            // The name is unique so runs do not collide, and the file is deleted in finally.
            string copy = DataFile("copy-" + Guid.NewGuid().ToString("N") + ".mxd");
            using (Host host = Host.Start("M3"))
            {
                Modal.Answer(() => host.Controller.DoEitorControl(EnumEditorControlOperation.SaveTempMap),
                             f => { if (f.GetType().Name == "DialogForm") Modal.ChooseFile(f, copy); else f.Close(); });
                Assert.True(File.Exists(copy));

                // a file that is not a map document is refused and left as it was
                string notes = DataFile("notes-" + Guid.NewGuid().ToString("N") + ".mxd");
                File.WriteAllText(notes, "<Notes/>");
                Modal.Answer(() => host.Controller.DoEitorControl(EnumEditorControlOperation.OpenTempMap),
                             f => { if (f.GetType().Name == "DialogForm") Modal.ChooseFile(f, notes); else f.Close(); });
                // The refused file changes neither the seam nor later opening, and its text is
                // left as written.
                Assert.Equal("M3", host.Controller.CurEditedCoalSeamCode);
                Assert.True(host.Controller.OpenCoalSeamMapLayers("M9", ""));
                Assert.Equal("<Notes/>", File.ReadAllText(notes));
                File.Delete(notes);
            }
            try
            {
                // No seam is open at start. Opening the saved map sets seam M3 from it, with its
                // four layers in order.
                using (Host host = Host.Start(null))
                {
                    Modal.Answer(() => host.Controller.DoEitorControl(EnumEditorControlOperation.OpenTempMap), f => Modal.ChooseFile(f, copy));
                    Assert.Equal("M3", host.Controller.CurEditedCoalSeamCode);
                    Assert.Equal(new[] { "FAULT_L", "BOREHOLE_P", "GOAF_A", "GGM_M3_SYM_AN" },
                                 Enumerable.Range(0, host.Map.Map.LayerCount).Select(i => host.Map.Map.get_Layer(i).Name));
                    // opening another map file first saves the map being edited
                    File.Copy(copy, copy + "2.mxd");
                    // The rotation is set just before another file is opened. The copy, still the
                    // edited document, is then found saved with rotation 30.
                    host.Map.Rotation = 30;
                    Assert.True(host.Controller.OpenCoalSeamMapLayers("", copy + "2.mxd"));
                    File.Delete(copy + "2.mxd");
                    Assert.Contains("rotation=\"30\"", File.ReadAllText(copy));
                }
            }
            finally { File.Delete(copy); }
        }

        [Fact]
        public void PendingEdits_AreAskedAboutOnClosing_ThenTheWindowCloses()
        {
            using (Host host = Host.Start("M3"))
            {
                Edit.Start(host);
                host.Map.Extent = host.Controller.CurEditedFeatLayer.FeatureClass.GetFeature(2).Shape.Envelope;
                Edit.Click(host, 350, 250);   // F2 selected: the geometry panel's boxes are enabled
                SetName(FirstFault(host), "closing");
                // Answering No discards the edit. The window closes, the session ends and the name
                // is not kept.
                List<string> asked = Modal.Close(() => host.Form.Close(), DialogResult.No);
                Assert.Contains(asked, s => s.Contains("是否保存"));
                Assert.True(host.Form.IsDisposed);
                Assert.False(Host.Workspace.IsBeingEdited());
                Assert.NotEqual("closing", FirstFault(host).get_Value(FirstFault(host).Fields.FindField("NAME")));
            }
        }

        [Fact]
        public void HelpStrip_HoldsTheSnapAgents_AndShowsTheToolTipOfAClickedButton()
        {
            using (Host host = Host.Start("M3"))
            {
                ISnappingUIControl snapping = host.Bus.CurSnappingUIControl;
                DefaultSnapAgentEnvironment env = snapping.CurDefaultSnapAgentEnvironment;
                Assert.Equal(4, env.SnapAgentCount);
                GeometrySnapEventArgs args;
                IPoint p = SpatialGeoOpUtilTests.Pt(38400401, 4100301);       // next to a vertex of F1
                // SnapPoint moves p in place onto the vertex: 38400401 becomes 38400400.
                Assert.True(env.SnapPoint(p, out args));
                Assert.Equal(38400400, p.X, 6);

                ToolStripItem refresh = host.Button("tsbRefresh");              // a mouse click on the toolbar
                // The point is two pixels inside the button. Mouse events go through the
                // controller's own handlers, as a real click would.
                System.Drawing.Point at = new System.Drawing.Point(refresh.Bounds.X + 2, refresh.Bounds.Y + 2);
                Host.Call(host.Controller, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0));
                Host.Call(host.Controller, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
                Host.Call(host.Controller, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
                // The help strip's first entry shows the clicked button's tooltip.
                Assert.Equal("强制刷新地图,及时显示其它用户的修改", host.Bus.EditorHelpUIList[0].OperateNotifyMsg);
            }
        }
    }
}
