/*
 * Static geometry helpers for ArcObjects points and lines. They measure distances between points,
 * lines and point-to-line, and compute a bearing in degrees clockwise from north. They also list
 * per-edge bearing and length for a polyline or polygon, and build new 3D points by extending a
 * line or projecting from a start point by angles and a length. The bearing and distance helpers
 * are reused inside the other methods, so their zero or null returns flow into the callers'
 * results. None of the methods keep state between calls.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.Display;

namespace IXVOTEC.MSRP.EditorFramework
{
    public static class SpatialGeoOpUtil
    {
        /// <summary>
        /// 可以解析二维、三维点之间距离计算，
        /// </summary>
        /// <param name="InPoint1"></param>
        /// <param name="InPoint2"></param>
        /// <returns></returns>
        public static double TwoPointDistance(IPoint InPoint1, IPoint InPoint2)
        {
            // A null or empty point on either side gives 0, so callers cannot tell missing input
            // from two coincident points; the GetPoint overloads rely on this to return null.
            if (InPoint1 == null) return 0;
            if (InPoint2 == null) return 0;
            if (InPoint2.IsEmpty) return 0;
            if (InPoint1.IsEmpty) return 0;

            // The length is read from a two-vertex polyline built from the points, not from a
            // coordinate formula.
            IPolyline PolyLineDis = new PolylineClass();
            PolyLineDis.FromPoint = InPoint1;
            PolyLineDis.ToPoint = InPoint2;
            return PolyLineDis.Length;

        }

        /// <summary>
        /// 求点到线的最近距离
        /// </summary>
        /// <param name="pSrcLine"></param>
        /// <param name="pPoint"></param>
        /// <returns></returns>
        public static double GetDistance(IPolyline pSrcLine, IPoint pPoint)
        {
            try
            {
                // Throws, and so returns 0, when pSrcLine is null or the cast fails.
                ICurve pCurve = (ICurve)pSrcLine;
                double dRealDistaneOnCurve = 0;
                double dDistanceFromCurve = 0;
                bool bRightSideOn = true;
                // In QueryPointAndDistance the fifth argument receives the distance along the
                // curve and the sixth the distance from it. The value returned is therefore the
                // nearest distance from pPoint to the line. esriNoExtension keeps the nearest
                // point on the line itself rather than on an extension of its ends.
                pCurve.QueryPointAndDistance(esriSegmentExtension.esriNoExtension, pPoint, false, new PointClass(), ref dDistanceFromCurve, ref dRealDistaneOnCurve, ref bRightSideOn);
                return dRealDistaneOnCurve;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        ///  求两点之间的距离
        /// </summary>
        /// <param name="pFromPoint"></param>
        /// <param name="pToPoint"></param>
        /// <returns></returns>
        public static double GetDistance(IPoint pFromPoint, IPoint pToPoint)
        {
            try
            {
                // This is a planar distance that ignores Z, e.g. (0,0) to (3,4) gives 5; a null
                // point throws and yields 0.
                return Math.Sqrt((pFromPoint.X - pToPoint.X) * (pFromPoint.X - pToPoint.X) + (pFromPoint.Y - pToPoint.Y) * (pFromPoint.Y - pToPoint.Y));
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 求线间距离
        /// </summary>
        /// <param name="pFromLine"></param>
        /// <param name="pToLine"></param>
        /// <returns></returns>
        public static double GetDistance(IPolyline pFromLine, IPolyline pToLine)
        {
            try
            {
                IRelationalOperator pRelOpt = (IRelationalOperator)pFromLine;
                // Lines that touch or cross are reported as 0 without asking the proximity
                // operator.
                if (!pRelOpt.Disjoint(pToLine))
                {
                    return 0;
                }
                IProximityOperator pProxiOpt = (IProximityOperator)pFromLine;
                return pProxiOpt.ReturnDistance(pToLine);
            }
            catch
            {
                // -1 marks a failed call, distinct from the 0 returned for touching lines.
                return -1;
            }
        }
        /// <summary>
        /// 两点间方位角：从正北方向为0开始按顺时针旋转360度   南北方向角
        /// </summary>
        /// <param name="pFromPoint"></param>
        /// <param name="pToPoint"></param>
        /// <returns></returns>
        public static double GetAzimuth(IPoint pFromPoint, IPoint pToPoint)
        {
            IVector3D pVector = new Vector3DClass();
            // The vector runs from pFromPoint to pToPoint, so the bearing is measured at the start
            // point looking toward the end point.
            pVector.XComponent = pToPoint.X - pFromPoint.X;
            pVector.YComponent = pToPoint.Y - pFromPoint.Y;
            if (!(double.IsNaN(pFromPoint.Z) || double.IsNaN(pToPoint.Z)))
            {
                pVector.ZComponent = pToPoint.Z - pToPoint.Z;
            }
            // Vector3D Azimuth is in radians; this converts it to degrees, so a vector of (1,1)
            // gives 45 and (1,-1) gives 135.
            return pVector.Azimuth * 180 / Math.PI;
        }

        public static SortedList<int, KeyValuePair<double,double>> CalcGeoAzimuthAndEdgeLength(IGeometry pCurGeo)
        {
            // Key i holds (azimuth, edge length) of the edge ending at vertex i.
            SortedList<int, KeyValuePair<double, double>> pSortList = new SortedList<int, KeyValuePair<double, double>>();
            try
            {
                // Any other geometry type returns the empty list.
                if ((!(pCurGeo is IPolyline)) && (!(pCurGeo is IPolygon))) return pSortList;
                // Vertex 0 has no incoming edge, so it gets a (0,0) placeholder and keys stay
                // aligned with vertex indices.
                pSortList.Add(0, new KeyValuePair<double, double>(0, 0));
                IPointCollection pPtCol = (IPointCollection)pCurGeo;
                // For a polygon the point collection includes the closing vertex, so the last
                // entry is the edge back to the first point.
                for (int i = 1; i < pPtCol.PointCount; i++)
                {
                    IPoint pFromPoint = pPtCol.get_Point(i - 1);
                    IPoint pToPoint = pPtCol.get_Point(i);
                    ////////////求方位角
                    double Azimuth = SpatialGeoOpUtil.GetAzimuth(pFromPoint, pToPoint);
                    ////////////求边长
                    double EdgeLength = SpatialGeoOpUtil.GetDistance(pFromPoint, pToPoint);
                    pSortList.Add(i, new KeyValuePair<double, double>(Azimuth, EdgeLength));
                }
                return pSortList;
            }
            catch (Exception)
            {
                // An exception part-way returns the entries built so far rather than an empty
                // list.
                return pSortList;
            }
        }

        /// <summary>
        /// 根据原始点的坐标延图形方向外推长度ExtendLen后所得点的坐标(直线)
        /// </summary>
        /// <param name="pPoint1">第一点</param>
        /// <param name="pPoint2">第二点</param>
        /// <param name="dblLength">需要外推的长度</param>
        /// <returns>外推后点的坐标</returns>
        public static IPoint GetPoint(IPoint pPoint1, IPoint pPoint2, double dblLength)
        {
            double doubleX = 0;
            double doubleY = 0;
            double doubleZ = 0;
            // This also returns 0 for null or empty points, so those cases end in the null return
            // below.
            double doubleLenth = TwoPointDistance(pPoint1, pPoint2);
            if (doubleLenth < 0.001) return null;
            // Scaling the unit direction by dblLength plus the segment length lands dblLength
            // beyond pPoint2. For example, (0,0) to (3,4) with dblLength 5 gives factor 10/5 and
            // the point (6,8). A negative dblLength moves back toward pPoint1.
            doubleX = pPoint1.X + (dblLength + doubleLenth) * (pPoint2.X - pPoint1.X) / doubleLenth; //(pPoint2.X-pPoint1.X)/doubleLenth需要外推点在x轴上的坐标
            doubleY = pPoint1.Y + (dblLength + doubleLenth) * (pPoint2.Y - pPoint1.Y) / doubleLenth; //(pPoint2.Y-pPoint1.Y)/doubleLenth需要外推点在Y轴上的坐标
            // This equals pPoint2.Z + dblLength*(pPoint2.Z-pPoint1.Z)/length, continuing the
            // slope; with Z 0 and 10 over length 5 and dblLength 5 it gives 20.
            doubleZ = ((dblLength + doubleLenth) * pPoint2.Z - dblLength * pPoint1.Z) / doubleLenth;//(pPoint2.Z-pPoint1.Z)/doubleLenth需要外推点在Z轴上的坐标
            IPoint pPoint = new PointClass();
            pPoint.X = doubleX;
            pPoint.Y = doubleY;
            pPoint.Z = doubleZ;
            return pPoint;
        }

        /// <summary>
        /// 根据原始点的坐标与,vertical angle ,horizontal angle,及外推长度ExtendLen所得点的坐标（椭圆曲面）
        /// </summary>
        /// <param name="pPoint1">startpoint</param>
        /// <param name="pPoint2"></param>
        /// <param name="alf">vertical angle</param>
        /// <param name="ExtendLen"></param>
        /// <returns></returns>
        public static IPoint GetPoint(IPoint pPoint1, IPoint pPoint2, double alf, double ExtendLen)
        {
            double doubleX = 0;
            double doubleY = 0;
            double doubleZ = 0;
            double doubleLenth = TwoPointDistance(pPoint1, pPoint2);
            // Unlike the previous overload, only an exact zero length returns null, not
            // near-coincident points.
            if (doubleLenth == 0) return null;
            doubleX = pPoint1.X + (ExtendLen + doubleLenth) * (pPoint2.X - pPoint1.X) / doubleLenth; //(pPoint2.X-pPoint1.X)/doubleLenth需要外推点在x轴上的坐标
            doubleY = pPoint1.Y + (ExtendLen + doubleLenth) * (pPoint2.Y - pPoint1.Y) / doubleLenth; //(pPoint2.Y-pPoint1.Y)/doubleLenth需要外推点在Y轴上的坐标

            //将度np转化为弧度（SystemDefinition）
            double doubleAlf = Math.PI * alf / 180;
            // Height rises from pPoint2 by ExtendLen times sin(alf); with alf 30 and ExtendLen 10
            // it adds 5.
            doubleZ = pPoint2.Z + ExtendLen * Math.Sin(doubleAlf);
            IPoint pPoint = new PointClass();
            pPoint.X = doubleX;
            pPoint.Y = doubleY;
            pPoint.Z = doubleZ;
            return pPoint;
        }

        /// <summary>
        /// 根据原始点的坐标与,Azimuth,及外推长度ExtendLen所得点的坐标（椭圆曲面）
        /// </summary>
        /// <param name="pPoint1"></param>
        /// <param name="pPoint2"></param>
        /// <param name="bta">horizontal angle</param>
        /// <param name="ExtendLen"></param>
        /// <returns></returns>
        public static IPoint GetPoint(IPoint pPoint1,IPoint pPoint2,double bta,double ExtendLen,bool Azimuth)
        {
            double doubleX = 0;
            double doubleY = 0;
            double doubleZ = 0;
            double doubleLenth = TwoPointDistance(pPoint1, pPoint2);
            if (doubleLenth == 0) return null;
            //求ne与距离的比值
            double d4 = Math.Sqrt(Math.Pow(pPoint2.X- pPoint1.X, 2.0) + Math.Pow(pPoint2.Y - pPoint1.Y, 2.0)) / doubleLenth;
            //求d4之中Z的值
            doubleZ = ((pPoint2.Z - pPoint1.Z) * ExtendLen) / doubleLenth + pPoint2.Z;
            // When Azimuth is true, bta is an absolute bearing clockwise from north. Sin feeds X
            // and cos feeds Y, so bta 90 moves toward +X.
            if (Azimuth)
            {
                double doubleBta = Math.PI * bta / 180;
                doubleX = pPoint2.X + ExtendLen * d4 * Math.Sin(doubleBta);
                doubleY = pPoint2.Y + ExtendLen * d4 * Math.Cos(doubleBta);
            }
            else
            {
                //求水平夹角
                double angle = 0;
                if (pPoint2.X - pPoint1.X >= 0 && pPoint2.Y - pPoint1.Y >= 0)
                {
                    if (pPoint2.X - pPoint1.X == 0)
                        angle = 0;
                    else
                        angle = 270 + Math.Atan(Math.Abs((pPoint2.Y - pPoint1.Y) / (pPoint2.X - pPoint1.X)));
                }
                else if (pPoint2.X - pPoint1.X <= 0 && pPoint2.Y - pPoint1.Y >= 0)
                {
                    if (pPoint2.Y - pPoint1.Y == 0)
                        angle = 90;
                    else
                        angle = Math.Atan(Math.Abs((pPoint2.X - pPoint1.X) / (pPoint2.Y - pPoint1.Y)));
                }
                else if (pPoint2.X - pPoint1.X <= 0 && pPoint2.Y - pPoint1.Y <= 0)
                {
                    if (pPoint2.X - pPoint1.X == 0)
                        angle = 180;
                    else
                        angle = 90 + Math.Atan(Math.Abs((pPoint2.Y - pPoint1.Y) / (pPoint2.X - pPoint1.X)));
                }
                else if (pPoint2.X - pPoint1.X >= 0 && pPoint2.Y - pPoint1.Y <= 0)
                {
                    if (pPoint2.Y - pPoint1.Y == 0)
                        angle = 270;
                    else
                        angle = 180 + Math.Atan(Math.Abs((pPoint2.X - pPoint1.X) / (pPoint2.Y - pPoint1.Y)));
                }
            
                //确点的坐标和需要外推点的坐标与X轴的位置关系
                double intAngle = Math.PI * (GetAzimuth(pPoint1, pPoint2) + bta) / 180;
                doubleX = pPoint2.X + ExtendLen * d4 * Math.Sin(intAngle);
                doubleY = pPoint2.Y + ExtendLen * d4 * Math.Cos(intAngle);
            }

            IPoint pPoint = new PointClass();
            pPoint.X = doubleX;
            pPoint.Y = doubleY;
            pPoint.Z = doubleZ;
            return pPoint;
        }

        /// <summary>
        /// 根据原始点的坐标与,vertical angle ,horizontal angle,及外推长度ExtendLen所得点的坐标（椭圆曲面）
        /// </summary>
        /// <param name="pStartPoint">原始点的坐标</param>
        /// <param name="alf">vertical angle</param>
        /// <param name="bta">horizontal angle</param>
        /// <param name="ExtendLen">外推长度</param>
        /// <returns>外推后点的坐标</returns>
        public static IPoint GetPoint(IPoint pStartPoint, double alf, double bta, double ExtendLen)
        {
            double doubleX = 0;
            double doubleY = 0;
            double doubleZ = 0;

            //将度np转化为弧度（SystemDefinition）
            double doubleAlf = Math.PI * alf / 180;
            double doubleBta = Math.PI * bta / 180;

            // This is a spherical-to-Cartesian step with alf as elevation and bta as a bearing
            // from north. The horizontal share is ExtendLen*cos(alf), e.g. alf 0, bta 90 and
            // ExtendLen 10 moves the point 10 in +X with Z unchanged.
            doubleX = pStartPoint.X + ExtendLen * Math.Cos(doubleAlf) * Math.Sin(doubleBta);
            doubleY = pStartPoint.Y + ExtendLen * Math.Cos(doubleAlf) * Math.Cos(doubleBta);
            doubleZ = pStartPoint.Z + ExtendLen * Math.Sin(doubleAlf);
            IPoint pPoint = new PointClass();
            pPoint.X = doubleX;
            pPoint.Y = doubleY;
            pPoint.Z = doubleZ;
            return pPoint;
        }

        /// <summary>
        /// 根据原始点的坐标与,vertical angle ,horizontal angle,及已知高度所得点的坐标（椭圆曲面）
        /// </summary>
        /// <param name="pStartPoint">原始点的坐标</param>
        /// <param name="alf">vertical angle</param>
        /// <param name="bta">horizontal angle</param>
        /// <param name="h1">height</param>
        /// <returns>外推后点的坐标</returns>
        public static IPoint GetPoint(IPoint pStartPoint, double alf, double bta, double h1, bool isZvalue)
        {
            double doubleX = 0;
            double doubleY = 0;
            double doubleZ = 0;

            //将度np转化为弧度（SystemDefinition）
            double doubleAlf = Math.PI * alf / 180;
            double doubleBta = Math.PI * bta / 180;

            // The horizontal distance needed to climb from the start Z to h1 at elevation alf is
            // (h1-Z)/tan(alf); with Z 0, h1 10 and alf 45 that is 10. An alf of 0 divides by zero
            // and gives infinite coordinates.
            doubleX = pStartPoint.X + (h1 - pStartPoint.Z) / Math.Tan(doubleAlf) * Math.Sin(doubleBta);
            doubleY = pStartPoint.Y + (h1 - pStartPoint.Z) / Math.Tan(doubleAlf) * Math.Cos(doubleBta);
            // Z is set directly to the target height rather than computed.
            doubleZ = h1;
            IPoint pPoint = new PointClass();
            pPoint.X = doubleX;
            pPoint.Y = doubleY;
            pPoint.Z = doubleZ;
            return pPoint;
        }




    }
}
