/*
 * Describes a help UI bound to an IEditorBus that shows an operation notice and an operation
 * result through two ToolStripItem controls.
 */
using System.Windows.Forms;

namespace IXVOTEC.MSRP.EditorFramework
{
    public interface IEditorHelpUI
    {
        IEditorBus CurEditorBus { get; set; } 

        /// <summary>
        /// Notice text pairs with OperateNotifyCtrl, and result text pairs with OperateResultCtrl.
        /// </summary>
        string OperateNotifyMsg { get; set; }
        /// <summary>
        /// 操作结果消息
        /// </summary>
        string OperateResultMsg { get; set; }

        /// <summary>
        /// 显示操作提示信息
        /// </summary>
        ToolStripItem OperateNotifyCtrl { get; set; }
        /// <summary>
        /// 显示操作结果Ctrl
        /// </summary>
        ToolStripItem OperateResultCtrl { get; set; }

        /// <summary>
        /// 是否监听EditorBus，M005,M033
        /// </summary>
        bool IsActived { get; set; }
    }
}
