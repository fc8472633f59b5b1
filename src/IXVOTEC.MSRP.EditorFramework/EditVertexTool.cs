using System;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 节点编辑工具:在活动图层上选择图元,并把地物属性面板的节点编辑应用到图元上。
    /// </summary>
    public class EditVertexTool : EditorCmdToolBase
    {
        public EditVertexTool()
        {
            m_caption = "节点编辑";
        }
    }
}
