// Stand-in for ArcGIS Engine (ESRI.ArcGIS.Geodatabase) and the ArcSDE geodatabase behind it, written
// from the framework's callers: workspaces (AOMapOpUtil, SdeGDBManager), edit sessions with edit
// operations, undo/redo, save and edit events (EditorControllerUICtrl), feature classes, fields,
// coded-value domains, query filters and cursors (LayerFieldInfoManager, FrmSearchAnyOnOneLayer, ...),
// features that store and delete, annotation features, raster datasets (floor raster).
// A geodatabase is one plain XML file:
//   <Geodatabase>
//     <FeatureClass name="F1_FAULT" alias="Faults" geometry="Polyline" featureType="Simple">
//       <Field name="OBJECTID" type="OID" />  <Field name="SHAPE" type="Geometry" />
//       <Field name="NAME" alias="Name" type="String" length="50" />
//       <Field name="KIND" alias="Kind" type="SmallInteger" domain="FaultKind">
//         <Code value="1" name="normal" /> <Code value="2" name="reverse" /> </Field>
//       <Row OBJECTID="1" SHAPE="x y z, x y z, ..." NAME="F1" KIND="1" />   (absent attribute = null)
//     </FeatureClass>
//     <RasterDataset name="FLOOR" left="0" top="100" cellSize="10" rows="2" cols="3">1 2 3 4 5 6</RasterDataset>
//   </Geodatabase>
// geometry: Point | Polyline | Polygon; featureType: Simple | Annotation (shape is the text polygon);
// field type: OID SmallInteger Integer Single Double String Date Geometry; editable="false" makes a
// field read-only (OID and Geometry fields always are). Raster values are given row by row from the
// top (north) row; each value belongs to its cell centre.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    public enum esriFieldType
    {
        esriFieldTypeSmallInteger = 0, esriFieldTypeInteger = 1, esriFieldTypeSingle = 2, esriFieldTypeDouble = 3,
        esriFieldTypeString = 4, esriFieldTypeDate = 5, esriFieldTypeOID = 6, esriFieldTypeGeometry = 7
    }
    public enum esriFeatureType { esriFTSimple = 1, esriFTAnnotation = 11, esriFTDimension = 13 }
    public enum esriDatasetType { esriDTFeatureClass = 5, esriDTRasterDataset = 12 }
    public enum esriWorkspaceConnectionStatus { esriWCSUp = 0, esriWCSDown = 1, esriWCSAvailable = 2 }
    public enum esriVersionAccess { esriVersionAccessPublic = 1 }

    #region interfaces
    public interface IWorkspaceFactory
    {
        IWorkspace Open(IPropertySet ConnectionProperties, int hWnd);
    }
    public interface IWorkspaceFactoryStatus
    {
        IWorkspaceStatus PingWorkspaceStatus(IWorkspace Workspace);
        IWorkspace OpenAvailableWorkspace(IWorkspaceStatus WorkspaceStatus);
    }
    public interface IWorkspaceStatus { esriWorkspaceConnectionStatus ConnectionStatus { get; } }
    public interface IWorkspace
    {
        string PathName { get; }
        IWorkspaceFactory WorkspaceFactory { get; }
        IEnumDataset get_Datasets(esriDatasetType DatasetType);
    }
    public interface IFeatureWorkspace { IFeatureClass OpenFeatureClass(string Name); }
    public interface IWorkspaceEdit
    {
        void StartEditing(bool withUndoRedo);
        void StopEditing(bool saveEdits);
        bool IsBeingEdited();
        void StartEditOperation();
        void StopEditOperation();
        void AbortEditOperation();
        void UndoEditOperation();
        void RedoEditOperation();
        void HasUndos(ref bool hasUndos);
        void HasRedos(ref bool hasRedos);
        void HasEdits(ref bool hasEdits);
    }
    public delegate void IWorkspaceEditEvents_OnStartEditingEventHandler(bool withUndoRedo);
    public delegate void IWorkspaceEditEvents_OnStopEditingEventHandler(bool saveEdits);
    public delegate void IWorkspaceEditEvents_OnStartEditOperationEventHandler();
    public delegate void IWorkspaceEditEvents_OnStopEditOperationEventHandler();
    public delegate void IWorkspaceEditEvents_OnAbortEditOperationEventHandler();
    public delegate void IWorkspaceEditEvents_OnUndoEditOperationEventHandler();
    public delegate void IWorkspaceEditEvents_OnRedoEditOperationEventHandler();
    public interface IWorkspaceEditEvents_Event
    {
        event IWorkspaceEditEvents_OnStartEditingEventHandler OnStartEditing;
        event IWorkspaceEditEvents_OnStopEditingEventHandler OnStopEditing;
        event IWorkspaceEditEvents_OnStartEditOperationEventHandler OnStartEditOperation;
        event IWorkspaceEditEvents_OnStopEditOperationEventHandler OnStopEditOperation;
        event IWorkspaceEditEvents_OnAbortEditOperationEventHandler OnAbortEditOperation;
        event IWorkspaceEditEvents_OnUndoEditOperationEventHandler OnUndoEditOperation;
        event IWorkspaceEditEvents_OnRedoEditOperationEventHandler OnRedoEditOperation;
    }
    public interface IVersionedWorkspace
    {
        IVersion DefaultVersion { get; }
        IEnumVersionInfo Versions { get; }
        IVersion FindVersion(string Name);
    }
    public interface IVersion
    {
        string Description { get; set; }
        esriVersionAccess Access { get; set; }
        IEnumLockInfo VersionLocks { get; }
        IVersion CreateVersion(string Name);
        void Delete();
    }
    public interface IVersionEdit { }
    public interface IVersionInfo { string VersionName { get; } }
    public interface IEnumVersionInfo { IVersionInfo Next(); }
    public interface ILockInfo { }
    public interface IEnumLockInfo { ILockInfo Next(); }
    public interface IDataset
    {
        string Name { get; }
        string BrowseName { get; }
        IName FullName { get; }
        IWorkspace Workspace { get; }
    }
    public interface IEnumDataset { IDataset Next(); }

    public interface IField
    {
        string Name { get; }
        string AliasName { get; }
        esriFieldType Type { get; }
        bool Editable { get; }
        IDomain Domain { get; }
    }
    public interface IFields
    {
        int FieldCount { get; }
        IField get_Field(int Index);
        int FindField(string Name);
    }
    public interface IDomain { }
    public interface ICodedValueDomain : IDomain
    {
        int CodeCount { get; }
        string get_Name(int Index);
        object get_Value(int Index);
    }
    public interface IClass
    {
        IFields Fields { get; }
    }
    public interface IObjectClass : IClass
    {
        string AliasName { get; }
    }
    public interface IFeatureClass : IObjectClass
    {
        esriGeometryType ShapeType { get; }
        int FeatureCount(IQueryFilter QueryFilter);
        IFeatureCursor Search(IQueryFilter filter, bool Recycling);
        IFeature GetFeature(int ID);
        IFeature CreateFeature();
    }
    public interface IRow
    {
        int OID { get; }
        IFields Fields { get; }
        object get_Value(int Index);
        void set_Value(int Index, object Value);
        void Store();
        void Delete();
    }
    public interface IObject : IRow { IObjectClass Class { get; } }
    public interface IFeature : IObject
    {
        IGeometry Shape { get; set; }
        IGeometry ShapeCopy { get; }
        IEnvelope Extent { get; }
    }
    public interface IFeatureCursor
    {
        IFeature NextFeature();
    }
    public interface IQueryFilter
    {
        string WhereClause { get; set; }
        string SubFields { get; set; }
    }
    public interface IRaster { }
    public interface IRasterDataset { IRaster CreateDefaultRaster(); }
    public interface ISurface { double get_Z(double X, double Y); }
    #endregion

    public class QueryFilterClass : IQueryFilter
    {
        private string m_subFields = "*";
        public string WhereClause { get; set; }
        public string SubFields { get { return m_subFields; } set { m_subFields = string.IsNullOrEmpty(value) ? "*" : value; } }
    }

    /// <summary>Opens geodatabase files; one workspace per full path, shared by all callers. A connection's
    /// DATABASE names a database on the server, here this machine: a geodatabase file under the program folder.</summary>
    public class WorkspaceFactoryClass : IWorkspaceFactory, IWorkspaceFactoryStatus
    {
        private static readonly Dictionary<string, Workspace> s_open = new Dictionary<string, Workspace>();

        /// <summary>
        /// The hWnd argument is ignored in this stub. ArcObjects uses it as the parent window for a
        /// connection prompt when properties are incomplete, but here a missing DATABASE throws
        /// instead. No server is contacted: only DATABASE and USER are read, and other connection
        /// properties such as VERSION are ignored, so the workspace always opens on the default
        /// version.
        /// </summary>
        public IWorkspace Open(IPropertySet ConnectionProperties, int hWnd)
        {
            object db = ConnectionProperties == null ? null : ConnectionProperties.GetProperty("DATABASE");
            if (db == null || db.ToString().Trim() == "")
                throw new ArgumentException("The connection properties name no DATABASE (geodatabase file).");
            if (Path.IsPathRooted(db.ToString()))
                throw new ArgumentException("The server has no database named " + db + ".");
            object user = ConnectionProperties.GetProperty("USER");
            return OpenPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, db.ToString()), user == null ? null : user.ToString());
        }

        public IWorkspace OpenFromFile(string fileName, int hWnd) { return OpenPath(fileName, null); }

        private IWorkspace OpenPath(string fileName, string user)
        {
            string path = Path.GetFullPath(fileName);
            lock (s_open)
            {
                Workspace ws;
                if (!s_open.TryGetValue(path, out ws))
                {
                    if (!File.Exists(path)) throw new FileNotFoundException("Geodatabase file not found: " + path, path);
                    ws = new Workspace(path, this, string.IsNullOrEmpty(user) ? "SDE" : user.ToUpperInvariant());
                    ws.Load();
                    s_open[path] = ws;
                }
                return ws;
            }
        }

        /// <summary>
        /// This stub only reports Up or Down, by whether the file exists, and never returns
        /// esriWCSAvailable. ArcObjects reports the state of the server connection.
        /// </summary>
        public IWorkspaceStatus PingWorkspaceStatus(IWorkspace Workspace)
        {
            string path = Workspace == null ? null : Workspace.PathName;
            bool up = path != null && File.Exists(path);
            return new WorkspaceStatus { ConnectionStatus = up ? esriWorkspaceConnectionStatus.esriWCSUp : esriWorkspaceConnectionStatus.esriWCSDown, Path = path };
        }

        /// <summary>
        /// The cast assumes the status came from PingWorkspaceStatus of this stub; any other
        /// IWorkspaceStatus throws InvalidCastException.
        /// </summary>
        public IWorkspace OpenAvailableWorkspace(IWorkspaceStatus WorkspaceStatus)
        {
            WorkspaceStatus st = (WorkspaceStatus)WorkspaceStatus;
            return OpenFromFile(st.Path, 0);
        }

        private class WorkspaceStatus : IWorkspaceStatus
        {
            public esriWorkspaceConnectionStatus ConnectionStatus { get; set; }
            public string Path;
        }
    }

    /// <summary>Enumerates a fixed list (datasets, versions, locks).</summary>
    internal class ListEnum : IEnumDataset, IEnumVersionInfo, IEnumLockInfo
    {
        private readonly List<object> m_items;
        private int m_pos;
        public ListEnum(IEnumerable<object> items) { m_items = items.ToList(); }
        private object Next() { return m_pos < m_items.Count ? m_items[m_pos++] : null; }
        IDataset IEnumDataset.Next() { return (IDataset)Next(); }
        IVersionInfo IEnumVersionInfo.Next() { return (IVersionInfo)Next(); }
        ILockInfo IEnumLockInfo.Next() { return (ILockInfo)Next(); }
    }

    /// <summary>A geodatabase file held in memory, with its edit session. The default version is the
    /// workspace itself; other versions are further in-memory copies of the same file.</summary>
    public class Workspace : IWorkspace, IFeatureWorkspace, IWorkspaceEdit, IWorkspaceEditEvents_Event,
        IVersionedWorkspace, IVersion, IVersionEdit, IVersionInfo
    {
        private readonly string m_path;
        private readonly WorkspaceFactoryClass m_factory;
        private readonly string m_owner;
        internal readonly List<FeatureClass> m_classes = new List<FeatureClass>();
        private readonly List<RasterDataset> m_rasters = new List<RasterDataset>();

        private bool m_editing, m_withUndo;
        // state of each class before its first change in this session / in the open edit operation
        private Dictionary<FeatureClass, Dictionary<int, object[]>> m_sessionStart = new Dictionary<FeatureClass, Dictionary<int, object[]>>();
        private Dictionary<FeatureClass, Dictionary<int, object[]>> m_curOp;
        private readonly Stack<Dictionary<FeatureClass, Dictionary<int, object[]>>> m_undo = new Stack<Dictionary<FeatureClass, Dictionary<int, object[]>>>();
        private readonly Stack<Dictionary<FeatureClass, Dictionary<int, object[]>>> m_redo = new Stack<Dictionary<FeatureClass, Dictionary<int, object[]>>>();

        private string m_versionName;
        private Workspace m_default;
        private readonly List<Workspace> m_versions = new List<Workspace>();

        internal Workspace(string path, WorkspaceFactoryClass factory, string owner)
        {
            m_path = path; m_factory = factory; m_owner = owner;
            m_versionName = owner + ".DEFAULT";
            m_default = this;
        }

        public string PathName { get { return m_path; } }
        public IWorkspaceFactory WorkspaceFactory { get { return m_factory; } }

        public IEnumDataset get_Datasets(esriDatasetType DatasetType)
        {
            var list = new List<object>();
            if (DatasetType == esriDatasetType.esriDTFeatureClass) list.AddRange(m_classes);
            if (DatasetType == esriDatasetType.esriDTRasterDataset) list.AddRange(m_rasters);
            return new ListEnum(list);
        }

        public IFeatureClass OpenFeatureClass(string Name)
        {
            FeatureClass fc = m_classes.FirstOrDefault(c => string.Equals(c.Name, Name, StringComparison.OrdinalIgnoreCase));
            if (fc == null) throw new ArgumentException("Feature class not found in " + m_path + ": " + Name);
            return fc;
        }

        #region load / save
        internal void Load()
        {
            var doc = new XmlDocument();
            doc.Load(m_path);
            foreach (XmlElement e in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                if (e.Name == "FeatureClass") m_classes.Add(FeatureClass.FromXml(this, e));
                else if (e.Name == "RasterDataset") m_rasters.Add(RasterDataset.FromXml(this, e));
            }
        }

        internal void Save()
        {
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement("Geodatabase");
            doc.AppendChild(root);
            foreach (FeatureClass fc in m_classes) root.AppendChild(fc.ToXml(doc));
            foreach (RasterDataset r in m_rasters) root.AppendChild(r.ToXml(doc));
            string tmp = m_path + ".tmp";
            using (var w = XmlWriter.Create(tmp, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
                doc.Save(w);
            File.Copy(tmp, m_path, true);
            File.Delete(tmp);
        }
        #endregion

        #region edit session
        /// <summary>Called by a feature class before it changes its rows.</summary>
        internal void BeforeChange(FeatureClass fc)
        {
            if (!m_editing) return;
            if (!m_sessionStart.ContainsKey(fc)) m_sessionStart[fc] = fc.CopyRows();
            if (m_curOp != null && !m_curOp.ContainsKey(fc)) m_curOp[fc] = fc.CopyRows();
        }

        /// <summary>Outside an edit session a change is written to the file at once.</summary>
        internal void AfterChange() { if (!m_editing) Save(); }

        private static Dictionary<FeatureClass, Dictionary<int, object[]>> Swap(Dictionary<FeatureClass, Dictionary<int, object[]>> state)
        {
            var current = new Dictionary<FeatureClass, Dictionary<int, object[]>>();
            foreach (var kv in state)
            {
                current[kv.Key] = kv.Key.CopyRows();
                kv.Key.SetRows(kv.Value);
            }
            return current;
        }

        public void StartEditing(bool withUndoRedo)
        {
            if (m_editing) return;
            m_editing = true; m_withUndo = withUndoRedo;
            m_sessionStart.Clear(); m_curOp = null; m_undo.Clear(); m_redo.Clear();
            if (OnStartEditing != null) OnStartEditing(withUndoRedo);
        }

        public void StopEditing(bool saveEdits)
        {
            if (!m_editing) return;
            m_curOp = null;
            if (saveEdits) Save();
            else Swap(m_sessionStart);
            m_editing = false;
            m_sessionStart.Clear(); m_undo.Clear(); m_redo.Clear();
            if (OnStopEditing != null) OnStopEditing(saveEdits);
        }

        public bool IsBeingEdited() { return m_editing; }

        public void StartEditOperation()
        {
            if (!m_editing || m_curOp != null) return;
            m_curOp = new Dictionary<FeatureClass, Dictionary<int, object[]>>();
            if (OnStartEditOperation != null) OnStartEditOperation();
        }

        public void StopEditOperation()
        {
            if (m_curOp == null) return;
            if (m_curOp.Count > 0 && m_withUndo) { m_undo.Push(m_curOp); m_redo.Clear(); }
            m_curOp = null;
            if (OnStopEditOperation != null) OnStopEditOperation();
        }

        public void AbortEditOperation()
        {
            if (m_curOp == null) return;
            Swap(m_curOp);
            m_curOp = null;
            if (OnAbortEditOperation != null) OnAbortEditOperation();
        }

        public void UndoEditOperation()
        {
            if (m_undo.Count == 0) return;
            m_redo.Push(Swap(m_undo.Pop()));
            if (OnUndoEditOperation != null) OnUndoEditOperation();
        }

        public void RedoEditOperation()
        {
            if (m_redo.Count == 0) return;
            m_undo.Push(Swap(m_redo.Pop()));
            if (OnRedoEditOperation != null) OnRedoEditOperation();
        }

        public void HasUndos(ref bool hasUndos) { hasUndos = m_editing && m_undo.Count > 0; }
        public void HasRedos(ref bool hasRedos) { hasRedos = m_editing && m_redo.Count > 0; }
        public void HasEdits(ref bool hasEdits) { hasEdits = m_editing && m_sessionStart.Count > 0; }

        public event IWorkspaceEditEvents_OnStartEditingEventHandler OnStartEditing;
        public event IWorkspaceEditEvents_OnStopEditingEventHandler OnStopEditing;
        public event IWorkspaceEditEvents_OnStartEditOperationEventHandler OnStartEditOperation;
        public event IWorkspaceEditEvents_OnStopEditOperationEventHandler OnStopEditOperation;
        public event IWorkspaceEditEvents_OnAbortEditOperationEventHandler OnAbortEditOperation;
        public event IWorkspaceEditEvents_OnUndoEditOperationEventHandler OnUndoEditOperation;
        public event IWorkspaceEditEvents_OnRedoEditOperationEventHandler OnRedoEditOperation;
        #endregion

        #region versions
        public IVersion DefaultVersion { get { return m_default; } }
        public IEnumVersionInfo Versions { get { return new ListEnum(new object[] { m_default }.Concat(m_default.m_versions)); } }

        public IVersion FindVersion(string Name)
        {
            Workspace v = new[] { m_default }.Concat(m_default.m_versions)
                .FirstOrDefault(x => string.Equals(x.m_versionName, Name, StringComparison.OrdinalIgnoreCase));
            if (v == null) throw new ArgumentException("Version not found: " + Name);
            return v;
        }

        public string VersionName { get { return m_versionName; } }
        public string Description { get; set; }
        public esriVersionAccess Access { get; set; }
        // A geodatabase file has a single user: no version is ever locked by another.
        public IEnumLockInfo VersionLocks { get { return new ListEnum(new object[0]); } }

        public IVersion CreateVersion(string Name)
        {
            string full = Name.Contains(".") ? Name : m_owner + "." + Name;
            if (new[] { m_default }.Concat(m_default.m_versions).Any(x => string.Equals(x.m_versionName, full, StringComparison.OrdinalIgnoreCase)))
                throw new InvalidOperationException("Version already exists: " + full);
            var v = new Workspace(m_path, m_factory, m_owner) { m_versionName = full, m_default = m_default };
            v.Load();
            m_default.m_versions.Add(v);
            return v;
        }

        public void Delete()
        {
            if (m_default == this) throw new InvalidOperationException("The default version cannot be deleted.");
            m_default.m_versions.Remove(this);
        }
        #endregion
    }

    /// <summary>Names a dataset by its geodatabase file and name; Open finds it again.</summary>
    [Serializable]
    internal class DatasetName : IName
    {
        private readonly string m_path, m_name;
        private readonly esriDatasetType m_type;
        public DatasetName(string path, string name, esriDatasetType type) { m_path = path; m_name = name; m_type = type; }
        public object Open()
        {
            IEnumDataset e = new WorkspaceFactoryClass().OpenFromFile(m_path, 0).get_Datasets(m_type);
            for (IDataset d = e.Next(); d != null; d = e.Next())
                if (string.Equals(d.Name, m_name, StringComparison.OrdinalIgnoreCase)) return d;
            throw new ArgumentException("Dataset not found in " + m_path + ": " + m_name);
        }
    }

    public class CodedValueDomain : ICodedValueDomain
    {
        internal readonly List<KeyValuePair<object, string>> m_codes = new List<KeyValuePair<object, string>>();
        public CodedValueDomain(string name) { Name = name; }
        public string Name { get; private set; }
        public int CodeCount { get { return m_codes.Count; } }
        public string get_Name(int Index) { return m_codes[Index].Value; }
        public object get_Value(int Index) { return m_codes[Index].Key; }
    }

    public class Field : IField
    {
        private readonly bool m_editable;
        internal Field(string name, string alias, esriFieldType type, int length, bool editable, IDomain domain)
        {
            Name = name; AliasName = string.IsNullOrEmpty(alias) ? name : alias; Type = type; Length = length;
            m_editable = editable; Domain = domain;
        }
        public string Name { get; private set; }
        public string AliasName { get; private set; }
        public esriFieldType Type { get; private set; }
        public int Length { get; private set; }
        public bool Editable { get { return m_editable && Type != esriFieldType.esriFieldTypeOID && Type != esriFieldType.esriFieldTypeGeometry; } }
        public IDomain Domain { get; private set; }

        internal Type ClrType
        {
            get
            {
                switch (Type)
                {
                    case esriFieldType.esriFieldTypeSmallInteger: return typeof(short);
                    case esriFieldType.esriFieldTypeInteger:
                    case esriFieldType.esriFieldTypeOID: return typeof(int);
                    case esriFieldType.esriFieldTypeSingle: return typeof(float);
                    case esriFieldType.esriFieldTypeDouble: return typeof(double);
                    case esriFieldType.esriFieldTypeDate: return typeof(DateTime);
                    case esriFieldType.esriFieldTypeGeometry: return typeof(IGeometry);
                    default: return typeof(string);
                }
            }
        }

        /// <summary>A value as this field stores it (DBNull for no value).</summary>
        internal object Convert(object value, IFormatProvider culture)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            if (Type == esriFieldType.esriFieldTypeGeometry) return value;
            if (Type != esriFieldType.esriFieldTypeString && value is string && ((string)value).Trim() == "") return DBNull.Value;
            object v = System.Convert.ChangeType(value, ClrType, culture);
            if (v is string && Length > 0 && ((string)v).Length > Length)
                throw new ArgumentException("The value is longer than the field " + Name + " allows (" + Length + ").");
            return v;
        }

        internal string Format(object value)
        {
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is float) return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    public class Fields : IFields
    {
        internal readonly List<Field> m_list = new List<Field>();
        public int FieldCount { get { return m_list.Count; } }
        public IField get_Field(int Index) { return m_list[Index]; }
        public int FindField(string Name) { return m_list.FindIndex(f => string.Equals(f.Name, Name, StringComparison.OrdinalIgnoreCase)); }
    }

    public class FeatureClass : IFeatureClass, IDataset
    {
        private readonly Workspace m_ws;
        private readonly Fields m_fields = new Fields();
        private SortedDictionary<int, object[]> m_rows = new SortedDictionary<int, object[]>();
        private int m_nextOid = 1;
        internal int m_oidIndex, m_shapeIndex;

        private FeatureClass(Workspace ws) { m_ws = ws; }

        public string Name { get; private set; }
        public string AliasName { get; private set; }
        public esriGeometryType ShapeType { get; private set; }
        public esriFeatureType FeatureType { get; private set; }
        public IFields Fields { get { return m_fields; } }
        internal Fields FieldList { get { return m_fields; } }
        public int FindField(string Name) { return m_fields.FindField(Name); }

        // IDataset
        public string BrowseName { get { return Name; } }
        public IName FullName { get { return new DatasetName(m_ws.PathName, Name, Type); } }
        public esriDatasetType Type { get { return esriDatasetType.esriDTFeatureClass; } }
        public IWorkspace Workspace { get { return m_ws; } }

        #region rows
        internal object[] CopyRow(object[] row)
        {
            var copy = (object[])row.Clone();
            copy[m_shapeIndex] = CloneGeometry(copy[m_shapeIndex] as IGeometry);
            return copy;
        }
        internal static object CloneGeometry(IGeometry g) { return g == null ? (object)DBNull.Value : ((IClone)g).Clone(); }

        internal Dictionary<int, object[]> CopyRows() { return m_rows.ToDictionary(kv => kv.Key, kv => CopyRow(kv.Value)); }
        internal void SetRows(Dictionary<int, object[]> rows) { m_rows = new SortedDictionary<int, object[]>(rows); }

        internal void StoreRow(object[] values)
        {
            int oid = (int)values[m_oidIndex];
            if (!m_rows.ContainsKey(oid)) throw new InvalidOperationException("The feature " + oid + " of " + Name + " no longer exists.");
            m_ws.BeforeChange(this);
            m_rows[oid] = CopyRow(values);
            m_ws.AfterChange();
        }

        internal void DeleteRow(int oid)
        {
            if (!m_rows.ContainsKey(oid)) return;
            m_ws.BeforeChange(this);
            m_rows.Remove(oid);
            m_ws.AfterChange();
        }

        private Feature MakeFeature(object[] row)
        {
            return FeatureType == esriFeatureType.esriFTAnnotation ? new AnnotationFeature(this, CopyRow(row)) : new Feature(this, CopyRow(row));
        }

        public IFeature CreateFeature()
        {
            var row = Enumerable.Repeat((object)DBNull.Value, m_fields.FieldCount).ToArray();
            row[m_oidIndex] = m_nextOid++;
            m_ws.BeforeChange(this);
            m_rows[(int)row[m_oidIndex]] = row;
            m_ws.AfterChange();
            return MakeFeature(row);
        }

        public IFeature GetFeature(int ID)
        {
            object[] row;
            if (!m_rows.TryGetValue(ID, out row)) throw new ArgumentException("No feature with OID " + ID + " in " + Name + ".");
            return MakeFeature(row);
        }

        public int FeatureCount(IQueryFilter QueryFilter) { return Select(QueryFilter).Count; }
        /// <summary>
        /// Recycling is ignored in this stub, and every NextFeature returns a separate feature. In
        /// ArcObjects a recycling cursor reuses one feature object. The rows are also copied when
        /// Search is called, so later edits to the class do not show in an open cursor.
        /// </summary>
        public IFeatureCursor Search(IQueryFilter filter, bool Recycling) { return new FeatureCursor(Select(filter).Select(MakeFeature)); }
        #endregion

        #region query
        /// <summary>The rows the filter selects, in OID order. The where clause is evaluated by
        /// DataTable.Select; DISTINCT(field) sub-fields keep the first row of each distinct value.</summary>
        private List<object[]> Select(IQueryFilter filter)
        {
            List<object[]> rows = m_rows.Values.ToList();
            string where = filter == null ? null : filter.WhereClause;
            if (!string.IsNullOrWhiteSpace(where))
            {
                var table = new DataTable();
                table.Locale = CultureInfo.InvariantCulture;
                foreach (Field f in m_fields.m_list)
                    table.Columns.Add(f.Name, f.Type == esriFieldType.esriFieldTypeGeometry ? typeof(object) : f.ClrType);
                foreach (object[] r in rows)
                {
                    var vals = (object[])r.Clone();
                    vals[m_shapeIndex] = DBNull.Value;
                    table.Rows.Add(vals);
                }
                // The where clause runs as a DataTable expression here, not as the database's SQL.
                // Only double-quoted names, != and LIKE on non-text fields are translated, so
                // other SQL that ArcObjects would accept can fail or match differently.
                var selected = new HashSet<int>(table.Select(ToDataTableSyntax(where)).Select(dr => (int)dr[m_oidIndex]));
                rows = rows.Where(r => selected.Contains((int)r[m_oidIndex])).ToList();
            }
            Match m = filter == null ? Match.Empty : Regex.Match(filter.SubFields ?? "", @"^\s*DISTINCT\s*\(\s*([^\s\)]+)\s*\)\s*$", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                int idx = FindField(m.Groups[1].Value);
                if (idx < 0) throw new ArgumentException("Field not found: " + m.Groups[1].Value);
                var seen = new HashSet<object>();
                rows = rows.Where(r => seen.Add(r[idx])).ToList();
            }
            return rows;
        }

        /// <summary>SQL where clause -> DataTable expression: "FIELD" -> [FIELD], != -> &lt;&gt;, and LIKE on
        /// a non-text field compares its text.</summary>
        private string ToDataTableSyntax(string where)
        {
            var sb = new StringBuilder();
            foreach (Match part in Regex.Matches(where, @"'(?:[^']|'')*'|[^']+"))
            {
                string s = part.Value;
                if (!s.StartsWith("'"))
                {
                    s = Regex.Replace(s, "\"([^\"]+)\"", "[$1]").Replace("!=", "<>");
                    s = Regex.Replace(s, @"(\[[^\]]+\]|[\w\.]+)(\s+(?:NOT\s+)?LIKE\b)", mm =>
                    {
                        int idx = FindField(mm.Groups[1].Value.Trim('[', ']'));
                        if (idx < 0 || m_fields.m_list[idx].Type == esriFieldType.esriFieldTypeString) return mm.Value;
                        return "Convert(" + mm.Groups[1].Value + ", 'System.String')" + mm.Groups[2].Value;
                    }, RegexOptions.IgnoreCase);
                }
                sb.Append(s);
            }
            return sb.ToString();
        }
        #endregion

        #region xml
        internal static FeatureClass FromXml(Workspace ws, XmlElement e)
        {
            var fc = new FeatureClass(ws) { Name = e.GetAttribute("name") };
            fc.AliasName = e.HasAttribute("alias") ? e.GetAttribute("alias") : fc.Name;
            fc.ShapeType = (esriGeometryType)Enum.Parse(typeof(esriGeometryType), "esriGeometry" + e.GetAttribute("geometry"), true);
            fc.FeatureType = (esriFeatureType)Enum.Parse(typeof(esriFeatureType), "esriFT" + (e.HasAttribute("featureType") ? e.GetAttribute("featureType") : "Simple"), true);
            foreach (XmlElement fe in e.GetElementsByTagName("Field"))
            {
                var type = (esriFieldType)Enum.Parse(typeof(esriFieldType), "esriFieldType" + fe.GetAttribute("type"), true);
                CodedValueDomain domain = null;
                var codes = fe.GetElementsByTagName("Code").OfType<XmlElement>().ToList();
                var field = new Field(fe.GetAttribute("name"), fe.GetAttribute("alias"), type,
                    fe.HasAttribute("length") ? int.Parse(fe.GetAttribute("length"), CultureInfo.InvariantCulture) : 0,
                    fe.GetAttribute("editable") != "false",
                    codes.Count > 0 ? domain = new CodedValueDomain(fe.HasAttribute("domain") ? fe.GetAttribute("domain") : fe.GetAttribute("name")) : null);
                foreach (XmlElement c in codes)
                    domain.m_codes.Add(new KeyValuePair<object, string>(field.Convert(c.GetAttribute("value"), CultureInfo.InvariantCulture), c.GetAttribute("name")));
                fc.m_fields.m_list.Add(field);
            }
            fc.m_oidIndex = fc.m_fields.m_list.FindIndex(f => f.Type == esriFieldType.esriFieldTypeOID);
            if (fc.m_oidIndex < 0) { fc.m_fields.m_list.Insert(0, new Field("OBJECTID", null, esriFieldType.esriFieldTypeOID, 0, false, null)); fc.m_oidIndex = 0; }
            fc.m_shapeIndex = fc.m_fields.m_list.FindIndex(f => f.Type == esriFieldType.esriFieldTypeGeometry);
            if (fc.m_shapeIndex < 0) { fc.m_fields.m_list.Insert(fc.m_oidIndex + 1, new Field("SHAPE", null, esriFieldType.esriFieldTypeGeometry, 0, false, null)); fc.m_shapeIndex = fc.m_oidIndex + 1; }

            foreach (XmlElement re in e.GetElementsByTagName("Row"))
            {
                var row = new object[fc.m_fields.FieldCount];
                for (int i = 0; i < row.Length; i++)
                {
                    XmlAttribute a = re.Attributes[XmlConvert.EncodeLocalName(fc.m_fields.m_list[i].Name)];
                    row[i] = a == null ? DBNull.Value
                        : i == fc.m_shapeIndex ? (object)fc.ParseShape(a.Value)
                        : fc.m_fields.m_list[i].Convert(a.Value, CultureInfo.InvariantCulture);
                }
                if (row[fc.m_oidIndex] is DBNull) row[fc.m_oidIndex] = fc.m_rows.Count == 0 ? 1 : fc.m_rows.Keys.Max() + 1;
                fc.m_rows[(int)row[fc.m_oidIndex]] = row;
            }
            fc.m_nextOid = fc.m_rows.Count == 0 ? 1 : fc.m_rows.Keys.Max() + 1;
            return fc;
        }

        internal XmlElement ToXml(XmlDocument doc)
        {
            XmlElement e = doc.CreateElement("FeatureClass");
            e.SetAttribute("name", Name);
            e.SetAttribute("alias", AliasName);
            e.SetAttribute("geometry", ShapeType.ToString().Substring("esriGeometry".Length));
            e.SetAttribute("featureType", FeatureType.ToString().Substring("esriFT".Length));
            foreach (Field f in m_fields.m_list)
            {
                XmlElement fe = doc.CreateElement("Field");
                fe.SetAttribute("name", f.Name);
                if (f.AliasName != f.Name) fe.SetAttribute("alias", f.AliasName);
                fe.SetAttribute("type", f.Type.ToString().Substring("esriFieldType".Length));
                if (f.Length > 0) fe.SetAttribute("length", f.Length.ToString(CultureInfo.InvariantCulture));
                if (!f.Editable && f.Type != esriFieldType.esriFieldTypeOID && f.Type != esriFieldType.esriFieldTypeGeometry) fe.SetAttribute("editable", "false");
                var domain = f.Domain as CodedValueDomain;
                if (domain != null)
                {
                    fe.SetAttribute("domain", domain.Name);
                    foreach (var kv in domain.m_codes)
                    {
                        XmlElement c = doc.CreateElement("Code");
                        c.SetAttribute("value", f.Format(kv.Key));
                        c.SetAttribute("name", kv.Value);
                        fe.AppendChild(c);
                    }
                }
                e.AppendChild(fe);
            }
            foreach (object[] row in m_rows.Values)
            {
                XmlElement re = doc.CreateElement("Row");
                for (int i = 0; i < row.Length; i++)
                {
                    if (row[i] is DBNull) continue;
                    re.SetAttribute(XmlConvert.EncodeLocalName(m_fields.m_list[i].Name),
                        i == m_shapeIndex ? FormatShape((IGeometry)row[i]) : m_fields.m_list[i].Format(row[i]));
                }
                e.AppendChild(re);
            }
            return e;
        }

        /// <summary>"x y [z], x y [z], ..." -> a point, polyline or polygon of this class's shape type.</summary>
        private IGeometry ParseShape(string text)
        {
            var pts = new List<IPoint>();
            bool hasZ = false;
            foreach (string p in text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                double[] c = p.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                IPoint pt = new PointClass();
                pt.PutCoords(c[0], c[1]);
                if (c.Length > 2) { pt.Z = c[2]; hasZ = true; }
                pts.Add(pt);
            }
            IGeometry g;
            if (ShapeType == esriGeometryType.esriGeometryPoint) g = pts[0];
            else
            {
                g = ShapeType == esriGeometryType.esriGeometryPolygon ? (IGeometry)new PolygonClass() : new PolylineClass();
                object missing = System.Type.Missing;
                foreach (IPoint pt in pts) ((IPointCollection)g).AddPoint(pt, ref missing, ref missing);
            }
            if (hasZ) ((IZAware)g).ZAware = true;
            return g;
        }

        private static string FormatShape(IGeometry g)
        {
            var pts = new List<IPoint>();
            if (g is IPoint) pts.Add((IPoint)g);
            else
            {
                var pc = (IPointCollection)g;
                for (int i = 0; i < pc.PointCount; i++) pts.Add(pc.get_Point(i));
            }
            return string.Join(", ", pts.Select(p =>
                p.X.ToString("R", CultureInfo.InvariantCulture) + " " + p.Y.ToString("R", CultureInfo.InvariantCulture)
                + (double.IsNaN(p.Z) ? "" : " " + p.Z.ToString("R", CultureInfo.InvariantCulture))));
        }
        #endregion
    }

    /// <summary>A feature is a copy of its row; Store writes the copy back into the class.</summary>
    public class Feature : IFeature
    {
        protected readonly FeatureClass m_class;
        private readonly object[] m_values;

        internal Feature(FeatureClass fc, object[] values) { m_class = fc; m_values = values; }

        public int OID { get { return (int)m_values[m_class.m_oidIndex]; } }
        public IFields Fields { get { return m_class.Fields; } }
        public IObjectClass Class { get { return m_class; } }
        public object get_Value(int Index) { return m_values[Index]; }

        public void set_Value(int Index, object Value)
        {
            Field f = m_class.FieldList.m_list[Index];
            if (f.Type == esriFieldType.esriFieldTypeOID) throw new InvalidOperationException("The OID field cannot be set.");
            m_values[Index] = f.Convert(Value, CultureInfo.CurrentCulture);
        }

        public IGeometry Shape
        {
            get { return m_values[m_class.m_shapeIndex] as IGeometry; }
            set { m_values[m_class.m_shapeIndex] = value == null ? (object)DBNull.Value : value; }
        }
        public IGeometry ShapeCopy { get { return FeatureClass.CloneGeometry(Shape) as IGeometry; } }
        public IEnvelope Extent { get { return Shape == null ? new EnvelopeClass() : Shape.Envelope; } }

        public void Store() { m_class.StoreRow(m_values); }
        public void Delete() { m_class.DeleteRow(OID); }
    }

    /// <summary>A feature of an annotation class: its shape is the text polygon of its element, its
    /// TEXTSTRING field (if the class has one) the element's text.</summary>
    public class AnnotationFeature : Feature, ESRI.ArcGIS.Carto.IAnnotationFeature
    {
        internal AnnotationFeature(FeatureClass fc, object[] values) : base(fc, values) { }

        public ESRI.ArcGIS.Carto.IElement Annotation
        {
            get
            {
                var element = new ESRI.ArcGIS.Carto.TextElementClass();
                element.Geometry = ShapeCopy;
                int t = m_class.FindField("TEXTSTRING");
                if (t >= 0) element.Text = get_Value(t) as string;
                return element;
            }
            set
            {
                Shape = FeatureClass.CloneGeometry(value.Geometry) as IGeometry;
                int t = m_class.FindField("TEXTSTRING");
                var text = value as ESRI.ArcGIS.Carto.ITextElement;
                if (t >= 0 && text != null) set_Value(t, text.Text);
            }
        }
    }

    internal class FeatureCursor : IFeatureCursor
    {
        private readonly IEnumerator<Feature> m_features;
        public FeatureCursor(IEnumerable<Feature> features) { m_features = features.ToList().GetEnumerator(); }
        public IFeature NextFeature() { return m_features.MoveNext() ? m_features.Current : null; }
    }

    /// <summary>A grid of Z values: cell (row, col) has its centre at
    /// (Left + (col + 0.5) * CellSize, Top - (row + 0.5) * CellSize); row 0 is the top row.</summary>
    public class Raster : IRaster
    {
        internal double Left, Top, CellSize, NoData = double.NaN;
        internal int Rows, Cols;
        internal double[,] Values;
    }

    public class RasterDataset : IRasterDataset, IDataset
    {
        private readonly Workspace m_ws;
        private Raster m_raster;
        private RasterDataset(Workspace ws) { m_ws = ws; }

        public string Name { get; private set; }
        public string BrowseName { get { return Name; } }
        public IName FullName { get { return new DatasetName(m_ws.PathName, Name, Type); } }
        public esriDatasetType Type { get { return esriDatasetType.esriDTRasterDataset; } }
        public IWorkspace Workspace { get { return m_ws; } }
        /// <summary>
        /// This stub returns the same shared Raster on every call, whereas ArcObjects creates a new
        /// raster each time.
        /// </summary>
        public IRaster CreateDefaultRaster() { return m_raster; }

        internal static RasterDataset FromXml(Workspace ws, XmlElement e)
        {
            Func<string, double> num = a => double.Parse(e.GetAttribute(a), CultureInfo.InvariantCulture);
            var r = new Raster { Left = num("left"), Top = num("top"), CellSize = num("cellSize"), Rows = (int)num("rows"), Cols = (int)num("cols") };
            if (e.HasAttribute("nodata")) r.NoData = num("nodata");
            double[] v = e.InnerText.Split(new[] { ' ', '\t', '\r', '\n', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            if (v.Length != r.Rows * r.Cols) throw new FormatException("Raster " + e.GetAttribute("name") + ": expected " + r.Rows * r.Cols + " values, found " + v.Length + ".");
            r.Values = new double[r.Rows, r.Cols];
            for (int i = 0; i < v.Length; i++) r.Values[i / r.Cols, i % r.Cols] = v[i];
            return new RasterDataset(ws) { Name = e.GetAttribute("name"), m_raster = r };
        }

        internal XmlElement ToXml(XmlDocument doc)
        {
            Raster r = m_raster;
            XmlElement e = doc.CreateElement("RasterDataset");
            e.SetAttribute("name", Name);
            Action<string, double> set = (a, d) => e.SetAttribute(a, d.ToString("R", CultureInfo.InvariantCulture));
            set("left", r.Left); set("top", r.Top); set("cellSize", r.CellSize); set("rows", r.Rows); set("cols", r.Cols);
            if (!double.IsNaN(r.NoData)) set("nodata", r.NoData);
            var sb = new StringBuilder("\n");
            for (int i = 0; i < r.Rows; i++)
                sb.Append(string.Join(" ", Enumerable.Range(0, r.Cols).Select(j => r.Values[i, j].ToString("R", CultureInfo.InvariantCulture)))).Append('\n');
            e.InnerText = sb.ToString();
            return e;
        }
    }
}
