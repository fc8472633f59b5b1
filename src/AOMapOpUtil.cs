/*
 * Static ArcObjects helpers for the editor. They find or recreate a named SDE version, falling
 * back to a SQL stored procedure when ArcObjects cannot delete the old one. They also find the
 * workspace behind a map's first feature layer, check an SDE connection and reopen it, load a
 * raster dataset as a hidden layer and read surface Z values from it, and draw, add or briefly
 * flash geometries on an active view. GetVersionedWorkspace is the only helper that calls another
 * one here (DeleteSdeVersionBySQL). Most helpers log exceptions through the first event logger and
 * return null, false or 0. DrawPoint and DrawGraphicElement let exceptions propagate, and
 * FlashGeometry and the reconnect check swallow them without logging.
 */
using System;
using System.Drawing;

namespace IXVOTEC.MSRP.EditorFramework
{
    #region AO常用操作类
    public static class AOMapOpUtil
    {
        #region 常量定义
        public const string CSDEDefaultVersionShortName = "DEFAULT";//SDE工作空间的DEFAULT版本的名称
        #endregion

        /// <summary>
        /// 取得基态矿图SDE工作空间
        /// </summary>
        /// <returns>返回获取的基态矿图SDE工作空间，如果取得不成功，返回为Null</returns>
        internal static ESRI.ArcGIS.Geodatabase.IWorkspace GetDefaultWorkspace()
        {
            try
            {
                return null;
            }
            catch (Exception ex)
            {
                MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return null;
            }
        }
        
