using System.Windows.Forms;
using IXVOTEC.MSRP.EditorFramework;
using Xunit;

namespace EditorFramework.Tests
{
    // The editor window opens with every part joined through one EditorBusComp.
    public class StartTests
    {
        [Fact]
        public void EditorWindowOpens_AllPartsJoinedThroughOneBus()
        {
            using (Host host = Host.Start(null))
            {
                IEditorBus bus = host.Bus;
                // Every part is checked by reference, so a second bus or map instance fails here.
                Assert.Same(host.Map, bus.CurEditMapCtrl);
                Assert.Same(host.Controller, bus.CurEditorControllerUI);
                Assert.Same(bus, host.Controller.CurEditorBus);
                Assert.Same(host.Form.geoPropEditUICtrl1, bus.CurGeoPropEditUI);
                Assert.Same(host.Form.managePropEditUICtrl1, bus.CurManagerPropEditUI);
                Assert.Same(host.Form.editorHelpUICtrl1, bus.EditorHelpUIList[0]);
                // One help control serves both as the first help UI and as the snapping UI.
                Assert.Same(host.Form.editorHelpUICtrl1, bus.CurSnappingUIControl);
                // the controller opens its windows owned by the map's fifth ancestor: the main form
                Assert.Same(host.Form, host.Map.Parent.Parent.Parent.Parent.Parent);
            }
        }
    }
}
