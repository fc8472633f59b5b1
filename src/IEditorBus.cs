/*
 * Declares the editor bus, the hub that editor components share. It gives read-only access to the
 * current map control, controller and attribute editor, plus lists of property-edit and helper
 * UIs. It also has settable slots for the active command, the snapping control, and the feature,
 * geometry, layer and selection state a command works on. Components join and leave through
 * AttachComponent and UnAttachComponent. Each Raise method takes the originating component plus
 * data, and a similarly named event passes the data to subscribers through the delegates below.
 * Most of those delegates drop the component; EditedFeatureChangedDele keeps it. Argument order
 * also differs: the azimuth/grade/length delegate takes (length, azimuth, grade), while the
 * azimuth/grade/destination-Z one takes (Z, grade, azimuth).
 */
using System.Collections.Generic;

namespace IXVOTEC.MSRP.EditorFramework
{
    #region IEditorBus接口
    /// <summary>
    /// Extends IEditorComponent, so the bus itself reports a name and an EnumEditorCompType value.
    /// It can be passed wherever an IEditorComponent is expected, including as the
    /// CurEditorComponent argument of its own Raise methods.
    /// </summary>
    public interface IEditorBus : IEditorComponent
    {
        #region Bus常用属性
        //当前编辑的地图控件
        ESRI.ArcGIS.Controls.AxMapControl CurEditMapCtrl
        {
            // No setter. The only member here that accepts a map control is the AttachComponent
            // overload that also takes an IEditorController.
            get;
        }
        //当前编辑的图层控制器
        IEditorController CurEditorControllerUI
        {
            // Read-only. The same two-argument AttachComponent overload is the only member of this
            // interface that takes an IEditorController.
            get;
        }
        //当前编辑的属性编辑器
        ILayerAttributeEditor CurLayerAttributeEditor
        {
            // Read-only. An attribute editor can reach the bus only through the general
            // AttachComponent(object, bool) overload, which accepts any object.
            get;
        }
        //当前激活的编辑命令
        EditorCmdToolBase CurEditorCommand
        {
            // Settable, unlike the controller and editor above. Assigning a command here and
            // raising RaiseEditEntityCommandChanged are separate members, so changing the command
            // and notifying OnEditCommandChanged subscribers take two calls.
            get;
            set;
        }
        //地物属性编辑器UI
        List<IGeoPropEditUI> GeoPropEditUIList
        {
            // Exposed as List<T> itself rather than a read-only view. Its element type,
            // IGeoPropEditUI, is also the type of CurGeoPropEditUI.
            get;
        }
        //管理属性编辑器UI
        List<IManagePropEditUI> ManagePropEditUIList
        {
            // Holds IManagePropEditUI entries, the same type as CurManagerPropEditUI below.
            get;
        }
        //编辑帮助UI,目前包括捕捉
        List<IEditorHelpUI> EditorHelpUIList
        {
            // Helper UIs are kept as a list of IEditorHelpUI, while the current snapping aid is
            // the separate, settable CurSnappingUIControl of type ISnappingUIControl.
            get;
        }
        //当前属性编辑器
        IGeoPropEditUI CurGeoPropEditUI
        {
            // Getter only, so which property editor counts as current cannot be chosen through
            // this interface.
            get;
        }
        //当前属性编辑器UI
        IManagePropEditUI CurManagerPropEditUI
        {
            // Getter only as well; the current management-property editor cannot be switched
            // through the interface.
            get;
        }
        //当前捕捉辅助器
        ISnappingUIControl CurSnappingUIControl
        {
            // Settable, so the active snapping aid can be replaced while editing.
            get;
            set;
        }
        //选中要素
        ESRI.ArcGIS.Geodatabase.IFeature CurCmdEditedFeature
        {
            // The current command's feature, geometry, layer and selection state are four
            // independent settable properties; the interface does not link them to each other.
            get;
            set;
        }
        /// <summary>
        /// Typed as a bare IGeometry and held apart from CurCmdEditedFeature, so it can be set
        /// without any feature.
        /// </summary>
        ESRI.ArcGIS.Geometry.IGeometry CurCmdEditedGeometry
        {
            get;
            set;
        }
        /// <summary>
        /// The layer the current command edits. It has the same IFeatureLayer type that
        /// RaiseEditedCmdFeatureLayerChanged takes.
        /// </summary>
        ESRI.ArcGIS.Carto.IFeatureLayer CurCmdEditedFeatureLayer
        {
            get;
            set;
        }
        //当前编辑的状态，要素，还是节点，还是线
        EnumFeatureSelectedState CurCmdFeatureSelectedState
        {
            // Takes an EnumFeatureSelectedState value: Feature (0), Vertex (1) or None (2).
            get;
            set;
        }
        #endregion