        /// <summary>
        /// 根据一个版本全名称取得最新的工作空间
        /// </summary>
        /// <param name="pDefaultWorkspace">指定的默认SDE工作空间</param>
        /// <param name="VersionShortName">版本短名，注意只能是英文名称</param>
        /// <param name="VersionOwner">版本的Owner</param>
        /// <param name="DeleteOld">如果存在老的该SDE工作空间版本，是否删除</param>
        /// <returns>返回指定的SDE工作空间</returns>
        internal static ESRI.ArcGIS.Geodatabase.IWorkspace GetVersionedWorkspace(ESRI.ArcGIS.Geodatabase.IWorkspace pDefaultWorkspace, string VersionShortName, string VersionOwner, bool DeleteOld)
        {
            try
            {
                // Version names are compared in OWNER.NAME form, uppercased on both sides. For
                // example, owner "sde" and short name "edit1" give "SDE.EDIT1", which matches a
                // listed version named "sde.Edit1".
                string CombinedVersionName = VersionOwner.ToUpper() + "." + VersionShortName.ToUpper();//SDE工作空间版本的全名称
                // If the workspace is null or not versioned, the cast yields null, the next line
                // throws, and the catch below logs and returns null.
                ESRI.ArcGIS.Geodatabase.IVersionedWorkspace pOrgVersionedWorkspace = pDefaultWorkspace as ESRI.ArcGIS.Geodatabase.IVersionedWorkspace;
                ESRI.ArcGIS.Geodatabase.IVersion pDefaultVersion = pOrgVersionedWorkspace.DefaultVersion;
                ESRI.ArcGIS.Geodatabase.IVersion pSdeVersion = null;
                ESRI.ArcGIS.Geodatabase.IEnumVersionInfo pEnumVersionInfo = pOrgVersionedWorkspace.Versions;
                ESRI.ArcGIS.Geodatabase.IVersionInfo pVersionInfo = pEnumVersionInfo.Next();

                //判断一个SDE工作空间版本是否存在
                bool bVersionExists = false;
                // Linear scan over all versions that stops at the first case-insensitive match;
                // when nothing matches, the loop ends on the enumeration's null.
                while (pVersionInfo != null)
                {
                    if (pVersionInfo.VersionName.ToUpper() == CombinedVersionName)
                    {
                        bVersionExists = true;
                        break;
                    }
                    pVersionInfo = pEnumVersionInfo.Next();
                }

                // Three outcomes follow. If the version exists and DeleteOld is false, the
                // existing version's workspace is returned unchanged. If it exists and DeleteOld
                // is true, it is deleted and control falls through to recreate it. If it does not
                // exist, control goes straight to creation.
                if (bVersionExists)
                {
                    pSdeVersion = pOrgVersionedWorkspace.FindVersion(CombinedVersionName.ToUpper());
                    if (DeleteOld)
                    {
                        ESRI.ArcGIS.Geodatabase.IVersionEdit pSdeVersionEditor = pSdeVersion as ESRI.ArcGIS.Geodatabase.IVersionEdit;
                        // Only the first entry of the lock enumeration is read. Any lock at all
                        // skips the ArcObjects delete and sends the version straight to the SQL
                        // procedure.
                        ESRI.ArcGIS.Geodatabase.IEnumLockInfo pVertionLock = pSdeVersion.VersionLocks;
                        ESRI.ArcGIS.Geodatabase.ILockInfo pLockInfo = pVertionLock.Next();
                        if (pLockInfo != null)
                        {
                            // The SQL helper's boolean result is not used here; control continues
                            // to CreateVersion below either way.
                            DeleteSdeVersionBySQL(VersionOwner, VersionShortName); //直接从DATA库中删除该版本的数据
                            pSdeVersion = null;
                        }
                        else
                        {
                            try
                            {
                                // An unlocked version is first deleted through ArcObjects. Any
                                // exception from that falls back to the SQL procedure instead of
                                // aborting the method.
                                pSdeVersion.Delete();
                            }
                            catch (Exception)
                            {
                                DeleteSdeVersionBySQL(VersionOwner, VersionShortName); //直接从DATA库中删除该版本的数据
                                pSdeVersion = null;
                            }
                        }
                    }
                    else
                    {
                        return pSdeVersion as ESRI.ArcGIS.Geodatabase.IWorkspace;
                    }
                }
                // The new version is created from the default version under the uppercased short
                // name. VersionOwner takes part only in the name match above and in the SQL
                // delete.
                pSdeVersion = pDefaultVersion.CreateVersion(VersionShortName.ToUpper());
                // The description keeps the short name's original casing, unlike the version name.
                pSdeVersion.Description = VersionShortName;
                // Public access lets any user view and edit the new version.
                pSdeVersion.Access = ESRI.ArcGIS.Geodatabase.esriVersionAccess.esriVersionAccessPublic;
                
                return pSdeVersion as ESRI.ArcGIS.Geodatabase.IWorkspace;
            }
            catch (Exception ex)
            {
                // The original exception is kept as InnerException, and its message is appended
                // after the version short name.
                Exception pEx = new Exception("根据一个版本名称取得名为\"" + VersionShortName + "\"的SDE工作空间发生错误:" + ex.Message, ex);
                MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(pEx);
                return null;
            }
        }

