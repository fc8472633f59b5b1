// Stand-in for ArcGIS Engine (ESRI.ArcGIS.Display), written from the framework's callers:
// AOMapOpUtil (DrawPoint, DrawGraphicElement, FlashGeometry), EditElement, EditorCmdToolBase.
// Symbols and drawing are plain: symbols hold their properties, Draw* calls draw nothing (no renderer).
// The display transformation (pixel <-> map) and the move feedbacks compute for real.
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Display
{
    /// <summary>
    /// esriSimpleMarkerStyle and esriSimpleLineStyle declare no members here, so only their default
    /// zero value exists; ArcGIS names styles such as esriSMSCircle and esriSLSSolid.
    /// </summary>
    public enum esriSimpleMarkerStyle { }
    public enum esriSimpleLineStyle { }
    public enum esriSimpleFillStyle { esriSFSHollow = 1 }
    public enum esriArrowMarkerStyle { esriAMSPlain = 0 }
    public enum esriRasterOpCode { esriROPNotXOrPen = 10, esriROPCopyPen = 13 }
    public enum esriScreenCache { esriScreenRecording = -3 }
    public enum esriTrackerStyle { esriTrackerDominant = 1 }

    // ---- colours and symbols (property holders) ----
    public interface IColor { }
    public interface IRgbColor : IColor { int Red { get; set; } int Green { get; set; } int Blue { get; set; } }
    public class RgbColorClass : IRgbColor
    {
        public int Red { get; set; }
        public int Green { get; set; }
        public int Blue { get; set; }
    }

    public interface ISymbol { esriRasterOpCode ROP2 { get; set; } }
    public interface IMarkerSymbol { IColor Color { get; set; } double Size { get; set; } double Angle { get; set; } }
    public interface ISimpleMarkerSymbol : IMarkerSymbol { esriSimpleMarkerStyle Style { get; set; } }
    public interface IArrowMarkerSymbol : IMarkerSymbol { esriArrowMarkerStyle Style { get; set; } }
    public interface ILineSymbol { IColor Color { get; set; } double Width { get; set; } }
    public interface ISimpleLineSymbol : ILineSymbol { esriSimpleLineStyle Style { get; set; } }
    public interface ICartographicLineSymbol : ILineSymbol { }
    public interface ILineProperties { }
    public interface IFillSymbol { IColor Color { get; set; } ILineSymbol Outline { get; set; } }
    public interface ISimpleFillSymbol : IFillSymbol { esriSimpleFillStyle Style { get; set; } }
    public interface ITextSymbol { double Angle { get; set; } }

    public abstract class SymbolBase : ISymbol
    {
        public esriRasterOpCode ROP2 { get; set; } = esriRasterOpCode.esriROPCopyPen;
        public IColor Color { get; set; } = new RgbColorClass();
    }
    public class SimpleMarkerSymbolClass : SymbolBase, ISimpleMarkerSymbol
    {
        public double Size { get; set; } = 8;
        public double Angle { get; set; }
        public esriSimpleMarkerStyle Style { get; set; }
    }
    public class ArrowMarkerSymbolClass : SymbolBase, IArrowMarkerSymbol
    {
        public double Size { get; set; } = 8;
        public double Angle { get; set; }
        public esriArrowMarkerStyle Style { get; set; }
    }
    public class SimpleLineSymbolClass : SymbolBase, ISimpleLineSymbol
    {
        public double Width { get; set; } = 1;
        public esriSimpleLineStyle Style { get; set; }
    }
    public class CartographicLineSymbolClass : SymbolBase, ICartographicLineSymbol, ILineProperties
    {
        public double Width { get; set; } = 1;
    }
    public class SimpleFillSymbolClass : SymbolBase, ISimpleFillSymbol
    {
        public ILineSymbol Outline { get; set; } = new SimpleLineSymbolClass();
        public esriSimpleFillStyle Style { get; set; }
    }
    /// <summary>
    /// Holds only ROP2, Color and Angle; the ArcGIS text symbol also carries settings such as font,
    /// size and alignment.
    /// </summary>
    public class TextSymbolClass : SymbolBase, ITextSymbol
    {
        public double Angle { get; set; }  // degrees, counter-clockwise
    }

    // ---- line decorations (hold their elements; Draw draws nothing) ----
    public interface ILineDecorationElement { }
    public interface ISimpleLineDecorationElement : ILineDecorationElement
    {
        bool Rotate { get; set; }
        IMarkerSymbol MarkerSymbol { get; set; }
        void AddPosition(double position);
    }
    public class SimpleLineDecorationElementClass : ISimpleLineDecorationElement
    {
        readonly List<double> m_Positions = new List<double>();
        public bool Rotate { get; set; }
        public IMarkerSymbol MarkerSymbol { get; set; }
        public void AddPosition(double position) { m_Positions.Add(position); }
    }
    public interface ILineDecoration
    {
        void AddElement(ILineDecorationElement element);
        void Draw(int hDC, IDisplayTransformation transform, IGeometry geometry);
    }
    public class LineDecorationClass : ILineDecoration
    {
        readonly List<ILineDecorationElement> m_Elements = new List<ILineDecorationElement>();
        public void AddElement(ILineDecorationElement element) { m_Elements.Add(element); }
        public void Draw(int hDC, IDisplayTransformation transform, IGeometry geometry) { }
    }

    // ---- display transformation: map <-> device pixels ----
    public interface IDisplayTransformation
    {
        IPoint ToMapPoint(int x, int y);
        void FromMapPoint(IPoint mapPoint, out int x, out int y);
        double Rotation { get; set; }
    }

    // The view is held as centre, resolution (map units per pixel), rotation (degrees, positive
    // counter-clockwise on screen) and the device size in pixels. A map not shown in a control
    // uses an 800x600 device.
    public class DisplayTransformationClass : IDisplayTransformation
    {
        /// <summary>
        /// The scale here uses a fixed 96 dpi and treats one map unit as one metre; ArcGIS takes
        /// the device resolution and the map's units into account.
        /// </summary>
        const double MetresPerPixel = 0.0254 / 96;   // 96 dpi
        double m_CX, m_CY, m_Res;
        int m_W = 800, m_H = 600;
        internal event Action Changed;

        // a new device size keeps the centre and the scale
        internal void SetDeviceFrame(int width, int height)
        {
            if (width < 2 || height < 2 || (width == m_W && height == m_H)) return;
            m_W = width; m_H = height;
            Changed?.Invoke();
        }

        // the visible rectangle, unrotated, around the centre
        public IEnvelope VisibleBounds
        {
            get
            {
                IEnvelope env = new EnvelopeClass();
                env.PutCoords(m_CX - m_W * m_Res / 2, m_CY - m_H * m_Res / 2, m_CX + m_W * m_Res / 2, m_CY + m_H * m_Res / 2);
                return env;
            }
            set
            {
                if (value == null || value.IsEmpty) return;
                m_CX = (value.XMin + value.XMax) / 2;
                m_CY = (value.YMin + value.YMax) / 2;
                double res = Math.Max(value.Width / m_W, value.Height / m_H);   // fit into the device
                if (res > 0) m_Res = res;
                Changed?.Invoke();
            }
        }

        internal void CenterAt(double x, double y) { m_CX = x; m_CY = y; Changed?.Invoke(); }

        double m_Rot;
        public double Rotation { get { return m_Rot; } set { m_Rot = value; Changed?.Invoke(); } }

        // scale = visible width in map units / device width in metres = resolution / metres per pixel
        public double ScaleRatio
        {
            get { return m_Res / MetresPerPixel; }
            set { if (value > 0) { m_Res = value * MetresPerPixel; Changed?.Invoke(); } }
        }

        public IPoint ToMapPoint(int x, int y)
        {
            double sx = (x - m_W / 2.0) * m_Res, sy = (m_H / 2.0 - y) * m_Res;
            double a = -Rotation * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
            IPoint p = new PointClass();
            p.PutCoords(m_CX + sx * c - sy * s, m_CY + sx * s + sy * c);
            return p;
        }

        public void FromMapPoint(IPoint mapPoint, out int x, out int y)
        {
            double dx = mapPoint.X - m_CX, dy = mapPoint.Y - m_CY;
            double a = Rotation * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
            double sx = dx * c - dy * s, sy = dx * s + dy * c;
            double r = m_Res > 0 ? m_Res : 1;
            x = (int)Math.Round(m_W / 2.0 + sx / r);
            y = (int)Math.Round(m_H / 2.0 - sy / r);
        }
    }

    // ---- screen display: owns the transformation; drawing calls draw nothing ----
    public interface IScreenDisplay
    {
        IDisplayTransformation DisplayTransformation { get; }
        int hDC { get; }
        short ActiveCache { get; set; }
        void StartDrawing(int hDC, short cacheID);
        void FinishDrawing();
        void SetSymbol(ISymbol symbol);
        void DrawPoint(IGeometry geometry);
        void DrawPolyline(IGeometry geometry);
        void DrawPolygon(IGeometry geometry);
    }
    public class ScreenDisplayClass : IScreenDisplay
    {
        readonly DisplayTransformationClass m_Transform = new DisplayTransformationClass();
        internal DisplayTransformationClass Transform { get { return m_Transform; } }
        public IDisplayTransformation DisplayTransformation { get { return m_Transform; } }
        /// <summary>
        /// Always 0 here, whereas ArcGIS gives the device context handle of the display's window,
        /// so any hDC a caller takes from this display and passes on is 0.
        /// </summary>
        public int hDC { get { return 0; } }
        public short ActiveCache { get; set; }
        /// <summary>
        /// StartDrawing ignores its arguments and ActiveCache is only stored, whereas ArcGIS
        /// selects the cache that later drawing goes into.
        /// </summary>
        public void StartDrawing(int hDC, short cacheID) { }
        public void FinishDrawing() { }
        public void SetSymbol(ISymbol symbol) { }
        public void DrawPoint(IGeometry geometry) { }
        public void DrawPolyline(IGeometry geometry) { }
        public void DrawPolygon(IGeometry geometry) { }
    }

    // ---- selection tracker of an element (handles are not drawn) ----
    public interface ISelectionTracker
    {
        bool ShowHandles { get; set; }
        void Draw(IScreenDisplay display, int hDC, esriTrackerStyle style);
    }
    public class SelectionTrackerClass : ISelectionTracker
    {
        public bool ShowHandles { get; set; } = true;
        public void Draw(IScreenDisplay display, int hDC, esriTrackerStyle style) { }
    }

    // ---- feedbacks: drawing is plain, the moved geometry is computed ----
    public interface IDisplayFeedback
    {
        IScreenDisplay Display { get; set; }
        void MoveTo(IPoint point);
    }
    public interface IMovePolygonFeedback : IDisplayFeedback
    {
        void Start(IPolygon polygon, IPoint point);
        IPolygon Stop();
    }
    public interface ILineMovePointFeedback : IDisplayFeedback { }
    public interface IPolygonMovePointFeedback : IDisplayFeedback { }
    public interface IResizeEnvelopeFeedback : IDisplayFeedback { }

    // Start keeps a copy of the geometry and the start point; Stop returns the copy moved by
    // (last MoveTo point - start point).
    public abstract class MoveFeedbackBase : IDisplayFeedback
    {
        IGeometry m_Geometry;
        double m_X0, m_Y0, m_DX, m_DY;
        public IScreenDisplay Display { get; set; }
        protected void StartMove(IGeometry geometry, IPoint point)
        {
            m_Geometry = (IGeometry)((IClone)geometry).Clone();
            m_X0 = point.X; m_Y0 = point.Y; m_DX = m_DY = 0;
        }
        public void MoveTo(IPoint point) { m_DX = point.X - m_X0; m_DY = point.Y - m_Y0; }
        protected IGeometry StopMove()
        {
            IGeometry g = m_Geometry;
            m_Geometry = null;
            if (g != null) ((ITransform2D)g).Move(m_DX, m_DY);
            return g;
        }
    }
    public class MovePolygonFeedbackClass : MoveFeedbackBase, IMovePolygonFeedback
    {
        public void Start(IPolygon polygon, IPoint point) { StartMove(polygon, point); }
        public IPolygon Stop() { return (IPolygon)StopMove(); }
    }
    /// <summary>
    /// Offers no Start or Stop, unlike ArcGIS's move envelope feedback, which starts from an
    /// envelope and a point and returns the moved envelope; only Display and MoveTo can be used
    /// here.
    /// </summary>
    public class MoveEnvelopeFeedbackClass : MoveFeedbackBase { }
}