        #region Bus常用方法

        /// <summary>
        /// 断开某一组件的接口关联
        /// </summary>
        /// <param name="sender"></param>
        bool UnAttachComponent(object sender);

        /// <summary>
        /// 将某一个组件串联到Bus接口中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="IsActived"></param>
        bool AttachComponent(object sender, bool IsActived);

        /// <summary>
        /// 将一个图层控制器绑定到EditBus上相应的地图监控控件上
        /// </summary>
        /// <param name="pMainMapCtrl"></param>
        /// <param name="CurEditorControllerComp"></param>
        /// <returns></returns>
        bool AttachComponent(ESRI.ArcGIS.Controls.AxMapControl pMainMapCtrl, IEditorController CurEditorControllerComp);

        /// <summary>
        /// 触发编辑控制器UI更新事件
        /// </summary>
        /// <param name="CurEditorComponent"></param>
        /// <param name="e"></param>
        void RaiseEditorControllerUIUpdated(IEditorComponent CurEditorComponent, EditorControllerUIArgs e);

        /// <summary>
        /// 触发编辑图层控制器的编辑工作图层变更的事件
        /// </summary>
        /// <param name="CurEditorComponent"></param>
        /// <param name="pNewFeatLayer"></param>
        void RaiseEditedFeatLayerChanged(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Carto.IFeatureLayer pNewFeatLayer);

        /// <summary>
        /// 编辑命令相应的编辑工作图层发生变更的时候，触发的消息
        /// </summary>
        /// <param name="CurEditorComponent"></param>
        /// <param name="pNewFeatLayer"></param>
        void RaiseEditedCmdFeatureLayerChanged(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Carto.IFeatureLayer pNewFeatLayer);

        /// <summary>
        /// 当编辑控制器修改的要素发生了改变，触发的消息
        /// </summary>
        /// <param name="CurEditorComponent"></param>
        /// <param name="pNewFeat"></param>
        void RaiseEditedFeatureChanged(IEditorComponent CurEditorComponent, 
            ESRI.ArcGIS.Geodatabase.IFeature pNewFeat, ESRI.ArcGIS.Geodatabase.IFeature pOldFeat, 
            EnumFeatureSelectedState eEnumFeatureSelectedState);

        /// <summary>
        /// 动态编辑状态下，编辑图层控制器新添加一个要素的时候触发的消息
        /// </summary>
        /// <param name="CurEditorComponent"></param>
        /// <param name="pAddFeature"></param>
        void RaiseEditEntityFeatureCreated(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geodatabase.IFeature pAddFeature);

        /// <summary>
        /// 当编辑的要素被删除时触发的消息
        /// </summary>
        /// <param name="CurEditorComponent"></param>
        /// <param name="pDeletedFeat"></param>
        void RaiseEditedFeatureDeleted(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geodatabase.IFeature pDeletedFeat);

        /// <summary>
        /// 编辑操作之后触发的消息(比方说保存地图)
        /// </summary>
        /// <param name="CurEditorComponent"></param>
        /// <param name="CurControlOp"></param>
        void RaiseAfterDoControlOperation(IEditorComponent CurEditorComponent, EnumEditorControlOperation CurControlOp);

        /// <summary>
        /// 当切换当前编辑命令触发的消息
        /// </summary>
        /// <param name="CurEditorComponent"></param>
        /// <param name="NewEditorCmdTool"></param>
        void RaiseEditEntityCommandChanged(IEditorComponent CurEditorComponent, EditorCmdToolBase NewEditorCmdTool);

