/*
 * Static helpers for the editor framework. IsFeatLayerCompatible decides whether a selected
 * feature layer, given its feature type and geometry type, may be edited by a command that
 * declares an EnumAllowEditFeatLayerType. GetFeatLayerTypeDescription gives a readable text for
 * each of those settings. GetDataTableFromGrid pulls the DataTable behind a DataGridView. The
 * compatibility check and the description switch cover the same enum values, so a new value needs
 * a branch in both. CFloatFormat keeps five decimal places, e.g. 3.14159265 shows as 3.14159.
 */
using System.Data;
using System.Windows.Forms;

//ArcGIS
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 公用方法定义类
    /// </summary>
    public static class CommonUtil
    {
        /// <summary>
        /// 浮点类型数据显示格式
        /// </summary>
        public const string CFloatFormat = "0.00000";

        /// <summary>
        /// 指示命令的兼容性, 判断当前被选中的要素图层是否兼容某个编辑命令所支持的要素图层
        /// </summary>
        /// <param name="CmdAllowFeatLayerType">命令编辑要素图层类型</param>
        /// <param name="SelectLayerFeatType">被选中的要素图层的要素类型</param>
        /// <param name="SelectLayerGeoType">被选中的要素图层的几何类型</param>
        /// <returns>被选择的要素图层是否满足命令编辑图层条件</returns>
        public static bool IsFeatLayerCompatible(EnumAllowEditFeatLayerType CmdAllowFeatLayerType, esriFeatureType SelectLayerFeatType, esriGeometryType SelectLayerGeoType)
        {
            // Branches are checked in order, so AllFeatLayer and NoneFeatLayer decide the answer
            // before the feature or geometry type is looked at; for example NoneFeatLayer returns
            // false even for a simple point layer, and AllFeatLayer returns true for a dimension
            // layer.
            if (CmdAllowFeatLayerType == EnumAllowEditFeatLayerType.AllFeatLayer)     //默认支持所有类型的要素图层
                return true;
            else if (CmdAllowFeatLayerType == EnumAllowEditFeatLayerType.NoneFeatLayer)       //不支持任何类型的要素图层
                return false;
            else if (SelectLayerFeatType == esriFeatureType.esriFTSimple && CmdAllowFeatLayerType == EnumAllowEditFeatLayerType.AllSimpleFeatLayer)   //支持简单要素图层       
                return true;
            else if (SelectLayerFeatType == esriFeatureType.esriFTSimple)
            {
                // Only simple features reach these geometry checks. ToolAutoSelectLayer accepts
                // any simple layer whatever its geometry, e.g. a simple multipoint layer returns
                // true, while a dimension layer with the same setting skips this block and ends at
                // false.
                if (SelectLayerGeoType == esriGeometryType.esriGeometryPoint && CmdAllowFeatLayerType == EnumAllowEditFeatLayerType.SimplePointFeatLayer)  //支持点图层
                    return true;
                else if (SelectLayerGeoType == esriGeometryType.esriGeometryPolyline && CmdAllowFeatLayerType == EnumAllowEditFeatLayerType.SimplePolylineFeatLayer)   //支持线图层
                    return true;
                else if (SelectLayerGeoType == esriGeometryType.esriGeometryPolygon && CmdAllowFeatLayerType == EnumAllowEditFeatLayerType.SimplePolygonFeatLayer)     //支持多边形图层
                    return true;
                else if ((CmdAllowFeatLayerType == EnumAllowEditFeatLayerType.SimplePolylineAndPolygonFeatLayer) && ((SelectLayerGeoType == esriGeometryType.esriGeometryPolyline) ||
                    SelectLayerGeoType == esriGeometryType.esriGeometryPolygon))     //支持线，多边形图层
                    return true;
                else if (CmdAllowFeatLayerType == EnumAllowEditFeatLayerType.ToolAutoSelectLayer)    //处理工具的情形
                    return true;
                else
                    return false;
            }
            else if (SelectLayerFeatType == esriFeatureType.esriFTDimension && CmdAllowFeatLayerType == EnumAllowEditFeatLayerType.DimesionFeatLayer)       //支持标注图层
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获得要素图层类型的描述字符串
        /// </summary>
        /// <param name="CmdAllowFeatLayerType">要素图层类型</param> 
        /// <returns>要素图层类型的描述字符串</returns>
        public static string GetFeatLayerTypeDescription(EnumAllowEditFeatLayerType CmdAllowFeatLayerType)
        {
            // Maps each allowed-layer setting to the Chinese text shown to users.
            // AllSimpleFeatLayer and ToolAutoSelectLayer share one text, and any value not listed
            // gets the same text as NoneFeatLayer.
            switch (CmdAllowFeatLayerType)
            {
                case EnumAllowEditFeatLayerType.NoneFeatLayer :
                    return "不支持任何图层";
                case EnumAllowEditFeatLayerType.AllFeatLayer :
                    return "支持点，线，面图层";
                case EnumAllowEditFeatLayerType.SimplePointFeatLayer : 
                    return "支持点图层";
                case EnumAllowEditFeatLayerType.SimplePolygonFeatLayer :
                    return "支持面图层，但不支持尺寸标注图层";
                case EnumAllowEditFeatLayerType.AllSimpleFeatLayer :
                case EnumAllowEditFeatLayerType.ToolAutoSelectLayer :
                    return "支持点，线，面图层，但不支持尺寸标注图层";
                case EnumAllowEditFeatLayerType.SimplePolylineAndPolygonFeatLayer :
                    return "支持线，面图层，但不支持尺寸标注图层";
                case EnumAllowEditFeatLayerType.SimplePolylineFeatLayer :  
                    return "支持线图层";
                case EnumAllowEditFeatLayerType.DimesionFeatLayer : 
                    return "支持标注图层";
                default : 
                    return "不支持任何图层";
            }
        }
        /// <summary>
        /// 从DataGridView控件中获取数据源为DataTable的数据表
        /// </summary>
        /// <param name="dg">DataGrid控件</param>
        /// <returns>返回DataGrid对象的数据源中的DataTable</returns>
        public static DataTable GetDataTableFromGrid(DataGridView dg)
        {
            //数据源的类型有：DataSet或DataViewManager类型
            string strDSType = dg.DataSource.GetType().ToString();
            // The base type name is compared as well, so a class one level below DataSet,
            // DataViewManager, DataTable or DataView, such as a generated typed DataSet, is still
            // recognised; deeper subclasses fall through to null. DataSource must be non-null,
            // since GetType is called on it.
            string strDSTypeBase = dg.DataSource.GetType().BaseType.FullName;
            DataSet ds;
            if (strDSType == "System.Data.DataSet" || strDSTypeBase == "System.Data.DataSet")
            {
                ds = (DataSet)dg.DataSource;
                // Only the first table is returned, so the DataSet must hold at least one table;
                // the same holds for the DataViewManager branch below.
                return ds.Tables[0];
            }

            else if (strDSType == "System.Data.DataViewManager" || strDSTypeBase == "System.Data.DataViewManager")
            {
                ds = ((DataViewManager)dg.DataSource).DataSet;
                return ds.Tables[0];
            }

            else if (strDSType == "System.Data.DataTable" || strDSTypeBase == "System.Data.DataTable")
            {
                return (DataTable)dg.DataSource;
            }

            else if (strDSType == "System.Data.DataView" || strDSTypeBase == "System.Data.DataView")
                return ((DataView)dg.DataSource).Table;

            else
                return null;
        }
    }
}
