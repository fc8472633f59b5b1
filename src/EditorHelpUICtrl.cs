/*
 * Status strip that shows the editor's prompt and result messages. It also owns the snapping
 * environment that editing tools reach through ISnappingUIControl. A checkable snap button turns
 * snapping on and off, and IsOpenSnap reports its state. InitSnappingUICtrl must run once the
 * map's layers are loaded: it builds one snap agent per feature layer and then applies the
 * button's state to the environment.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Controls;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 编辑帮助状态栏:显示操作提示和操作结果,并持有捕捉环境。
    /// </summary>
    public class EditorHelpUICtrl : StatusStrip, IEditorHelpUI, ISnappingUIControl, IEditorComponent
    {
        #region 类成员变量
        private IEditorBus m_CurEditorBus = null;
        private bool m_IsActived = false;
        private ToolStripItem m_OperateNotifyCtrl = null;
        private ToolStripItem m_OperateResultCtrl = null;
        private ToolStripButton tsbSnap = null;
        /// <summary>
        /// Created with the control, so CurDefaultSnapAgentEnvironment is never null, though it has
        /// no agents until InitSnappingUICtrl runs.
        /// </summary>
        private DefaultSnapAgentEnvironment m_CurDefaultSnapAgentEnvironment = new DefaultSnapAgentEnvironment();
        #endregion

        #region 类构造函数
        public EditorHelpUICtrl()
        {
            this.SuspendLayout();
            tsbSnap = new ToolStripButton("捕捉");
            tsbSnap.Name = "tsbSnap";
            tsbSnap.CheckOnClick = true;
            // Checked is set before the handler is attached, so the environment is not switched
            // here; InitSnappingUICtrl applies the state later.
            tsbSnap.Checked = true;
            tsbSnap.ToolTipText = "开启或关闭捕捉";
            tsbSnap.CheckedChanged += new EventHandler(tsbSnap_CheckedChanged);

            ToolStripStatusLabel tslNotify = new ToolStripStatusLabel();
            tslNotify.Name = "tslOperateNotify";
            // Both labels spring, so they split the width left beside the snap button.
            tslNotify.Spring = true;
            tslNotify.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_OperateNotifyCtrl = tslNotify;

            ToolStripStatusLabel tslResult = new ToolStripStatusLabel();
            tslResult.Name = "tslOperateResult";
            tslResult.Spring = true;
            tslResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_OperateResultCtrl = tslResult;

            this.Items.AddRange(new ToolStripItem[] { tsbSnap, tslNotify, tslResult });
            this.ResumeLayout();
        }
        #endregion

        #region IEditorHelpUI 成员
        public IEditorBus CurEditorBus
        {
            get { return m_CurEditorBus; }
            set { m_CurEditorBus = value; }
        }

        public string OperateNotifyMsg
        {
            get { return m_OperateNotifyCtrl.Text; }
            set { m_OperateNotifyCtrl.Text = value; }
        }

        public string OperateResultMsg
        {
            get { return m_OperateResultCtrl.Text; }
            set { m_OperateResultCtrl.Text = value; }
        }

        /// <summary>
        /// The message properties read and write the Text of whatever items these two properties
        /// hold, so replacing an item redirects them.
        /// </summary>
        public ToolStripItem OperateNotifyCtrl
        {
            get { return m_OperateNotifyCtrl; }
            set { m_OperateNotifyCtrl = value; }
        }

        public ToolStripItem OperateResultCtrl
        {
            get { return m_OperateResultCtrl; }
            set { m_OperateResultCtrl = value; }
        }

        public bool IsActived
        {
            // A plain flag that nothing in this class reads.
            get { return m_IsActived; }
            set { m_IsActived = value; }
        }
        #endregion

        #region ISnappingUIControl 成员
        public double SnapTolerance
        {
            // The tolerance lives only in the snap environment.
            get { return m_CurDefaultSnapAgentEnvironment.SnapAgentTolerance; }
            set { m_CurDefaultSnapAgentEnvironment.SnapAgentTolerance = value; }
        }

        public DefaultSnapAgentEnvironment CurDefaultSnapAgentEnvironment
        {
            get { return m_CurDefaultSnapAgentEnvironment; }
        }

        public bool IsOpenSnap
        {
            get { return tsbSnap.Checked; }
            set { tsbSnap.Checked = value; }
        }

        /// <summary>
        /// 为地图上的每个要素图层建立一个捕捉代理
        /// </summary>
        public void InitSnappingUICtrl(AxMapControl pMap)
        {
            // Old agents are cleared first, so calling this again after a map change keeps none
            // for removed layers.
            m_CurDefaultSnapAgentEnvironment.ClearSnapAgent();
            m_CurDefaultSnapAgentEnvironment.ActivView = pMap.ActiveView;
            // Only top-level layers are checked; a group layer is not an IFeatureLayer, so layers
            // inside it get no agent, and layers without a feature class are skipped.
            for (int i = 0; i < pMap.Map.LayerCount; i++)
            {
                IFeatureLayer pFeatLayer = pMap.Map.get_Layer(i) as IFeatureLayer;
                if (pFeatLayer == null || pFeatLayer.FeatureClass == null)
                    continue;
                DefaultFeatureSnapAgent pSnapAgent = new DefaultFeatureSnapAgent(pFeatLayer.FeatureClass);
                pSnapAgent.HitPartType = EnumHitPartType.VertexEdgeEnd;
                m_CurDefaultSnapAgentEnvironment.AddSnapAgent(pSnapAgent);
            }
            // Calling the handler directly brings the rebuilt environment in line with the button.
            tsbSnap_CheckedChanged(null, EventArgs.Empty);
        }
        #endregion

        #region IEditorComponent 成员
        public string CurEditorCompName
        {
            // The control's own Name is the component name, for example editorHelpUICtrl1 on the
            // main form.
            get { return this.Name; }
        }

        public EnumEditorCompType CurEditorCompType
        {
            get { return EnumEditorCompType.SnappingUIControl; }
        }
        #endregion

        private void tsbSnap_CheckedChanged(object sender, EventArgs e)
        {
            // The sender is not used, which lets InitSnappingUICtrl call this with null.
            if (tsbSnap.Checked)
                m_CurDefaultSnapAgentEnvironment.TurnOnSnapping();
            else
                m_CurDefaultSnapAgentEnvironment.TurnOffSnapping();
        }
    }
}
