/*
 * Holds coal seam records, each with a code, name and map document path. The records are read from
 * an XML file in the application's base directory. Both static accessors call LoadAll, which
 * parses the file once under a lock and fills an array and a case-insensitive dictionary keyed by
 * code. The instances are immutable once built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace IXVOTEC.MSRP.GGMS.GGMSSupport
{
    /// <summary>
    /// 煤层信息:所有煤层从程序目录下的 CoalSeamInfo.xml 读取
    /// (&lt;CoalSeam Code="M3" Name="3号煤层" MXDFileName="data/M3.mxd"/&gt;,MXDFileName 相对于程序目录)
    /// </summary>
    public class CoalSeamInfo
    {
        public const string CDataFileName = "CoalSeamInfo.xml";

        #region 成员变量
        /// <summary>
        /// Guards LoadAll so that only one thread parses the file and the two caches are filled
        /// together.
        /// </summary>
        private static readonly object m_SyncRoot = new object();
        /// <summary>
        /// Null means "not loaded yet". A load that throws leaves it null, so the next access tries
        /// again.
        /// </summary>
        private static CoalSeamInfo[] m_AllCoalSeamInfo = null;
        private static Dictionary<string, CoalSeamInfo> m_DicAllCoalSeamInfo = null;

        private readonly string m_CoalSeamCode;
        private readonly string m_CoalSeamName;
        private readonly string m_MXDFileName;
        #endregion

        public CoalSeamInfo(string CoalSeamCode, string CoalSeamName, string MXDFileName)
        {
            m_CoalSeamCode = CoalSeamCode;
            m_CoalSeamName = CoalSeamName;
            m_MXDFileName = MXDFileName;
        }

        #region 公共属性
        public string CoalSeamCode { get { return m_CoalSeamCode; } }
        public string CoalSeamName { get { return m_CoalSeamName; } }
        /// <summary>
        /// 煤层图层集合的地图文档(相对于程序目录)
        /// </summary>
        public string MXDFileName { get { return m_MXDFileName; } }

        public static CoalSeamInfo[] AllCoalSeamInfo
        {
            get
            {
                LoadAll();
                return m_AllCoalSeamInfo;
            }
        }

        /// <summary>
        /// 以煤层代码(不区分大小写)索引的煤层信息
        /// </summary>
        public static Dictionary<string, CoalSeamInfo> DicAllCoalSeamInfo
        {
            get
            {
                LoadAll();
                return m_DicAllCoalSeamInfo;
            }
        }
        #endregion

        private static void LoadAll()
        {
            lock (m_SyncRoot)
            {
                // After the first successful load, later calls return here without reading the
                // file again.
                if (m_AllCoalSeamInfo != null) return;
                XmlDocument doc = new XmlDocument();
                doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CDataFileName));
                List<CoalSeamInfo> list = new List<CoalSeamInfo>();
                Dictionary<string, CoalSeamInfo> dic = new Dictionary<string, CoalSeamInfo>(StringComparer.OrdinalIgnoreCase);
                // GetElementsByTagName also finds CoalSeam elements nested deeper in the document,
                // not only direct children of the root.
                foreach (XmlElement node in doc.DocumentElement.GetElementsByTagName("CoalSeam"))
                {
                    // A missing attribute gives an empty string rather than null.
                    CoalSeamInfo info = new CoalSeamInfo(node.GetAttribute("Code"), node.GetAttribute("Name"), node.GetAttribute("MXDFileName"));
                    list.Add(info);
                    // The list keeps every entry. With duplicate codes, even ones differing only
                    // in case, the dictionary keeps the last.
                    dic[info.CoalSeamCode] = info;
                }
                // Both caches are assigned only after the whole file has parsed, so a parse error
                // leaves neither one half-filled.
                m_DicAllCoalSeamInfo = dic;
                m_AllCoalSeamInfo = list.ToArray();
            }
        }
    }
}
