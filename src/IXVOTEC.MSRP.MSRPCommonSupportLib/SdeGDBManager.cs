/*
 * Holds one process-wide SDE workspace behind a lazily created singleton. Instance creates the
 * manager under a lock. CurSdeWorkspace opens the workspace from MSRPBaseConfig's connection info
 * on its first read and keeps it until a caller replaces or clears it.
 */
using System;
using System.IO;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using IXVOTEC.MSRP.SystemConfig;

namespace IXVOTEC.MSRP.MSRPCommonSupportLib
{
    /// <summary>
    /// 空间数据库(SDE)工作空间管理:按 MSRPBaseConfig 的连接信息打开并持有当前工作空间
    /// </summary>
    public class SdeGDBManager
    {
        #region 成员变量
        private static readonly object m_SyncRoot = new object();
        private static SdeGDBManager m_Instance = null;
        private IWorkspace m_pCurSdeWorkspace = null;
        #endregion

        private SdeGDBManager()
        {
        }

        public static SdeGDBManager Instance
        {
            get
            {
                // The lock makes concurrent first calls share one instance instead of each
                // creating its own.
                lock (m_SyncRoot)
                {
                    if (m_Instance == null)
                        m_Instance = new SdeGDBManager();
                    return m_Instance;
                }
            }
        }

        /// <summary>
        /// 当前的SDE工作空间:第一次使用时按配置打开;可赋值为重新连接得到的工作空间
        /// (如 AOMapOpUtil.CheckAndReConnectToSdeWorkspace 的结果),赋 null 则下次使用时重新打开
        /// </summary>
        public IWorkspace CurSdeWorkspace
        {
            get
            {
                // A null field, whether initial or assigned by a caller, triggers a new open on
                // the next read; if the open throws, the field stays null and the next read tries
                // again.
                if (m_pCurSdeWorkspace == null)
                    m_pCurSdeWorkspace = OpenSdeWorkspace(MSRPBaseConfig.Instance.DBConnInfo);
                return m_pCurSdeWorkspace;
            }
            set
            {
                m_pCurSdeWorkspace = value;
            }
        }

        /// <summary>
        /// 按连接信息打开SDE工作空间;DATABASE 为服务器上的数据库名
        /// </summary>
        private static IWorkspace OpenSdeWorkspace(DBConnectionInfo ConnInfo)
        {
            IPropertySet pPropSet = new PropertySetClass();
            pPropSet.SetProperty("SERVER", ConnInfo.Server);
            pPropSet.SetProperty("INSTANCE", ConnInfo.Instance);
            pPropSet.SetProperty("DATABASE", ConnInfo.Database);
            pPropSet.SetProperty("USER", ConnInfo.User);
            pPropSet.SetProperty("PASSWORD", ConnInfo.Password);
            pPropSet.SetProperty("VERSION", ConnInfo.Version);
            IWorkspaceFactory pWorkspaceFactory = new WorkspaceFactoryClass();
            // The second argument of Open is a parent window handle; 0 gives no owner window.
            return pWorkspaceFactory.Open(pPropSet, 0);
        }
    }
}
