using IXVOTEC.MSRP.BaseCommandAndTool;

namespace IXVOTEC.MSRP.GGMS.GGMSSupport
{
    /// <summary>
    /// 瓦斯地质系统的公共设置
    /// </summary>
    public static class GGMSBaseSetting
    {
        /// <summary>
        /// 之前(被替换前)处于活动状态的地图工具
        /// </summary>
        public static BaseTool PreMapTool = null;
    }
}
