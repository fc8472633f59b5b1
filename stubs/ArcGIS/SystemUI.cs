// Stand-in for ArcGIS Engine (ESRI.ArcGIS.SystemUI), written from the framework's callers:
// AxMapControl.CurrentTool (EditorCmdToolBase, EditorControllerUICtrl) and the BaseTool that
// EditorCmdToolBase derives from. The map control calls the ITool members with pixel coordinates.
namespace ESRI.ArcGIS.SystemUI
{
    /// <summary>
    /// ArcGIS's ICommand also has OnClick, Enabled, Checked, Tooltip and more; this stub omits
    /// them.
    /// </summary>
    public interface ICommand
    {
        void OnCreate(object hook);
        string Name { get; }
        string Caption { get; }
    }

    // button: 1 left, 2 right, 4 middle; shift: 1 Shift, 2 Ctrl, 4 Alt; x, y: pixels in the control
    public interface ITool
    {
        int Cursor { get; }   // cursor handle, 0 = the control's default
        void OnMouseDown(int button, int shift, int x, int y);
        void OnMouseMove(int button, int shift, int x, int y);
        void OnMouseUp(int button, int shift, int x, int y);
        void OnDblClick();
        void OnKeyDown(int keyCode, int shift);
        void OnKeyUp(int keyCode, int shift);
        bool OnContextMenu(int x, int y);
        bool Deactivate();
    }
}
