/*
 * Shows a small floating panel on an ArcGIS map control that follows the mouse, displays the map
 * coordinates under the cursor, and lets the user type an X and Y to enter a point.
 * StartCursorInput puts the panel on a map control and subscribes to that map's focus and mouse
 * events. StopCursorInput removes those subscriptions and takes the panel off the map again.
 * Pressing Enter in the Y box parses both boxes and raises OnDYNInputPoint with the new point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Geometry;

namespace IXVOTEC.MSRP.EditorFramework
{
    public partial class CursorInputUICtrl: UserControl
    {
        public CursorInputUICtrl()
        {
            InitializeComponent();
            // The transparent style has to be enabled before BackColor is set to
            // Color.Transparent, because WinForms throws when a control without that style gets a
            // transparent background.
            this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
            this.UpdateStyles();
        }
        /// <summary>
        /// Stays null until the first mouse move over a tracked map, then holds the map point from
        /// the latest move.
        /// </summary>
        private IPoint m_CurPoint = null;
        private AxMapControl m_ParentMapCtrl = null;
        /// <summary>
        /// Set by StartCursorInput and cleared by StopCursorInput; the Enter and Leave handlers
        /// only show or hide the panel while it is true.
        /// </summary>
        private bool m_IsTrack=false;
        /// <summary>
        /// 开启坐标输入面板，并进行追踪
        /// </summary>
        /// <param name="ParentMapCtrl"></param>
        /// <returns></returns>
        public bool StartCursorInput(AxMapControl ParentMapCtrl)
        {
            // Any exception here makes the method return false, and tracking stays in whatever
            // state it had reached.
            try
            {
                //换到另一个地图控件时，先停止原地图控件上的追踪
                if (m_ParentMapCtrl != null && m_ParentMapCtrl != ParentMapCtrl)
                    StopCursorInput();
                m_ParentMapCtrl = ParentMapCtrl;
                // The panel is added and the four handlers are subscribed only when the panel is
                // not already a child of this map, so a second call with the same map does not
                // subscribe the handlers twice.
                if (Parent == null ||
                    (Parent != null && Parent != m_ParentMapCtrl))
                {
                    m_ParentMapCtrl.Controls.Add(this);
                    m_ParentMapCtrl.Enter += new EventHandler(m_ParentMapCtrl_Enter);
                    m_ParentMapCtrl.Leave += new EventHandler(m_ParentMapCtrl_Leave);
                    m_ParentMapCtrl.OnMouseMove += new IMapControlEvents2_Ax_OnMouseMoveEventHandler(m_ParentMapCtrl_OnMouseMove);
                    m_ParentMapCtrl.OnMouseDown += new IMapControlEvents2_Ax_OnMouseDownEventHandler(m_ParentMapCtrl_OnMouseDown);

                }
                m_IsTrack = true;
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 停止追踪
        /// </summary>
        public void StopCursorInput()
        {
            // Removing with a new delegate works because delegates compare equal by target and
            // method, so each handler added in StartCursorInput is matched here.
            try
            {
                //先判断原来使用这个控件的情况，如果用户切换了窗口或者切换了工具，这个情况是合理的
                if (m_ParentMapCtrl != null)
                {
                    m_ParentMapCtrl.Enter -= new EventHandler(m_ParentMapCtrl_Enter);
                    m_ParentMapCtrl.Leave -= new EventHandler(m_ParentMapCtrl_Leave);
                    m_ParentMapCtrl.OnMouseMove -= new IMapControlEvents2_Ax_OnMouseMoveEventHandler(m_ParentMapCtrl_OnMouseMove);
                    m_ParentMapCtrl.OnMouseDown -= new IMapControlEvents2_Ax_OnMouseDownEventHandler(m_ParentMapCtrl_OnMouseDown);
                    // The panel is detached only if it is still the child of this map.
                    if (Parent == m_ParentMapCtrl) m_ParentMapCtrl.Controls.Remove(this);
                }
                m_IsTrack = false;
            }
            catch (System.Exception)
            {
                m_IsTrack = false;
            }
        }
        /// <summary>
        /// 跟踪位置
        /// </summary>
        public bool IsTrackPostion
        {
            get
            {
                return m_IsTrack;
            }
        }
        /// <summary>
        /// 获取当前输入的点
        /// </summary>
        public IPoint CurPoint
        {
            get
            {
                return m_CurPoint;
            }
        }
        #region 事件
        /// <summary>
        /// Raised only from the Y box, after Enter is pressed and both boxes parse as numbers.
        /// </summary>
        public event DYNControlInputPointDele OnDYNInputPoint = null;

        private void m_ParentMapCtrl_OnMouseDown(object sender, IMapControlEvents2_OnMouseDownEvent e)
        {
            // A click on the map moves keyboard focus to the X box, so the next keys typed go into
            // the X coordinate.
            if (txtPosX.CanFocus) txtPosX.Focus();
        }

        private void m_ParentMapCtrl_OnMouseMove(object sender, IMapControlEvents2_OnMouseMoveEvent e)
        {
            try
            {
                IPoint tmpPoint = new PointClass();
                tmpPoint.PutCoords(e.mapX, e.mapY);
                m_CurPoint = tmpPoint;
                //1)同步当前的坐标
                if (m_CurPoint != null)
                {
                    txtPosX.Text = m_CurPoint.X.ToString("0.000");
                    txtPosY.Text = m_CurPoint.Y.ToString("0.000");
                }
                // The panel sits 5 px right of the cursor and a third of its height below it, then
                // is pulled back inside the map's right and bottom edges. At the designer width of
                // 292 on an 800 px wide map, a cursor at x = 600 gives 605; 605 + 292 > 800, so x
                // becomes 508.
                int tmpX = e.x + 5;
                int tmpY = e.y + this.Height / 3;
                if (tmpX + this.Width > this.m_ParentMapCtrl.Width)
                    tmpX = this.m_ParentMapCtrl.Width - this.Width;
                if (tmpY + this.Height > this.m_ParentMapCtrl.Height)
                    tmpY = this.m_ParentMapCtrl.Height - this.Height;
                this.Location = new Point(tmpX, tmpY);
            }
            catch (System.Exception)
            {
            	
            }
        }
        private void m_ParentMapCtrl_Enter(object sender, EventArgs e)
        {
            // The panel is only shown again while tracking, so entering the map after
            // StopCursorInput does not bring it back.
            if (m_IsTrack && !this.Visible)
                this.Visible = true;
        }
        private void m_ParentMapCtrl_Leave(object sender, EventArgs e)
        {
            if (m_IsTrack)
                this.Visible = false;
        }
        private void txtPosX_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the X box only moves focus to the Y box; the point is entered from the Y
            // box.
            if (e.KeyCode != Keys.Return)
                return;
            //编辑X变Y；
            txtPosY.Focus();
        }
        private void txtPosY_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
                return;
            // Focus goes back to the map before parsing, so it moves even when the input turns out
            // not to be a number.
            if (Parent != null) Parent.Focus();

            double dX, dY;
            // Parsing uses the current culture; if either box is not a number the method returns
            // without raising the event.
            if (!double.TryParse(txtPosX.Text, out dX) || !double.TryParse(txtPosY.Text, out dY))
                return;

            IPoint pPoint = new PointClass();
            pPoint.PutCoords(dX, dY);
            //触发事件，以定位下一个加点
            if (OnDYNInputPoint != null) OnDYNInputPoint(this, pPoint);
        }
        #endregion
    }
}
