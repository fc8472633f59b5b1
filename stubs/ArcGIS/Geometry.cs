// Stand-in for ArcGIS Engine (ESRI.ArcGIS.Geometry), written from the framework's callers:
// points, polylines, polygons and envelopes with the measures the editor computes from them
// (length, signed area, centroid, distance, hit test, point-and-distance on a curve, simplify,
// close/orient, 2D transforms, azimuth of a vector). Planar, single-part geometry: a polyline is
// one path and a polygon one ring (the sample data and the vertex panel use no multi-part shapes).
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Geometry
{
    public enum esriGeometryType
    {
        esriGeometryPoint = 1, esriGeometryPolyline = 3, esriGeometryPolygon = 4,
        esriGeometryEnvelope = 5, esriGeometryPath = 6
    }

    public enum esriGeometryHitPartType
    {
        esriGeometryPartVertex = 1, esriGeometryPartEndpoint = 3, esriGeometryPartBoundary = 4
    }

    /// <summary>
    /// Only esriNoExtension exists in this stub, so QueryPointAndDistance always finds the nearest
    /// point on the curve itself. ArcGIS also defines values that extend the end segments along
    /// their tangents, and this stub has no way to express them.
    /// </summary>
    public enum esriSegmentExtension { esriNoExtension = 0 }

    #region Interfaces

    public interface IGeometry
    {
        esriGeometryType GeometryType { get; }
        IEnvelope Envelope { get; }
        bool IsEmpty { get; }
    }

    public interface IPoint : IGeometry
    {
        double X { get; set; }
        double Y { get; set; }
        double Z { get; set; }
        void PutCoords(double x, double y);
    }

    public interface IEnvelope : IGeometry
    {
        double XMin { get; set; }
        double YMin { get; set; }
        double XMax { get; set; }
        double YMax { get; set; }
        double Width { get; set; }
        double Height { get; set; }
        void PutCoords(double xMin, double yMin, double xMax, double yMax);
        void CenterAt(IPoint p);
        void Expand(double dx, double dy, bool asRatio);
        void Union(IEnvelope inEnvelope);
    }

    public interface ICurve : IGeometry
    {
        double Length { get; }
        IPoint FromPoint { get; set; }
        IPoint ToPoint { get; set; }
        bool IsClosed { get; }
        void ReverseOrientation();
        void QueryPointAndDistance(esriSegmentExtension extension, IPoint inPoint, bool asRatio, IPoint outPoint,
            ref double distanceAlongCurve, ref double distanceFromCurve, ref bool bRightSide);
    }

    public interface IPolyline : ICurve { }

    public interface IPolygon : ICurve
    {
        void Close();
        void SimplifyPreserveFromTo();
    }

    /// <summary>Vertices of a polyline or polygon. Points are copied in and out, as in ArcGIS.</summary>
    public interface IPointCollection
    {
        int PointCount { get; }
        IPoint get_Point(int i);
        /// <summary>before/after: a vertex index (int) or Type.Missing; neither appends.</summary>
        void AddPoint(IPoint inPoint, ref object before, ref object after);
        void UpdatePoint(int i, IPoint p);
        void RemovePoints(int index, int count);
    }

    public interface ISegmentCollection
    {
        void SetRectangle(IEnvelope envelope);
    }

    public interface IArea
    {
        double Area { get; }
        IPoint Centroid { get; }
    }

    public interface IProximityOperator
    {
        double ReturnDistance(IGeometry other);
    }

    public interface IRelationalOperator
    {
        bool Disjoint(IGeometry other);
    }

    public interface IHitTest
    {
        bool HitTest(IPoint QueryPoint, double searchRadius, esriGeometryHitPartType geometryPart, IPoint hitPoint,
            ref double hitDistance, ref int hitPartIndex, ref int hitSegmentIndex, ref bool bRightSide);
    }

    public interface ITopologicalOperator
    {
        IGeometry Boundary { get; }
        void Simplify();
    }

    public interface ITopologicalOperator2 : ITopologicalOperator
    {
        bool IsKnownSimple { get; set; }
    }

    /// <summary>Angles in radians, counter-clockwise.</summary>
    public interface ITransform2D
    {
        void Move(double dx, double dy);
        void Rotate(IPoint Origin, double rotationAngle);
    }

    public interface IZAware
    {
        bool ZAware { get; set; }
    }

    public interface IZ
    {
        void SetConstantZ(double zLevel);
    }

    public interface IVector3D
    {
        double XComponent { get; set; }
        double YComponent { get; set; }
        double ZComponent { get; set; }
        /// <summary>Radians clockwise from north (+Y), in [0, 2π).</summary>
        double Azimuth { get; }
    }

    #endregion

    /// <summary>A straight segment between two vertices; Index is the segment's index in its part.</summary>
    internal struct Seg
    {
        public PointClass A, B;
        public int Index;
        public Seg(PointClass a, PointClass b, int index) { A = a; B = b; Index = index; }

        public double Length { get { return Math.Sqrt((B.X - A.X) * (B.X - A.X) + (B.Y - A.Y) * (B.Y - A.Y)); } }

        /// <summary>Distance from (x, y) to the segment; t is the nearest point's position (0 = A, 1 = B).</summary>
        public double Nearest(double x, double y, out double t)
        {
            double dx = B.X - A.X, dy = B.Y - A.Y, len2 = dx * dx + dy * dy;
            t = len2 > 0 ? Math.Max(0, Math.Min(1, ((x - A.X) * dx + (y - A.Y) * dy) / len2)) : 0;
            double px = A.X + t * dx - x, py = A.Y + t * dy - y;
            return Math.Sqrt(px * px + py * py);
        }

        public double Nearest(PointClass p) { double t; return Nearest(p.X, p.Y, out t); }

        public PointClass At(double t)
        {
            return new PointClass { X = A.X + t * (B.X - A.X), Y = A.Y + t * (B.Y - A.Y), Z = A.Z + t * (B.Z - A.Z) };
        }

        /// <summary>True when (x, y) lies to the right of the direction A -> B.</summary>
        public bool RightOf(double x, double y) { return Cross(A, B, x, y) < 0; }

        private static double Cross(PointClass a, PointClass b, double x, double y)
        {
            return (b.X - a.X) * (y - a.Y) - (b.Y - a.Y) * (x - a.X);
        }

        public static double Distance(Seg s, Seg o)
        {
            double d1 = Cross(o.A, o.B, s.A.X, s.A.Y), d2 = Cross(o.A, o.B, s.B.X, s.B.Y);
            double d3 = Cross(s.A, s.B, o.A.X, o.A.Y), d4 = Cross(s.A, s.B, o.B.X, o.B.Y);
            if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
                return 0;   // proper crossing; touching cases give 0 below
            return Math.Min(Math.Min(s.Nearest(o.A), s.Nearest(o.B)), Math.Min(o.Nearest(s.A), o.Nearest(s.B)));
        }
    }

    /// <summary>What every geometry shares: envelope, copies, transforms, distance, disjointness, hit test.</summary>
    public abstract class GeometryBase : IGeometry, IClone, IZAware, ITransform2D, IProximityOperator, IRelationalOperator, IHitTest
    {
        public abstract esriGeometryType GeometryType { get; }
        public abstract bool IsEmpty { get; }
        public bool ZAware { get; set; }
        public abstract IClone Clone();

        /// <summary>The vertices in order (an envelope gives its closed corner ring).</summary>
        internal abstract List<PointClass> Vertices();
        /// <summary>Applies a change to every vertex.</summary>
        internal virtual void Apply(Action<PointClass> change) { foreach (PointClass p in Vertices()) change(p); }
        internal virtual bool IsArea { get { return false; } }
        /// <summary>Vertex indexes that count as end points for a hit test (a ring's or point's start).</summary>
        internal virtual IEnumerable<int> EndpointIndexes(int count) { yield return 0; }

        internal static bool SameXY(IPoint a, IPoint b) { return a.X == b.X && a.Y == b.Y; }

        /// <summary>Segments between consecutive vertices; an area's ring is closed; a lone vertex is a zero-length segment.</summary>
        internal List<Seg> Segments()
        {
            List<PointClass> v = Vertices();
            var segs = new List<Seg>();
            for (int i = 0; i + 1 < v.Count; i++) segs.Add(new Seg(v[i], v[i + 1], i));
            if (v.Count == 1) segs.Add(new Seg(v[0], v[0], 0));
            else if (IsArea && v.Count > 2 && !SameXY(v[0], v[v.Count - 1])) segs.Add(new Seg(v[v.Count - 1], v[0], v.Count - 1));
            return segs;
        }

        /// <summary>Point in area by ray casting (areas only).</summary>
        internal bool ContainsXY(double x, double y)
        {
            bool inside = false;
            foreach (Seg s in Segments())
            {
                if ((s.A.Y > y) != (s.B.Y > y) && x < s.A.X + (y - s.A.Y) * (s.B.X - s.A.X) / (s.B.Y - s.A.Y))
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>Shortest planar distance; 0 when they touch, cross or one area holds the other; NaN if one is empty.</summary>
        internal static double Distance(GeometryBase a, GeometryBase b)
        {
            if (a.IsEmpty || b.IsEmpty) return double.NaN;
            if (a.IsArea && b.Vertices().Exists(p => a.ContainsXY(p.X, p.Y))) return 0;
            if (b.IsArea && a.Vertices().Exists(p => b.ContainsXY(p.X, p.Y))) return 0;
            double best = double.MaxValue;
            List<Seg> sb = b.Segments();
            foreach (Seg s in a.Segments())
                foreach (Seg o in sb)
                    best = Math.Min(best, Seg.Distance(s, o));
            return best;
        }

        private static GeometryBase Of(IGeometry g)
        {
            var gb = g as GeometryBase;
            if (gb == null) throw new ArgumentException("Not a geometry of this library.", "other");
            return gb;
        }

        public IEnvelope Envelope
        {
            get
            {
                var env = new EnvelopeClass();
                foreach (PointClass p in Vertices()) env.Include(p.X, p.Y);
                return env;
            }
        }

        public double ReturnDistance(IGeometry other)
        {
            double d = Distance(this, Of(other));
            return double.IsNaN(d) ? 0 : d;
        }

        public bool Disjoint(IGeometry other) { return !(Distance(this, Of(other)) <= 0); }

        public void Move(double dx, double dy) { Apply(p => { p.X += dx; p.Y += dy; }); }

        public void Rotate(IPoint Origin, double rotationAngle)
        {
            double ox = Origin.X, oy = Origin.Y, c = Math.Cos(rotationAngle), s = Math.Sin(rotationAngle);
            Apply(p =>
            {
                double x = p.X - ox, y = p.Y - oy;
                p.X = ox + x * c - y * s;
                p.Y = oy + x * s + y * c;
            });
        }

        /// <summary>Nearest vertex / end point / boundary point within searchRadius. For a vertex or end point,
        /// hitSegmentIndex is the vertex index; for the boundary, the segment index. Single part: hitPartIndex = 0.</summary>
        public bool HitTest(IPoint QueryPoint, double searchRadius, esriGeometryHitPartType geometryPart, IPoint hitPoint,
            ref double hitDistance, ref int hitPartIndex, ref int hitSegmentIndex, ref bool bRightSide)
        {
            if (IsEmpty || QueryPoint == null || QueryPoint.IsEmpty) return false;
            double qx = QueryPoint.X, qy = QueryPoint.Y, best = double.MaxValue;
            int bestIndex = -1;
            bool right = false;
            PointClass found = null;
            List<PointClass> v = Vertices();
            switch (geometryPart)
            {
                case esriGeometryHitPartType.esriGeometryPartVertex:
                case esriGeometryHitPartType.esriGeometryPartEndpoint:
                    IEnumerable<int> indexes = geometryPart == esriGeometryHitPartType.esriGeometryPartEndpoint
                        ? EndpointIndexes(v.Count) : AllIndexes(v.Count);
                    foreach (int i in indexes)
                    {
                        double d = Math.Sqrt((v[i].X - qx) * (v[i].X - qx) + (v[i].Y - qy) * (v[i].Y - qy));
                        if (d < best) { best = d; bestIndex = i; found = v[i]; }
                    }
                    break;
                case esriGeometryHitPartType.esriGeometryPartBoundary:
                    if (GeometryType == esriGeometryType.esriGeometryPoint) return false;
                    foreach (Seg s in Segments())
                    {
                        double t, d = s.Nearest(qx, qy, out t);
                        if (d < best) { best = d; bestIndex = s.Index; found = s.At(t); right = s.RightOf(qx, qy); }
                    }
                    break;
                default:
                    return false;
            }
            if (found == null || best > searchRadius) return false;
            if (hitPoint != null) { hitPoint.PutCoords(found.X, found.Y); hitPoint.Z = found.Z; }
            hitDistance = best;
            hitPartIndex = 0;
            hitSegmentIndex = bestIndex;
            bRightSide = right;
            return true;
        }

        private static IEnumerable<int> AllIndexes(int count) { for (int i = 0; i < count; i++) yield return i; }
    }

    public class PointClass : GeometryBase, IPoint
    {
        public double X { get; set; } = double.NaN;
        public double Y { get; set; } = double.NaN;
        public double Z { get; set; } = double.NaN;

        public override esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryPoint; } }
        public override bool IsEmpty { get { return double.IsNaN(X) || double.IsNaN(Y); } }
        public void PutCoords(double x, double y) { X = x; Y = y; }

        internal static PointClass From(IPoint p) { return new PointClass { X = p.X, Y = p.Y, Z = p.Z }; }
        internal PointClass Copy() { var c = From(this); c.ZAware = ZAware; return c; }
        public override IClone Clone() { return Copy(); }
        internal override List<PointClass> Vertices() { return IsEmpty ? new List<PointClass>() : new List<PointClass> { this }; }
    }

    /// <summary>A path of vertices: the shared part of polylines and polygons.</summary>
    public abstract class CurveBase : GeometryBase, ICurve, IPointCollection, IZ, ITopologicalOperator2
    {
        internal readonly List<PointClass> m_points = new List<PointClass>();

        public override bool IsEmpty { get { return m_points.Count == 0; } }
        internal override List<PointClass> Vertices() { return m_points; }
        public bool IsKnownSimple { get; set; }
        public abstract IGeometry Boundary { get; }

        protected T CopyTo<T>(T c) where T : CurveBase
        {
            foreach (PointClass p in m_points) c.m_points.Add(p.Copy());
            c.ZAware = ZAware;
            c.IsKnownSimple = IsKnownSimple;
            return c;
        }

        #region IPointCollection
        public int PointCount { get { return m_points.Count; } }
        public IPoint get_Point(int i) { return m_points[i].Copy(); }

        public void AddPoint(IPoint inPoint, ref object before, ref object after)
        {
            int at = m_points.Count;
            if (before is int) at = (int)before;
            else if (after is int) at = (int)after + 1;
            m_points.Insert(at, PointClass.From(inPoint));
            IsKnownSimple = false;
        }

        public void UpdatePoint(int i, IPoint p) { m_points[i] = PointClass.From(p); IsKnownSimple = false; }
        public void RemovePoints(int index, int count) { m_points.RemoveRange(index, count); IsKnownSimple = false; }
        #endregion

        #region ICurve
        public double Length
        {
            get
            {
                double len = 0;
                foreach (Seg s in Segments()) len += s.Length;
                return len;
            }
        }

        public IPoint FromPoint
        {
            get { return IsEmpty ? new PointClass() : m_points[0].Copy(); }
            set { if (IsEmpty) m_points.Add(PointClass.From(value)); else m_points[0] = PointClass.From(value); }
        }

        public IPoint ToPoint
        {
            get { return IsEmpty ? new PointClass() : m_points[m_points.Count - 1].Copy(); }
            set { if (m_points.Count < 2) m_points.Add(PointClass.From(value)); else m_points[m_points.Count - 1] = PointClass.From(value); }
        }

        public bool IsClosed { get { return m_points.Count > 1 && SameXY(m_points[0], m_points[m_points.Count - 1]); } }

        public void ReverseOrientation() { m_points.Reverse(); }

        /// <summary>Nearest point on the curve to inPoint: its distance along the curve (or ratio of the length),
        /// its distance from inPoint, and whether inPoint lies right of the curve's direction there.</summary>
        public void QueryPointAndDistance(esriSegmentExtension extension, IPoint inPoint, bool asRatio, IPoint outPoint,
            ref double distanceAlongCurve, ref double distanceFromCurve, ref bool bRightSide)
        {
            List<Seg> segs = Segments();
            if (segs.Count == 0) throw new InvalidOperationException("The curve is empty.");
            double cum = 0, best = double.MaxValue, along = 0;
            PointClass nearest = null;
            foreach (Seg s in segs)
            {
                double t, d = s.Nearest(inPoint.X, inPoint.Y, out t);
                if (d < best)
                {
                    best = d;
                    along = cum + t * s.Length;
                    nearest = s.At(t);
                    bRightSide = s.RightOf(inPoint.X, inPoint.Y);
                }
                cum += s.Length;
            }
            distanceAlongCurve = asRatio && cum > 0 ? along / cum : along;
            distanceFromCurve = best;
            if (outPoint == null) throw new ArgumentNullException("outPoint");   // the caller creates the point, as in ArcGIS
            outPoint.PutCoords(nearest.X, nearest.Y); outPoint.Z = nearest.Z;
        }
        #endregion

        public void SetConstantZ(double zLevel) { foreach (PointClass p in m_points) p.Z = zLevel; }

        /// <summary>Drops repeated consecutive vertices (zero-length segments). Self-intersections are not resolved.</summary>
        public virtual void Simplify()
        {
            for (int i = m_points.Count - 1; i > 0; i--)
                if (SameXY(m_points[i], m_points[i - 1])) m_points.RemoveAt(i);
            IsKnownSimple = true;
        }
    }

    public class PolylineClass : CurveBase, IPolyline
    {
        public override esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryPolyline; } }
        public override IClone Clone() { return CopyTo(new PolylineClass()); }

        internal override IEnumerable<int> EndpointIndexes(int count)
        {
            yield return 0;
            if (count > 1) yield return count - 1;
        }

        /// <summary>A polyline's boundary is a multipoint, which this library does not model.</summary>
        public override IGeometry Boundary { get { throw new NotSupportedException("Polyline boundary (a multipoint) is not modelled."); } }
    }

    /// <summary>One ring. Area is positive for a clockwise ring (ArcGIS exterior ring orientation).</summary>
    public class PolygonClass : CurveBase, IPolygon, IArea, ISegmentCollection
    {
        public override esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryPolygon; } }
        internal override bool IsArea { get { return true; } }
        public override IClone Clone() { return CopyTo(new PolygonClass()); }

        public void Close() { if (m_points.Count > 1 && !IsClosed) m_points.Add(m_points[0].Copy()); }

        /// <summary>Closes the ring and makes it clockwise; the start vertex stays the start.</summary>
        public override void Simplify()
        {
            base.Simplify();
            Close();
            if (Area < 0) ReverseOrientation();
        }

        public void SimplifyPreserveFromTo() { Simplify(); }

        /// <summary>The ring as a closed polyline.</summary>
        public override IGeometry Boundary
        {
            get
            {
                var line = new PolylineClass { ZAware = ZAware };
                foreach (Seg s in Segments()) line.m_points.Add(s.A.Copy());
                if (m_points.Count > 1) line.m_points.Add(m_points[0].Copy());
                return line;
            }
        }

        /// <summary>Twice the anticlockwise-positive signed area (shoelace sum), taken about the first vertex:
        /// projected coordinates (~1e7) would otherwise cancel away the digits of a small ring.</summary>
        private double Shoelace()
        {
            double sum = 0;
            if (m_points.Count == 0) return sum;
            double ox = m_points[0].X, oy = m_points[0].Y;
            foreach (Seg s in Segments()) sum += (s.A.X - ox) * (s.B.Y - oy) - (s.B.X - ox) * (s.A.Y - oy);
            return sum;
        }

        public double Area { get { return -Shoelace() / 2; } }

        public IPoint Centroid
        {
            get
            {
                double a2 = Shoelace(), cx = 0, cy = 0;
                if (Math.Abs(a2) < 1e-12)   // degenerate ring: mean of its vertices
                {
                    foreach (PointClass p in m_points) { cx += p.X; cy += p.Y; }
                    return m_points.Count == 0 ? new PointClass() : new PointClass { X = cx / m_points.Count, Y = cy / m_points.Count };
                }
                double ox = m_points[0].X, oy = m_points[0].Y;
                foreach (Seg s in Segments())
                {
                    double ax = s.A.X - ox, ay = s.A.Y - oy, bx = s.B.X - ox, by = s.B.Y - oy;
                    double cross = ax * by - bx * ay;
                    cx += (ax + bx) * cross;
                    cy += (ay + by) * cross;
                }
                return new PointClass { X = ox + cx / (3 * a2), Y = oy + cy / (3 * a2) };
            }
        }

        /// <summary>Replaces the ring by the envelope's corners, clockwise from the lower left.</summary>
        public void SetRectangle(IEnvelope envelope)
        {
            var corners = new EnvelopeClass();
            corners.PutCoords(envelope.XMin, envelope.YMin, envelope.XMax, envelope.YMax);
            m_points.Clear();
            m_points.AddRange(corners.Vertices());
            IsKnownSimple = true;
        }
    }

    public class EnvelopeClass : GeometryBase, IEnvelope, IArea
    {
        public double XMin { get; set; } = double.NaN;
        public double YMin { get; set; } = double.NaN;
        public double XMax { get; set; } = double.NaN;
        public double YMax { get; set; } = double.NaN;

        public override esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryEnvelope; } }
        public override bool IsEmpty { get { return double.IsNaN(XMin) || double.IsNaN(YMin) || double.IsNaN(XMax) || double.IsNaN(YMax); } }
        internal override bool IsArea { get { return true; } }

        public override IClone Clone() { return new EnvelopeClass { XMin = XMin, YMin = YMin, XMax = XMax, YMax = YMax, ZAware = ZAware }; }

        internal override List<PointClass> Vertices()
        {
            if (IsEmpty) return new List<PointClass>();
            return new List<PointClass>
            {
                new PointClass { X = XMin, Y = YMin }, new PointClass { X = XMin, Y = YMax },
                new PointClass { X = XMax, Y = YMax }, new PointClass { X = XMax, Y = YMin }, new PointClass { X = XMin, Y = YMin }
            };
        }

        /// <summary>Transforms the corners, then takes their bounds.</summary>
        internal override void Apply(Action<PointClass> change)
        {
            List<PointClass> corners = Vertices();
            XMin = YMin = XMax = YMax = double.NaN;
            foreach (PointClass p in corners) { change(p); Include(p.X, p.Y); }
        }

        internal void Include(double x, double y)
        {
            if (IsEmpty) { XMin = XMax = x; YMin = YMax = y; return; }
            XMin = Math.Min(XMin, x); XMax = Math.Max(XMax, x);
            YMin = Math.Min(YMin, y); YMax = Math.Max(YMax, y);
        }

        /// <summary>Setting Width or Height keeps the centre.</summary>
        public double Width
        {
            get { return XMax - XMin; }
            set { double c = (XMin + XMax) / 2; XMin = c - value / 2; XMax = c + value / 2; }
        }

        public double Height
        {
            get { return YMax - YMin; }
            set { double c = (YMin + YMax) / 2; YMin = c - value / 2; YMax = c + value / 2; }
        }

        public void PutCoords(double xMin, double yMin, double xMax, double yMax)
        {
            XMin = Math.Min(xMin, xMax); XMax = Math.Max(xMin, xMax);
            YMin = Math.Min(yMin, yMax); YMax = Math.Max(yMin, yMax);
        }

        public void CenterAt(IPoint p)
        {
            double w = Width, h = Height;
            PutCoords(p.X - w / 2, p.Y - h / 2, p.X + w / 2, p.Y + h / 2);
        }

        /// <summary>asRatio: scale width/height by dx/dy about the centre; otherwise grow each side by dx/dy.</summary>
        public void Expand(double dx, double dy, bool asRatio)
        {
            if (asRatio) { Width = Width * dx; Height = Height * dy; }
            else { XMin -= dx; XMax += dx; YMin -= dy; YMax += dy; }
        }

        public void Union(IEnvelope inEnvelope)
        {
            if (inEnvelope == null || inEnvelope.IsEmpty) return;
            Include(inEnvelope.XMin, inEnvelope.YMin);
            Include(inEnvelope.XMax, inEnvelope.YMax);
        }

        public double Area { get { return IsEmpty ? 0 : Width * Height; } }
        public IPoint Centroid { get { return IsEmpty ? new PointClass() : new PointClass { X = (XMin + XMax) / 2, Y = (YMin + YMax) / 2 }; } }
    }

    public class Vector3DClass : IVector3D
    {
        public double XComponent { get; set; }
        public double YComponent { get; set; }
        public double ZComponent { get; set; }

        public double Azimuth
        {
            get
            {
                if (XComponent == 0 && YComponent == 0) return 0;
                double a = Math.Atan2(XComponent, YComponent);
                return a < 0 ? a + 2 * Math.PI : a;
            }
        }
    }
}