        /// <summary>
        /// 当编辑命令的管理属性发生了变化时触发的消息
        /// </summary>
        /// <param name="CurEditorComponent"></param>
        /// <param name="pFeature"></param>
        void RaiseManagePropUpdated(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geodatabase.IFeature pFeature);

        /// <summary>
        /// 当编辑命令修改要素的图形的时候，触发的消息
        /// </summary>
        /// <param name="CurEditorComponent"></param>
        /// <param name="pCurFeat"></param>
        /// <param name="pNewGeo"></param>
        void RaiseModifyGeometry(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geodatabase.IFeature pCurFeat, ESRI.ArcGIS.Geometry.IGeometry pNewGeo);

        /// <summary>
        /// 当编辑命令增加节点的时候，触发的消息
        /// </summary>
        /// <param name="CurEditorComponent"></param>
        /// <param name="pNewPoint"></param>
        /// <param name="NewVertexIndex"></param>
        void RaiseAddVertexNode(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geometry.IPoint pNewPoint, int NewVertexIndex);

        /// <summary>
        /// 当插入节点的时候，触发的消息
        /// </summary>
        /// <param name="CurEditorComponent"></param>
        /// <param name="pNewPoint"></param>
        /// <param name="NewVertexIndex"></param>
        void RaiseInsertVertexNode(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geometry.IPoint pNewPoint, int NewVertexIndex);

        /// <summary>
        /// 当删除节点的时候，触发的消息
        /// </summary>
        /// <param name="CurEditorComponent"></param>
        /// <param name="pOldPoint"></param>
        /// <param name="OldVertexIndex"></param>
        void RaiseDeleteVertexNode(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geometry.IPoint pOldPoint, int OldVertexIndex);

        /// <summary>
        /// 当修改节点的时候触发的消息
        /// </summary>
        /// <param name="CurEditorComponent"></param>
        /// <param name="pNewPoint"></param>
        /// <param name="VertexIndex"></param>
        void RaiseModifyVertexNode(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geometry.IPoint pNewPoint, int VertexIndex);

        /// <summary>
        /// 当切割线段的时候触发的消息
        /// </summary>
        /// <param name="CurEditorComponent"></param>
        /// <param name="pBreakPoint"></param>
        /// <param name="BreakVertexIndex"></param>
        void RaiseBreakPolyline(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geometry.IPoint pBreakPoint, int BreakVertexIndex);

        /// <summary>
        /// 当选中某一个节点的时候触发的时间，这个主要用来通知添加顶点的命令，帮助它们确定应该在哪个节点附近添加顶点，而不能在远离最近节点的位置
        /// </summary>
        /// <param name="CurEditorComponent"></param>
        /// <param name="SelectVertexIndex"></param>
        void RaiseSelectVertexNode(IEditorComponent CurEditorComponent, int SelectVertexIndex);

        //XYZ延长线触发的事件
        void RaiseExtendXYZFinished(IEditorComponent CurEditorComponent, double dblX, double dblY, double dblZ);

        //同坡度延展线
        void RaiseExtendSameAspectFinished(IEditorComponent CurEditorComponent, double ExtendLength);

        //同坡度
        void RaiseExtendSameAspectGradeFinished(IEditorComponent CurEditorComponent, double ExtendLength, double GradeValue);

        //同坡度和方位角
        void RaiseExtendSameGradeAzimuthFinished(IEditorComponent CurEditorComponent, double ExtendLength, double AzimuthValue);

        //同坡度和偏角
        void RaiseExtendSameGradeWarpAngleFinished(IEditorComponent CurEditorComponent, double ExtendLength, double WarpValue);

        //方位角、倾角、延伸长度
        void RaiseExtendAzimuthGradeLenFinished(IEditorComponent CurEditorComponent, double ExtendLength, double AzimuthValue, double GradeValue);

        //方位角、倾角、高程
        void RaiseExtendAzimuthGradeDestZFinished(IEditorComponent CurEditorComponent, double DestZ, double GradeValue, double AzimuthValue);

        #endregion

        #region Bus常用事件

