using System;

namespace IXVOTEC.MSRP.ZipName
{
    #region 枚举定义
    /// <summary>
    /// 图层名称(压缩码见 ZipClassName)
    /// </summary>
    public enum EnumLayerName
    {
        LayerUnitSoleplatePoints = 0,   //煤层底板高程点(底板等高面)
        GGMSSymbol = 1,                 //瓦斯地质符号(注记)
    }

    /// <summary>
    /// 图层几何类型
    /// </summary>
    public enum EnumGeometryType
    {
        PointZ = 0,         //带Z值的点
        Annotation = 1,     //注记
    }

    /// <summary>
    /// 图层所属的数据集类型
    /// </summary>
    public enum EnumLayerDataSetType
    {
        Surfers = 0,        //表面(栅格)数据集
        GGMS = 1,           //瓦斯地质数据集
    }
    #endregion

    /// <summary>
    /// 压缩类名:由图层名称、煤层代码、几何类型、数据集类型生成空间数据库中的类名。
    /// 规则: 数据集码_煤层代码_图层码_几何码,全部大写。各码如下
    ///   数据集: Surfers=SUR, GGMS=GGM;  图层: LayerUnitSoleplatePoints=SLP, GGMSSymbol=SYM;
    ///   几何:   PointZ=PZ, Annotation=AN。
    /// 例: 3号煤层(M3)的底板栅格为 SUR_M3_SLP_PZ, 瓦斯地质符号注记层为 GGM_M3_SYM_AN。
    /// </summary>
    public static class ZipClassName
    {
        private static readonly string[] m_LayerNameCodes = { "SLP", "SYM" };
        private static readonly string[] m_GeometryTypeCodes = { "PZ", "AN" };
        private static readonly string[] m_DataSetTypeCodes = { "SUR", "GGM" };

        public static string GetLayerFullName(EnumLayerName LayerName, string CoalSeamCode,
                                              EnumGeometryType GeometryType, EnumLayerDataSetType DataSetType)
        {
            if (string.IsNullOrEmpty(CoalSeamCode))
                throw new ArgumentException("煤层代码不能为空", "CoalSeamCode");
            return (m_DataSetTypeCodes[(int)DataSetType] + "_" + CoalSeamCode.Trim() + "_" +
                    m_LayerNameCodes[(int)LayerName] + "_" + m_GeometryTypeCodes[(int)GeometryType]).ToUpper();
        }
    }
}
