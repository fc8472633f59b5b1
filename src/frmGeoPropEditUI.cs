/*
 * Hosts a GeoPropEditUICtrl in a floating tool window tied to an editor bus. EditFrmGeoPropEditUI
 * first closes any earlier instance owned by the parent. It then attaches the new control to the
 * bus, initialises it and shows the window owned by the parent. Closing the window detaches the
 * control from the bus again.
 */
using System;
using System.Windows.Forms;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 浮动的图元几何（节点）编辑窗体：窗体内的 GeoPropEditUICtrl 挂接到编辑总线。
    /// </summary>
    public partial class frmGeoPropEditUI : Form
    {
        #region 类成员变量
        private IEditorBus m_CurEditorBus = null;
        #endregion

        #region 类构造函数
        public frmGeoPropEditUI()
        {
            InitializeComponent();
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 打开浮动的几何编辑窗体（已打开的先关闭）
        /// </summary>
        /// <param name="CurEditorBus">编辑总线</param>
        /// <param name="ParentForm">父窗体</param>
        public static void EditFrmGeoPropEditUI(IEditorBus CurEditorBus, IWin32Window ParentForm)
        {
            Form frmClosForm = ParentForm as Form;
            if (frmClosForm != null)
            {
                foreach (Form frm in frmClosForm.OwnedForms)
                {
                    // Earlier instances are matched by the Name set in InitializeComponent,
                    // compared in upper case.
                    if (frm.Name.ToUpper() == "frmGeoPropEditUI".ToUpper())
                        frm.Close();
                }
            }

            frmGeoPropEditUI frmGeoPropEdit = new frmGeoPropEditUI();
            frmGeoPropEdit.m_CurEditorBus = CurEditorBus;
            // The bus is stored on the form as well as attached, because FormClosing needs it to
            // detach the same control.
            CurEditorBus.AttachComponent(frmGeoPropEdit.geoPropEditUICtrl, true);
            frmGeoPropEdit.geoPropEditUICtrl.InitGeoPropEditUICtrl();
            // Showing with an owner puts the form into the parent's OwnedForms, which is how the
            // next call finds it and closes it.
            frmGeoPropEdit.Show(ParentForm);
        }
        #endregion

        #region 控件事件
        private void frmGeoPropEditUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_CurEditorBus != null)
                m_CurEditorBus.UnAttachComponent(geoPropEditUICtrl);
        }
        #endregion
    }
}
