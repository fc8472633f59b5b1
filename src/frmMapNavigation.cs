/*
 * Keeps an overview map in a tool window in step with a main map control. The constructor
 * subscribes to the main control's extent and paint events, then builds the overview. It adds the
 * main map's layers to a new map and zooms to their full extent plus 5 percent. It also places a
 * red hollow rectangle in the overview graphics, driven by an EditElement tool. Extent updates
 * move the rectangle to the main map's extent. Either event rebuilds the overview when the main
 * control holds a different map object or a different number of layers. A user close only hides
 * the window and resets the toolbar button, and the event subscriptions are removed only when the
 * form really closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 导航图：全图范围显示主地图的图层，主地图的当前范围画为矩形框；
    /// 用 EditElement 工具拖动矩形框即移动主地图的范围，主地图范围改变时矩形框跟随。
    /// </summary>
    public partial class frmMapNavigation : Form
    {
        #region 类成员变量
        private AxMapControl m_MainMapCtrl = null;          //主地图控件
        private Form m_ParentForm = null;                   //主窗体
        private ToolStripButton m_NaviButton = null;        //打开导航图的按钮
        private Image m_CloseImage = null;                  //导航图关闭时按钮的图片

        private IMap m_pMainMap = null;                     //导航图所显示的主地图
        /// <summary>
        /// -1 marks that there was no main map; comparing this count with LayerCount detects layers
        /// that were added or removed.
        /// </summary>
        private int m_MainLayerCount = -1;                  //导航图加载时主地图的图层数
        private IElement m_pExtentElement = null;           //主地图范围框
        private EditElement m_EditElementTool = null;       //拖动范围框的工具
        #endregion

        #region 类构造函数
        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="mainMap">主地图控件</param>
        /// <param name="parentForm">主窗体</param>
        /// <param name="button">打开导航图的按钮，关闭导航图时复位</param>
        /// <param name="closeImage">导航图关闭时按钮的图片</param>
        public frmMapNavigation(AxMapControl mainMap, Form parentForm, ToolStripButton button, Image closeImage)
        {
            InitializeComponent();
            m_MainMapCtrl = mainMap;
            m_ParentForm = parentForm;
            m_NaviButton = button;
            m_CloseImage = closeImage;

            m_MainMapCtrl.OnExtentUpdated += new IMapControlEvents2_Ax_OnExtentUpdatedEventHandler(MainMapCtrl_OnExtentUpdated);
            m_MainMapCtrl.Paint += new PaintEventHandler(MainMapCtrl_Paint);
            LoadNavigationMap();
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 加载主地图的图层到导航图，显示全图，添加范围框和拖动工具
        /// </summary>
        private void LoadNavigationMap()
        {
            m_pMainMap = m_MainMapCtrl.Map;
            m_MainLayerCount = m_pMainMap == null ? -1 : m_pMainMap.LayerCount;

            IMap pNaviMap = new MapClass();
            // With no main map the count is -1, so the loop adds nothing and the overview stays
            // empty.
            for (int i = 0; i < m_MainLayerCount; i++)
                pNaviMap.AddLayer(m_pMainMap.get_Layer(i));
            axNavigationMap.Map = pNaviMap;

            IActiveView pNaviView = axNavigationMap.ActiveView;
            IEnvelope pFullExtent = pNaviView.FullExtent;
            if (!pFullExtent.IsEmpty)
            {
                // With asRatio set to true, width and height are scaled by 1.05, so a 1000 by 800
                // extent becomes 1050 by 840 about the same centre, leaving a margin around the
                // data.
                pFullExtent.Expand(1.05, 1.05, true);
                pNaviView.Extent = pFullExtent;
            }

            //主地图范围框：红色边线，空心
            IRgbColor pColor = new RgbColorClass();
            pColor.Red = 255;
            ISimpleFillSymbol pFillSymbol = new SimpleFillSymbolClass();
            pFillSymbol.Style = esriSimpleFillStyle.esriSFSHollow;
            ISimpleLineSymbol pLineSymbol = new SimpleLineSymbolClass();
            pLineSymbol.Color = pColor;
            pLineSymbol.Width = 2;
            pFillSymbol.Outline = pLineSymbol;
            // The rectangle starts with an empty polygon; UpdateExtentElement gives it the real
            // shape straight after.
            m_pExtentElement = new RectangleElementClass();
            ((IFillShapeElement)m_pExtentElement).Symbol = pFillSymbol;
            m_pExtentElement.Geometry = new PolygonClass();
            pNaviView.GraphicsContainer.AddElement(m_pExtentElement, 0);
            UpdateExtentElement();

            m_EditElementTool = new EditElement();
            m_EditElementTool.OnCreate(axNavigationMap);
            // The tool is bound to this rectangle, and when a main map exists it also gets the
            // main view, which lets dragging move the main map's extent.
            m_EditElementTool.Element = m_pExtentElement;
            if (m_pMainMap != null)
                m_EditElementTool.MainAview = m_MainMapCtrl.ActiveView;
            axNavigationMap.CurrentTool = m_EditElementTool;
        }

        /// <summary>
        /// 范围框设为主地图的当前范围
        /// </summary>
        private void UpdateExtentElement()
        {
            if (m_pExtentElement == null || m_pMainMap == null)
                return;
            IEnvelope pExtent = m_MainMapCtrl.Extent;
            // A null or empty main extent leaves the rectangle where it was.
            if (pExtent == null || pExtent.IsEmpty)
                return;
            IPolygon pPolygon = new PolygonClass();
            ((ISegmentCollection)pPolygon).SetRectangle(pExtent);
            m_pExtentElement.Geometry = pPolygon;
            IActiveView pNaviView = axNavigationMap.ActiveView;
            pNaviView.GraphicsContainer.UpdateElement(m_pExtentElement);
            // Only the graphics phase is redrawn, so the overview's layers are not redrawn on
            // every pan or zoom.
            pNaviView.PartialRefresh(esriViewDrawPhase.esriViewGraphics, null, null);
        }

        /// <summary>
        /// 主地图被替换或图层数改变时重新加载导航图
        /// </summary>
        private bool ReloadIfMainMapChanged()
        {
            // The map test compares references, so opening a new document, which gives the control
            // a new IMap, forces a reload; with the same map, a layer count that changes, such as
            // from 3 to 4, also forces one.
            if (m_MainMapCtrl.Map == m_pMainMap && (m_pMainMap == null || m_pMainMap.LayerCount == m_MainLayerCount))
                return false;
            // LoadNavigationMap already positions a new rectangle, which is why the extent handler
            // skips UpdateExtentElement when this returns true.
            LoadNavigationMap();
            return true;
        }

        /// <summary>
        /// 导航图关闭（隐藏）后复位按钮
        /// </summary>
        private void ResetNaviButton()
        {
            if (m_NaviButton == null)
                return;
            m_NaviButton.Checked = false;
            m_NaviButton.Image = m_CloseImage;
        }
        #endregion

        #region 控件事件
        private void MainMapCtrl_OnExtentUpdated(object sender, IMapControlEvents2_OnExtentUpdatedEvent e)
        {
            try
            {
                if (!ReloadIfMainMapChanged())
                    UpdateExtentElement();
            }
            catch (Exception ex)
            {
                // Errors are logged instead of rethrown, so a failure here does not propagate out
                // of the main map control's event.
                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        //打开新的地图文档时主地图控件换了地图并重绘
        private void MainMapCtrl_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Only the reload check runs on paint; moving the rectangle is left to
                // OnExtentUpdated.
                ReloadIfMainMapChanged();
            }
            catch (Exception ex)
            {
                IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
            }
        }

        //显示在主窗体的右上角
        private void frmMapNavigation_Load(object sender, EventArgs e)
        {
            if (m_ParentForm != null)
            {
                Rectangle rect = m_ParentForm.Bounds;
                // The window sits at the parent's right edge less its own width and a 20-pixel
                // margin, but never left of the parent's left edge; a parent spanning 100 to 1300
                // with a 240-wide window gives x = 1040, 80 pixels below the parent's top.
                this.Location = new Point(Math.Max(rect.Left, rect.Right - this.Width - 20), rect.Top + 80);
            }
        }

        //用户关闭导航图只隐藏窗体，以便再次打开；主窗体关闭时才真正关闭
        private void frmMapNavigation_FormClosing(object sender, FormClosingEventArgs e)
        {
            // For other close reasons, such as the owner or the application closing, the close
            // goes ahead, and FormClosed then removes the subscriptions.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            // This runs for both a hide and a real close, so the button never stays checked.
            ResetNaviButton();
        }

        private void frmMapNavigation_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removing with a new delegate instance works because delegate equality compares
            // target and method; without this, the main control would keep calling into a closed
            // form.
            m_MainMapCtrl.OnExtentUpdated -= new IMapControlEvents2_Ax_OnExtentUpdatedEventHandler(MainMapCtrl_OnExtentUpdated);
            m_MainMapCtrl.Paint -= new PaintEventHandler(MainMapCtrl_Paint);
            // Clearing the current tool detaches the EditElement tool from the overview control as
            // the form goes away.
            axNavigationMap.CurrentTool = null;
        }
        #endregion
    }
}
