/*
 * Event argument that tells the controller UI which editor control operations are currently
 * enabled.
 */
using System;
using System.Collections.Generic;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 编辑控制界面状态更新的事件参数:各控制操作(保存、撤销、重做等)当前是否可用
    /// </summary>
    public class EditorControllerUIArgs : EventArgs
    {
        private readonly Dictionary<EnumEditorControlOperation, bool> m_MapEditUIState;

        public EditorControllerUIArgs(Dictionary<EnumEditorControlOperation, bool> MapEditUIState)
        {
            // A null table becomes an empty one, so MapEditUIState is never null; a non-null table
            // is kept by reference, not copied.
            m_MapEditUIState = MapEditUIState ?? new Dictionary<EnumEditorControlOperation, bool>();
        }

        /// <summary>
        /// 各控制操作是否可用
        /// </summary>
        public Dictionary<EnumEditorControlOperation, bool> MapEditUIState
        {
            get { return m_MapEditUIState; }
        }
    }
}
