using System.ComponentModel;
using System.Windows.Forms;

namespace IXVOTEC.MSRP.EditorFramework
{
    partial class EditorControllerUICtrl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ToolStripButton tsbOpen = null;
        private ToolStripButton tsbSave = null;
        private ToolStripButton tsbRefresh = null;

        private ToolStripButton tsbUndo = null;
        private ToolStripButton tsbRedo = null;
        private ToolStripButton tsbRefreshPointSymbol = null;

        private ToolStripComboBox tscMapScale = null;
        private ToolStripComboBox tscRotateMap = null;
        private ToolStripComboBox tscEditedLayer = null;

        private ToolStripButton tsbAttribute = null;
        private ToolStripButton tsbMapTips = null;
        private ToolStripButton tsbMapNavigation = null;

        private ToolStripButton tsbManagePropEdit = null;
        private ToolStripButton tsbGeoPropEdit = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.ResumeLayout(false);

        }

        #endregion
    }
}