        /// <summary>
        /// 当用ArcEngine的方式删除出现错误的时候，直接采用SQL删除SDE的工作空间
        /// </summary>
        /// <param name="VersionOwner">SDE工作空间的拥有者，一般是sde</param>
        /// <param name="VersionShortName">SDE工作空间的名称</param>
        /// <returns></returns>
        internal static bool DeleteSdeVersionBySQL(string VersionOwner, string VersionShortName)
        {
            try
            {
                // Opens its own ADO.NET connection from the configured MSRP connection string,
                // independent of any ArcObjects workspace. The using block disposes it even when
                // execution throws.
                using (System.Data.SqlClient.SqlConnection conn_data = new System.Data.SqlClient.SqlConnection(SystemConfig.MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    // The procedure's qualified name is assembled from configuration as
                    // DataSource.DBObjectOwner.SDE_versions_def_delete. Owner and short name go in
                    // as SQL parameters rather than being concatenated into the text.
                    string Pro_DataBaseCharge = SystemConfig.MSRPBaseConfig.Instance.DBConnInfo.DataSource + "." + SystemConfig.MSRPBaseConfig.Instance.DBConnInfo.DBObjectOwner + ".SDE_versions_def_delete @VersionOwner,@VersionShortName";
                    string _sqlstr_data = "EXECUTE " + Pro_DataBaseCharge;
                    System.Data.SqlClient.SqlCommand salCommand_data = new System.Data.SqlClient.SqlCommand(_sqlstr_data, conn_data);
                    // Null arguments become empty strings, so both parameters always carry a
                    // value.
                    salCommand_data.Parameters.AddWithValue("@VersionOwner", VersionOwner ?? string.Empty);
                    salCommand_data.Parameters.AddWithValue("@VersionShortName", VersionShortName ?? string.Empty);
                    conn_data.Open();
                    int res_data = salCommand_data.ExecuteNonQuery();
                    conn_data.Close();
                    // Returns true only when ExecuteNonQuery reports exactly 0 affected rows. Any
                    // other count, positive or negative, gives false, as does any exception.
                    return res_data == 0;
                }
            }
            catch (Exception ex)
            {
                MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return false;
            }
        }

        /// <summary>
        /// 从图版中获得SDE数据库
        /// </summary>
        /// <param name="pMainMap"></param>
        /// <returns></returns>
        internal static ESRI.ArcGIS.Geodatabase.IWorkspace GetWorkspaceFromMap(ESRI.ArcGIS.Carto.IMap pMainMap)
        {
            try
            {
                // A map with no layers returns null without logging anything.
                if (pMainMap.LayerCount > 0)
                {
                    ESRI.ArcGIS.Carto.IFeatureLayer pFeatLayer = null;
                    // Takes the first top-level layer that is a feature layer. Only that layer's
                    // workspace is returned, even if later layers come from other workspaces.
                    for (int i = 0; i < pMainMap.LayerCount; i++)
                    {
                        ESRI.ArcGIS.Carto.ILayer pLayer = pMainMap.get_Layer(i);
                        if (pLayer is ESRI.ArcGIS.Carto.IFeatureLayer)
                        {
                            pFeatLayer = pLayer as ESRI.ArcGIS.Carto.IFeatureLayer;
                            break;
                        }
                    }

                    //带标注组图层是基础图层
                    ESRI.ArcGIS.Geodatabase.IDataset pDataset = pFeatLayer.FeatureClass as ESRI.ArcGIS.Geodatabase.IDataset;
                    // When no layer is a feature layer, pFeatLayer is still null, so the line
                    // above throws and the catch logs it and returns null.
                    return pDataset.Workspace;
                }

                return null;
            }
            catch (Exception ex)
            {
                MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return null;
            }
        }


        /// <summary>
        /// 检查SDE数据库连接是否正常，主要用来保证SDE工作空间
        /// </summary>
        /// <param name="pOldSdeWorkspace"></param>
        /// <param name="pNewSdeWorkspace"></param>
        /// <returns></returns>
        public static bool CheckAndReConnectToSdeWorkspace(ESRI.ArcGIS.Geodatabase.IWorkspace pOldSdeWorkspace, out ESRI.ArcGIS.Geodatabase.IWorkspace pNewSdeWorkspace)
        {
            // Cleared first, so every false return, including the exception path, leaves the out
            // value null.
            pNewSdeWorkspace = null;

            try
            {
                if (pOldSdeWorkspace == null) return false;
                ESRI.ArcGIS.Geodatabase.IWorkspaceFactoryStatus pWorkspaceFactoryStatus = pOldSdeWorkspace.WorkspaceFactory as ESRI.ArcGIS.Geodatabase.IWorkspaceFactoryStatus;
                // Asks the workspace factory for the connection state. Only esriWCSUp and
                // esriWCSAvailable lead to a true result; any other state returns false.
                ESRI.ArcGIS.Geodatabase.IWorkspaceStatus pWorkspaceStatus = pWorkspaceFactoryStatus.PingWorkspaceStatus(pOldSdeWorkspace);
                if (pWorkspaceStatus.ConnectionStatus == ESRI.ArcGIS.Geodatabase.esriWorkspaceConnectionStatus.esriWCSUp)
                {
                    // A live connection is handed back as the very same object, so a reference
                    // comparison shows whether a reconnect took place.
                    pNewSdeWorkspace = pOldSdeWorkspace;
                    return true;
                }
                else if (pWorkspaceStatus.ConnectionStatus == ESRI.ArcGIS.Geodatabase.esriWorkspaceConnectionStatus.esriWCSAvailable)
                {
                    System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();
                    // Before reopening, a synchronous ICMP ping to the configured data source host
                    // (15000 ms timeout) must succeed. This can block the calling thread for up to
                    // 15 seconds.
                    System.Net.NetworkInformation.PingReply pingReply = pingSender.Send(SystemConfig.MSRPBaseConfig.Instance.DBConnInfo.DataSource, 15000);
                    if (pingReply.Status == System.Net.NetworkInformation.IPStatus.Success)
                    {
                        // The reopened workspace is a new object built from the reported status,
                        // not the old instance.
                        pNewSdeWorkspace = pWorkspaceFactoryStatus.OpenAvailableWorkspace(pWorkspaceStatus);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // Every exception, such as a ping to an unresolvable host, becomes false with no
                // log entry.
                return false;
            }
        }

        /// <summary>
        /// 从SDE数据库中打开一个栅格文件
        /// </summary>
        /// <param name="pSdeWorkspace"></param>
        /// <param name="RasterLayerFullName"></param>
        /// <returns></returns>
        public static ESRI.ArcGIS.Carto.IRasterLayer GetRasterLayerFromSde(ESRI.ArcGIS.Geodatabase.IWorkspace pSdeWorkspace, string RasterLayerFullName)
        {
            try
            {
                ESRI.ArcGIS.Carto.IRasterLayer pRasterLayer = null;

                // Only raster-type datasets from the workspace enumeration are examined. The name
                // match ignores case, and the first match wins.
                ESRI.ArcGIS.Geodatabase.IEnumDataset pEnumDataset = pSdeWorkspace.get_Datasets(ESRI.ArcGIS.Geodatabase.esriDatasetType.esriDTRasterDataset);
                ESRI.ArcGIS.Geodatabase.IDataset pDataset = pEnumDataset.Next();
                while (pDataset != null)
                {
                    if (pDataset is ESRI.ArcGIS.Geodatabase.IRasterDataset)
                    {
                        ESRI.ArcGIS.Geodatabase.IRasterDataset pRasterDataset = pDataset as ESRI.ArcGIS.Geodatabase.IRasterDataset;
                        // A null RasterLayerFullName throws here only once at least one raster
                        // dataset exists. With no raster datasets, the method simply returns null.
                        if (pDataset.Name.ToUpper() == RasterLayerFullName.ToUpper())
                        {
                            pRasterLayer = new ESRI.ArcGIS.Carto.RasterLayerClass();
                            pRasterLayer.CreateFromDataset(pRasterDataset);
                            // The layer is created hidden, and its name is taken from the dataset,
                            // not from the caller's spelling.
                            pRasterLayer.Visible = false;
                            pRasterLayer.Name = pDataset.Name;
                            break;
                        }
                    }
                    pDataset = pEnumDataset.Next();
                }
                pEnumDataset = null;
                // Null both when no dataset matched and, via the catch, on error.
                return pRasterLayer;
            }
            catch (Exception ex)
            {
                MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return null;
            }
        }

        /// <summary>
        /// 给定一个X，Y的地图坐标，得到其Z值
        /// </summary>
        /// <param name="pRasterLayer"></param>
        /// <param name="p2DPoint"></param>
        /// <returns></returns>
        public static double GetZFromRasterLayer(ESRI.ArcGIS.Carto.IRasterLayer pRasterLayer, ESRI.ArcGIS.Geometry.IPoint p2DPoint)
        {
            try
            {
                double dblZ = 0;
                ESRI.ArcGIS.Geodatabase.IRaster pRaster = pRasterLayer.Raster;
                ESRI.ArcGIS.Analyst3D.IRasterSurface pRasterSurface = new ESRI.ArcGIS.Analyst3D.RasterSurfaceClass();
                // Band index 0, the raster's first band, supplies the surface values.
                pRasterSurface.PutRaster(pRaster, 0);
                ESRI.ArcGIS.Geodatabase.ISurface pSurface = pRasterSurface as ESRI.ArcGIS.Geodatabase.ISurface;
                // Only the point's X and Y are used, as plain numbers with no projection, so they
                // must already be in the raster's coordinate system.
                dblZ = pSurface.get_Z(p2DPoint.X, p2DPoint.Y);
                return dblZ;
            }
            catch (Exception ex)
            {
                MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                // A failure returns 0, which cannot be told apart from a genuine surface value of
                // 0.
                return 0;
            }
        }

        #region 绘制图元

        /// <summary>
        /// 根据传入参数(屏幕坐标)来绘制小圆点，显示标绘的位置
        /// </summary>
        /// <param name="InPoint"></param>
        /// <param name="InAview"></param>
        /// <returns></returns>
        public static bool DrawPoint(ESRI.ArcGIS.Geometry.IPoint InPoint, ESRI.ArcGIS.Carto.IActiveView InAview)
        {
            // Draws pixels directly on the screen display; nothing is added to the view's graphics
            // container.
            ESRI.ArcGIS.Display.IScreenDisplay pScrDisplay = InAview.ScreenDisplay;
            ESRI.ArcGIS.Display.ISimpleMarkerSymbol pMarkerSymbol = new ESRI.ArcGIS.Display.SimpleMarkerSymbolClass();
            ESRI.ArcGIS.Display.IRgbColor pColor = new ESRI.ArcGIS.Display.RgbColorClass();
            pColor.Green = 255;
            pMarkerSymbol.Color = pColor;
            pMarkerSymbol.Size = 5;
            // StartDrawing and FinishDrawing bracket the draw calls. The cache argument directs
            // the drawing to the esriScreenRecording cache.
            pScrDisplay.StartDrawing(pScrDisplay.hDC, Convert.ToInt16(ESRI.ArcGIS.Display.esriScreenCache.esriScreenRecording));
            pScrDisplay.SetSymbol(pMarkerSymbol as ESRI.ArcGIS.Display.ISymbol);
            pScrDisplay.DrawPoint(InPoint);

            pScrDisplay.DrawPoint(InPoint);
            pScrDisplay.FinishDrawing();
            // There is no try block, so ArcObjects failures reach the caller. Whenever the method
            // returns, it returns true.
            return true;
        }

        /// <summary>
        /// 创建一个图元
        /// </summary>
        /// <param name="pActiveView"></param>
        /// <param name="pGeometry"></param>
        /// <param name="pSrcSymbol"></param>
        /// <param name="ColorR"></param>
        /// <param name="ColorG"></param>
        /// <param name="ColorB"></param>
        /// <param name="SymbolSize"></param>
        /// <param name="SymbolStyle"></param>
        /// <param name="SymbolElementName"></param>
        /// <param name="bRefresh"></param>
        /// <returns></returns>
        internal static ESRI.ArcGIS.Carto.IElement DrawGraphicElement(ESRI.ArcGIS.Carto.IActiveView pActiveView, ESRI.ArcGIS.Geometry.IGeometry pGeometry, 
            ESRI.ArcGIS.Display.ISymbol pSrcSymbol, int ColorR, int ColorG, int ColorB, double SymbolSize, long SymbolStyle, string SymbolElementName, bool bRefresh)
        {
            // A null geometry returns null before any symbol or element is built.
            if (pGeometry == null) return null;

            ESRI.ArcGIS.Carto.IElement pElem = null;
            ESRI.ArcGIS.Display.ISymbol pSymbol;
            ESRI.ArcGIS.Display.IRgbColor pColor = new ESRI.ArcGIS.Display.RgbColorClass();
            pColor.Red = ColorR;
            pColor.Green = ColorG;
            pColor.Blue = ColorB;
            // The symbol kind follows the geometry type, and SymbolStyle is cast to that kind's
            // style enum. The same number therefore means a marker, fill or line style depending
            // on the geometry. ColorR, ColorG, ColorB, SymbolSize and SymbolStyle are used only
            // when pSrcSymbol is null.
            switch (pGeometry.GeometryType)
            {
                case ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPoint:
                    if (pSrcSymbol == null)
                    {
                        ESRI.ArcGIS.Display.ISimpleMarkerSymbol pTempSymbol = new ESRI.ArcGIS.Display.SimpleMarkerSymbolClass();
                        pTempSymbol.Color = pColor;
                        pTempSymbol.Size = SymbolSize;
                        pTempSymbol.Style = (ESRI.ArcGIS.Display.esriSimpleMarkerStyle)SymbolStyle;
                        pSymbol = pTempSymbol as ESRI.ArcGIS.Display.ISymbol;
                    }
                    else
                    {
                        pSymbol = pSrcSymbol;
                    }
                    pElem = new ESRI.ArcGIS.Carto.MarkerElementClass();
                    ESRI.ArcGIS.Carto.IMarkerElement pMarkerElement = pElem as ESRI.ArcGIS.Carto.IMarkerElement;
                    // A supplied pSrcSymbol is cast with as; if it is not a marker symbol, the
                    // cast yields null and that null is assigned.
                    pMarkerElement.Symbol = pSymbol as ESRI.ArcGIS.Display.IMarkerSymbol;
                    pElem.Geometry = pGeometry;
                    break;
                case ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPolygon:
                    pElem = new ESRI.ArcGIS.Carto.PolygonElementClass();  
                    ESRI.ArcGIS.Carto.IFillShapeElement pFillShpElement = pElem as ESRI.ArcGIS.Carto.IFillShapeElement;

                    if (pSrcSymbol == null)
                    {
                        ESRI.ArcGIS.Display.ISimpleFillSymbol pTempFillSymbol = new ESRI.ArcGIS.Display.SimpleFillSymbolClass();
                        pTempFillSymbol.Color = pColor;
                        ESRI.ArcGIS.Display.ILineSymbol pOutline = pTempFillSymbol.Outline;    //取得的是边线的副本，改后再赋回
                        // For polygons, SymbolSize sets the outline width, and the outline reuses
                        // the fill colour.
                        pOutline.Width = SymbolSize;
                        pOutline.Color = pColor;
                        pTempFillSymbol.Outline = pOutline;
                        pTempFillSymbol.Style = (ESRI.ArcGIS.Display.esriSimpleFillStyle)SymbolStyle;
                        pSymbol = pTempFillSymbol as ESRI.ArcGIS.Display.ISymbol;
                    }
                    else
                    {
                        pSymbol = pSrcSymbol;
                    }
                    pFillShpElement.Symbol = pSymbol as ESRI.ArcGIS.Display.IFillSymbol;
                    pElem.Geometry = pGeometry;
                    break;
                // Path geometries, like any type not listed, leave pElem null, so the method
                // returns null and adds nothing.
                case ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPath:
                    break;
                case ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPolyline:
                    if (pSrcSymbol == null)
                    {
                        ESRI.ArcGIS.Display.ISimpleLineSymbol pTempLineSymbol = new ESRI.ArcGIS.Display.SimpleLineSymbolClass();
                        pTempLineSymbol.Color = pColor;
                        pTempLineSymbol.Width = SymbolSize;
                        pTempLineSymbol.Style = (ESRI.ArcGIS.Display.esriSimpleLineStyle)SymbolStyle;
                        pSymbol = pTempLineSymbol as ESRI.ArcGIS.Display.ISymbol;
                    }
                    else
                    {
                        pSymbol = pSrcSymbol;
                    }
                    pElem = new ESRI.ArcGIS.Carto.LineElementClass();
                    ESRI.ArcGIS.Carto.ILineElement pLineElement = pElem as ESRI.ArcGIS.Carto.ILineElement;
                    pLineElement.Symbol = pSymbol as ESRI.ArcGIS.Display.ILineSymbol;
                    pElem.Geometry = pGeometry;
                    break;
                default:
                    break;
            }

            if (pElem == null) return null;

            ESRI.ArcGIS.Carto.IElementProperties pElemProp = pElem as ESRI.ArcGIS.Carto.IElementProperties;
            // The name is not checked for uniqueness. Calling twice with the same name adds two
            // separate elements.
            pElemProp.Name = SymbolElementName;
            ESRI.ArcGIS.Carto.IGraphicsContainer pGraphicContainer = pActiveView.GraphicsContainer;
            // Added to the active view's graphics container. The element is returned so the caller
            // keeps a handle to it.
            pGraphicContainer.AddElement(pElem, 0);

            // With bRefresh false, the element is in the container but is not shown until the
            // graphics phase is next redrawn.
            if (bRefresh) pActiveView.PartialRefresh(ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGraphics, null, null);
            return pElem;
        }

        #endregion

        #region 图元闪烁
        /// <summary>
        /// 闪烁要素
        /// </summary>
        /// <param name="pGeo"></param>
        /// <param name="pAView"></param>
        public static void FlashGeometry(ESRI.ArcGIS.Geometry.IGeometry pGeo, ESRI.ArcGIS.Carto.IActiveView pAView)
        {
            try
            {
                ESRI.ArcGIS.Display.IScreenDisplay pScreenDisplay = new ESRI.ArcGIS.Display.ScreenDisplayClass();
                int pSwap;
                pScreenDisplay = pAView.ScreenDisplay;

                ESRI.ArcGIS.Display.IRgbColor pColor = new ESRI.ArcGIS.Display.RgbColorClass();
                pColor.Green = 150;
                long DelayTime = 500; //延迟时间
                long PenSize = 2;

                // The active cache is saved and set to -1 so the flash draws without a screen
                // cache. It is restored after FinishDrawing.
                pSwap = pScreenDisplay.ActiveCache;
                pScreenDisplay.ActiveCache = -1;
                pScreenDisplay.StartDrawing(pScreenDisplay.hDC, -1);

                ESRI.ArcGIS.Display.ICartographicLineSymbol pCartoSym = new ESRI.ArcGIS.Display.CartographicLineSymbolClass();
                ESRI.ArcGIS.Display.ISimpleFillSymbol pSFillSymbol = new ESRI.ArcGIS.Display.SimpleFillSymbolClass();
                ESRI.ArcGIS.Display.ISimpleMarkerSymbol pTemplateMarkSymbol = new ESRI.ArcGIS.Display.SimpleMarkerSymbolClass();
                ESRI.ArcGIS.Display.ILineDecoration pNetLineDec = new ESRI.ArcGIS.Display.LineDecorationClass();
                ESRI.ArcGIS.Display.ILineProperties pLineProp;
                ESRI.ArcGIS.Display.ISimpleLineDecorationElement pSimpleLineDec = new ESRI.ArcGIS.Display.SimpleLineDecorationElementClass();
                ESRI.ArcGIS.Display.IArrowMarkerSymbol pArrowMarkerSym = new ESRI.ArcGIS.Display.ArrowMarkerSymbolClass();

                // Each symbol uses the NotXOrPen raster operation, so drawing the same shape a
                // second time restores the original pixels. Every branch therefore draws, waits
                // DelayTime (500 ms), then draws again to erase.
                ESRI.ArcGIS.Display.ISymbol pSym;
                if (pGeo.GeometryType == ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPolyline)
                {
                    pArrowMarkerSym.Style = ESRI.ArcGIS.Display.esriArrowMarkerStyle.esriAMSPlain;
                    pArrowMarkerSym.Size = 12;
                    pArrowMarkerSym.Color = pColor;
                    pSym = pArrowMarkerSym as ESRI.ArcGIS.Display.ISymbol;
                    pSym.ROP2 = ESRI.ArcGIS.Display.esriRasterOpCode.esriROPNotXOrPen;
                    pLineProp = pCartoSym as ESRI.ArcGIS.Display.ILineProperties;
                    pSimpleLineDec.Rotate = true;
                    pSimpleLineDec.MarkerSymbol = pArrowMarkerSym;
                    // Position 1 puts a single arrow at the end of the line, rotated to follow its
                    // direction.
                    pSimpleLineDec.AddPosition(1);
                    pNetLineDec.AddElement(pSimpleLineDec as ESRI.ArcGIS.Display.ILineDecorationElement);
                    pSym = pCartoSym as ESRI.ArcGIS.Display.ISymbol;
                    pSym.ROP2 = ESRI.ArcGIS.Display.esriRasterOpCode.esriROPNotXOrPen;
                    pCartoSym.Width = PenSize;
                    pCartoSym.Color = pColor;
                    pScreenDisplay.SetSymbol(pSym);
                    pScreenDisplay.DrawPolyline(pGeo);
                    pNetLineDec.Draw(pScreenDisplay.hDC, pScreenDisplay.DisplayTransformation, pGeo);
                    // The sleep blocks the calling thread for the whole 500 ms flash.
                    System.Threading.Thread.Sleep((int)DelayTime);
                    pScreenDisplay.DrawPolyline(pGeo);
                    pNetLineDec.Draw(pScreenDisplay.hDC, pScreenDisplay.DisplayTransformation, pGeo);

                }
                else if (pGeo.GeometryType == ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPolygon)
                {
                    pSym = pSFillSymbol as ESRI.ArcGIS.Display.ISymbol;
                    pSym.ROP2 = ESRI.ArcGIS.Display.esriRasterOpCode.esriROPNotXOrPen;
                    pSFillSymbol.Color = pColor;
                    pScreenDisplay.SetSymbol(pSFillSymbol as ESRI.ArcGIS.Display.ISymbol);
                    pScreenDisplay.DrawPolygon(pGeo);
                    System.Threading.Thread.Sleep((int)DelayTime);
                    pScreenDisplay.DrawPolygon(pGeo);

                }
                else if (pGeo.GeometryType == ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPoint)
                {
                    pSym = pTemplateMarkSymbol as ESRI.ArcGIS.Display.ISymbol;
                    pSym.ROP2 = ESRI.ArcGIS.Display.esriRasterOpCode.esriROPNotXOrPen;
                    pTemplateMarkSymbol.Color = pColor;
                    // Point markers are three times the pen size: 2 × 3 = 6.
                    pTemplateMarkSymbol.Size = PenSize * 3;
                    pScreenDisplay.SetSymbol(pTemplateMarkSymbol as ESRI.ArcGIS.Display.ISymbol);
                    pScreenDisplay.DrawPoint(pGeo);
                    System.Threading.Thread.Sleep((int)DelayTime);
                    pScreenDisplay.DrawPoint(pGeo);

                }

                // Geometry types other than polyline, polygon and point draw nothing, but they
                // still reach this cleanup and the full view refresh.
                pScreenDisplay.FinishDrawing();
                pScreenDisplay.ActiveCache = (short)pSwap;
                // A full Refresh redraws the whole view after the flash.
                pAView.Refresh();

            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
    #endregion
}
