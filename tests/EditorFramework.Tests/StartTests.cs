using System.Windows.Forms;
using IXVOTEC.MSRP.EditorFramework;
using Xunit;

namespace EditorFramework.Tests
{
    // A1: the editor window opens with every part joined through one EditorBusComp.
    public class StartTests
    {
        [Fact]
        public void EditorWindowOpens_AllPartsJoinedThroughOneBus()
        {
            using (Host host = Host.Start(null))
            {
                IEditorBus bus = host.Bus;
                Assert.Same(host.Map, bus.CurEditMapCtrl);
                Assert.Same(host.Controller, bus.CurEditorControllerUI);
                Assert.Same(bus, host.Controller.CurEditorBus);
                Assert.Same(host.Form.geoPropEditUICtrl1, bus.CurGeoPropEditUI);
                Assert.Same(host.Form.managePropEditUICtrl1, bus.CurManagerPropEditUI);
                Assert.Same(host.Form.editorHelpUICtrl1, bus.EditorHelpUIList[0]);
                Assert.Same(host.Form.editorHelpUICtrl1, bus.CurSnappingUIControl);
                // the controller opens its windows owned by the map's fifth ancestor: the main form
                Assert.Same(host.Form, host.Map.Parent.Parent.Parent.Parent.Parent);
            }
        }
    }
}

namespace EditorFramework.Tests
{
    // Every form and control of the first commit is created with the resources its designer reads.
    public class FormResourceTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void FormsAndControls_AreCreatedWithTheirDesignerResources()
        {
            using (GeoPropEditUICtrl geo = new GeoPropEditUICtrl())
                Assert.Equal(8, Field<ImageList>(geo, "imgListExtend").Images.Count);
            using (frmSelectCoalSeam seam = new frmSelectCoalSeam())
                Assert.Single(Field<ImageList>(seam, "imgCoalSeam").Images);
            foreach (System.Type t in new[] { typeof(ManagePropEditUICtrl), typeof(frmManagePropEditUI),
                                              typeof(frmFieldDisplay), typeof(FrmSearchAnyOnOneLayer), typeof(CursorInputUICtrl), typeof(EditorControllerUICtrl) })
                ((System.IDisposable)System.Activator.CreateInstance(t, true)).Dispose();
            new frmLayerPropertyEditor(null, null).Dispose();
        }
    }
}
