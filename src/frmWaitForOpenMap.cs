/*
 * Animated wait dialog shown while a map opens. A timer, started when the form is first shown,
 * steps a progress bar that wraps back to the start when full. On each tick the label is rewritten
 * with the whole seconds elapsed, and closing the form stops the timer.
 */
using System;
using System.Windows.Forms;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 打开地图时的等待窗体：每隔 UpdateInterval 毫秒推进进度条并刷新已等待的时间。
    /// </summary>
    public partial class frmWaitForOpenMap : Form
    {
        #region 类成员变量
        /// <summary>
        /// This is reset in Shown, so the count measures time on screen rather than time since the
        /// form was constructed.
        /// </summary>
        private DateTime m_StartTime = DateTime.Now;
        #endregion

        #region 类构造函数
        public frmWaitForOpenMap()
        {
            InitializeComponent();
        }
        #endregion

        #region 公共属性
        /// <summary>
        /// 刷新间隔（毫秒）
        /// </summary>
        public int UpdateInterval
        {
            get { return m_Timer.Interval; }
            // The value is clamped to at least 1 because a WinForms Timer throws
            // ArgumentOutOfRangeException for an interval below 1.
            set { m_Timer.Interval = Math.Max(1, value); }
        }
        #endregion

        #region 控件事件
        private void frmWaitForOpenMap_Shown(object sender, EventArgs e)
        {
            m_StartTime = DateTime.Now;
            m_Timer.Start();
        }

        private void m_Timer_Tick(object sender, EventArgs e)
        {
            // With Maximum 20, Step 1 and a 500 ms interval, the bar fills in 10 seconds and the
            // next tick resets it to 0.
            if (prgWait.Value >= prgWait.Maximum)
                prgWait.Value = prgWait.Minimum;
            else
                prgWait.PerformStep();
            // Casting TotalSeconds to int truncates, so 2.9 seconds shows as 2.
            lblWait.Text = "正在打开地图，请稍候... (" + (int)(DateTime.Now - m_StartTime).TotalSeconds + " 秒)";
        }

        private void frmWaitForOpenMap_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_Timer.Stop();
        }
        #endregion
    }
}
