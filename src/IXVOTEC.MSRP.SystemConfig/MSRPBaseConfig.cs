/*
 * Loads database connection settings once per process from MSRPBaseConfig.xml in the application's
 * base directory. The first read of Instance parses the file under a lock, and every later read
 * returns that same object. DBConnectionInfo holds the attribute values as plain strings.
 * MSRPDBConnString assembles a SQL Server connection string from four of them on every call.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Xml;

namespace IXVOTEC.MSRP.SystemConfig
{
    /// <summary>
    /// 系统基础配置:从程序目录下的 MSRPBaseConfig.xml 读取数据库连接信息
    /// </summary>
    public class MSRPBaseConfig
    {
        public const string CConfigFileName = "MSRPBaseConfig.xml";

        #region 成员变量
        private static readonly object m_SyncRoot = new object();
        private static MSRPBaseConfig m_Instance = null;
        private readonly DBConnectionInfo m_DBConnInfo = new DBConnectionInfo();
        #endregion

        /// <summary>
        /// Throws if the file is missing or is not well-formed XML. An attribute that is absent
        /// from DBConnInfo is read as an empty string, because GetAttribute returns String.Empty
        /// rather than null.
        /// </summary>
        private MSRPBaseConfig(string ConfigFileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ConfigFileName);
            // The indexer returns the first child element of the root named DBConnInfo, or null if
            // there is none.
            XmlElement conn = doc.DocumentElement["DBConnInfo"];
            if (conn == null)
                throw new InvalidDataException(ConfigFileName + " 中缺少 DBConnInfo 节点");
            m_DBConnInfo.DataSource = conn.GetAttribute("DataSource");
            m_DBConnInfo.Catalog = conn.GetAttribute("Catalog");
            m_DBConnInfo.DBObjectOwner = conn.GetAttribute("DBObjectOwner");
            m_DBConnInfo.Server = conn.GetAttribute("Server");
            m_DBConnInfo.Instance = conn.GetAttribute("Instance");
            m_DBConnInfo.Database = conn.GetAttribute("Database");
            m_DBConnInfo.User = conn.GetAttribute("User");
            m_DBConnInfo.Password = conn.GetAttribute("Password");
            m_DBConnInfo.Version = conn.GetAttribute("Version");
        }

        /// <summary>
        /// 唯一实例(第一次使用时读取配置文件)
        /// </summary>
        public static MSRPBaseConfig Instance
        {
            get
            {
                // If the constructor throws, m_Instance stays null, so every later access reads
                // the file again and throws again until the file is fixed.
                lock (m_SyncRoot)
                {
                    if (m_Instance == null)
                        m_Instance = new MSRPBaseConfig(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CConfigFileName));
                    return m_Instance;
                }
            }
        }

        /// <summary>
        /// This returns the same mutable object, so a caller that changes a property here also
        /// changes what MSRPDBConnString produces afterwards.
        /// </summary>
        public DBConnectionInfo DBConnInfo
        {
            get { return m_DBConnInfo; }
        }

        /// <summary>
        /// 业务数据库(SQL Server)的连接串,由 DBConnInfo 组成
        /// </summary>
        public string MSRPDBConnString
        {
            get
            {
                // A new builder is used on each call and only DataSource, Catalog, User and
                // Password are used, giving SQL Server authentication. For example, srv, MSRP, u
                // and p give "Data Source=srv;Initial Catalog=MSRP;User ID=u;Password=p".
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                builder.DataSource = m_DBConnInfo.DataSource;
                builder.InitialCatalog = m_DBConnInfo.Catalog;
                builder.UserID = m_DBConnInfo.User;
                builder.Password = m_DBConnInfo.Password;
                return builder.ConnectionString;
            }
        }
    }

    /// <summary>
    /// 数据库连接信息:DataSource/Catalog/DBObjectOwner 为业务库;Server/Instance/Database/User/Password/Version 为空间数据库(SDE)连接属性
    /// </summary>
    public class DBConnectionInfo
    {
        public string DataSource { get; set; }
        public string Catalog { get; set; }
        public string DBObjectOwner { get; set; }
        public string Server { get; set; }
        public string Instance { get; set; }
        public string Database { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string Version { get; set; }
    }
}
