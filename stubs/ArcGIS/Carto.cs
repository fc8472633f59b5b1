// Stand-in for ArcGIS Engine (ESRI.ArcGIS.Carto), written from the framework's callers:
// AOMapOpUtil, EditorControllerUICtrl, EditorCmdToolBase, EditElement, frmLayerPropertyEditor,
// FrmSearchAnyOnOneLayer, DefaultFeatureSnapAgent (IFeatureCache), EditorBusComp.
// The map holds layers, a feature selection, graphics and its view (extent, scale, rotation through
// Display's DisplayTransformationClass); a map document is a plain XML file listing the layers
// (see MapDocumentClass). Refresh only asks the map control to repaint.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Carto
{
    [Flags]
    public enum esriViewDrawPhase
    {
        esriViewGeography = 2, esriViewGeoSelection = 4,
        esriViewGraphics = 8, esriViewGraphicSelection = 16, esriViewForeground = 32
    }

    // ---- layers ----
    public interface ILayer { string Name { get; set; } bool Visible { get; set; } }
    public interface IFeatureLayer : ILayer
    {
        IFeatureClass FeatureClass { get; set; }
        IFeatureCursor Search(IQueryFilter queryFilter, bool recycling);
    }
    public interface IFeatureSelection { void Add(IFeature feature); void Clear(); }
    public interface IRasterLayer : ILayer { void CreateFromDataset(IRasterDataset rasterDataset); IRaster Raster { get; } }

    public class FeatureLayerClass : IFeatureLayer, IFeatureSelection
    {
        string m_Name;
        readonly HashSet<int> m_SelectedOIDs = new HashSet<int>();
        // the name defaults to the feature class's name
        public string Name
        {
            get { return m_Name ?? (FeatureClass as IDataset)?.Name; }
            set { m_Name = value; }
        }
        public bool Visible { get; set; } = true;
        public IFeatureClass FeatureClass { get; set; }
        public IFeatureCursor Search(IQueryFilter queryFilter, bool recycling) { return FeatureClass.Search(queryFilter, recycling); }
        public void Add(IFeature feature) { m_SelectedOIDs.Add(feature.OID); }
        public void Clear() { m_SelectedOIDs.Clear(); }
        internal bool IsSelected(IFeature feature) { return m_SelectedOIDs.Contains(feature.OID); }
        internal int SelectionCount { get { return m_SelectedOIDs.Count; } }
    }

    public class RasterLayerClass : IRasterLayer
    {
        internal IRasterDataset Dataset { get; private set; }
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public void CreateFromDataset(IRasterDataset rasterDataset)
        {
            Dataset = rasterDataset;
            if (Name == null) Name = (rasterDataset as IDataset)?.Name;
        }
        public IRaster Raster { get { return Dataset?.CreateDefaultRaster(); } }
    }

    // ---- graphic elements: a geometry plus a symbol; ITransform2D transforms the geometry ----
    public interface IElement { IGeometry Geometry { get; set; } ISelectionTracker SelectionTracker { get; } }
    public interface IElementProperties { string Name { get; set; } }
    public interface IMarkerElement { IMarkerSymbol Symbol { get; set; } }
    public interface ILineElement { ILineSymbol Symbol { get; set; } }
    public interface IFillShapeElement { IFillSymbol Symbol { get; set; } }
    public interface IRectangleElement { }
    public interface ITextElement { string Text { get; set; } }
    public interface IAnnotationFeature { IElement Annotation { get; set; } }

    public abstract class ElementBase : IElement, IElementProperties, ITransform2D
    {
        readonly ISelectionTracker m_Tracker = new SelectionTrackerClass();
        public IGeometry Geometry { get; set; }
        public ISelectionTracker SelectionTracker { get { return m_Tracker; } }
        public string Name { get; set; }
        public void Move(double dx, double dy) { (Geometry as ITransform2D)?.Move(dx, dy); }
        public virtual void Rotate(IPoint Origin, double rotationAngle) { (Geometry as ITransform2D)?.Rotate(Origin, rotationAngle); }
        protected static double Degrees(double radians) { return radians * 180 / Math.PI; }
    }
    // a marker or text element also turns its symbol by the rotation
    public class MarkerElementClass : ElementBase, IMarkerElement
    {
        public IMarkerSymbol Symbol { get; set; } = new SimpleMarkerSymbolClass();
        public override void Rotate(IPoint Origin, double rotationAngle)
        {
            base.Rotate(Origin, rotationAngle);
            Symbol.Angle += Degrees(rotationAngle);
        }
    }
    public class TextElementClass : ElementBase, ITextElement
    {
        public string Text { get; set; }
        public ITextSymbol Symbol { get; set; } = new TextSymbolClass();
        public override void Rotate(IPoint Origin, double rotationAngle)
        {
            base.Rotate(Origin, rotationAngle);
            Symbol.Angle += Degrees(rotationAngle);
        }
    }
    public class LineElementClass : ElementBase, ILineElement
    {
        public ILineSymbol Symbol { get; set; } = new SimpleLineSymbolClass();
    }
    public class PolygonElementClass : ElementBase, IFillShapeElement
    {
        public IFillSymbol Symbol { get; set; } = new SimpleFillSymbolClass();
    }
    public class RectangleElementClass : PolygonElementClass, IRectangleElement { }

    public interface IGraphicsContainer
    {
        void AddElement(IElement element, int zorder);
        void UpdateElement(IElement element);
        void DeleteElement(IElement element);
        void DeleteAllElements();
    }

    // ---- map and its view ----
    public interface IActiveView
    {
        IEnvelope Extent { get; set; }
        IEnvelope FullExtent { get; }
        IScreenDisplay ScreenDisplay { get; }
        IGraphicsContainer GraphicsContainer { get; }
        IMap FocusMap { get; }
        void Refresh();
        void PartialRefresh(esriViewDrawPhase phase, object data, IEnvelope envelope);
    }

    public interface IMap
    {
        string Name { get; set; }
        string Description { get; set; }
        int LayerCount { get; }
        ILayer get_Layer(int index);
        void AddLayer(ILayer layer);
        void SelectFeature(ILayer layer, IFeature feature);
        void ClearSelection();
        int SelectionCount { get; }
        double MapScale { get; set; }
    }

    public class MapClass : IMap, IActiveView, IGraphicsContainer
    {
        readonly List<ILayer> m_Layers = new List<ILayer>();
        readonly List<IElement> m_Elements = new List<IElement>();
        readonly ScreenDisplayClass m_Display = new ScreenDisplayClass();
        bool m_HasExtent;
        // raised with true when the view (extent, scale, rotation, size) changed, false for a redraw
        internal event Action<bool> ViewChanged;
        internal DisplayTransformationClass Transform { get { return m_Display.Transform; } }
        internal IList<IElement> Elements { get { return m_Elements; } }

        public MapClass() { Transform.Changed += () => ViewChanged?.Invoke(true); }

        public string Name { get; set; } = "Layers";
        public string Description { get; set; } = "";
        public int LayerCount { get { return m_Layers.Count; } }
        public ILayer get_Layer(int index) { return m_Layers[index]; }
        // the first layer that gives an extent sets the view to the full extent
        public void AddLayer(ILayer layer)
        {
            m_Layers.Add(layer);
            if (!m_HasExtent) { IEnvelope full = FullExtent; if (!full.IsEmpty) Extent = full; }
            Refresh();
        }
        public void SelectFeature(ILayer layer, IFeature feature) { (layer as IFeatureSelection)?.Add(feature); }
        public void ClearSelection() { foreach (ILayer l in m_Layers) (l as IFeatureSelection)?.Clear(); }
        public int SelectionCount
        {
            get { int n = 0; foreach (ILayer l in m_Layers) n += (l as FeatureLayerClass)?.SelectionCount ?? 0; return n; }
        }
        public double MapScale { get { return Transform.ScaleRatio; } set { Transform.ScaleRatio = value; } }

        public IEnvelope Extent
        {
            get { return Transform.VisibleBounds; }
            set
            {
                if (value == null || value.IsEmpty) return;
                if (value.Width > 0 || value.Height > 0) { m_HasExtent = true; Transform.VisibleBounds = value; }
                else Transform.CenterAt(value.XMin, value.YMin);   // a point-sized box only recentres
            }
        }

        // union of the feature layers' shapes
        public IEnvelope FullExtent
        {
            // Only feature layers are counted here, and every feature is read to build the box,
            // whereas ArcGIS's full extent also covers raster and other layers.
            get
            {
                IEnvelope full = new EnvelopeClass();
                foreach (ILayer l in m_Layers)
                {
                    IFeatureClass fc = (l as IFeatureLayer)?.FeatureClass;
                    if (fc == null) continue;
                    IFeatureCursor cur = fc.Search(null, false);
                    for (IFeature f = cur.NextFeature(); f != null; f = cur.NextFeature())
                    {
                        IGeometry shape = f.Shape;
                        if (shape == null || shape.IsEmpty) continue;
                        IEnvelope env = shape.Envelope;
                        if (full.IsEmpty) full.PutCoords(env.XMin, env.YMin, env.XMax, env.YMax);
                        else full.Union(env);
                    }
                }
                return full;
            }
        }
        public IScreenDisplay ScreenDisplay { get { return m_Display; } }
        public IGraphicsContainer GraphicsContainer { get { return this; } }
        public IMap FocusMap { get { return this; } }
        public void Refresh() { ViewChanged?.Invoke(false); }
        /// <summary>
        /// This stub ignores the phase, data and envelope and repaints the whole map like Refresh,
        /// whereas ArcGIS redraws only the given draw phase inside the envelope.
        /// </summary>
        public void PartialRefresh(esriViewDrawPhase phase, object data, IEnvelope envelope) { Refresh(); }

        public void AddElement(IElement element, int zorder) { m_Elements.Add(element); }
        /// <summary>
        /// This stub's body is empty, whereas ArcGIS uses UpdateElement to tell the graphics
        /// container that the element has changed.
        /// </summary>
        public void UpdateElement(IElement element) { }
        public void DeleteElement(IElement element) { m_Elements.Remove(element); }
        public void DeleteAllElements() { m_Elements.Clear(); }
    }

    // ---- feature cache: the features of a class whose shape envelope meets a square box ----
    public interface IFeatureCache
    {
        void Initialize(IPoint point, double size);
        void AddFeatures(IFeatureClass featureClass);
        int Count { get; }
        IFeature get_Feature(int index);
        bool Contains(IPoint point);
    }
    public class FeatureCacheClass : IFeatureCache
    {
        readonly List<IFeature> m_Features = new List<IFeature>();
        double m_XMin, m_YMin, m_XMax = -1, m_YMax = -1;   // empty until Initialize
        public void Initialize(IPoint point, double size)
        {
            m_Features.Clear();
            m_XMin = point.X - size / 2; m_XMax = point.X + size / 2;
            m_YMin = point.Y - size / 2; m_YMax = point.Y + size / 2;
        }
        public void AddFeatures(IFeatureClass featureClass)
        {
            IFeatureCursor cur = featureClass.Search(null, false);
            for (IFeature f = cur.NextFeature(); f != null; f = cur.NextFeature())
            {
                IGeometry shape = f.Shape;
                if (shape == null || shape.IsEmpty) continue;
                IEnvelope e = shape.Envelope;
                if (e.XMin <= m_XMax && e.XMax >= m_XMin && e.YMin <= m_YMax && e.YMax >= m_YMin) m_Features.Add(f);
            }
        }
        public int Count { get { return m_Features.Count; } }
        public IFeature get_Feature(int index) { return m_Features[index]; }
        public bool Contains(IPoint point)
        {
            return point.X >= m_XMin && point.X <= m_XMax && point.Y >= m_YMin && point.Y <= m_YMax;
        }
    }

    // ---- map document: a plain XML file ----
    //   <MapDocument>
    //     <Map name="Layers" description="M3" rotation="0" xmin=".." ymin=".." xmax=".." ymax="..">
    //       <FeatureLayer name="M3_FAULT" visible="true" workspace="gdb/mine.gdb.xml" dataset="M3_FAULT" />
    //       <RasterLayer name="M3_FLOOR" visible="false" workspace="gdb/mine.gdb.xml" dataset="M3_FLOOR" />
    //     </Map>
    //   </MapDocument>
    // workspace: the geodatabase file, relative to the document's folder (or absolute); dataset: the
    // feature class / raster dataset name in it. Extent and rotation are optional.
    public interface IMapDocument
    {
        void Open(string sDocument, string password);
        IMap get_Map(int mapIndex);
        string DocumentFilename { get; }
        void Save(bool bUseRelativePaths, bool bCreateThumbnail);
        void SaveAs(string sDocument, bool bUseRelativePaths, bool bCreateThumbnail);
    }

    public class MapDocumentClass : IMapDocument
    {
        readonly List<IMap> m_Maps = new List<IMap>();
        public string DocumentFilename { get; private set; }
        public IMap get_Map(int mapIndex) { return m_Maps[mapIndex]; }

        static string Attr(XmlElement e, string name) { return e.HasAttribute(name) ? e.GetAttribute(name) : null; }
        static double Num(XmlElement e, string name)
        {
            string s = Attr(e, name);
            return s == null ? double.NaN : double.Parse(s, CultureInfo.InvariantCulture);
        }
        static string Str(double d) { return d.ToString("R", CultureInfo.InvariantCulture); }

        // opens every layer through the geodatabase; a missing file or dataset, or a file that is not a map document, throws
        public void Open(string sDocument, string password)
        {
            string path = Path.GetFullPath(sDocument);
            var doc = new XmlDocument();
            doc.Load(path);
            if (doc.DocumentElement.Name != "MapDocument")
                throw new InvalidDataException(path + " is not a map document.");
            string dir = Path.GetDirectoryName(path);
            var maps = new List<IMap>();
            foreach (XmlElement me in doc.DocumentElement.SelectNodes("Map"))
            {
                var map = new MapClass { Name = Attr(me, "name") ?? "Layers", Description = Attr(me, "description") ?? "" };
                foreach (XmlElement le in me.ChildNodes.OfType<XmlElement>())
                {
                    IWorkspace ws = new WorkspaceFactoryClass().OpenFromFile(Path.Combine(dir, le.GetAttribute("workspace").Replace('\\', '/')), 0);
                    string dataset = le.GetAttribute("dataset");
                    ILayer layer;
                    if (le.Name == "RasterLayer")
                    {
                        var rl = new RasterLayerClass();
                        rl.CreateFromDataset(OpenRaster(ws, dataset));
                        layer = rl;
                    }
                    else layer = new FeatureLayerClass { FeatureClass = ((IFeatureWorkspace)ws).OpenFeatureClass(dataset) };
                    layer.Name = Attr(le, "name") ?? dataset;
                    layer.Visible = Attr(le, "visible") != "false";
                    map.AddLayer(layer);
                }
                double xmin = Num(me, "xmin"), ymin = Num(me, "ymin"), xmax = Num(me, "xmax"), ymax = Num(me, "ymax");
                if (!double.IsNaN(xmin + ymin + xmax + ymax))
                {
                    IEnvelope env = new EnvelopeClass();
                    env.PutCoords(xmin, ymin, xmax, ymax);
                    map.Extent = env;
                }
                double rot = Num(me, "rotation");
                if (!double.IsNaN(rot)) map.Transform.Rotation = rot;
                maps.Add(map);
            }
            m_Maps.Clear();
            m_Maps.AddRange(maps);
            DocumentFilename = path;
        }

        static IRasterDataset OpenRaster(IWorkspace ws, string name)
        {
            IEnumDataset en = ws.get_Datasets(esriDatasetType.esriDTRasterDataset);
            for (IDataset ds = en.Next(); ds != null; ds = en.Next())
                if (ds is IRasterDataset && string.Equals(ds.Name, name, StringComparison.OrdinalIgnoreCase)) return (IRasterDataset)ds;
            throw new FileNotFoundException("Raster dataset not found: " + name);
        }

        /// <summary>
        /// This stub ignores bCreateThumbnail in both Save and SaveAs, whereas ArcGIS stores a
        /// thumbnail in the document when it is true.
        /// </summary>
        public void Save(bool bUseRelativePaths, bool bCreateThumbnail)
        {
            if (DocumentFilename == null) throw new InvalidOperationException("The map document has no file name.");
            Write(DocumentFilename, bUseRelativePaths);
        }

        public void SaveAs(string sDocument, bool bUseRelativePaths, bool bCreateThumbnail)
        {
            string path = Path.GetFullPath(sDocument);
            Write(path, bUseRelativePaths);
            DocumentFilename = path;
        }

        void Write(string path, bool relative)
        {
            var doc = new XmlDocument();
            XmlElement root = doc.CreateElement("MapDocument");
            doc.AppendChild(root);
            var baseUri = new Uri(Path.GetDirectoryName(path) + Path.DirectorySeparatorChar);
            foreach (IMap map in m_Maps)
            {
                XmlElement me = doc.CreateElement("Map");
                root.AppendChild(me);
                me.SetAttribute("name", map.Name);
                me.SetAttribute("description", map.Description);
                var av = map as IActiveView;
                if (av != null)
                {
                    IEnvelope env = av.Extent;
                    me.SetAttribute("rotation", Str(av.ScreenDisplay.DisplayTransformation.Rotation));
                    if (!env.IsEmpty)
                    {
                        me.SetAttribute("xmin", Str(env.XMin)); me.SetAttribute("ymin", Str(env.YMin));
                        me.SetAttribute("xmax", Str(env.XMax)); me.SetAttribute("ymax", Str(env.YMax));
                    }
                }
                for (int i = 0; i < map.LayerCount; i++)
                {
                    ILayer layer = map.get_Layer(i);
                    IDataset ds = layer is IFeatureLayer ? (IDataset)((IFeatureLayer)layer).FeatureClass
                                : (layer as RasterLayerClass)?.Dataset as IDataset;
                    if (ds == null) continue;
                    XmlElement le = doc.CreateElement(layer is IFeatureLayer ? "FeatureLayer" : "RasterLayer");
                    me.AppendChild(le);
                    le.SetAttribute("name", layer.Name);
                    le.SetAttribute("visible", layer.Visible ? "true" : "false");
                    string wsPath = Path.GetFullPath(ds.Workspace.PathName);
                    if (relative)
                        wsPath = Uri.UnescapeDataString(baseUri.MakeRelativeUri(new Uri(wsPath)).ToString());
                    le.SetAttribute("workspace", wsPath);
                    le.SetAttribute("dataset", ds.Name);
                }
            }
            doc.Save(path);
        }
    }
}
