/*
 * Shows a modal dialog in which the user ticks which fields of a feature layer to display, and
 * returns the chosen field names. ExecuteFieldDisplay stores the inputs on a new form and fills
 * the list with the alias of each field, pre-ticked when its name is already in the display list.
 * It then shows the dialog. Clicking OK rebuilds the display array from the ticked rows; closing
 * any other way leaves the passed-in array to be returned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;

namespace IXVOTEC.MSRP.EditorFramework
{
    public class frmFieldDisplay : Form
    {
        public frmFieldDisplay()
        {
            InitializeComponent();
        }

        private CheckedListBox chklstFieldDisplay;
        private Button btnOK;
        private Label label1;

        private string[] m_strFieldDisFields;
        private string[] m_strFullFileds;
        private IFeatureLayer m_pFeatureLayer;


        #region Windows 窗体设计器生成的代码

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chklstFieldDisplay = new System.Windows.Forms.CheckedListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // chklstFieldDisplay
            // 
            this.chklstFieldDisplay.CheckOnClick = true;
            this.chklstFieldDisplay.FormattingEnabled = true;
            this.chklstFieldDisplay.Location = new System.Drawing.Point(3, 24);
            this.chklstFieldDisplay.Name = "chklstFieldDisplay";
            this.chklstFieldDisplay.Size = new System.Drawing.Size(204, 292);
            this.chklstFieldDisplay.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(149, 322);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(51, 24);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "完成";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(191, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "在下面勾选设置你要显示的字段名:";
            // 
            // frmFieldDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(209, 351);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chklstFieldDisplay);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmFieldDisplay";
            this.Text = "显示字段定义";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        //替换将要运行的列表字段.
        public static string[] ExecuteFieldDisplay(string[] strFullFileds, string[] strFieldDisFields, int FullFieldsCount, IFeatureLayer pFeatureLayer)
        {
            frmFieldDisplay frmFieldDisp = new frmFieldDisplay();
            //参数初始化
            frmFieldDisp.m_strFieldDisFields = strFieldDisFields;
            frmFieldDisp.m_strFullFileds = strFullFileds;
            frmFieldDisp.m_pFeatureLayer = pFeatureLayer;

            //加装入字段名
            frmFieldDisp.LoadFieldNamesToLst(strFullFileds, strFieldDisFields, FullFieldsCount);
            frmFieldDisp.ShowDialog();
            frmFieldDisp.Dispose();

            // The array field is still readable after Dispose. It is the caller's original array
            // unless OK was clicked.
            return frmFieldDisp.m_strFieldDisFields;

        }
        void LoadFieldNamesToLst(string[] strFullFileds, string[] strFieldDisFields, int FullFieldsCount)
        {
            // FullFieldsCount must not exceed strFullFileds' length; each name is looked up in the
            // layer's fields to show its alias.
            for (int i = 0; i < FullFieldsCount; i++)
            {
                if (IsOneFieldInFieldArray(strFullFileds[i], strFieldDisFields))
                {
                    chklstFieldDisplay.Items.Add(m_pFeatureLayer.FeatureClass.Fields.get_Field(m_pFeatureLayer.FeatureClass.Fields.FindField(strFullFileds[i])).AliasName, true);
                }
                else
                {
                    chklstFieldDisplay.Items.Add(m_pFeatureLayer.FeatureClass.Fields.get_Field(m_pFeatureLayer.FeatureClass.Fields.FindField(strFullFileds[i])).AliasName, false);
                }
            }
        }

        bool IsOneFieldInFieldArray(string strFieldName, string[] FieldsArray)
        {
            for (int i = 0; i < FieldsArray.Length; i++)
            {
                // Matching ignores case, so "NAME" and "name" count as the same field.
                if (strFieldName.ToUpper() == FieldsArray[i].ToUpper()) return true;
            }
            return false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {

            m_strFieldDisFields = new string[chklstFieldDisplay.CheckedItems.Count];
            
            for (int i = 0; i < chklstFieldDisplay.CheckedItems.Count; i++)
            {
                // Rows were added in strFullFileds order, so each checked index maps back to the
                // field name rather than the displayed alias.
                m_strFieldDisFields[i] = m_strFullFileds[chklstFieldDisplay.CheckedIndices[i]];
            }
            this.Close();

        }

    }
}