        /// <summary>
        /// 当某一编辑组件被连接到EditorBus的时候，EditorBus对象传递就会触发这个事件，
        /// 所有监听这个事件的组件都会验证连接到bus对象上的组件是否符合特定的接口，如果符合，就会加入自己内部
        /// 的bus缓存里
        /// </summary>
        event ComponentAttachDele OnComponentAttached;  //当某一组件被连接

        /// <summary>
        /// 当某一编辑组件被断开与EditorBus的连接的时候，EditorBus对象就会触发这个事件，
        /// 所有监听这个事件的组件都会验证连接到bus对象上的组件是否符合特定的接口，如果符合，
        /// 将其清出去，不在使用，因为已经被断开
        /// </summary>
        event ComponentUnAttachDele OnComponentUnAttached;  //当某一组件被删除

        /// <summary>
        /// 当编辑器完成某一局部动作的时候，触发的消息，比方说切换了编辑图层
        /// </summary>
        event EditorControllerUIUpdatedDele OnEditorControllerUIUpdated;

        /// <summary>
        /// 当编辑控制器执行完编辑工作空间工作后触发的消息，比方说保存地图，开启地图等
        /// </summary>
        event AfterDoControlOperationDele OnAfterDoControlOperation;

        /// <summary>
        /// 当图层控制器执行修改地物几何图形后触发的消息
        /// </summary>
        event ModifyGeometryDele OnEditEntityModifyGeometry;

        /// <summary>
        /// 当图层控制器成功插入了一个新的要素触发的消息
        /// </summary>
        event CreateFeatureDele OnEditEntityFeatureCreated;

        /// <summary>
        /// XYZ延长线实现后触发的消息
        /// </summary>
        event ExtendXYZFinishedDele OnExtendXYZFinished;

        //同坡度延展线
        event ExtendSameAspectFinishedDele OnExtendSameAspectFinished;

        //同坡度
        event ExtendSameAspectGradeFinishedDele OnExtendSameAspectGradeFinished;

        //同坡度和方位角
        event ExtendSameGradeAzimuthFinishedDele OnExtendSameGradeAzimuthFinished;

        //同坡度和偏角
        event ExtendSameGradeWarpAngleFinishedDele OnExtendSameGradeWarpAngleFinished;

        //方位角、倾角、延伸长度
        event ExtendAzimuthGradeLenFinishedDele OnExtendAzimuthGradeLenFinished;

        //方位角、倾角、高程
        event ExtendAzimuthGradeDestZFinishedDele OnExtendAzimuthGradeDestZFinished;

        //管理属性发生变化后触发的消息
        event ManagePropUpdatedDele OnManagePropUpdated;

        //编辑图层发生变化时
        event EditedFeatLayerChangedDelegate OnEditedFeatLayerChanged;
        /// <summary>
        /// Uses the same delegate type as OnEditedFeatLayerChanged, so one handler method can
        /// subscribe to both. That handler receives only the new layer and cannot tell from its
        /// arguments which event fired.
        /// </summary>
        event EditedFeatLayerChangedDelegate OnCmdEditedFeatLayerChanged;

        //编辑要素发生变化时
        event EditedFeatureChangedDele OnEditedFeatureChanged;

        //要素被删除时
        event DeleteFeatureDele OnEditedFeatureDeleted;

        //编辑命令发生变化时
        event EditCommandChangedDele OnEditCommandChanged;

        //节点编辑相关的事件
        event AddVertexNodeDele OnAddVertexNode;
        /// <summary>
        /// Insert and add are separate events with separately declared delegates of the same shape,
        /// a point plus a vertex index.
        /// </summary>
        event InsertVertexNodeDele OnInsertVertexNode;
        /// <summary>
        /// Delivers the removed point together with the index named OldVertexIndex.
        /// </summary>
        event DeleteVertexNodeDele OnDeleteVertexNode;
        /// <summary>
        /// Carries only the new coordinates and the vertex index; the previous point is not passed.
        /// </summary>
        event ModifyVertexNodeDele OnModifyVertexNode;
        /// <summary>
        /// Handlers receive only the break point and a vertex index, not the polyline or feature
        /// being broken.
        /// </summary>
        event BreakPolylineDele OnBreakPolyline;

