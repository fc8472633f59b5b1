/*
 * Base class for map tools. OnCreate must run first: it accepts only an AxMapControl and records
 * that control, its map and its active view. It then makes a fresh, empty context menu and calls
 * CreateMore, so subclasses can fill the menu and add their own setup. Mouse and key handlers do
 * nothing until overridden. OnContextMenu pops up the menu only when it has items.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.SystemUI;

namespace IXVOTEC.MSRP.BaseCommandAndTool
{
    /// <summary>
    /// 地图工具的基类:OnCreate 时记下地图控件、地图、活动视图,建立右键菜单并调用 CreateMore
    /// </summary>
    public abstract class BaseTool : ICommand, ITool
    {
        #region 成员变量
        /// <summary>
        /// 工具所在的地图控件(AxMapControl)
        /// </summary>
        protected object m_pMapControl = null;
        /// <summary>
        /// Map and active view are read once in OnCreate; this class does not refresh them later.
        /// </summary>
        protected IMap m_pMap = null;
        protected IActiveView m_pActiveView = null;
        /// <summary>
        /// 右键菜单(OnContextMenu 时在地图控件上弹出)
        /// </summary>
        protected ContextMenuStrip m_RightButton = null;
        protected string m_name;
        protected string m_caption = "";
        protected int m_cursor = 0;
        #endregion

        protected BaseTool()
        {
            // Uses the concrete subclass's type name, so each derived tool gets a distinct Name
            // without overriding.
            m_name = GetType().Name;
        }

        #region ICommand 成员
        public virtual void OnCreate(object hook)
        {
            AxMapControl pMapControl = hook as AxMapControl;
            // Any other hook is rejected with ArgumentException before any field is changed, so a
            // failed call leaves the earlier state in place.
            if (pMapControl == null)
                throw new ArgumentException("地图工具只能挂接到地图控件上", "hook");
            m_pMapControl = pMapControl;
            m_pMap = pMapControl.Map;
            m_pActiveView = pMapControl.ActiveView;
            // Calling OnCreate again disposes the previous menu, so items added by an earlier
            // CreateMore are dropped and built again.
            if (m_RightButton != null)
                m_RightButton.Dispose();
            m_RightButton = new ContextMenuStrip();
            // Runs last, so overrides can rely on the map fields and an empty m_RightButton being
            // ready.
            CreateMore();
        }

        /// <summary>
        /// 子类在 OnCreate 时的其它初始化
        /// </summary>
        public virtual void CreateMore()
        {
        }

        public virtual string Name { get { return m_name; } }
        public virtual string Caption { get { return m_caption; } }
        #endregion

        #region ITool 成员
        public virtual int Cursor { get { return m_cursor; } }

        public virtual void OnMouseDown(int button, int shift, int x, int y)
        {
        }

        public virtual void OnMouseMove(int button, int shift, int x, int y)
        {
        }

        public virtual void OnMouseUp(int button, int shift, int x, int y)
        {
        }

        public virtual void OnDblClick()
        {
        }

        public virtual void OnKeyDown(int keyCode, int shift)
        {
        }

        public virtual void OnKeyUp(int keyCode, int shift)
        {
        }

        /// <summary>
        /// 在地图控件的(x,y)处弹出右键菜单;菜单为空时返回false
        /// </summary>
        public virtual bool OnContextMenu(int x, int y)
        {
            Control pControl = m_pMapControl as Control;
            // Returns false when nothing would be shown: no menu, no items, or no control to
            // anchor it to. The caller can then handle the right-click another way.
            if (m_RightButton == null || m_RightButton.Items.Count == 0 || pControl == null)
                return false;
            m_RightButton.Show(pControl, new System.Drawing.Point(x, y));
            return true;
        }

        public virtual bool Deactivate()
        {
            // Always allows the tool to be switched away from.
            return true;
        }
        #endregion
    }
}
