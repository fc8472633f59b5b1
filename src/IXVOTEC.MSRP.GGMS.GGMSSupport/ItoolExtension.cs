/*
 * A contract for a map tool; its first member has the (sender, point) shape of an event handler,
 * so an implementation can subscribe it directly to a point-input event.
 */
using ESRI.ArcGIS.Geometry;

namespace IXVOTEC.MSRP.GGMS.GGMSSupport
{
    /// <summary>
    /// 地图工具的扩展:挂接/卸载地图控件的绘制事件、关闭/打开选择跟踪器、接收动态输入的点
    /// </summary>
    public interface ItoolExtension
    {
        void CurEditorControllerUI_OnDYNPointInputed(object sender, IPoint pNewPoint);
        void AddMapControlAfterDrawHandler();
        void RemoveMapControlAfterDrawHandler();
        void TurnOffTrackerHandler();
        void TurnOnTrackerHandles();
    }
}