        //当某一个节点被选中的时候
        event SelectVertexNodeDele OnSelectVertexNode;

        #endregion
    }

    #region 和EditorBus相关的委托方法
    //编辑控制器UI更新事件
    public delegate void EditorControllerUIUpdatedDele(EditorControllerUIArgs e);

    //编辑组件被连接事件
    public delegate void ComponentAttachDele(object senderComponent);

    //编辑组件被断开事件
    public delegate void ComponentUnAttachDele(object senderComponent);

    //编辑器切换编辑图层
    public delegate void EditedFeatLayerChangedDelegate(ESRI.ArcGIS.Carto.IFeatureLayer pNewFeatLayer);

    //编辑器切换编辑要素
    public delegate void EditedFeatureChangedDele(IEditorComponent CurEditorComponent, ESRI.ArcGIS.Geodatabase.IFeature pNewFeat, ESRI.ArcGIS.Geodatabase.IFeature pOldFeat, EnumFeatureSelectedState eEnumFeatureSelectedState);

    //编辑器切换编辑子类型
    public delegate void EditedSubTypeChangedDele(int SubTypeCode, string SubTypeName);

    //编辑器新建要素
    public delegate void CreateFeatureDele(ESRI.ArcGIS.Geodatabase.IFeature pAddFeature);

    //编辑器删除要素
    public delegate void DeleteFeatureDele(ESRI.ArcGIS.Geodatabase.IFeature pDeletedFeat);

    //编辑器执行编辑工作空间命令之前触发的消息
    public delegate void BeforeDoControlOperationDele(EnumEditorControlOperation CurControlOp);
    
    //编辑器执行编辑工作空间命令触发的消息
    public delegate void AfterDoControlOperationDele(EnumEditorControlOperation CurControlOp);

    //编辑命令发生变化
    public delegate void EditCommandChangedDele(EditorCmdToolBase NewEditorCmdTool);

    //动态输入控制点
    public delegate void DYNControlInputPointDele(object sender, ESRI.ArcGIS.Geometry.IPoint pNewPoint);

    
    //XYZ延长线触发的事件
    public delegate void ExtendXYZFinishedDele(double XPos, double YPos, double ZPos);

    //同坡度延展线
    public delegate void ExtendSameAspectFinishedDele(double ExtendLength);

    //同坡度
    public delegate void ExtendSameAspectGradeFinishedDele(double ExtendLength,double GradeValue);

    //同坡度和方位角
    public delegate void ExtendSameGradeAzimuthFinishedDele(double ExtendLength, double AzimuthValue);

    //同坡度和偏角
    public delegate void ExtendSameGradeWarpAngleFinishedDele(double ExtendLength, double WarpValue);

    //方位角、倾角、延伸长度
    public delegate void ExtendAzimuthGradeLenFinishedDele(double ExtendLength, double AzimuthValue,double GradeValue);

    //方位角、倾角、高程
    public delegate void ExtendAzimuthGradeDestZFinishedDele(double DestZ, double GradeValue, double AzimuthValue);

    //当编辑命令执行图版添加顶点的时候
    public delegate void AddVertexNodeDele(ESRI.ArcGIS.Geometry.IPoint pNewPoint, int NewVertexIndex);

    //当编辑命令执行插入顶点的时候
    public delegate void InsertVertexNodeDele(ESRI.ArcGIS.Geometry.IPoint pNewPoint, int NewVertexIndex);

    //当编辑命令执行顶点删除的时候
    public delegate void DeleteVertexNodeDele(ESRI.ArcGIS.Geometry.IPoint pOldPoint, int OldVertexIndex);

    //当编辑命令执行修改顶点坐标的时候
    public delegate void ModifyVertexNodeDele(ESRI.ArcGIS.Geometry.IPoint pNewPoint, int VertexIndex);

    //当编辑命令断开线段的时候
    public delegate void BreakPolylineDele(ESRI.ArcGIS.Geometry.IPoint pBreakPoint, int BreakVertexIndex);
    #endregion
    #endregion
}
