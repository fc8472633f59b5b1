/*
 * Small topmost dialog whose only job is to hand its progress bar to callers. The callers set its
 * range and value and show or close the window themselves.
 */
using System.Windows.Forms;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 进度窗体：标题显示正在处理的内容，调用者通过 ProgressBar 推进进度。
    /// </summary>
    public partial class frmProgress : Form
    {
        #region 类构造函数
        public frmProgress()
        {
            InitializeComponent();
        }
        #endregion

        #region 公共属性
        /// <summary>
        /// 进度条
        /// </summary>
        public ProgressBar ProgressBar
        {
            get { return prgProgress; }
        }
        #endregion
    }
}
