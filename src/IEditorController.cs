/*
 * Defines the editor controller that ties the coal-seam layer being edited, its edit workspace and
 * the MapDocument to a shared IEditorBus. Callers open a seam's map layers by seam code and file
 * name, react to map edits, run control operations, query soleplate data per seam and save the MXD
 * from the map control.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace IXVOTEC.MSRP.EditorFramework
{
    public interface IEditorController : IEditorComponent
    {
        IEditorBus CurEditorBus { get; set; }

        string CurEditedCoalSeamCode { get; }

        //当前编辑煤层图层
        IFeatureLayer CurEditedFeatLayer { get; set; }

        //当前编辑工作空间(Edit工作空间)
        IWorkspaceEdit CurWorkspaceEdit { get; }

        EnumMapLayerStatus CoalSeamLayerStatus { get; }

        /// <summary>
        /// M085
        /// 线要素旋转角度
        /// </summary>
        double RotateAngle { get; set; }

        /// <summary>
        /// M085
        /// 当前MapDocument
        /// </summary>
        IMapDocument MapDocument { get; set; }

        /// <summary>
        /// M085
        /// 创建图层前Mxd的形式，以下两种形式的MXD，
        /// 工作中打卡mxd应为非矿区的mxd，工作完毕需要存盘成为有矿区的mxd。
        /// 0失败，1普通矿区mxd， 2非矿区mxd
        /// </summary>
        int PreMXDType { get; set; }

        bool OpenCoalSeamMapLayers(string strCoalSeamCode, string strFileName);

        /// <summary>
        /// The returned bool and the MapHasUpdated out value are separate results, so callers must
        /// read both.
        /// </summary>
        bool ProcessMapEditedChanged(out bool MapHasUpdated);

        void OrderWorkspaceEvent();

        void DoEitorControl(EnumEditorControlOperation ControlOperation);

        /// <summary>
        /// Takes a 2D point plus a seam code and returns a Z value as a double.
        /// </summary>
        Double GetCoalSoleplateZ(string CoalSeamCode, IPoint p2DPoint);

        IRasterLayer GetCoalSoleplateRasterLayer(string CoalSeamCode);

        bool SaveMXDFileFromMapControl();
    }
}
