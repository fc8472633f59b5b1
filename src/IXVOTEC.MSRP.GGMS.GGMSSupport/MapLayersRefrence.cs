/*
 * Keeps a process-wide cache of feature layers keyed by coal-seam code, built on first use from
 * SdeGDBManager's current SDE workspace. Each seam in CoalSeamInfo.AllCoalSeamInfo is turned into
 * a class name by ZipClassName.GetLayerFullName, and the class is opened and wrapped in a new
 * FeatureLayerClass. A seam whose class fails to open is logged through EventLoggerFactory and
 * skipped, so callers should look seams up with TryGetValue or ContainsKey.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using IXVOTEC.MSRP.MSRPCommonSupportLib;
using IXVOTEC.MSRP.ZipName;

namespace IXVOTEC.MSRP.GGMS.GGMSSupport
{
    /// <summary>
    /// 常用图层的引用
    /// </summary>
    public static class MapLayersRefrence
    {
        /// <summary>
        /// Null until the first read; it is replaced as a whole on each rebuild and is never
        /// changed in place.
        /// </summary>
        private static Dictionary<string, IFeatureLayer> m_DicGGMSSymbolFeatureLayer = null;
        /// <summary>
        /// The workspace the cached dictionary was built from, compared by reference to detect a
        /// workspace change.
        /// </summary>
        private static IWorkspace m_pDicWorkspace = null;

        /// <summary>
        /// 各煤层(煤层代码,不区分大小写)的瓦斯地质符号注记图层:按 ZipClassName 的类名从当前SDE工作空间打开;
        /// 第一次使用或工作空间更换后重新读取,工作空间中没有的煤层不在其中
        /// </summary>
        public static Dictionary<string, IFeatureLayer> DicGGMSSymbolFeatureLayer
        {
            get
            {
                IWorkspace pWorkspace = SdeGDBManager.Instance.CurSdeWorkspace;
                // The != is reference equality, so a different object for the same workspace also
                // forces a rebuild. If the workspace is null, the cast on the open call gives null
                // and every open throws and is logged, so an empty dictionary is cached against
                // null.
                if (m_DicGGMSSymbolFeatureLayer == null || m_pDicWorkspace != pWorkspace)
                {
                    Dictionary<string, IFeatureLayer> dic = new Dictionary<string, IFeatureLayer>(StringComparer.OrdinalIgnoreCase);
                    foreach (CoalSeamInfo aCoalSeam in CoalSeamInfo.AllCoalSeamInfo)
                    {
                        // This call is outside the try, so a seam with an empty code throws
                        // ArgumentException out of the getter, and the previous cache stays in
                        // place.
                        string strClassName = ZipClassName.GetLayerFullName(EnumLayerName.GGMSSymbol, aCoalSeam.CoalSeamCode,
                                                                            EnumGeometryType.Annotation, EnumLayerDataSetType.GGMS);
                        try
                        {
                            IFeatureClass pFeatClass = ((IFeatureWorkspace)pWorkspace).OpenFeatureClass(strClassName);
                            IFeatureLayer pFeatLayer = new FeatureLayerClass();
                            pFeatLayer.FeatureClass = pFeatClass;
                            pFeatLayer.Name = pFeatClass.AliasName;
                            // The indexer is used rather than Add, so a duplicate seam code keeps
                            // the last layer opened instead of throwing.
                            dic[aCoalSeam.CoalSeamCode] = pFeatLayer;
                        }
                        catch (Exception ex)
                        {
                            EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(
                                new Exception("打开" + aCoalSeam.CoalSeamName + "的瓦斯地质符号图层" + strClassName + "失败", ex));
                        }
                    }
                    // The dictionary is assigned only after the loop, so the old cache is kept
                    // until a complete new one exists.
                    m_DicGGMSSymbolFeatureLayer = dic;
                    m_pDicWorkspace = pWorkspace;
                }
                return m_DicGGMSSymbolFeatureLayer;
            }
        }
    }
}
