/*
 * Tool window hosting a ManagePropEditUICtrl that stays attached to an editor bus while the window
 * is open. The static EditFrmManagePropEditUI closes any existing instance owned by the parent,
 * then opens a new one that is attached and initialized. The FormClosing handler detaches the
 * control again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;


namespace IXVOTEC.MSRP.EditorFramework
{
    public class frmManagePropEditUI : System.Windows.Forms.Form
    {
        private ManagePropEditUICtrl managePropEditUICtrl;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.managePropEditUICtrl = new IXVOTEC.MSRP.EditorFramework.ManagePropEditUICtrl();
            this.SuspendLayout();
            // 
            // managePropEditUICtrl
            // 
            this.managePropEditUICtrl.CurEditorBus = null;
            this.managePropEditUICtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.managePropEditUICtrl.IsActived = false;
            this.managePropEditUICtrl.Location = new System.Drawing.Point(0, 0);
            this.managePropEditUICtrl.Name = "managePropEditUICtrl";
            this.managePropEditUICtrl.Size = new System.Drawing.Size(259, 316);
            this.managePropEditUICtrl.TabIndex = 0;
            // 
            // frmManagePropEditUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(259, 316);
            this.Controls.Add(this.managePropEditUICtrl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "frmManagePropEditUI";
            this.ShowIcon = false;
            this.Text = "图元属性编辑";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmManagePropEditUI_FormClosing);
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;

        IEditorBus m_CurEditorBus = null;

        public frmManagePropEditUI()
        {
            InitializeComponent();
        }
        public static void EditFrmManagePropEditUI(IEditorBus CurEditorBus, IWin32Window ParentForm)
        {
            Form frmClosForm=ParentForm as Form;
            foreach (Form frm in frmClosForm.OwnedForms)
            {
                // The name comparison ignores case. Closing an old instance raises its
                // FormClosing, which detaches its control before the new control is attached.
                if (frm.Name.ToUpper()=="frmManagePropEditUI".ToUpper())
                    frm.Close ();
            }

            frmManagePropEditUI frmManagePropEdit = new frmManagePropEditUI();
            frmManagePropEdit.m_CurEditorBus = CurEditorBus;
            // Attachment happens before IniManagePropEdiUICtrl runs and before the form is shown
            // as owned by ParentForm.
            CurEditorBus.AttachComponent(frmManagePropEdit.managePropEditUICtrl,true);               
            frmManagePropEdit.managePropEditUICtrl.IniManagePropEdiUICtrl();            
            frmManagePropEdit.Show(ParentForm);
        }

        private void frmManagePropEditUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Uses the bus stored by EditFrmManagePropEditUI, which is the method that sets
            // m_CurEditorBus.
            m_CurEditorBus.UnAttachComponent(managePropEditUICtrl);
        }
    }
}
