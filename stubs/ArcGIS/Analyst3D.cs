// Stand-in for ArcGIS Engine (ESRI.ArcGIS.Analyst3D), written from its caller AOMapOpUtil.GetZFromRasterLayer:
// a raster surface (RasterSurfaceClass.PutRaster) whose ISurface.get_Z interpolates the raster's grid.
using System;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Analyst3D
{
    public interface IRasterSurface
    {
        void PutRaster(IRaster pRaster, int iBand);
    }

    public class RasterSurfaceClass : IRasterSurface, ISurface
    {
        private Raster m_raster;

        public void PutRaster(IRaster pRaster, int iBand)
        {
            if (iBand != 0) throw new ArgumentOutOfRangeException("iBand", "The raster has one band (0).");
            m_raster = (Raster)pRaster;
        }

        /// <summary>Bilinear interpolation between the four nearest cell centres (clamped to the outer
        /// centres near the edge); NaN outside the raster or next to a NoData cell.</summary>
        public double get_Z(double X, double Y)
        {
            Raster r = m_raster;
            if (r == null) throw new InvalidOperationException("No raster: call PutRaster first.");
            if (X < r.Left || X > r.Left + r.Cols * r.CellSize || Y > r.Top || Y < r.Top - r.Rows * r.CellSize) return double.NaN;
            double fc = Math.Max(0, Math.Min(r.Cols - 1, (X - r.Left) / r.CellSize - 0.5));
            double fr = Math.Max(0, Math.Min(r.Rows - 1, (r.Top - Y) / r.CellSize - 0.5));
            int c0 = Math.Min((int)Math.Floor(fc), Math.Max(0, r.Cols - 2)), r0 = Math.Min((int)Math.Floor(fr), Math.Max(0, r.Rows - 2));
            int c1 = Math.Min(c0 + 1, r.Cols - 1), r1 = Math.Min(r0 + 1, r.Rows - 1);
            double tc = fc - c0, tr = fr - r0;
            double z00 = r.Values[r0, c0], z01 = r.Values[r0, c1], z10 = r.Values[r1, c0], z11 = r.Values[r1, c1];
            foreach (double z in new[] { z00, z01, z10, z11 })
                if (double.IsNaN(z) || z == r.NoData) return double.NaN;
            return (z00 * (1 - tc) + z01 * tc) * (1 - tr) + (z10 * (1 - tc) + z11 * tc) * tr;
        }
    }
}
