/*
 * Builds the host window's editing setup: one edit bus wires the map control, the editor
 * controller, both property panels and the help status bar. Toolbar and menu handlers pass work to
 * the controller or to the bus. The bus's layer-changed event restarts the vertex edit tool, so
 * the active tool keeps following the current layer. On close, the controller gets a chance to
 * handle unsaved map edits before the window goes.
 */
using System;
using System.Windows.Forms;
using IXVOTEC.MSRP.EditorFramework;

namespace IXVOTEC.MSRP.EditorExample
{
    /// <summary>
    /// 宿主主窗体:地图控件、编辑控制器、地物属性面板、管理属性面板和编辑帮助状态栏,由一条编辑总线串联。
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// Created in the constructor after InitializeComponent, because it needs the
        /// designer-built controls. Read by StartEditTool and exposed through EditorBus.
        /// </summary>
        private EditorBusComp m_EditorBus = null;

        public frmMain()
        {
            InitializeComponent();
            m_EditorBus = new EditorBusComp(axMapControl1, editorControllerUICtrl1, geoPropEditUICtrl1,
                                            managePropEditUICtrl1, editorHelpUICtrl1);
            // The snapping control and the layer-change handler are attached after
            // AttachComponent. Until then the bus has no map or controller to report changes from.
            m_EditorBus.AttachComponent(axMapControl1, editorControllerUICtrl1);
            m_EditorBus.CurSnappingUIControl = editorHelpUICtrl1;
            m_EditorBus.OnEditedFeatLayerChanged += new EditedFeatLayerChangedDelegate(EditorBus_OnEditedFeatLayerChanged);
        }

        public IEditorBus EditorBus
        {
            get { return m_EditorBus; }
        }

        /// <summary>
        /// 使编辑工具成为地图的当前工具
        /// </summary>
        public EditVertexTool StartEditTool()
        {
            // A new tool is built on every call. Its bus, layer and snapping control are set
            // before OnCreate and before it becomes the map's current tool, so the tool is fully
            // set up before the map sends it any event.
            EditVertexTool pTool = new EditVertexTool();
            pTool.CurEditorBus = m_EditorBus;
            pTool.FeatureLayer = editorControllerUICtrl1.CurEditedFeatLayer;
            pTool.SnappingUIControl = editorHelpUICtrl1;
            pTool.OnCreate(axMapControl1);
            axMapControl1.CurrentTool = pTool;
            m_EditorBus.CurEditorCommand = pTool;
            return pTool;
        }

        /// <summary>
        /// 活动图层改变时,编辑工具若为当前工具则在新图层上重新开始
        /// </summary>
        private void EditorBus_OnEditedFeatLayerChanged(ESRI.ArcGIS.Carto.IFeatureLayer pNewFeatLayer)
        {
            // Restarts only when the vertex tool is active, so another tool the user picked stays
            // current. The new tool takes its layer from the controller's CurEditedFeatLayer, not
            // from pNewFeatLayer.
            if (axMapControl1.CurrentTool is EditVertexTool)
                StartEditTool();
        }

        private void tsbEditTool_Click(object sender, EventArgs e)
        {
            StartEditTool();
        }

        private void tsbSearch_Click(object sender, EventArgs e)
        {
            // With no layer being edited there is nothing to search, so the click does nothing.
            if (editorControllerUICtrl1.CurEditedFeatLayer == null)
                return;
            FrmSearchAnyOnOneLayer.ExcuteAnyOneLayerSearch(editorControllerUICtrl1.CurEditedFeatLayer, axMapControl1.Map,
                                                           editorControllerUICtrl1.CurEditedCoalSeamCode, this);
        }

        private void mnuOpenTempMap_Click(object sender, EventArgs e)
        {
            editorControllerUICtrl1.DoEitorControl(EnumEditorControlOperation.OpenTempMap);
        }

        private void mnuSaveTempMap_Click(object sender, EventArgs e)
        {
            editorControllerUICtrl1.DoEitorControl(EnumEditorControlOperation.SaveTempMap);
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool bMapHasUpdated;
            // The out value is not consulted; closing goes ahead whatever the controller reports.
            editorControllerUICtrl1.ProcessMapEditedChanged(out bMapHasUpdated);
            e.Cancel = false;   //Mono在关闭时校验所有子控件,面板拒绝的输入不应阻止关闭
        }
    }
}
