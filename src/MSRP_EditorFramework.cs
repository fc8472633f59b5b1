/*
 * Enumerations shared across the editor framework: component categories, editable layer kinds,
 * vertex-edit and control operations, layer loading modes, selection states and hit-test targets.
 * Three carry [Flags] and can be combined bitwise. EnumHitPartType uses sequential codes and must
 * be compared by equality.
 */
using System;

namespace IXVOTEC.MSRP.EditorFramework
{
    #region 各种组件类型的枚举
    //每个组件的类型
    public enum EnumEditorCompType
    {
        /// <summary>
        /// Each value is a distinct single bit from 0x01 to 0x80, although this enum carries no
        /// [Flags] attribute.
        /// </summary>
        EditorBus = 0x00000001,             //EditBus的类型
        EditorController = 0x00000002,      //EdtiorController的类型
        GeoPropEditUI = 0x00000004,         //GeoPropEditUI的类型
        ManagePropEditUI = 0x00000008,      //ManagePropEditUI的类型
        LayerAttributeEditor = 0x00000010, //属性编辑器的类型
        SnappingUIControl = 0x00000020,     //加入捕捉设备的类型
        EditorCmdTool = 0x00000040,          //MSRPCommandBase的类型
        LayerController = 0x00000080,  //图层控制器的类型

    }
    #endregion

    #region 可编辑图层类型的枚举
    //编辑工作空间允许编辑的图层种类
    [Flags]
    public enum EnumAllowEditFeatLayerType
    {
        NoneFeatLayer = 0x00000000,                         //无编辑图层
        SimplePointFeatLayer = 0x00000002,                  //简单点图层
        SimplePolylineFeatLayer = 0x00000004,               //简单线图层
        SimplePolygonFeatLayer = 0x00000020,                //简单面图层
        /// <summary>
        /// Its bit, 0x08, is separate from the line bit 0x04 and the polygon bit 0x20, so this
        /// value sets neither of them.
        /// </summary>
        SimplePolylineAndPolygonFeatLayer = 0x00000008,     //简单线或面图层
        DimesionFeatLayer = 0x00000011,                     //量测图层
        /// <summary>
        /// Composites overlap: 0x2E is 0x02|0x04|0x08|0x20, 0x3F adds 0x11, and ToolAutoSelectLayer
        /// 0x19 is 0x10|0x08|0x01. For example,
        /// ToolAutoSelectLayer.HasFlag(SimplePolylineAndPolygonFeatLayer) is true.
        /// </summary>
        AllSimpleFeatLayer = 0x0000002E,                    //所有简单的图层类型(不包含标注图层)
        AllFeatLayer = 0x0000003F,                          //所有类型的图层类型(包含标注图层)
        ToolAutoSelectLayer = 0x00000019,                   //编辑工具可自动切换的图层类型
    }
    #endregion

    #region 编辑节点相关的枚举
    //编辑控制次序Changed
    [Flags]
    public enum EnumVertexEditState
    {
        NoneEdit = 0x0000,
        AddVertex = 0x0001,
        InsertVertex = 0x0002,
        DeleteVertex = 0x0004,
        ModifyVertex = 0x0008
    }
    #endregion

    #region 地图装载图层的状态类型，主要用来区分不同的带标注组图层加载程度
    //切换编辑工作空间的时候，确定控制地图图层的加载情况
    public enum EnumMapLayerStatus
    {
        NotLoadCoalSeamLayer = 0x0000,//不加载任何带标注组图层或带比例注记图层，比方说开启基态图，开启第三阶段骨架图
        FirstLoadCoalSeamLayer = 0x0001,//已经处于带标注组图层编辑空间，使用开启图层命令来安全加载图层
        SwithLoadCoalSeamLayer = 0x0002//直接切换带标注组图层和带比例注记图层编辑工作空间，且是开启状态
    }
    #endregion

    #region 编辑命令选中要素类型的枚举
    //选中的要素在图上的类型，主要包括选中要素详细的信息，比方说地物、节点、连线、空白等四种形式
    public enum EnumFeatureSelectedState
    {
        Feature = 0,//选中了一般要素
        Vertex = 1, //选中了节点
        None =2     //什么都没选中
    }
    #endregion

    #region 命中测试类型的枚举
    //测试鼠标点击给定的点是否点击在图层边界、节点还是终点上
    public enum EnumHitPartType
    {
        Vertex          = 0x0000,//顶点
        Edge            = 0x0001,//边
        End             = 0x0002,//终点
        /// <summary>
        /// Not bit combinations: VertexEdge is 3, numerically Edge|End, and Vertex is 0.
        /// </summary>
        VertexEdge      = 0x0003,//顶点或边
        VertexEnd       = 0x0004,//顶点或终点
        EdgeEnd         = 0x0005,//边或终点
        VertexEdgeEnd   = 0x0006,//顶点边或终点
        None            = 0x0007 //什么都没有
    }
    #endregion

    #region 编辑器控制器控制操作时枚举
    //编辑控制器具体执行的控制操作
    [Flags]
    public enum EnumEditorControlOperation
    {
        None = 0x0,     //无任何操作
        Open = 0x0001,  //开启图层操作
        Save = 0x0002,  //保存图层操作
        Print = 0x0004,  //打印
        Preview = 0x0008,//预览
        Undo = 0x0010,  //撤销操作
        Redo = 0x0020,  //重做操作
        Snap = 0x0040,  //捕捉操作
        SnapSet = 0x0080,  //捕捉设置操作
        OpenTempMap = 0x0100, //开启临时图版文件
        SaveTempMap = 0x0200,  //保存临时图版文件
    }
    #endregion
}
