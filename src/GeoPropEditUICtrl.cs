/*
 * Lists the vertices of the feature being edited and lets the user add, insert, modify, delete or
 * break at a vertex, or extend a line through seven input tabs (typed XYZ coordinates plus six
 * direction, grade and length modes). The CurEditorBus setter subscribes handlers so that bus
 * reports of feature, layer, command and vertex changes reload, patch or clear the list. User
 * actions flow the other way: menu clicks and Enter/Tab in the input boxes set m_VertexEditState
 * and m_BaseVertexIndex, validate the text, then call a Raise method on the bus and usually update
 * the list row directly. Each row's Name and number column are kept equal to its position, which
 * EditedPointIndex and the index-based list methods depend on. m_IsEditEntitySelectNode marks
 * selections made by code so they are not sent back to the bus as user selections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

//Esri namespaces
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using IXVOTEC.MSRP.CommonUI.SimpleReport;
using IXVOTEC.MSRP.MSRPCommonSupportLib;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 几何属性编辑控件
    /// 继承自IEditorComponent， IGeoPropEditUI
    /// </summary>
    [Description("几何属性编辑器")]
    public class GeoPropEditUICtrl : UserControl, IGeoPropEditUI, IEditorComponent
    {
        #region 组件设计器生成的代码

        /// <summary>
        /// Owns the context menu, image list and tooltip, which are created with it as their
        /// container, so Dispose releases all three together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Horizontal split with the vertex list in Panel1 and the input tabs in Panel2; Panel2 is
        /// the fixed panel, so resizing the control changes the list's height and leaves the input
        /// area's height unchanged.
        /// </summary>
        private System.Windows.Forms.SplitContainer spcMain;
        /// <summary>
        /// One row per vertex with six columns in this order: number, X, Y, Z, azimuth, edge
        /// length. Every SubItems[1] to SubItems[5] access in this class depends on that order.
        /// </summary>
        private System.Windows.Forms.ListView lvwVertexInfo;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        /// <summary>
        /// Right-click menu of the vertex list; ctmGeometryEdit_Opening enables or cancels its
        /// items each time before it is shown.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip ctmGeometryEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuAddVertex;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteVertex;
        private System.Windows.Forms.ToolStripMenuItem mnuInsertVertex;
        private System.Windows.Forms.ToolStripMenuItem mnuBreakPolyline;
        /// <summary>
        /// Tab 0 takes typed XYZ coordinates; tabs 1 to 6 each hold the inputs of one extension
        /// mode, and tabInputCtrl_SelectedIndexChanged accepts those only when the edited layer
        /// holds polylines.
        /// </summary>
        private System.Windows.Forms.TabControl tabInputCtrl;
        private System.Windows.Forms.TabPage tabP0;
        private System.Windows.Forms.TableLayoutPanel tlpInput0;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tabP1;
        private System.Windows.Forms.TabPage tabP2;
        private System.Windows.Forms.TextBox txtF2L;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.TextBox txtF2A;
        private System.Windows.Forms.TabPage tabP3;
        private System.Windows.Forms.TextBox txtF3L;
        private System.Windows.Forms.Label label9;
        public System.Windows.Forms.TextBox txtF3B;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TabPage tabP4;
        private System.Windows.Forms.TextBox txtF4L;
        private System.Windows.Forms.Label label12;
        public System.Windows.Forms.TextBox txtF4B;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TabPage tabP5;
        private System.Windows.Forms.TextBox txtF5A;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label16;
        public System.Windows.Forms.TextBox txtF5B;
        private System.Windows.Forms.TextBox txtF5L;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TabPage tabP6;
        private System.Windows.Forms.TextBox txtF6A;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        public System.Windows.Forms.TextBox txtF6B;
        private System.Windows.Forms.TextBox txtF6Z;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtF0X;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtF0Y;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtF0Z;
        private System.Windows.Forms.TableLayoutPanel tlpInput1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtF1L;
        private System.Windows.Forms.TableLayoutPanel tlpInput2;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TableLayoutPanel tlpInput3;
        private System.Windows.Forms.TableLayoutPanel tlpInput4;
        private System.Windows.Forms.TableLayoutPanel tlpInput5;
        private System.Windows.Forms.TableLayoutPanel tlpInput6;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        /// <summary>
        /// Icons of the input tabs, looked up by the ImageKey strings set on each tab page.
        /// </summary>
        private System.Windows.Forms.ImageList imgListExtend;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuZoomToFullGeo;
        private System.Windows.Forms.ToolStripMenuItem mnuPreviewNodeList;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        /// <summary>
        /// Balloon tooltip shared by all validators to show the reason a value was rejected; each
        /// validator sets its title before showing it.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        /// <summary>
        /// Its drop-down is built at load time by LoadVertexColumnToMenu, with one checkable button
        /// per list column.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mnuDisplayColumn;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not during finalization, when
            // the objects they hold may already have been collected.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the split layout, the six list columns, the context menu and the seven input
        /// tabs, and attaches every list, menu, tab and text-box handler; a renamed handler must be
        /// renamed here too.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeoPropEditUICtrl));
            this.spcMain = new System.Windows.Forms.SplitContainer();
            this.lvwVertexInfo = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.ctmGeometryEdit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAddVertex = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteVertex = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInsertVertex = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBreakPolyline = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuZoomToFullGeo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPreviewNodeList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDisplayColumn = new System.Windows.Forms.ToolStripMenuItem();
            this.tabInputCtrl = new System.Windows.Forms.TabControl();
            this.tabP0 = new System.Windows.Forms.TabPage();
            this.tlpInput0 = new System.Windows.Forms.TableLayoutPanel();
            this.txtF0X = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtF0Y = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtF0Z = new System.Windows.Forms.TextBox();
            this.tabP1 = new System.Windows.Forms.TabPage();
            this.tlpInput1 = new System.Windows.Forms.TableLayoutPanel();
            this.label10 = new System.Windows.Forms.Label();
            this.txtF1L = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabP2 = new System.Windows.Forms.TabPage();
            this.tlpInput2 = new System.Windows.Forms.TableLayoutPanel();
            this.label11 = new System.Windows.Forms.Label();
            this.txtF2A = new System.Windows.Forms.TextBox();
            this.txtF2L = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tabP3 = new System.Windows.Forms.TabPage();
            this.tlpInput3 = new System.Windows.Forms.TableLayoutPanel();
            this.label13 = new System.Windows.Forms.Label();
            this.txtF3B = new System.Windows.Forms.TextBox();
            this.txtF3L = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.tabP4 = new System.Windows.Forms.TabPage();
            this.tlpInput4 = new System.Windows.Forms.TableLayoutPanel();
            this.label15 = new System.Windows.Forms.Label();
            this.txtF4B = new System.Windows.Forms.TextBox();
            this.txtF4L = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.tabP5 = new System.Windows.Forms.TabPage();
            this.tlpInput5 = new System.Windows.Forms.TableLayoutPanel();
            this.label17 = new System.Windows.Forms.Label();
            this.txtF5B = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtF5L = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtF5A = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.tabP6 = new System.Windows.Forms.TabPage();
            this.tlpInput6 = new System.Windows.Forms.TableLayoutPanel();
            this.label20 = new System.Windows.Forms.Label();
            this.txtF6B = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtF6Z = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtF6A = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.imgListExtend = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.spcMain.Panel1.SuspendLayout();
            this.spcMain.Panel2.SuspendLayout();
            this.spcMain.SuspendLayout();
            this.ctmGeometryEdit.SuspendLayout();
            this.tabInputCtrl.SuspendLayout();
            this.tabP0.SuspendLayout();
            this.tlpInput0.SuspendLayout();
            this.tabP1.SuspendLayout();
            this.tlpInput1.SuspendLayout();
            this.tabP2.SuspendLayout();
            this.tlpInput2.SuspendLayout();
            this.tabP3.SuspendLayout();
            this.tlpInput3.SuspendLayout();
            this.tabP4.SuspendLayout();
            this.tlpInput4.SuspendLayout();
            this.tabP5.SuspendLayout();
            this.tlpInput5.SuspendLayout();
            this.tabP6.SuspendLayout();
            this.tlpInput6.SuspendLayout();
            this.SuspendLayout();
            // 
            // spcMain
            // 
            this.spcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.spcMain.Location = new System.Drawing.Point(0, 0);
            this.spcMain.Name = "spcMain";
            this.spcMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.spcMain.Panel1.Controls.Add(this.lvwVertexInfo);
            this.spcMain.Panel2.Controls.Add(this.tabInputCtrl);
            this.spcMain.Size = new System.Drawing.Size(459, 230);
            this.spcMain.SplitterDistance = 108;
            this.spcMain.TabIndex = 1;
            // 
            // lvwVertexInfo
            // 
            this.lvwVertexInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.lvwVertexInfo.ContextMenuStrip = this.ctmGeometryEdit;
            this.lvwVertexInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwVertexInfo.FullRowSelect = true;
            this.lvwVertexInfo.GridLines = true;
            this.lvwVertexInfo.HideSelection = false;
            this.lvwVertexInfo.Location = new System.Drawing.Point(0, 0);
            this.lvwVertexInfo.MultiSelect = false;
            this.lvwVertexInfo.Name = "lvwVertexInfo";
            this.lvwVertexInfo.Size = new System.Drawing.Size(459, 108);
            this.lvwVertexInfo.TabIndex = 1;
            this.lvwVertexInfo.UseCompatibleStateImageBehavior = false;
            this.lvwVertexInfo.View = System.Windows.Forms.View.Details;
            this.lvwVertexInfo.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.lvwVertexInfo_ColumnWidthChanged);
            this.lvwVertexInfo.SelectedIndexChanged += new System.EventHandler(this.lvwVertexInfo_SelectedIndexChanged);
            this.lvwVertexInfo.Click += new System.EventHandler(this.lvwVertexInfo_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "编号";
            this.columnHeader1.Width = 40;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "X坐标";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader2.Width = 102;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Y坐标";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader3.Width = 94;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Z坐标";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader4.Width = 70;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "方位角";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader5.Width = 70;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "边长";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader6.Width = 70;
            // 
            // ctmGeometryEdit
            // 
            this.ctmGeometryEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddVertex,
            this.mnuDeleteVertex,
            this.mnuInsertVertex,
            this.mnuBreakPolyline,
            this.toolStripMenuItem1,
            this.mnuZoomToFullGeo,
            this.mnuPreviewNodeList,
            this.toolStripMenuItem2,
            this.mnuDisplayColumn});
            this.ctmGeometryEdit.Name = "ContextMenuGeoProp";
            this.ctmGeometryEdit.Size = new System.Drawing.Size(147, 170);
            this.ctmGeometryEdit.Text = "-";
            this.ctmGeometryEdit.Opening += new System.ComponentModel.CancelEventHandler(this.ctmGeometryEdit_Opening);
            // 
            // mnuAddVertex
            // 
            this.mnuAddVertex.Name = "mnuAddVertex";
            this.mnuAddVertex.Size = new System.Drawing.Size(146, 22);
            this.mnuAddVertex.Text = "添加节点";
            this.mnuAddVertex.Click += new System.EventHandler(this.mnuAddVertex_Click);
            // 
            // mnuDeleteVertex
            // 
            this.mnuDeleteVertex.Name = "mnuDeleteVertex";
            this.mnuDeleteVertex.Size = new System.Drawing.Size(146, 22);
            this.mnuDeleteVertex.Text = "删除节点";
            this.mnuDeleteVertex.Click += new System.EventHandler(this.mnuDeleteVertex_Click);
            // 
            // mnuInsertVertex
            // 
            this.mnuInsertVertex.Name = "mnuInsertVertex";
            this.mnuInsertVertex.Size = new System.Drawing.Size(146, 22);
            this.mnuInsertVertex.Text = "插入节点";
            this.mnuInsertVertex.Click += new System.EventHandler(this.mnuInsertVertex_Click);
            // 
            // mnuBreakPolyline
            // 
            this.mnuBreakPolyline.Name = "mnuBreakPolyline";
            this.mnuBreakPolyline.Size = new System.Drawing.Size(146, 22);
            this.mnuBreakPolyline.Text = "从此打断";
            this.mnuBreakPolyline.Click += new System.EventHandler(this.mnuBreakPolyline_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(143, 6);
            // 
            // mnuZoomToFullGeo
            // 
            this.mnuZoomToFullGeo.Name = "mnuZoomToFullGeo";
            this.mnuZoomToFullGeo.Size = new System.Drawing.Size(146, 22);
            this.mnuZoomToFullGeo.Text = "缩放到图元";
            this.mnuZoomToFullGeo.Click += new System.EventHandler(this.mnuZoomToFullGeo_Click);
            // 
            // mnuPreviewNodeList
            // 
            this.mnuPreviewNodeList.Name = "mnuPreviewNodeList";
            this.mnuPreviewNodeList.Size = new System.Drawing.Size(146, 22);
            this.mnuPreviewNodeList.Text = "打印预览结点";
            this.mnuPreviewNodeList.Click += new System.EventHandler(this.mnuPreviewNodeList_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(143, 6);
            // 
            // mnuDisplayColumn
            // 
            this.mnuDisplayColumn.Name = "mnuDisplayColumn";
            this.mnuDisplayColumn.Size = new System.Drawing.Size(146, 22);
            this.mnuDisplayColumn.Text = "显示列";
            // 
            // tabInputCtrl
            // 
            this.tabInputCtrl.Controls.Add(this.tabP0);
            this.tabInputCtrl.Controls.Add(this.tabP1);
            this.tabInputCtrl.Controls.Add(this.tabP2);
            this.tabInputCtrl.Controls.Add(this.tabP3);
            this.tabInputCtrl.Controls.Add(this.tabP4);
            this.tabInputCtrl.Controls.Add(this.tabP5);
            this.tabInputCtrl.Controls.Add(this.tabP6);
            this.tabInputCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabInputCtrl.ImageList = this.imgListExtend;
            this.tabInputCtrl.ItemSize = new System.Drawing.Size(42, 20);
            this.tabInputCtrl.Location = new System.Drawing.Point(0, 0);
            this.tabInputCtrl.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.tabInputCtrl.Name = "tabInputCtrl";
            this.tabInputCtrl.Padding = new System.Drawing.Point(3, 3);
            this.tabInputCtrl.SelectedIndex = 0;
            this.tabInputCtrl.ShowToolTips = true;
            this.tabInputCtrl.Size = new System.Drawing.Size(459, 118);
            this.tabInputCtrl.TabIndex = 11;
            this.tabInputCtrl.SelectedIndexChanged += new System.EventHandler(this.tabInputCtrl_SelectedIndexChanged);
            // 
            // tabP0
            // 
            this.tabP0.Controls.Add(this.tlpInput0);
            this.tabP0.ImageKey = "xyz.ico";
            this.tabP0.Location = new System.Drawing.Point(4, 24);
            this.tabP0.Name = "tabP0";
            this.tabP0.Padding = new System.Windows.Forms.Padding(3);
            this.tabP0.Size = new System.Drawing.Size(451, 90);
            this.tabP0.TabIndex = 0;
            this.tabP0.ToolTipText = "XYZ坐标延伸";
            this.tabP0.UseVisualStyleBackColor = true;
            // 
            // tlpInput0
            // 
            this.tlpInput0.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpInput0.ColumnCount = 4;
            this.tlpInput0.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpInput0.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tlpInput0.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 78F));
            this.tlpInput0.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 231F));
            this.tlpInput0.Controls.Add(this.txtF0X, 1, 0);
            this.tlpInput0.Controls.Add(this.label4, 0, 0);
            this.tlpInput0.Controls.Add(this.label5, 0, 1);
            this.tlpInput0.Controls.Add(this.txtF0Y, 1, 1);
            this.tlpInput0.Controls.Add(this.label6, 0, 2);
            this.tlpInput0.Controls.Add(this.txtF0Z, 1, 2);
            this.tlpInput0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpInput0.Location = new System.Drawing.Point(3, 3);
            this.tlpInput0.Name = "tlpInput0";
            this.tlpInput0.RowCount = 4;
            this.tlpInput0.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput0.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput0.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput0.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInput0.Size = new System.Drawing.Size(445, 84);
            this.tlpInput0.TabIndex = 11;
            // 
            // txtF0X
            // 
            this.txtF0X.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtF0X.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtF0X.Location = new System.Drawing.Point(24, 3);
            this.txtF0X.Margin = new System.Windows.Forms.Padding(2);
            this.txtF0X.Name = "txtF0X";
            this.txtF0X.Size = new System.Drawing.Size(113, 21);
            this.txtF0X.TabIndex = 10;
            this.txtF0X.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.txtF0X, "X坐标必须为8位数,可以保留5位小数");
            this.txtF0X.KeyUp += new System.Windows.Forms.KeyEventHandler(this.XYZ_KeyUp);
            this.txtF0X.Validating += new System.ComponentModel.CancelEventHandler(this.XYZ_Validating);
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(4, 1);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(14, 26);
            this.label4.TabIndex = 9;
            this.label4.Text = "X";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(4, 28);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(14, 26);
            this.label5.TabIndex = 17;
            this.label5.Text = "Y";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtF0Y
            // 
            this.txtF0Y.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtF0Y.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtF0Y.Location = new System.Drawing.Point(25, 31);
            this.txtF0Y.Name = "txtF0Y";
            this.txtF0Y.Size = new System.Drawing.Size(111, 21);
            this.txtF0Y.TabIndex = 18;
            this.txtF0Y.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtF0Y.KeyUp += new System.Windows.Forms.KeyEventHandler(this.XYZ_KeyUp);
            this.txtF0Y.Validating += new System.ComponentModel.CancelEventHandler(this.XYZ_Validating);
            // 
            // label6
            // 
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(4, 55);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 26);
            this.label6.TabIndex = 19;
            this.label6.Text = "Z";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtF0Z
            // 
            this.txtF0Z.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtF0Z.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtF0Z.Location = new System.Drawing.Point(25, 58);
            this.txtF0Z.Name = "txtF0Z";
            this.txtF0Z.Size = new System.Drawing.Size(111, 21);
            this.txtF0Z.TabIndex = 20;
            this.txtF0Z.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtF0Z.KeyUp += new System.Windows.Forms.KeyEventHandler(this.XYZ_KeyUp);
            this.txtF0Z.Validating += new System.ComponentModel.CancelEventHandler(this.XYZ_Validating);
            // 
            // tabP1
            // 
            this.tabP1.Controls.Add(this.tlpInput1);
            this.tabP1.ImageKey = "原方向延伸.ico";
            this.tabP1.Location = new System.Drawing.Point(4, 24);
            this.tabP1.Name = "tabP1";
            this.tabP1.Padding = new System.Windows.Forms.Padding(3);
            this.tabP1.Size = new System.Drawing.Size(451, 90);
            this.tabP1.TabIndex = 1;
            this.tabP1.ToolTipText = "原方向延伸";
            this.tabP1.UseVisualStyleBackColor = true;
            // 
            // tlpInput1
            // 
            this.tlpInput1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpInput1.ColumnCount = 4;
            this.tlpInput1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tlpInput1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpInput1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpInput1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 302F));
            this.tlpInput1.Controls.Add(this.label10, 0, 0);
            this.tlpInput1.Controls.Add(this.txtF1L, 1, 0);
            this.tlpInput1.Controls.Add(this.label1, 2, 0);
            this.tlpInput1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpInput1.Location = new System.Drawing.Point(3, 3);
            this.tlpInput1.Name = "tlpInput1";
            this.tlpInput1.RowCount = 4;
            this.tlpInput1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInput1.Size = new System.Drawing.Size(445, 84);
            this.tlpInput1.TabIndex = 9;
            // 
            // label10
            // 
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label10.Location = new System.Drawing.Point(4, 1);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(54, 26);
            this.label10.TabIndex = 9;
            this.label10.Text = "延伸长度";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtF1L
            // 
            this.txtF1L.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtF1L.Location = new System.Drawing.Point(65, 4);
            this.txtF1L.Name = "txtF1L";
            this.txtF1L.Size = new System.Drawing.Size(120, 21);
            this.txtF1L.TabIndex = 10;
            this.txtF1L.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtF1L.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SameAspect_KeyUp);
            this.txtF1L.Validating += new System.ComponentModel.CancelEventHandler(this.SameAspect_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(192, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 26);
            this.label1.TabIndex = 11;
            this.label1.Text = "单位:米";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabP2
            // 
            this.tabP2.Controls.Add(this.tlpInput2);
            this.tabP2.ImageKey = "原方位变坡度延伸.ico";
            this.tabP2.Location = new System.Drawing.Point(4, 24);
            this.tabP2.Name = "tabP2";
            this.tabP2.Padding = new System.Windows.Forms.Padding(3);
            this.tabP2.Size = new System.Drawing.Size(451, 90);
            this.tabP2.TabIndex = 2;
            this.tabP2.ToolTipText = "原方位变坡延伸";
            this.tabP2.UseVisualStyleBackColor = true;
            // 
            // tlpInput2
            // 
            this.tlpInput2.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpInput2.ColumnCount = 4;
            this.tlpInput2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpInput2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpInput2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpInput2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 249F));
            this.tlpInput2.Controls.Add(this.label11, 0, 0);
            this.tlpInput2.Controls.Add(this.txtF2A, 1, 0);
            this.tlpInput2.Controls.Add(this.txtF2L, 1, 1);
            this.tlpInput2.Controls.Add(this.label8, 0, 1);
            this.tlpInput2.Controls.Add(this.label2, 2, 0);
            this.tlpInput2.Controls.Add(this.label3, 2, 1);
            this.tlpInput2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpInput2.Location = new System.Drawing.Point(3, 3);
            this.tlpInput2.Name = "tlpInput2";
            this.tlpInput2.RowCount = 4;
            this.tlpInput2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInput2.Size = new System.Drawing.Size(445, 84);
            this.tlpInput2.TabIndex = 12;
            // 
            // label11
            // 
            this.label11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label11.Location = new System.Drawing.Point(4, 1);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(44, 26);
            this.label11.TabIndex = 9;
            this.label11.Text = "坡度";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtF2A
            // 
            this.txtF2A.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtF2A.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtF2A.Location = new System.Drawing.Point(55, 4);
            this.txtF2A.Name = "txtF2A";
            this.txtF2A.Size = new System.Drawing.Size(120, 21);
            this.txtF2A.TabIndex = 7;
            this.txtF2A.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtF2A.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SameAspectGrade_KeyUp);
            this.txtF2A.Validating += new System.ComponentModel.CancelEventHandler(this.SameAspectGrade_Validating);
            // 
            // txtF2L
            // 
            this.txtF2L.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtF2L.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtF2L.Location = new System.Drawing.Point(55, 31);
            this.txtF2L.Name = "txtF2L";
            this.txtF2L.Size = new System.Drawing.Size(120, 21);
            this.txtF2L.TabIndex = 9;
            this.txtF2L.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtF2L.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SameAspectGrade_KeyUp);
            this.txtF2L.Validating += new System.ComponentModel.CancelEventHandler(this.SameAspectGrade_Validating);
            // 
            // label8
            // 
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Location = new System.Drawing.Point(4, 28);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(44, 26);
            this.label8.TabIndex = 10;
            this.label8.Text = "长度";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(182, 1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 26);
            this.label2.TabIndex = 11;
            this.label2.Text = "单位:度";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(182, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 26);
            this.label3.TabIndex = 12;
            this.label3.Text = "单位:米";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabP3
            // 
            this.tabP3.Controls.Add(this.tlpInput3);
            this.tabP3.ImageKey = "原坡度变方位延伸.ico";
            this.tabP3.Location = new System.Drawing.Point(4, 24);
            this.tabP3.Name = "tabP3";
            this.tabP3.Padding = new System.Windows.Forms.Padding(3);
            this.tabP3.Size = new System.Drawing.Size(451, 90);
            this.tabP3.TabIndex = 3;
            this.tabP3.ToolTipText = "原坡度变方位延伸";
            this.tabP3.UseVisualStyleBackColor = true;
            // 
            // tlpInput3
            // 
            this.tlpInput3.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpInput3.ColumnCount = 4;
            this.tlpInput3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tlpInput3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpInput3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpInput3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 242F));
            this.tlpInput3.Controls.Add(this.label13, 0, 0);
            this.tlpInput3.Controls.Add(this.txtF3B, 1, 0);
            this.tlpInput3.Controls.Add(this.txtF3L, 1, 1);
            this.tlpInput3.Controls.Add(this.label9, 0, 1);
            this.tlpInput3.Controls.Add(this.label7, 2, 0);
            this.tlpInput3.Controls.Add(this.label21, 2, 1);
            this.tlpInput3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpInput3.Location = new System.Drawing.Point(3, 3);
            this.tlpInput3.Name = "tlpInput3";
            this.tlpInput3.RowCount = 4;
            this.tlpInput3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInput3.Size = new System.Drawing.Size(445, 84);
            this.tlpInput3.TabIndex = 13;
            // 
            // label13
            // 
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Location = new System.Drawing.Point(4, 1);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(54, 26);
            this.label13.TabIndex = 8;
            this.label13.Text = "方位角";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtF3B
            // 
            this.txtF3B.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtF3B.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtF3B.Location = new System.Drawing.Point(65, 4);
            this.txtF3B.Name = "txtF3B";
            this.txtF3B.Size = new System.Drawing.Size(120, 21);
            this.txtF3B.TabIndex = 7;
            this.txtF3B.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtF3B.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SameGradeAzimuth_KeyUp);
            this.txtF3B.Validating += new System.ComponentModel.CancelEventHandler(this.SameGradeAzimuth_Validating);
            // 
            // txtF3L
            // 
            this.txtF3L.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtF3L.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtF3L.Location = new System.Drawing.Point(65, 31);
            this.txtF3L.Name = "txtF3L";
            this.txtF3L.Size = new System.Drawing.Size(120, 21);
            this.txtF3L.TabIndex = 9;
            this.txtF3L.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtF3L.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SameGradeAzimuth_KeyUp);
            this.txtF3L.Validating += new System.ComponentModel.CancelEventHandler(this.SameGradeAzimuth_Validating);
            // 
            // label9
            // 
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.Location = new System.Drawing.Point(4, 28);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(54, 26);
            this.label9.TabIndex = 10;
            this.label9.Text = "长度";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Location = new System.Drawing.Point(192, 1);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 26);
            this.label7.TabIndex = 11;
            this.label7.Text = "单位:度";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label21.Location = new System.Drawing.Point(192, 28);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(47, 26);
            this.label21.TabIndex = 12;
            this.label21.Text = "单位:米";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabP4
            // 
            this.tabP4.Controls.Add(this.tlpInput4);
            this.tabP4.ImageKey = "原坡度变偏角延伸.ico";
            this.tabP4.Location = new System.Drawing.Point(4, 24);
            this.tabP4.Name = "tabP4";
            this.tabP4.Padding = new System.Windows.Forms.Padding(3);
            this.tabP4.Size = new System.Drawing.Size(451, 90);
            this.tabP4.TabIndex = 6;
            this.tabP4.ToolTipText = "原坡度变偏角延伸";
            this.tabP4.UseVisualStyleBackColor = true;
            // 
            // tlpInput4
            // 
            this.tlpInput4.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpInput4.ColumnCount = 4;
            this.tlpInput4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpInput4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpInput4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpInput4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 252F));
            this.tlpInput4.Controls.Add(this.label15, 0, 0);
            this.tlpInput4.Controls.Add(this.txtF4B, 1, 0);
            this.tlpInput4.Controls.Add(this.txtF4L, 1, 1);
            this.tlpInput4.Controls.Add(this.label12, 0, 1);
            this.tlpInput4.Controls.Add(this.label22, 2, 0);
            this.tlpInput4.Controls.Add(this.label23, 2, 1);
            this.tlpInput4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpInput4.Location = new System.Drawing.Point(3, 3);
            this.tlpInput4.Name = "tlpInput4";
            this.tlpInput4.RowCount = 4;
            this.tlpInput4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInput4.Size = new System.Drawing.Size(445, 84);
            this.tlpInput4.TabIndex = 16;
            // 
            // label15
            // 
            this.label15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label15.Location = new System.Drawing.Point(4, 1);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(44, 26);
            this.label15.TabIndex = 12;
            this.label15.Text = "偏角";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtF4B
            // 
            this.txtF4B.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtF4B.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtF4B.Location = new System.Drawing.Point(55, 4);
            this.txtF4B.Name = "txtF4B";
            this.txtF4B.Size = new System.Drawing.Size(120, 21);
            this.txtF4B.TabIndex = 11;
            this.txtF4B.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtF4B.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SameGradeWarpAngle_KeyUp);
            this.txtF4B.Validating += new System.ComponentModel.CancelEventHandler(this.SameGradeWarpAngle_Validating);
            // 
            // txtF4L
            // 
            this.txtF4L.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtF4L.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtF4L.Location = new System.Drawing.Point(55, 31);
            this.txtF4L.Name = "txtF4L";
            this.txtF4L.Size = new System.Drawing.Size(120, 21);
            this.txtF4L.TabIndex = 13;
            this.txtF4L.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtF4L.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SameGradeWarpAngle_KeyUp);
            this.txtF4L.Validating += new System.ComponentModel.CancelEventHandler(this.SameGradeWarpAngle_Validating);
            // 
            // label12
            // 
            this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label12.Location = new System.Drawing.Point(4, 28);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(44, 26);
            this.label12.TabIndex = 14;
            this.label12.Text = "长度";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label22.Location = new System.Drawing.Point(182, 1);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(47, 26);
            this.label22.TabIndex = 15;
            this.label22.Text = "单位:度";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label23.Location = new System.Drawing.Point(182, 28);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(47, 26);
            this.label23.TabIndex = 16;
            this.label23.Text = "单位:米";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabP5
            // 
            this.tabP5.Controls.Add(this.tlpInput5);
            this.tabP5.ImageKey = "方位角坡度长度延伸.ico";
            this.tabP5.Location = new System.Drawing.Point(4, 24);
            this.tabP5.Name = "tabP5";
            this.tabP5.Padding = new System.Windows.Forms.Padding(3);
            this.tabP5.Size = new System.Drawing.Size(451, 90);
            this.tabP5.TabIndex = 4;
            this.tabP5.ToolTipText = "方位角坡度长度延伸";
            this.tabP5.UseVisualStyleBackColor = true;
            // 
            // tlpInput5
            // 
            this.tlpInput5.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpInput5.ColumnCount = 4;
            this.tlpInput5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tlpInput5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpInput5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpInput5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 242F));
            this.tlpInput5.Controls.Add(this.label17, 0, 0);
            this.tlpInput5.Controls.Add(this.txtF5B, 1, 0);
            this.tlpInput5.Controls.Add(this.label14, 0, 1);
            this.tlpInput5.Controls.Add(this.txtF5L, 1, 2);
            this.tlpInput5.Controls.Add(this.label16, 0, 2);
            this.tlpInput5.Controls.Add(this.txtF5A, 1, 1);
            this.tlpInput5.Controls.Add(this.label24, 2, 0);
            this.tlpInput5.Controls.Add(this.label25, 2, 1);
            this.tlpInput5.Controls.Add(this.label26, 2, 2);
            this.tlpInput5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpInput5.Location = new System.Drawing.Point(3, 3);
            this.tlpInput5.Name = "tlpInput5";
            this.tlpInput5.RowCount = 4;
            this.tlpInput5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInput5.Size = new System.Drawing.Size(445, 84);
            this.tlpInput5.TabIndex = 15;
            // 
            // label17
            // 
            this.label17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label17.Location = new System.Drawing.Point(4, 1);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(54, 26);
            this.label17.TabIndex = 8;
            this.label17.Text = "方位角";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtF5B
            // 
            this.txtF5B.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtF5B.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtF5B.Location = new System.Drawing.Point(65, 4);
            this.txtF5B.Name = "txtF5B";
            this.txtF5B.Size = new System.Drawing.Size(120, 21);
            this.txtF5B.TabIndex = 7;
            this.txtF5B.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtF5B.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AzimuthGradeLen_KeyUp);
            this.txtF5B.Validating += new System.ComponentModel.CancelEventHandler(this.AzimuthGradeLen_Validating);
            // 
            // label14
            // 
            this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label14.Location = new System.Drawing.Point(4, 28);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(54, 26);
            this.label14.TabIndex = 10;
            this.label14.Text = "坡度";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtF5L
            // 
            this.txtF5L.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtF5L.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtF5L.Location = new System.Drawing.Point(65, 58);
            this.txtF5L.Name = "txtF5L";
            this.txtF5L.Size = new System.Drawing.Size(120, 21);
            this.txtF5L.TabIndex = 11;
            this.txtF5L.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtF5L.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AzimuthGradeLen_KeyUp);
            this.txtF5L.Validating += new System.ComponentModel.CancelEventHandler(this.AzimuthGradeLen_Validating);
            // 
            // label16
            // 
            this.label16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label16.Location = new System.Drawing.Point(4, 55);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(54, 26);
            this.label16.TabIndex = 12;
            this.label16.Text = "长度";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtF5A
            // 
            this.txtF5A.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtF5A.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtF5A.Location = new System.Drawing.Point(65, 31);
            this.txtF5A.Name = "txtF5A";
            this.txtF5A.Size = new System.Drawing.Size(120, 21);
            this.txtF5A.TabIndex = 9;
            this.txtF5A.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtF5A.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AzimuthGradeLen_KeyUp);
            this.txtF5A.Validating += new System.ComponentModel.CancelEventHandler(this.AzimuthGradeLen_Validating);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label24.Location = new System.Drawing.Point(192, 1);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(47, 26);
            this.label24.TabIndex = 13;
            this.label24.Text = "单位:度";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label25.Location = new System.Drawing.Point(192, 28);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(47, 26);
            this.label25.TabIndex = 14;
            this.label25.Text = "单位:度";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label26.Location = new System.Drawing.Point(192, 55);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(47, 26);
            this.label26.TabIndex = 15;
            this.label26.Text = "单位:米";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabP6
            // 
            this.tabP6.Controls.Add(this.tlpInput6);
            this.tabP6.ImageKey = "方位角坡度z值延伸.ico";
            this.tabP6.Location = new System.Drawing.Point(4, 24);
            this.tabP6.Name = "tabP6";
            this.tabP6.Padding = new System.Windows.Forms.Padding(3);
            this.tabP6.Size = new System.Drawing.Size(451, 90);
            this.tabP6.TabIndex = 5;
            this.tabP6.ToolTipText = "方位角坡度Z值延伸";
            this.tabP6.UseVisualStyleBackColor = true;
            // 
            // tlpInput6
            // 
            this.tlpInput6.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpInput6.ColumnCount = 4;
            this.tlpInput6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tlpInput6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpInput6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpInput6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 239F));
            this.tlpInput6.Controls.Add(this.label20, 0, 0);
            this.tlpInput6.Controls.Add(this.txtF6B, 1, 0);
            this.tlpInput6.Controls.Add(this.label18, 0, 1);
            this.tlpInput6.Controls.Add(this.txtF6Z, 1, 2);
            this.tlpInput6.Controls.Add(this.label19, 0, 2);
            this.tlpInput6.Controls.Add(this.txtF6A, 1, 1);
            this.tlpInput6.Controls.Add(this.label27, 2, 0);
            this.tlpInput6.Controls.Add(this.label28, 2, 1);
            this.tlpInput6.Controls.Add(this.label29, 2, 2);
            this.tlpInput6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpInput6.Location = new System.Drawing.Point(3, 3);
            this.tlpInput6.Name = "tlpInput6";
            this.tlpInput6.RowCount = 4;
            this.tlpInput6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpInput6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInput6.Size = new System.Drawing.Size(445, 84);
            this.tlpInput6.TabIndex = 15;
            // 
            // label20
            // 
            this.label20.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label20.Location = new System.Drawing.Point(4, 1);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(54, 26);
            this.label20.TabIndex = 8;
            this.label20.Text = "方位角";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtF6B
            // 
            this.txtF6B.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtF6B.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtF6B.Location = new System.Drawing.Point(65, 4);
            this.txtF6B.Name = "txtF6B";
            this.txtF6B.Size = new System.Drawing.Size(120, 21);
            this.txtF6B.TabIndex = 7;
            this.txtF6B.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtF6B.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AzimuthGradeDestZ_KeyUp);
            this.txtF6B.Validating += new System.ComponentModel.CancelEventHandler(this.AzimuthGradeDestZ_Validating);
            // 
            // label18
            // 
            this.label18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label18.Location = new System.Drawing.Point(4, 28);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(54, 26);
            this.label18.TabIndex = 10;
            this.label18.Text = "坡度";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtF6Z
            // 
            this.txtF6Z.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtF6Z.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtF6Z.Location = new System.Drawing.Point(65, 58);
            this.txtF6Z.Name = "txtF6Z";
            this.txtF6Z.Size = new System.Drawing.Size(120, 21);
            this.txtF6Z.TabIndex = 11;
            this.txtF6Z.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtF6Z.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AzimuthGradeDestZ_KeyUp);
            this.txtF6Z.Validating += new System.ComponentModel.CancelEventHandler(this.AzimuthGradeDestZ_Validating);
            // 
            // label19
            // 
            this.label19.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label19.Location = new System.Drawing.Point(4, 55);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(54, 26);
            this.label19.TabIndex = 12;
            this.label19.Text = "终点Z值";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtF6A
            // 
            this.txtF6A.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtF6A.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtF6A.Location = new System.Drawing.Point(65, 31);
            this.txtF6A.Name = "txtF6A";
            this.txtF6A.Size = new System.Drawing.Size(120, 21);
            this.txtF6A.TabIndex = 9;
            this.txtF6A.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtF6A.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AzimuthGradeDestZ_KeyUp);
            this.txtF6A.Validating += new System.ComponentModel.CancelEventHandler(this.AzimuthGradeDestZ_Validating);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label27.Location = new System.Drawing.Point(192, 1);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(47, 26);
            this.label27.TabIndex = 13;
            this.label27.Text = "单位:度";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label28.Location = new System.Drawing.Point(192, 28);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(47, 26);
            this.label28.TabIndex = 14;
            this.label28.Text = "单位:度";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label29.Location = new System.Drawing.Point(192, 55);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(47, 26);
            this.label29.TabIndex = 15;
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imgListExtend
            // 
            this.imgListExtend.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListExtend.ImageStream")));
            this.imgListExtend.TransparentColor = System.Drawing.Color.White;
            this.imgListExtend.Images.SetKeyName(0, "xyz.ico");
            this.imgListExtend.Images.SetKeyName(1, "原方向延伸.ico");
            this.imgListExtend.Images.SetKeyName(2, "原坡度变偏角延伸.ico");
            this.imgListExtend.Images.SetKeyName(3, "方位角坡度z值延伸.ico");
            this.imgListExtend.Images.SetKeyName(4, "方位角坡度长度延伸.ico");
            this.imgListExtend.Images.SetKeyName(5, "原方位变坡度延伸.ico");
            this.imgListExtend.Images.SetKeyName(6, "原坡度变方位延伸.ico");
            this.imgListExtend.Images.SetKeyName(7, "方位角坡度z值延伸.ico");
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Warning;
            // 
            // GeoPropEditUICtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.spcMain);
            this.Name = "GeoPropEditUICtrl";
            this.Size = new System.Drawing.Size(459, 230);
            this.Load += new System.EventHandler(this.GeoPropEditUICtrl_Load);
            this.ParentChanged += new System.EventHandler(this.GeoPropEditUICtrl_ParentChanged);
            this.ClientSizeChanged += new System.EventHandler(this.GeoPropEditUICtrl_ClientSizeChanged);
            this.spcMain.Panel1.ResumeLayout(false);
            this.spcMain.Panel2.ResumeLayout(false);
            this.spcMain.ResumeLayout(false);
            this.ctmGeometryEdit.ResumeLayout(false);
            this.tabInputCtrl.ResumeLayout(false);
            this.tabP0.ResumeLayout(false);
            this.tlpInput0.ResumeLayout(false);
            this.tlpInput0.PerformLayout();
            this.tabP1.ResumeLayout(false);
            this.tlpInput1.ResumeLayout(false);
            this.tlpInput1.PerformLayout();
            this.tabP2.ResumeLayout(false);
            this.tlpInput2.ResumeLayout(false);
            this.tlpInput2.PerformLayout();
            this.tabP3.ResumeLayout(false);
            this.tlpInput3.ResumeLayout(false);
            this.tlpInput3.PerformLayout();
            this.tabP4.ResumeLayout(false);
            this.tlpInput4.ResumeLayout(false);
            this.tlpInput4.PerformLayout();
            this.tabP5.ResumeLayout(false);
            this.tlpInput5.ResumeLayout(false);
            this.tlpInput5.PerformLayout();
            this.tabP6.ResumeLayout(false);
            this.tlpInput6.ResumeLayout(false);
            this.tlpInput6.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        //当前编辑总线
        private IEditorBus m_CurEditorBus = null;
        //当前编辑图元
        private IFeature m_pCurEditedFeature = null;
        //当前编辑的坐标点
        private IPoint m_pCurEditedPoint = null;
        /// <summary>
        /// Backing value of IsActived; this control only stores it and hands it back.
        /// </summary>
        private bool m_IsActived = false;
        //节点编辑状态
        private EnumVertexEditState m_VertexEditState = EnumVertexEditState.NoneEdit;
        //当前操作的节点序号
        private int m_BaseVertexIndex = -1;

        /// <summary>
        /// 构造函数
        /// </summary>
        public GeoPropEditUICtrl()
        {
            // Creates the child controls before any of them is touched below.
            InitializeComponent();
            // Starts on the XYZ tab when running outside the designer.
            if (!DesignMode)
            {
                //设置 插值延伸输入选项 页面
                this.tabInputCtrl.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 初始化.
        /// </summary>
        public void InitGeoPropEditUICtrl()
        {
            // Dereferences CurEditorBus, so the bus must be assigned first. Only a command
            // geometry in the Vertex selection state fills the list; any other state clears it and
            // disables the list and tabs.
            if (CurEditorBus.CurCmdEditedGeometry != null && CurEditorBus.CurCmdFeatureSelectedState == EnumFeatureSelectedState.Vertex)
            {
                CurEditedFeature = CurEditorBus.CurCmdEditedFeature;

                lvwVertexInfo.Enabled = true;
                // The list is filled from the bus's command geometry, the same source
                // LoadVertexToListView uses for the azimuth and edge-length columns.
                LoadVertexToListView(CurEditorBus.CurCmdEditedGeometry);
                InitInputArea();		//初始化 插值延伸数据输入区域
                this.tabInputCtrl.Enabled = true;
            }
            else
            {
                ClearVertexFromListView();
            }
        }

        /// <summary>
        /// 控件加载
        /// </summary>
        private void GeoPropEditUICtrl_Load(object sender, EventArgs e)
        {
            //添加列到菜单中
            LoadVertexColumnToMenu();
        }

        /// <summary>
        /// 当前编辑总线
        /// </summary>
        [Browsable(false)]
        public IEditorBus CurEditorBus
        {
            get { return m_CurEditorBus; }
            set
            {
                // The previous bus is detached before the new one is stored, so a replaced bus can
                // no longer call into this control; assigning null only detaches.
                if (m_CurEditorBus != null)
                {
                    m_CurEditorBus.OnComponentAttached -= new ComponentAttachDele(CurEditorBus_OnComponentAttach);
                    m_CurEditorBus.OnComponentUnAttached -= new ComponentUnAttachDele(CurEditorBus_OnComponentUnAttach);

					m_CurEditorBus.OnEditCommandChanged -= new EditCommandChangedDele(CurEditorBus_OnEditCommandChanged);
					m_CurEditorBus.OnCmdEditedFeatLayerChanged -= new EditedFeatLayerChangedDelegate(CurEditorBus_OnEditedFeatLayerChanged);
					m_CurEditorBus.OnEditedFeatureChanged -= new EditedFeatureChangedDele(CurEditorBus_OnEditedFeatureChanged);
					m_CurEditorBus.OnEditedFeatureDeleted -= new DeleteFeatureDele(CurEditorBus_OneditedFeatureDeleted);
					
					m_CurEditorBus.OnAddVertexNode -= new AddVertexNodeDele(CurEditorBus_OnAddVertexNode);
					m_CurEditorBus.OnDeleteVertexNode -= new DeleteVertexNodeDele(CurEditorBus_OnDeleteVertexNode);
					m_CurEditorBus.OnInsertVertexNode -= new InsertVertexNodeDele(CurEditorBus_OnInsertVertexNode);
                    m_CurEditorBus.OnSelectVertexNode -= new SelectVertexNodeDele(CurEditorBus_OnSelectVertexNode);
					m_CurEditorBus.OnModifyVertexNode -= new ModifyVertexNodeDele(CurEditorBus_OnModifyVertexNode);
					m_CurEditorBus.OnBreakPolyline -= new BreakPolylineDele(CurEditorBus_OnBreakPolyline);

                    m_CurEditorBus.OnEditEntityModifyGeometry -= new ModifyGeometryDele(CurEditorBus_OnModifyGeometry);
                    m_CurEditorBus.OnSelectVertexNode -= new SelectVertexNodeDele(CurEditorBus_OnSelectVertexNode); 
				
                }

                // Stored before subscribing, so handlers that run right away already see the new
                // bus through m_CurEditorBus.
                m_CurEditorBus = value;
                if (m_CurEditorBus != null)
                {
                    // Each bus event is mapped to a handler that reloads, patches or clears the
                    // vertex list.
                    m_CurEditorBus.OnComponentAttached += new ComponentAttachDele(CurEditorBus_OnComponentAttach);
                    m_CurEditorBus.OnComponentUnAttached += new ComponentUnAttachDele(CurEditorBus_OnComponentUnAttach);
					
					m_CurEditorBus.OnEditCommandChanged += new EditCommandChangedDele(CurEditorBus_OnEditCommandChanged);
					m_CurEditorBus.OnCmdEditedFeatLayerChanged += new EditedFeatLayerChangedDelegate(CurEditorBus_OnEditedFeatLayerChanged);
					m_CurEditorBus.OnEditedFeatureChanged += new EditedFeatureChangedDele(CurEditorBus_OnEditedFeatureChanged);
					m_CurEditorBus.OnEditedFeatureDeleted += new DeleteFeatureDele(CurEditorBus_OneditedFeatureDeleted);

					m_CurEditorBus.OnAddVertexNode += new AddVertexNodeDele(CurEditorBus_OnAddVertexNode);
					m_CurEditorBus.OnDeleteVertexNode += new DeleteVertexNodeDele(CurEditorBus_OnDeleteVertexNode);
					m_CurEditorBus.OnInsertVertexNode += new InsertVertexNodeDele(CurEditorBus_OnInsertVertexNode);
                    m_CurEditorBus.OnSelectVertexNode += new SelectVertexNodeDele(CurEditorBus_OnSelectVertexNode);
					m_CurEditorBus.OnModifyVertexNode += new ModifyVertexNodeDele(CurEditorBus_OnModifyVertexNode);
					m_CurEditorBus.OnBreakPolyline += new BreakPolylineDele(CurEditorBus_OnBreakPolyline);

                    m_CurEditorBus.OnEditEntityModifyGeometry += new ModifyGeometryDele(CurEditorBus_OnModifyGeometry);
                    m_CurEditorBus.OnSelectVertexNode += new SelectVertexNodeDele(CurEditorBus_OnSelectVertexNode);
                }
            }
        }


        /// <summary>
        /// 当前编辑图层发生了变化
        /// </summary>
        /// <param name="pNewFeatLayer"></param>
        void CurEditorBus_OnEditedFeatLayerChanged(IFeatureLayer pNewFeatLayer)
        {
            // A different layer invalidates the current feature, so the list, the input area and
            // the edit state are reset at once.
            ClearVertexFromListView();

            IDataset pDataset = pNewFeatLayer.FeatureClass as IDataset;
            string layerName = pDataset.BrowseName;
        }

        /// <summary>
        /// 编辑状态发生变化
        /// </summary>
        /// <param name="NewEditorCmdTool"></param>
        void CurEditorBus_OnEditCommandChanged(EditorCmdToolBase NewEditorCmdTool)
        {
            // A null command means editing stopped, so the list is cleared and disabled; any other
            // command only re-enables the list and leaves its rows as they are.
            if (NewEditorCmdTool == null)
            {
                ClearVertexFromListView();
            }
            else
                lvwVertexInfo.Enabled = true;
        }

        #region IGeoPropEditUI

        /// <summary>
        /// 当前编辑线状图元
        /// </summary>
        [Browsable(false)]
        public IFeature CurEditedFeature
        {
            get { return m_pCurEditedFeature; }
            set { m_pCurEditedFeature = value; }
        }

        /// <summary>
        /// 当前编辑的坐标点
        /// </summary>
        [Browsable(false)]
        public IPoint CurEditedPoint
        {
            get { return m_pCurEditedPoint; }
            set { m_pCurEditedPoint = value; }
        }

        /// <summary>
        /// 当前的编辑点序号
        /// </summary>
        [Browsable(false)]
        public int EditedPointIndex
        {
            get
            {
                // The index is parsed from the selected row's Name, not its position; the two
                // match only because delete and insert renumber the rows. No selection gives -1.
                if (this.lvwVertexInfo.SelectedItems.Count == 0)
                    return -1;
                else
                    return Convert.ToInt32(this.lvwVertexInfo.SelectedItems[0].Name);
            }
        }

        /// <summary>
        /// 是否显示节点
        /// </summary>
        [Browsable(false)]
        public bool IsActived
        {
            get { return m_IsActived; }
            set { m_IsActived = value; }
        }

        /// <summary>
        /// 清除节点列表
        /// </summary>
        public void CleatVertexNodeList()
        {
            // Public entry to the same reset the bus handlers use: forgets the feature, sets the
            // state to NoneEdit, empties the list and disables the list and tabs.
            ClearVertexFromListView();
        }

        #endregion
        /// <summary>
        /// 组件从编辑总线上卸载
        /// </summary>
        /// <param name="senderComponent"></param>
        private void CurEditorBus_OnComponentUnAttach(object senderComponent)
        {
            // Only reacts when this control is the one being detached; setting the property to
            // null unsubscribes all of its handlers from the bus.
            if (senderComponent == this) CurEditorBus = null;
        }

        private void CurEditorBus_OnComponentAttach(object senderComponent)
        {
        }

        /// <summary>
        /// 编辑图元的几何属性被修改
        /// </summary>
        /// <param name="pCurFeat"></param>
        /// <param name="pNewGeo"></param>
        private void CurEditorBus_OnModifyGeometry(IFeature pCurFeat, IGeometry pNewGeo)
        {
            // A null feature or geometry is ignored and leaves the list unchanged; otherwise the
            // feature is adopted and every row is rebuilt from the new geometry.
            if (pCurFeat == null || pNewGeo == null) return;
            this.m_pCurEditedFeature = pCurFeat;
            LoadVertexToListView(pNewGeo);
        }

        /// <summary>
        /// 编辑图元被删除.
        /// </summary>
        private void CurEditorBus_OneditedFeatureDeleted(IFeature pDeletedFeat)
        {
            ClearVertexFromListView();
        }

        /// <summary>
        /// 在线状编辑图元上创建了新的打断节点
        /// </summary>
        void CurEditorBus_OnBreakPolyline(IPoint pBreakPoint, int BreakVertexIndex)
        {
            // After a break the feature's vertices no longer match the rows, so the list is
            // cleared instead of patched.
            ClearVertexFromListView();
        }

        /// <summary>
        /// 插入新的几何节点
        /// </summary>
        /// <param name="pNewPoint"></param>
        /// <param name="NewVertexIndex"></param>
        private void CurEditorBus_OnInsertVertexNode(IPoint pNewPoint, int NewVertexIndex)
        {
            // Shifts the numbers of later rows and recomputes the following row's azimuth and
            // length; see InsertVertexToListView.
            InsertVertexToListView(pNewPoint, NewVertexIndex);
        }

        /// <summary>
        /// 修改新的几何节点
        /// </summary>
        /// <param name="pNewPoint"></param>
        /// <param name="VertexIndex"></param>
        private void CurEditorBus_OnModifyVertexNode(IPoint pNewPoint, int VertexIndex)
        {
            // Rewrites the row's coordinates, then refreshes azimuth and length for every row from
            // the feature's current shape.
            ModifyVertexToListView(pNewPoint, VertexIndex);
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="pOldPoint"></param>
        /// <param name="OldVertexIndex"></param>
        private void CurEditorBus_OnDeleteVertexNode(IPoint pOldPoint, int OldVertexIndex)
        {
            // Removes the row and renumbers the rows after it; an index with no matching row Name
            // is ignored.
            DeleteVertexFromListView(OldVertexIndex);
        }

        /// <summary>
        /// 添加节点
        /// </summary>
        /// <param name="pNewPoint"></param>
        /// <param name="NewVertexIndex"></param>
        private void CurEditorBus_OnAddVertexNode(IPoint pNewPoint, int NewVertexIndex)
        {
            // The list and tabs are re-enabled because an earlier clear disables them, which is
            // the case when the first vertex of a new feature arrives.
            lvwVertexInfo.Enabled = true;
            this.tabInputCtrl.Enabled = true;
            AddVertexToListView(pNewPoint, NewVertexIndex);
        }

        /// <summary>
        /// 选择某节点
        /// </summary>
        private bool m_IsEditEntitySelectNode = false;
        private void CurEditorBus_OnSelectVertexNode(int SelectVertexIndex)
        {
            // Out-of-range indices from the bus are ignored, e.g. index 5 on a four-row list.
            if (SelectVertexIndex >= 0 && SelectVertexIndex < lvwVertexInfo.Items.Count)
            {
                // Setting Selected raises SelectedIndexChanged synchronously; the flag stops that
                // handler from raising the same selection back to the bus.
                m_IsEditEntitySelectNode = true;
                lvwVertexInfo.Items[SelectVertexIndex].Selected = true;
                m_IsEditEntitySelectNode = false;
            }
        }

        /// <summary>
        /// 编辑图元发生了变化.
        /// </summary>
        /// <param name="pNewFeat">编辑的新的地理要素</param>
        /// <param name="pOldFeat">编辑的原始地理要素</param>
        /// <param name="eEnumFeatureSelectedState">图元的选择状态</param>
        private void CurEditorBus_OnEditedFeatureChanged(IEditorComponent CurEditorComponent, IFeature pNewFeat, IFeature pOldFeat,
            EnumFeatureSelectedState eEnumFeatureSelectedState)
        {
            // Only a feature with a shape in the Vertex selection state is listed; a null feature,
            // a missing shape or any other state clears the list and forgets the feature.
            if (pNewFeat == null || pNewFeat.Shape == null || eEnumFeatureSelectedState != EnumFeatureSelectedState.Vertex)
            {
                this.m_pCurEditedFeature = null;
                ClearVertexFromListView();
            }
            else
            {
                this.m_pCurEditedFeature = pNewFeat;
                lvwVertexInfo.Enabled = true;
                LoadVertexToListView(pNewFeat.Shape);
                // Resets all input boxes to zero and returns to the XYZ tab, so values typed for
                // the previous feature are not reused.
                InitInputArea();		//初始化 插值延伸数据输入区域
                this.tabInputCtrl.Enabled = true;
            }
        }

		/// <summary>
		/// 初始化坐标、插值延伸输入区域
		/// </summary>
        private void InitInputArea()
		{
			// Layout is suspended while sixteen boxes are rewritten so the panel redraws once at
			// the end.
			this.SuspendLayout();

            this.txtF0X.Text = "0.00000";
            this.txtF0Y.Text = "0.00000";
            this.txtF0Z.Text = "0.00000";
            this.txtF1L.Text = "0.00000";
            this.txtF2A.Text = "0.00000";
            this.txtF2L.Text = "0.00000";
            this.txtF3B.Text = "0.00000";
            this.txtF3L.Text = "0.00000";
            this.txtF4B.Text = "0.00000";
            this.txtF4L.Text = "0.00000";
            this.txtF5A.Text = "0.00000";
            this.txtF5B.Text = "0.00000";
            this.txtF5L.Text = "0.00000";
            this.txtF6A.Text = "0.00000";
            this.txtF6B.Text = "0.00000";
            this.txtF6Z.Text = "0.00000";
            // Switching to tab 0 raises tabInputCtrl_SelectedIndexChanged when the tab actually
            // changes; that handler makes the page visible and stops at index 0 without changing
            // the edit state.
            tabInputCtrl.SelectedIndex = 0;

			this.ResumeLayout();
		}

        /// <summary>
        /// Fits the map view to the geometry plus a margin taken from the current view size, then
        /// redraws the map.
        /// </summary>
        private void NavigateToSelectGeometry(IGeometry pSelectGeo)
        {
            // Needs an attached bus with a map control.
            IActiveView pActiveView = m_CurEditorBus.CurEditMapCtrl.ActiveView;
            //设置当前显示范围

            IEnvelope pEnv = pSelectGeo.Envelope;
            // A point has an empty envelope, so it gets a larger margin. With a current extent
            // 2000 wide, a point's envelope grows by 100 in X and a line or polygon's by 20; any
            // other geometry type leaves the view unchanged.
            if (pSelectGeo is IPoint)
            {
                pEnv.Expand(pActiveView.Extent.Width / 20, pActiveView.Extent.Height / 20, false);
            }
            else if (pSelectGeo is IPolyline || pSelectGeo is IPolygon)
            {
                pEnv.Expand(pActiveView.Extent.Width / 100, pActiveView.Extent.Height / 100, false);
            }
            else
                return;
            // Assigning the extent only changes the view's bounds; Refresh is what redraws the
            // map.
            pActiveView.Extent = pEnv;
            pActiveView.Refresh();
        }

        /// <summary>
        /// 加载图元的节点
        /// </summary>
        /// <param name="pEditGeo"></param>
        private bool LoadVertexToListView(IGeometry pEditGeo)
        {
            // Cleared before the try, so a failure leaves an empty list rather than a partial copy
            // of the old one.
            lvwVertexInfo.Items.Clear();
            try
            {
                // A point becomes a single row numbered 0 whose azimuth and length are zero, since
                // it has no edge.
                if (pEditGeo is IPoint)
                {
                    IPoint pPoint = pEditGeo as IPoint;
                    ListViewItem lvi = lvwVertexInfo.Items.Add("0");
                    lvi.Name = "0";
                    lvi.SubItems.Add(pPoint.X.ToString(CommonUtil.CFloatFormat));
                    lvi.SubItems.Add(pPoint.Y.ToString(CommonUtil.CFloatFormat));
                    lvi.SubItems.Add(double.IsNaN(pPoint.Z) ? "0.00000" : pPoint.Z.ToString(CommonUtil.CFloatFormat));
                    lvi.SubItems.Add("0.00000");
                    lvi.SubItems.Add("0.00000");
                }
                else if (pEditGeo is IPolyline || pEditGeo is IPolygon)
                {
                    // Polylines and polygons are read as point collections; row i holds point i
                    // and starts with zero azimuth and length, which the next loop fills.
                    IPointCollection pPointColl = pEditGeo as IPointCollection;
                    for (int i = 0; i < pPointColl.PointCount; i++)
                    {
                        ListViewItem lvi = lvwVertexInfo.Items.Add(i.ToString());
                        lvi.Name = i.ToString();
                        IPoint pPoint = pPointColl.get_Point(i);
                        lvi.SubItems.Add(pPoint.X.ToString(CommonUtil.CFloatFormat));
                        lvi.SubItems.Add(pPoint.Y.ToString(CommonUtil.CFloatFormat));
                        lvi.SubItems.Add(double.IsNaN(pPoint.Z) ? "0.00000" : pPoint.Z.ToString(CommonUtil.CFloatFormat));
                        lvi.SubItems.Add("0.00000");
                        lvi.SubItems.Add("0.00000");
                    }

                    // Azimuth and edge length come from the bus's command geometry, not pEditGeo;
                    // row i receives entry i of the sorted list, and the loop stops at whichever
                    // count runs out first.
                    SortedList<int, KeyValuePair<double, double>> slAzimuth_Edgelength = null;
                    if (m_CurEditorBus.CurCmdEditedGeometry != null)
                        slAzimuth_Edgelength = SpatialGeoOpUtil.CalcGeoAzimuthAndEdgeLength(m_CurEditorBus.CurCmdEditedGeometry);
                    // When the bus has no command geometry the list stays null and the zero
                    // placeholders remain.
                    for (int i = 0; slAzimuth_Edgelength != null && i < slAzimuth_Edgelength.Count; i++)
                    {
                        ListViewItem lvi = lvwVertexInfo.Items[i];
                        lvi.SubItems[4].Text = slAzimuth_Edgelength[i].Key.ToString(CommonUtil.CFloatFormat);
                        lvi.SubItems[5].Text = slAzimuth_Edgelength[i].Value.ToString(CommonUtil.CFloatFormat);
                    }
                }

                // Selecting row 0 is done by code, so the flag keeps it from being raised to the
                // bus as a user selection.
                m_IsEditEntitySelectNode = true;
                if (lvwVertexInfo.Items.Count > 0)
                    lvwVertexInfo.Items[0].Selected = true;
                m_IsEditEntitySelectNode = false;
                return true;
            }
            catch (Exception ex)
            {
                (IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory()).FirstEventLogger.LogEvent(ex);
                return false;
            }
        }

        /// <summary>
        /// 清空节点列表
        /// </summary>
        private void ClearVertexFromListView()
        {
            // Forgets the feature and sets the state to NoneEdit, which makes every KeyUp handler
            // refuse input until a new feature is loaded.
            m_pCurEditedFeature = null;
            m_VertexEditState = EnumVertexEditState.NoneEdit;
            lvwVertexInfo.Items.Clear();
            InitInputArea();
            lvwVertexInfo.Enabled = false;
            this.tabInputCtrl.Enabled = false;
        }

        /// <summary>
        /// 添加节点
        /// </summary>
        /// <param name="pNewPoint"></param>
        /// <param name="NewVertexIndex"></param>
        private void AddVertexToListView(IPoint pNewPoint, int NewVertexIndex)
        {
            // An incoming index 0 while rows exist means a fresh start, as with a point feature
            // that only ever has vertex 0, so old rows are dropped. Example: two rows and index 0
            // → clear; two rows and index 2 → append.
            if (lvwVertexInfo.Items.Count != NewVertexIndex && NewVertexIndex == 0)//适应点图元，只有0号节点
                lvwVertexInfo.Items.Clear();
            try
            {
                double dblTemp_Azimuth = 0;
                double dblTemp_Edgelength = 0;
                // The previous vertex is rebuilt from the last row's text, so the new row's
                // azimuth and length are measured from the last listed vertex; the first row keeps
                // zero for both.
                if (lvwVertexInfo.Items.Count > 0)
                {
                    IPoint pPrePoint = new PointClass();
                    ListViewItem lviLast = lvwVertexInfo.Items[lvwVertexInfo.Items.Count - 1];
                    double dblX = Convert.ToDouble(lviLast.SubItems[1].Text);
                    double dblY = Convert.ToDouble(lviLast.SubItems[2].Text);
                    double dblZ = Convert.ToDouble(lviLast.SubItems[3].Text);
                    pPrePoint.PutCoords(dblX, dblY);
                    pPrePoint.Z = dblZ;
                    dblTemp_Azimuth = SpatialGeoOpUtil.GetAzimuth(pPrePoint, pNewPoint);
                    dblTemp_Edgelength = SpatialGeoOpUtil.GetDistance(pPrePoint, pNewPoint);
                }

                // The row is always appended at the end; NewVertexIndex only sets its number and
                // Name, so it must equal the current row count to keep numbers equal to positions.
                ListViewItem lviNxt = lvwVertexInfo.Items.Add(NewVertexIndex.ToString());
                lviNxt.Name = NewVertexIndex.ToString();
                lviNxt.SubItems.Add(pNewPoint.X.ToString(CommonUtil.CFloatFormat));
                lviNxt.SubItems.Add(pNewPoint.Y.ToString(CommonUtil.CFloatFormat));
                lviNxt.SubItems.Add(double.IsNaN(pNewPoint.Z)?"0.00000":pNewPoint.Z.ToString(CommonUtil.CFloatFormat));
                lviNxt.SubItems.Add(dblTemp_Azimuth.ToString(CommonUtil.CFloatFormat));
                lviNxt.SubItems.Add(dblTemp_Edgelength.ToString(CommonUtil.CFloatFormat));
                // Selecting the new row raises SelectedIndexChanged without the flag set, so this
                // selection is also reported to the bus.
                lviNxt.Selected = true;
            }
            catch (Exception ex)
            {
                (IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory()).FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="nDeleteIndex"></param>
        private void DeleteVertexFromListView(int nDeleteIndex)
        {
            // The lookup is by Name, while removal below is by position; this relies on each row's
            // Name equalling its position.
            if (!this.lvwVertexInfo.Items.ContainsKey(nDeleteIndex.ToString()))
            {
                return;
            }
            try
            {
                lvwVertexInfo.Items.RemoveAt(nDeleteIndex);
                // Rows after the removed one move up by one, so their Name and number are reset to
                // the new position; e.g. deleting row 1 of five renames rows 2, 3, 4 to 1, 2, 3.
                for (int i = nDeleteIndex; i < lvwVertexInfo.Items.Count; i++)
                {
                    ListViewItem lvi = lvwVertexInfo.Items[i];
                    int nIndex = i;
                    lvi.Name = nIndex.ToString();
                    lvi.Text = nIndex.ToString();
                }

                // Selects the row now at the deleted position, or the new last row when the last
                // one was removed: deleting row 4 of five leaves four rows, and min(3, 4) = 3.
                int nToItemIndex = ((lvwVertexInfo.Items.Count - 1) < nDeleteIndex) ? (lvwVertexInfo.Items.Count - 1) : nDeleteIndex;
                m_IsEditEntitySelectNode = true;
                lvwVertexInfo.Items[nToItemIndex].Selected = true;
                m_IsEditEntitySelectNode = false;
                // Azimuth and length are reloaded from the bus's command geometry, not recomputed
                // locally; the loop stops at whichever of the two counts is smaller.
                SortedList<int, KeyValuePair<double, double>> slAzimuth_Edgelength = null;
                if (m_CurEditorBus.CurCmdEditedGeometry != null)
                    slAzimuth_Edgelength = SpatialGeoOpUtil.CalcGeoAzimuthAndEdgeLength(m_CurEditorBus.CurCmdEditedGeometry);
                for (int i = 0; slAzimuth_Edgelength != null && i < slAzimuth_Edgelength.Count && i < lvwVertexInfo.Items.Count; i++)
                {
                    ListViewItem lvi = lvwVertexInfo.Items[i];
                    lvi.SubItems[4].Text = slAzimuth_Edgelength[i].Key.ToString(CommonUtil.CFloatFormat);
                    lvi.SubItems[5].Text = slAzimuth_Edgelength[i].Value.ToString(CommonUtil.CFloatFormat);
                }
            }
            catch (Exception ex)
            {
                (IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory()).FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// 修改节点
        /// </summary>
        /// <param name="pEditedPoint"></param>
        /// <param name="EditedVertexIndex"></param>
        private void ModifyVertexToListView(IPoint pEditedPoint, int EditedVertexIndex)
        {
            // Rows are looked up by Name and then addressed by position, which again relies on the
            // two being equal.
            if (!this.lvwVertexInfo.Items.ContainsKey(EditedVertexIndex.ToString()))
            {
                return;
            }
            try
            {
                // Only this row's coordinates are rewritten, but moving one vertex changes the
                // edges on both sides of it, so every row's azimuth and length are reloaded below.
                ListViewItem lviEdit = lvwVertexInfo.Items[EditedVertexIndex];
                lviEdit.SubItems[1].Text = pEditedPoint.X.ToString(CommonUtil.CFloatFormat);
                lviEdit.SubItems[2].Text = pEditedPoint.Y.ToString(CommonUtil.CFloatFormat);
                lviEdit.SubItems[3].Text = double.IsNaN(pEditedPoint.Z) ? "0.00000" : pEditedPoint.Z.ToString(CommonUtil.CFloatFormat);

                // Uses the edited feature's shape, so the feature must already carry the new
                // vertex position when this runs; a null feature throws and is logged by the
                // catch.
                SortedList<int, KeyValuePair<double, double>> slAzimuth_Edgelength = SpatialGeoOpUtil.CalcGeoAzimuthAndEdgeLength(m_pCurEditedFeature.Shape);
                for (int i = 0; i < slAzimuth_Edgelength.Count; i++)
                {
                    lviEdit = lvwVertexInfo.Items[i];
                    lviEdit.SubItems[4].Text = slAzimuth_Edgelength[i].Key.ToString(CommonUtil.CFloatFormat);
                    lviEdit.SubItems[5].Text = slAzimuth_Edgelength[i].Value.ToString(CommonUtil.CFloatFormat);
                }
            }
            catch (Exception ex)
            {
                (IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory()).FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// 插入节点
        /// </summary>
        /// <param name="pNewPoint"></param>
        private void InsertVertexToListView(IPoint pNewPoint, int NewVertexIndex)
        {
            // Index equal to the row count is allowed and appends at the end; negative or larger
            // indices are ignored.
            if (NewVertexIndex < 0 || NewVertexIndex > lvwVertexInfo.Items.Count) return;
            try
            {
                ListViewItem lviNew = null;
                // Walks from the end down to the insertion point, adding one to each row's number.
                // Example: rows 0 to 3 and insertion at 2 rename row 3 to 4 and row 2 to 3, then
                // the new row is inserted as 2.
                for (int i = lvwVertexInfo.Items.Count - 1; i >= NewVertexIndex; i--)
                {
                    lviNew = lvwVertexInfo.Items[i];
                    int nIndex = Convert.ToInt32(lviNew.Text) + 1;
                    lviNew.Name = nIndex.ToString();
                    lviNew.Text = nIndex.ToString();
                }

                // The number and Name are set to the insertion index, which now equals the row's
                // position.
                lviNew = lvwVertexInfo.Items.Insert(NewVertexIndex, NewVertexIndex.ToString());
                lviNew.Name = NewVertexIndex.ToString();
                lviNew.Text = NewVertexIndex.ToString();
                lviNew.SubItems.Add(pNewPoint.X.ToString(CommonUtil.CFloatFormat));
                lviNew.SubItems.Add(pNewPoint.Y.ToString(CommonUtil.CFloatFormat));
                lviNew.SubItems.Add(double.IsNaN(pNewPoint.Z) ? "0.00000" : pNewPoint.Z.ToString(CommonUtil.CFloatFormat));
                double dblTemp_Azimuth = 0;
                double dblTemp_Edgelength = 0;
                // Azimuth and length of the new row are measured from the row before it; at index
                // 0 there is no previous vertex and both stay zero.
                if (NewVertexIndex > 0)
                {
                    IPoint pPrePoint = new PointClass();
                    ListViewItem lviLast = lvwVertexInfo.Items[NewVertexIndex - 1];
                    double dblX = Convert.ToDouble(lviLast.SubItems[1].Text);
                    double dblY = Convert.ToDouble(lviLast.SubItems[2].Text);
                    double dblZ = Convert.ToDouble(lviLast.SubItems[3].Text);
                    pPrePoint.PutCoords(dblX, dblY);
                    pPrePoint.Z = dblZ;
                    dblTemp_Azimuth = SpatialGeoOpUtil.GetAzimuth(pPrePoint, pNewPoint);
                    dblTemp_Edgelength = SpatialGeoOpUtil.GetDistance(pPrePoint, pNewPoint);
                }
                lviNew.SubItems.Add(dblTemp_Azimuth.ToString(CommonUtil.CFloatFormat));
                lviNew.SubItems.Add(dblTemp_Edgelength.ToString(CommonUtil.CFloatFormat));
                // The following row's edge now starts at the new vertex, so its azimuth and length
                // are recomputed from the new point; only its X and Y are read back from the row.
                if (NewVertexIndex + 1 < lvwVertexInfo.Items.Count)     //后一节点的方位角和边长改为相对新节点
                {
                    ListViewItem lviNext = lvwVertexInfo.Items[NewVertexIndex + 1];
                    IPoint pNextPoint = new PointClass();
                    pNextPoint.PutCoords(Convert.ToDouble(lviNext.SubItems[1].Text), Convert.ToDouble(lviNext.SubItems[2].Text));
                    lviNext.SubItems[4].Text = SpatialGeoOpUtil.GetAzimuth(pNewPoint, pNextPoint).ToString(CommonUtil.CFloatFormat);
                    lviNext.SubItems[5].Text = SpatialGeoOpUtil.GetDistance(pNewPoint, pNextPoint).ToString(CommonUtil.CFloatFormat);
                }
                // Selecting the new row raises SelectedIndexChanged without the flag, so the bus
                // is told about this selection.
                lviNew.Selected = true;
            }
            catch (Exception ex)
            {
                (IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory()).FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// 编辑节点鼠标右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctmGeometryEdit_Opening(object sender, CancelEventArgs e)
        {
            //当前没有编辑图元,则不能启用编辑菜单
            if (m_pCurEditedFeature == null)
            {
                // Without an edited feature the menu is not shown at all.
                e.Cancel = true;
                return;
            }
            // A feature whose Shape is null would throw here; the menu is decided from the
            // geometry type of the current shape.
            esriGeometryType vType = m_pCurEditedFeature.Shape.GeometryType;

            //当前编辑图元是点图元，则右键返回
            if (vType == esriGeometryType.esriGeometryPoint)
            {
                e.Cancel = true;
                return;
            }
            // Adding is offered for every non-point feature; the following checks only decide the
            // other items.
            mnuAddVertex.Enabled = true;

            //如果图元是 点  或 面 或者节点个数很少  则不显示 "删除节点" 的菜单
            if (lvwVertexInfo.Items.Count > 2)
                mnuDeleteVertex.Enabled = true;			//节点数量为2时，无效菜单
            else
                mnuDeleteVertex.Enabled = false;

            // Insert and break are only offered for polylines; polygons get add and delete only.
            if (vType == esriGeometryType.esriGeometryPolyline)
            {
                if (lvwVertexInfo.Items.Count >= 2)
				{
                    if (lvwVertexInfo.SelectedItems.Count == 0)
                        mnuInsertVertex.Enabled = false;
                    else
                    {
                        // Inserting places the new vertex before the selected one, so the first
                        // row has nothing before it and disables the item.
                        if (lvwVertexInfo.SelectedItems[0].Index == 0)
                            mnuInsertVertex.Enabled = false;
                        else
                            mnuInsertVertex.Enabled = true;
                    }
					mnuAddVertex.Enabled = true;
                    // Breaking needs more than two vertices and a selected interior vertex. With
                    // four rows: row 0 or 3 → disabled, row 1 or 2 → enabled.
                    if (!(lvwVertexInfo.Items.Count > 2) || lvwVertexInfo.SelectedItems.Count == 0)
                        mnuBreakPolyline.Enabled = false;
                    else
                    {
                        if (lvwVertexInfo.SelectedItems[0].Index == 0 || lvwVertexInfo.SelectedItems[0].Index == (lvwVertexInfo.Items.Count - 1))
                            mnuBreakPolyline.Enabled = false;
                        else
                            mnuBreakPolyline.Enabled = true;
					}
				}
				else
				{
					mnuInsertVertex.Enabled = false;
					mnuAddVertex.Enabled = true;
					mnuBreakPolyline.Enabled = false;
				}
            }
			else
			{
				// Non-polyline shapes, such as polygons, get add only, plus delete when the list
				// has more than two rows.
				mnuInsertVertex.Enabled = false;
				mnuAddVertex.Enabled = true;
				mnuBreakPolyline.Enabled = false;
			}
        }

        /// <summary>
        /// 添加节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuAddVertex_Click(object sender, EventArgs e)
        {
            // -1 means no base vertex; adding always appends after the last vertex.
            this.m_BaseVertexIndex = -1;
            m_VertexEditState = EnumVertexEditState.AddVertex;

            InitInputArea();		//初始化 坐标、插值延伸数据输入区域
            // The XYZ boxes are prefilled with the last vertex as the starting point the user then
            // edits.
            ListViewItem lviLast = lvwVertexInfo.Items[lvwVertexInfo.Items.Count - 1];
            // Validation is switched off while the boxes are filled by code; XYZ_KeyUp switches it
            // back on at the user's first key release.
            txtF0X.CausesValidation = false;
            txtF0Y.CausesValidation = false;
            txtF0Z.CausesValidation = false;
            this.txtF0X.Text = lviLast.SubItems[1].Text;
            this.txtF0Y.Text = lviLast.SubItems[2].Text;
            this.txtF0Z.Text = lviLast.SubItems[3].Text;
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuDeleteVertex_Click(object sender, EventArgs e)
        {
            if (lvwVertexInfo.SelectedItems.Count == 0)
                return;
            // The selected row's position is used as the vertex index.
            int nDeleteIndex = lvwVertexInfo.SelectedItems[0].Index;
            // The bus is told first and the list is updated afterwards from the same index.
            m_CurEditorBus.RaiseDeleteVertexNode(this, null, nDeleteIndex);

            DeleteVertexFromListView(nDeleteIndex);
        }

        /// <summary>
        /// 插入节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuInsertVertex_Click(object sender, EventArgs e)
        {
            if (lvwVertexInfo.SelectedItems.Count == 0)
                return;

            // The new vertex will be inserted at the selected position, i.e. before the selected
            // vertex.
            this.m_BaseVertexIndex = lvwVertexInfo.SelectedItems[0].Index;
            this.m_VertexEditState = EnumVertexEditState.InsertVertex;

            InitInputArea();        //初始化 坐标、插值延伸数据输入区域
            // Reads the current shape to prefill the boxes with the midpoint of the edge that ends
            // at the selected vertex.
            IPointCollection pPointColl = m_pCurEditedFeature.Shape as IPointCollection;
            try
            {
                // For the first row the index is -1; the catch then fills zeros instead.
                IPoint pRefPoint = pPointColl.get_Point(this.m_BaseVertexIndex - 1);
                IPoint pRefNext = pPointColl.get_Point(this.m_BaseVertexIndex);

                // Midpoint of the two vertices: (100, 200) and (104, 210) give (102, 205); Z is
                // averaged the same way.
                double x = (pRefPoint.X + pRefNext.X) / 2;
                double y = (pRefPoint.Y + pRefNext.Y) / 2;
                double z = (pRefPoint.Z + pRefNext.Z) / 2;
                this.txtF0X.Text = x.ToString(CommonUtil.CFloatFormat);
                this.txtF0Y.Text = y.ToString(CommonUtil.CFloatFormat);
                this.txtF0Z.Text = z.ToString(CommonUtil.CFloatFormat);
            }
            catch (Exception)
            {
                // Any failure while reading the two vertices leaves zero coordinates for the user
                // to type over.
                this.txtF0X.Text="0.00000";
                this.txtF0Y.Text="0.00000";
                this.txtF0Z.Text="0.00000";
                return;
            }
        }

        /// <summary>
        /// 打断线状编辑图元
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuBreakPolyline_Click(object sender, EventArgs e)
        {
            if (lvwVertexInfo.SelectedItems.Count == 0)
                return;

            try
            {
                int nBreakVertexIndex = lvwVertexInfo.SelectedItems[0].Index;

                // Breaking at the first or last vertex would leave an empty part, so it is refused
                // with a message; the menu usually disables these cases already.
                if (nBreakVertexIndex == 0 || nBreakVertexIndex == (lvwVertexInfo.Items.Count - 1))
                {
                    MessageBox.Show("不能从所选择的节点处开始打断图元", Application.ProductName,
                         MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The feature and rows are dropped before raising the event, since after the break
                // they no longer describe the geometry.
                m_pCurEditedFeature = null;		//使当前编辑图元无效，
                lvwVertexInfo.Items.Clear();
                InitInputArea();        //初始化 坐标、插值延伸数据输入区域

                // Passes the selected position; CurEditorBus_OnBreakPolyline clears the list again
                // when the bus reports the result.
                m_CurEditorBus.RaiseBreakPolyline(this, null, nBreakVertexIndex);
            }
            catch (System.Exception)
            {
                return;
            }
        }

        /// <summary>
        /// 缩放到图元
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuZoomToFullGeo_Click(object sender, EventArgs e)
        {
            // Nothing happens without a feature or a shape.
            if (this.m_pCurEditedFeature == null || this.m_pCurEditedFeature.Shape == null)
                return;
            NavigateToSelectGeometry(m_pCurEditedFeature.Shape);
        }

        /// <summary>
        /// 打印预览节点列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuPreviewNodeList_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a feature there is nothing to title the report after.
                if (m_pCurEditedFeature == null) return;
                // The title starts with the edited layer's feature class alias.
                string title = m_CurEditorBus.CurEditorControllerUI.CurEditedFeatLayer.FeatureClass.AliasName;
                // Appends "--" and the feature's NAME field value; when there is no NAME field, or
                // the value is null or empty, the OID is used, e.g. "Wells--17".
                int idx = m_pCurEditedFeature.Fields.FindField("NAME");
                if (idx == -1)
                    title += "--" + m_pCurEditedFeature.OID.ToString();
                else
                {
                    object obj = m_pCurEditedFeature.get_Value(idx);
                    if (obj == null || obj.ToString() == "")
                        title += "--" + m_pCurEditedFeature.OID.ToString();
                    else
                        title += "--" + obj.ToString();
                }
                // Prints the rows as they are shown in the list.
                SimpleReport.PreviewReport(lvwVertexInfo, title);
            }
            catch (Exception ex)
            {
                (IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory()).FirstEventLogger.LogEvent(ex);
            }
        }

        /// <summary>
        /// 点击节点列表中的节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvwVertexInfo_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A click on empty space with no selected row does nothing.
                if (lvwVertexInfo.SelectedItems.Count == 0) return;
                ListViewItem lviSel = lvwVertexInfo.SelectedItems[0];
                // A click switches to modify mode on the clicked row; the next Enter in the Z box
                // moves that vertex.
                this.m_BaseVertexIndex = lviSel.Index;
                this.m_VertexEditState = EnumVertexEditState.ModifyVertex;

                InitInputArea();    //初始化 坐标、插值延伸数据输入区域
                this.SuspendLayout();
                // The boxes are filled by code with validation off, so the copied text is not
                // checked until the user types.
                txtF0X.CausesValidation = false;
                txtF0Y.CausesValidation = false;
                txtF0Z.CausesValidation = false;
                this.txtF0X.Text = lviSel.SubItems[1].Text;
                this.txtF0Y.Text = lviSel.SubItems[2].Text;
                this.txtF0Z.Text = lviSel.SubItems[3].Text;
                this.ResumeLayout();
            }
            catch (System.Exception)
            {
                return;
            }
        }

        /// <summary>
        /// 编辑节点列表中的编辑的节点位置发生了变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvwVertexInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing a selection also raises this event, with no selected items; that case is
            // ignored.
            if (lvwVertexInfo.SelectedItems.Count == 0) return;
            if (lvwVertexInfo.SelectedItems[0].Index >= 0 && lvwVertexInfo.SelectedItems[0].Index < lvwVertexInfo.Items.Count)
            {
                m_BaseVertexIndex = lvwVertexInfo.SelectedItems[0].Index;
                // Only selections made by the user are raised to the bus; code that selects rows
                // sets m_IsEditEntitySelectNode around the change.
                if (!m_IsEditEntitySelectNode)
                    m_CurEditorBus.RaiseSelectVertexNode(this, m_BaseVertexIndex);
            }
        }


        /// <summary>
		/// 改变坐标/插值延伸输入选项
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void tabInputCtrl_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// With no feature the tab change is accepted without any check.
				if (this.CurEditedFeature == null) return;		//如果当前没有编辑图元，则不进行任何操作
				// Makes the page's controls visible, one level into its TableLayoutPanel.
				foreach (Control ctrl in this.tabInputCtrl.SelectedTab.Controls)
				{
                    ctrl.Visible = true;
					if (ctrl is System.Windows.Forms.TableLayoutPanel)
					{
						foreach (Control c in ctrl.Controls)
							c.Visible = true;
					}
				}
				// The XYZ tab works for every geometry type, and so does the reset to tab 0 below,
				// which re-enters this handler and stops here.
				if (this.tabInputCtrl.SelectedIndex == 0) return;

				// The check uses the shape type of the layer being edited, not the feature's
				// geometry.
				IFeatureLayer pEditFeatLayer = m_CurEditorBus.CurEditorControllerUI.CurEditedFeatLayer;
				esriGeometryType vType = pEditFeatLayer.FeatureClass.ShapeType;
				if (vType != esriGeometryType.esriGeometryPolyline)	//必须编辑线图元才可以选择
				{
					string sTabText = string.IsNullOrEmpty(this.tabInputCtrl.SelectedTab.Text) ? this.tabInputCtrl.SelectedTab.ToolTipText : this.tabInputCtrl.SelectedTab.Text;
					string msg = "只有编辑线图层时可以使用\"" + sTabText + "\"延伸方式";
                    MessageBox.Show(msg, Application.ProductName,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// Other layer types are sent back to tab 0 after the warning, which re-enters
					// this handler with index 0.
					this.tabInputCtrl.SelectedIndex = 0;
				}
                else
                    m_VertexEditState = EnumVertexEditState.AddVertex;
			}
			catch (Exception ex)
			{
				(IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory()).FirstEventLogger.LogEvent(ex);
                // A failed lookup, e.g. no layer on the controller, also falls back to the XYZ
                // tab.
                this.tabInputCtrl.SelectedIndex = 0;
			}
		}

        private void GeoPropEditUICtrl_ClientSizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps the split container filling the client area after a resize.
                spcMain.Size = ClientSize;
                this.tabInputCtrl.Refresh();
                // SelectedTab is null when the tab control has no pages; the catch swallows that
                // case.
                this.tabInputCtrl.SelectedTab.ResumeLayout();

            }
            catch (System.Exception)
            {
                return;
            }
        }

        private void GeoPropEditUICtrl_ParentChanged(object sender, EventArgs e)
        {
        }

        private void btnGetCSBRZ_Click(object sender, EventArgs e)
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return;
            }
        }

        #region XYZ 输入判断
        /// <summary>
        /// 坐标输入
        /// xy坐标：输入数值可以是X，整数保留8-5位，小数点后补零5位;Y，整数保留7-4位，小数点后补零5位
        /// Z：输入的数值没有限制，自动转换成小数点后补零5位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void XYZ_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Also called directly from XYZ_KeyUp with a chosen box as sender; any sender other
            // than the three XYZ boxes is ignored.
            if (!(sender is TextBox)) return;
            if (sender != txtF0X && sender != txtF0Y && sender != txtF0Z) return;
            TextBox txt = sender as TextBox;
            // An empty box counts as zero.
            if (txt.Text == "") txt.Text = "0.00000";

            double dblVal = 0;
            // A number that cannot be parsed fails with a tooltip. Parsed values must then lie in
            // range when the box is enabled: X from 10,000,000 to 100,000,000 and Y from 1,000,000
            // to 10,000,000; e.g. 3512345.6 passes as Y but fails as X. Z has no range.
            if (!double.TryParse(txt.Text, out dblVal))
            {
                toolTip1.ToolTipTitle = "XYZ延伸";
                toolTip1.Show("必须输入有效的坐标数值", txt);
                e.Cancel = true;
                return;
            }

            //如果输入的是X坐标值，则必须8位，如果或者Y坐标值，则必须Y坐标为7位数.如果两个过滤条件都不满足则判断为输入错误
            if (sender == txtF0X && txt.Enabled && (dblVal < 10000000 || dblVal > 100000000))
            {
                toolTip1.ToolTipTitle = "XYZ延伸";
                toolTip1.Show("X坐标整数部分必须为8位,小数部分可以保留5位\n如果要放弃编辑,请按ESC键", txt);
                e.Cancel = true;
                return;
            }
            else if (sender == txtF0Y && txt.Enabled && (dblVal < 1000000 || dblVal > 10000000))
            {
                toolTip1.ToolTipTitle = "XYZ延伸";
                toolTip1.Show("Y坐标整数部分必须为7位,小数部分可以保留5位\n如果要放弃编辑,请按ESC键", txt);
                e.Cancel = true;
                return;
            }

            // On success the text is rewritten in the shared float format and the tooltip hidden;
            // Cancel is never set back to false, so one failing box leaves it set on shared args.
            txt.Text = dblVal.ToString(CommonUtil.CFloatFormat);
            toolTip1.Hide(txt);
            return;
        }

        private void XYZ_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Validation is switched back on for all three boxes once the user types.
                txtF0X.CausesValidation = true;
                txtF0Y.CausesValidation = true;
                txtF0Z.CausesValidation = true;

                // Input is refused without a feature, or in the NoneEdit or DeleteVertex states;
                // validation is switched off again so the user can leave the box.
                if (m_pCurEditedFeature == null || m_VertexEditState == EnumVertexEditState.DeleteVertex || m_VertexEditState == EnumVertexEditState.NoneEdit)
                {
                    string strMsg = "请在地图上选择要编辑的图元";
                    MessageBox.Show(strMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtF0X.CausesValidation = false;
                    txtF0Y.CausesValidation = false;
                    txtF0Z.CausesValidation = false;
                    return;
                }

                // Escape hides the tooltip and moves focus to the vertex list with this box's
                // validation switched off.
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    TextBox txt = sender as TextBox;
                    txt.CausesValidation = false;
                    toolTip1.Hide(txt);
                    lvwVertexInfo.Focus();
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Return || e.KeyCode == System.Windows.Forms.Keys.Tab)
                {
                    // KeyEventArgs e.KeyValue: 9 = tab 13 = return
                    if (sender == txtF0X)
                    {
                        // Enter or Tab move from X to Y and from Y to Z; only Enter or Tab in Z
                        // commits the point.
                        txtF0Y.Focus();
                        return;
                    }
                    else if (sender == txtF0Y)
                    {
                        txtF0Z.Focus();
                        return;
                    }
                    else if (sender == txtF0Z)
                    {
                        // All three boxes are checked with one args object; XYZ_Validating only
                        // ever sets Cancel, so any failing box blocks the commit.
                        System.ComponentModel.CancelEventArgs cae = new System.ComponentModel.CancelEventArgs();
                        cae.Cancel = false;
                        XYZ_Validating(txtF0X, cae);
                        XYZ_Validating(txtF0Y, cae);
                        XYZ_Validating(txtF0Z, cae);
                        if (cae.Cancel)
                        {
                            string strMsg = "XYZ坐标输入错误,请重新输入";
                            MessageBox.Show(strMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        //以下输入数据已经检验通过
                        double x = Convert.ToDouble(this.txtF0X.Text);
                        // The texts were just normalized by the validators, so these conversions
                        // read the formatted values.
                        double y = Convert.ToDouble(this.txtF0Y.Text);
                        double z = txtF0Z.Text == "" ? 0 : Convert.ToDouble(this.txtF0Z.Text);

                        IPoint pPoint = new PointClass();
                        pPoint.PutCoords(x, y);
                        pPoint.Z = z;
                        // What the point is used for depends on the state set by the add or insert
                        // menu or by clicking a row.
                        if (m_VertexEditState == EnumVertexEditState.AddVertex)
                        {
                            // The bus gets the raw coordinates; the appended row uses Items.Count
                            // as its number, so it lands after the last row.
                            m_CurEditorBus.RaiseExtendXYZFinished(this, x, y, z);
                            AddVertexToListView(pPoint, lvwVertexInfo.Items.Count);
                        }
                        else if (m_VertexEditState == EnumVertexEditState.ModifyVertex)
                        {
                            // Moves the vertex chosen by clicking its row; the bus is told before
                            // the row is rewritten.
                            m_CurEditorBus.RaiseModifyVertexNode(this, pPoint, m_BaseVertexIndex);
                            ModifyVertexToListView(pPoint, m_BaseVertexIndex);
                        }
                        else if (m_VertexEditState == EnumVertexEditState.InsertVertex)
                        {

                            // Inserts at the position chosen from the insert menu, before the
                            // vertex that was selected there.
                            m_CurEditorBus.RaiseInsertVertexNode(this, pPoint, m_BaseVertexIndex);
                            InsertVertexToListView(pPoint, m_BaseVertexIndex);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                (IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory()).FirstEventLogger.LogEvent(ex);
            }
        }

        #endregion

        #region 原方向延伸输入判断
        /// <summary>
        /// 原方向延伸
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SameAspect_Validating(object sender, CancelEventArgs e)
        {
            // Unlike the other validators, an empty length is rejected instead of being filled
            // with zero.
            if (txtF1L.Text == "") { e.Cancel = true; return; }

            double dblVal = 0;
            // An unparsable length is rejected with a tooltip.
            if (txtF1L.Enabled && !double.TryParse(txtF1L.Text, out dblVal))
            {
                toolTip1.ToolTipTitle = "原方向延伸";
                toolTip1.Show("必须输入有效的坐标数值,如果要放弃输入,请按ESC", txtF1L);
                e.Cancel = true;
                return;
            }

            toolTip1.Hide(txtF1L);
            txtF1L.Text = dblVal.ToString(CommonUtil.CFloatFormat);
            e.Cancel = false;
        }

        private void SameAspect_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Extension only runs in AddVertex state, which the add menu sets and which
                // choosing a tab other than 0 on a polyline layer also sets.
                if (m_pCurEditedFeature == null || m_VertexEditState != EnumVertexEditState.AddVertex)
                {
                    string strMsg = "请在地图上选择要编辑的图元";
                    MessageBox.Show(strMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                m_VertexEditState = EnumVertexEditState.AddVertex;
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    TextBox txt = sender as TextBox;
                    txt.CausesValidation = false;
                    toolTip1.Hide(txt);
                    lvwVertexInfo.Focus();
                    txt.CausesValidation = true;
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Return || e.KeyCode == System.Windows.Forms.Keys.Tab)
                {
                    // Enter or Tab in the single length box validates it and, if valid, raises the
                    // extension along the current direction with that length.
                    System.ComponentModel.CancelEventArgs cae = new System.ComponentModel.CancelEventArgs();
                    cae.Cancel = false;
                    SameAspect_Validating(txtF1L, cae);
                    if (cae.Cancel)
                    {
                        string strMsg = "原方向延伸输入错误,请重新输入";
                        MessageBox.Show(strMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    double l = Convert.ToDouble(this.txtF1L.Text);
                    // Passes only the length, in the unit the tab labels as metres.
                    m_CurEditorBus.RaiseExtendSameAspectFinished(this, l);
                }
            }
            catch (System.Exception ex)
            {
                (IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory()).FirstEventLogger.LogEvent(ex);
            }
        }
        #endregion

        #region 原方位变坡输入判断
        /// <summary>
        /// Shared validator for the grade and length boxes of tab 2; an empty box counts as zero
        /// and an unparsable one is rejected with a tooltip.
        /// </summary>
        private void SameAspectGrade_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!(sender is TextBox)) return;
            if (sender != txtF2A && sender != txtF2L) return;
            TextBox txt = sender as TextBox;
            if (txt.Text == "") txt.Text = "0.00000";

            double dblVal = 0;
            if (txt.Enabled && !double.TryParse(txt.Text, out dblVal))
            {
                toolTip1.ToolTipTitle = "原方位变坡延伸";
                toolTip1.Show("必须输入有效的坐标数值,如果要放弃输入,请按ESC", txt);
                e.Cancel = true;
                return;
            }

            toolTip1.Hide(txt);
            // The accepted value is written back in the shared float format before the key handler
            // converts it.
            txt.Text = dblVal.ToString(CommonUtil.CFloatFormat);
            e.Cancel = false;
        }

        /// <summary>
        /// 原方位变坡延伸
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SameAspectGrade_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Same guard as the other extension tabs: a feature and AddVertex state are
                // required.
                if (m_pCurEditedFeature == null || m_VertexEditState != EnumVertexEditState.AddVertex)
                {
                    string strMsg = "请在地图上选择要编辑的图元";
                    MessageBox.Show(strMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    TextBox txt = sender as TextBox;
                    txt.CausesValidation = false;
                    toolTip1.Hide(txt);
                    lvwVertexInfo.Focus();
                    txt.CausesValidation = true;
                }
                else if (e.KeyValue == 9 || e.KeyValue == 13)
                {
                    // KeyEventArgs e.KeyValue: 9 = tab 13 = return
                    if (sender == txtF2A)
                    {
                        // Enter or Tab in the grade box only moves to the length box; the commit
                        // happens from the length box.
                        txtF2L.Focus();
                        return;
                    }
                    else if (e.KeyValue == 13 || e.KeyValue == 9)
                    {
                        // Both boxes are validated with one args object before anything is raised.
                        System.ComponentModel.CancelEventArgs cae = new System.ComponentModel.CancelEventArgs();
                        cae.Cancel = false;
                        SameAspectGrade_Validating(txtF2A, cae);
                        SameAspectGrade_Validating(txtF2L, cae);
                        if (cae.Cancel)
                        {
                            string strMsg = "原方位变坡输入错误,请重新输入";
                            MessageBox.Show(strMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        //以下输入数据已经检验通过
                        double a = Convert.ToDouble(this.txtF2A.Text);
                        double l = Convert.ToDouble(this.txtF2L.Text);
                        // Arguments go as length first, then grade, the reverse of the on-screen
                        // order.
                        m_CurEditorBus.RaiseExtendSameAspectGradeFinished(this, l, a);
                    }
                }
            }
            catch (System.Exception ex)
            {
                (IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory()).FirstEventLogger.LogEvent(ex);
                // Any failure also returns the user to the XYZ tab.
                this.tabInputCtrl.SelectedIndex = 0;
            }
        }
        #endregion

        #region 原坡度变方位输入判断
        /// <summary>
        /// Validator for the azimuth and length boxes of tab 3; an empty box counts as zero, an
        /// unparsable one is rejected with a tooltip, and an accepted value is reformatted.
        /// </summary>
        private void SameGradeAzimuth_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!(sender is TextBox)) return;
            if (sender != txtF3B && sender != txtF3L) return;
            TextBox txt = sender as TextBox;
            if (txt.Text == "") txt.Text = "0.00000";

            double dblVal = 0;
            if (txt.Enabled && !double.TryParse(txt.Text, out dblVal))
            {
                toolTip1.ToolTipTitle = "原坡度变方位角延伸";
                toolTip1.Show("必须输入有效的数值,如果要放弃输入,请按ESC", txt);
                e.Cancel = true;
                return;
            }

            toolTip1.Hide(txt);
            txt.Text = dblVal.ToString(CommonUtil.CFloatFormat);
            e.Cancel = false;
            return;
        }

        /// <summary>
        /// 原坡度变方位角延伸
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SameGradeAzimuth_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (m_pCurEditedFeature == null || m_VertexEditState != EnumVertexEditState.AddVertex)
                {
                    string strMsg = "请在地图上选择要编辑的图元";
                    MessageBox.Show(strMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    TextBox txt = sender as TextBox;
                    txt.CausesValidation = false;
                    toolTip1.Hide(txt);
                    lvwVertexInfo.Focus();
                    txt.CausesValidation = true;
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Return || e.KeyCode == System.Windows.Forms.Keys.Tab)
                {
                    // KeyEventArgs e.KeyValue: 9 = tab 13 = return
                    if (sender == txtF3B)
                    {
                        // Enter or Tab in the azimuth box only moves on to the length box; any
                        // other sender commits.
                        txtF3L.Focus();
                        return;
                    }

                    {
                        // Both boxes are validated with one args object before the values are
                        // converted.
                        System.ComponentModel.CancelEventArgs cae = new System.ComponentModel.CancelEventArgs();
                        cae.Cancel = false;
                        SameGradeAzimuth_Validating(txtF3B, cae);
                        SameGradeAzimuth_Validating(txtF3L, cae);
                        if (cae.Cancel)
                        {
                            string strMsg = "原坡度变方位角输入错误,请重新输入";
                            MessageBox.Show(strMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        //以下输入数据已经检验通过
                        double b = Convert.ToDouble(this.txtF3B.Text);
                        double l = Convert.ToDouble(this.txtF3L.Text);
                        // Arguments go as length, then azimuth.
                        m_CurEditorBus.RaiseExtendSameGradeAzimuthFinished(this, l, b);
                    }
                }
            }
            catch (System.Exception ex)
            {
                (IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory()).FirstEventLogger.LogEvent(ex);
                this.tabInputCtrl.SelectedIndex = 0;
            }
        }
        #endregion

        #region 原坡度变偏角输入判断
        /// <summary>
        /// Validator for the deflection angle and length boxes of tab 4, with the same empty, parse
        /// and reformat rules as the other extension validators.
        /// </summary>
        private void SameGradeWarpAngle_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!(sender is TextBox)) return;
            if (sender != txtF4B && sender != txtF4L) return;
            TextBox txt = sender as TextBox;
            if (txt.Text == "") txt.Text = "0.00000";

            double dblVal = 0;
            if (txt.Enabled && !double.TryParse(txt.Text, out dblVal))
            {
                toolTip1.ToolTipTitle = "原坡度变偏角延伸";
                toolTip1.Show("必须输入有效的数值,如果要放弃输入,请按ESC", txt);
                e.Cancel = true;
                return;
            }

            toolTip1.Hide(txt);
            txt.Text = dblVal.ToString(CommonUtil.CFloatFormat);
            e.Cancel = false;
            return;
        }

        /// <summary>
        /// Key handling of tab 4: the angle box leads to the length box, and Enter or Tab in the
        /// length box commits.
        /// </summary>
        private void SameGradeWarpAngle_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (m_pCurEditedFeature == null || m_VertexEditState != EnumVertexEditState.AddVertex)
                {
                    string strMsg = "请在地图上选择要编辑的图元";
                    MessageBox.Show(strMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    TextBox txt = sender as TextBox;
                    txt.CausesValidation = false;
                    toolTip1.Hide(txt);
                    lvwVertexInfo.Focus();
                    txt.CausesValidation = true;
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Return || e.KeyCode == System.Windows.Forms.Keys.Tab)
                {
                    // KeyEventArgs e.KeyValue: 9 = tab 13 = return
                    if (sender == txtF4B)
                    {
                        // Only moves focus; no value is raised from the angle box itself.
                        txtF4L.Focus();
                        return;
                    }

                    {
                        System.ComponentModel.CancelEventArgs cae = new System.ComponentModel.CancelEventArgs();
                        cae.Cancel = false;
                        SameGradeWarpAngle_Validating(txtF4B, cae);
                        SameGradeWarpAngle_Validating(txtF4L, cae);
                        if (cae.Cancel)
                        {
                            string strMsg = "原坡度变偏角延伸输入错误,请重新输入";
                            MessageBox.Show(strMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        //以下输入数据已经检验通过
                        double b = Convert.ToDouble(this.txtF4B.Text);
                        double l = Convert.ToDouble(this.txtF4L.Text);
                        // Arguments go as length, then deflection angle.
                        m_CurEditorBus.RaiseExtendSameGradeWarpAngleFinished(this, l, b);
                    }
                }
            }
            catch (System.Exception ex)
            {
                (IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory()).FirstEventLogger.LogEvent(ex);
                this.tabInputCtrl.SelectedIndex = 0;
            }
        }
        #endregion

        #region 方位角坡度长度
        /// <summary>
        /// Validator for the azimuth, grade and length boxes of tab 5; unlike tabs 2 to 4 it parses
        /// even when the box is disabled.
        /// </summary>
        private void AzimuthGradeLen_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!(sender is TextBox)) return;
            if (sender != txtF5B && sender != txtF5A && sender != txtF5L) return;
            TextBox txt = sender as TextBox;
            if (txt.Text == "") txt.Text = "0.00000";

            double dblVal = 0;
            // An unparsable value is rejected with a tooltip and the box keeps its text.
            if (!double.TryParse(txt.Text, out dblVal))
            {
                toolTip1.ToolTipTitle = "方位角坡度长度延伸";
                toolTip1.Show("必须输入有效的数值,如果要放弃输入,请按ESC", txt);
                e.Cancel = true;
                return;
            }

            toolTip1.Hide(txt);
            txt.Text = dblVal.ToString(CommonUtil.CFloatFormat);
            e.Cancel = false;
            return;
        }

        private void AzimuthGradeLen_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (m_pCurEditedFeature == null || m_VertexEditState != EnumVertexEditState.AddVertex)
                {
                    string strMsg = "请在地图上选择要编辑的图元";
                    MessageBox.Show(strMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    TextBox txt = sender as TextBox;
                    txt.CausesValidation = false;
                    toolTip1.Hide(txt);
                    lvwVertexInfo.Focus();
                    txt.CausesValidation = true;
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Return || e.KeyCode == System.Windows.Forms.Keys.Tab)
                {
                    // KeyEventArgs e.KeyValue: 9 = tab 13 = return
                    if (sender == txtF5A)
                    {
                        // Focus order is azimuth → grade → length; the length box, or any other
                        // sender, commits.
                        txtF5L.Focus();
                        return;
                    }
                    else if (sender == txtF5B)
                    {
                        txtF5A.Focus();
                        return;
                    }

                    {
                        // All three boxes are validated with one args object before conversion.
                        System.ComponentModel.CancelEventArgs cae = new System.ComponentModel.CancelEventArgs();
                        cae.Cancel = false;
                        AzimuthGradeLen_Validating(txtF5B, cae);
                        AzimuthGradeLen_Validating(txtF5A, cae);
                        AzimuthGradeLen_Validating(txtF5L, cae);
                        if (cae.Cancel)
                        {
                            string strMsg = "方位角坡度长度延伸输入错误,请重新输入";
                            MessageBox.Show(strMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        //以下输入数据已经检验通过
                        double l = Convert.ToDouble(this.txtF5L.Text);
                        double b = Convert.ToDouble(this.txtF5B.Text);
                        double a = Convert.ToDouble(this.txtF5A.Text);
                        // Arguments go as length, azimuth, grade, not the on-screen order azimuth,
                        // grade, length.
                        m_CurEditorBus.RaiseExtendAzimuthGradeLenFinished(this, l, b, a);
                    }
                }
            }
            catch (System.Exception ex)
            {
                (IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory()).FirstEventLogger.LogEvent(ex);
                this.tabInputCtrl.SelectedIndex = 0;
            }
        }
        #endregion

        #region 方位角坡度Z值
        /// <summary>
        /// Validator for the azimuth, grade and destination Z boxes of tab 6, with the same empty,
        /// parse and reformat rules as tab 5.
        /// </summary>
        private void AzimuthGradeDestZ_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!(sender is TextBox)) return;
            if (sender != txtF6B && sender != txtF6A && sender != txtF6Z) return;
            TextBox txt = sender as TextBox;
            if (txt.Text == "") txt.Text = "0.00000";

            double dblVal = 0;
            if (!double.TryParse(txt.Text, out dblVal))
            {
                toolTip1.ToolTipTitle = "方位角坡度终点Z值延伸";
                toolTip1.Show("必须输入有效的数值,如果要放弃输入,请按ESC", txt);
                e.Cancel = true;
                return;
            }

            toolTip1.Hide(txt);
            txt.Text = dblVal.ToString(CommonUtil.CFloatFormat);
            e.Cancel = false;
            return;
        }

        /// <summary>
        /// Key handling of tab 6: azimuth leads to grade and grade to destination Z; only the Z box
        /// commits.
        /// </summary>
        private void AzimuthGradeDestZ_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (m_pCurEditedFeature == null || m_VertexEditState != EnumVertexEditState.AddVertex)
                {
                    string strMsg = "请在地图上选择要编辑的图元";
                    MessageBox.Show(strMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    TextBox txt = sender as TextBox;
                    txt.CausesValidation = false;
                    toolTip1.Hide(txt);
                    lvwVertexInfo.Focus();
                    txt.CausesValidation = true;
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Return || e.KeyCode == System.Windows.Forms.Keys.Tab)
                {
                    // KeyEventArgs e.KeyValue: 9 = tab 13 = return
                    if (sender == txtF6B)
                    {
                        txtF6A.Focus();
                        return;
                    }
                    else if (sender == txtF6A)
                    {
                        txtF6Z.Focus();
                        return;
                    }
                    else if (sender == txtF6Z)
                    {
                        // All three boxes are validated with one args object before conversion.
                        System.ComponentModel.CancelEventArgs cae = new System.ComponentModel.CancelEventArgs();
                        cae.Cancel = false;
                        AzimuthGradeDestZ_Validating(txtF6B, cae);
                        AzimuthGradeDestZ_Validating(txtF6A, cae);
                        AzimuthGradeDestZ_Validating(txtF6Z, cae);
                        if (cae.Cancel)
                        {
                            string strMsg = "方位角坡度终点Z值延伸输入错误,请重新输入";
                            MessageBox.Show(strMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        //以下输入数据已经检验通过
                        double b = Convert.ToDouble(this.txtF6B.Text);
                        double a = Convert.ToDouble(this.txtF6A.Text);
                        double z = Convert.ToDouble(this.txtF6Z.Text);
                        // Arguments go as Z, grade, azimuth, the reverse of the on-screen order.
                        m_CurEditorBus.RaiseExtendAzimuthGradeDestZFinished(this, z, a, b);
                    }
                }
            }
            catch (System.Exception ex)
            {
                (IXVOTEC.MSRP.MSRPCommonSupportLib.EventLoggerFactory.GetLoggerFactory()).FirstEventLogger.LogEvent(ex);
                this.tabInputCtrl.SelectedIndex = 0;
            }
        }

        #endregion

        #region 显示节点列表的列
        /// <summary>
        /// 将几何节点属性的列显示到菜单上
        /// </summary>
        private void LoadVertexColumnToMenu()
        {
            // Rebuilt from scratch so repeated loads do not duplicate buttons.
            mnuDisplayColumn.DropDownItems.Clear();
            for (int i = 0; i < lvwVertexInfo.Columns.Count; i++)
            {
                ToolStripButton tsb = new ToolStripButton();
                tsb.Name = "VertexColumn_" + i;
                tsb.Text = lvwVertexInfo.Columns[i].Text;
                tsb.CheckOnClick = true;
                tsb.Checked = true;
                tsb.CheckedChanged += new EventHandler(tsbItem_CheckedChanged);
                // Each button's Tag keeps its column's width so a hidden column can be restored to
                // the same size.
                tsb.Tag = lvwVertexInfo.Columns[i].Width;
                this.mnuDisplayColumn.DropDownItems.Add(tsb);
            }
        }

        /// <summary>
        /// 列跨度被修改,重新加载列到菜单上
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private bool m_IsAutoSizeVertexColumn = false;
        /// <summary>
        /// Keeps the display-column buttons in step when the user drags a column's width.
        /// </summary>
        private void lvwVertexInfo_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // Skipped while tsbItem_CheckedChanged is setting a width itself, which would
            // otherwise feed back into the buttons.
            if (m_IsAutoSizeVertexColumn) return;
            // Buttons are matched to columns by position, so nothing is done until the menu holds
            // exactly one button per column.
            if (!(lvwVertexInfo.Columns.Count == this.mnuDisplayColumn.DropDownItems.Count))
                return;

            for (int i = 0; i < lvwVertexInfo.Columns.Count; i++)
            {
                ToolStripButton tsb = (ToolStripButton)this.mnuDisplayColumn.DropDownItems[i];
                // A column dragged to zero width is shown as unchecked; any other width is checked
                // and stored as the width to restore later.
                if (lvwVertexInfo.Columns[i].Width == 0)
                    tsb.Checked = false;
                else
                {
                    tsb.Checked = true;
                    tsb.Tag = lvwVertexInfo.Columns[i].Width;
                }
            }
        }

        /// <summary>
        /// 菜单选中后调整样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbItem_CheckedChanged(object sender, EventArgs e)
        {
            // Hides or shows the column whose menu button was toggled.
            ToolStripButton tsb = sender as ToolStripButton;
            if (tsb == null) return;

            ColumnHeader col = null;
            // The button's position in the drop-down is the column index, as set up by
            // LoadVertexColumnToMenu.
            for (int i = 0; i < this.mnuDisplayColumn.DropDownItems.Count; i++)
            {
                if (this.mnuDisplayColumn.DropDownItems[i] == tsb)
                {
                    col = lvwVertexInfo.Columns[i];
                    break;
                }
            }
            if (col == null) return;
            // The flag stops lvwVertexInfo_ColumnWidthChanged from reacting to the width set
            // below.
            m_IsAutoSizeVertexColumn = true;
            if (!tsb.Checked)
            {
                if (col.Width > 0) tsb.Tag = col.Width;     //列宽已被拖为0时保留原宽度
                col.Width = 0;
            }
            else
            {
                // Restores the width saved in Tag when the column was hidden or last resized.
                col.Width = (int)tsb.Tag;
            }
            m_IsAutoSizeVertexColumn = false;
        }
        #endregion

        #region IEditorComponent 成员

        /// <summary>
        /// Identifies this component to the editor by its control Name.
        /// </summary>
        public string CurEditorCompName
        {
            get { return this.Name; }
        }

        /// <summary>
        /// Fixed type that marks this component as the geometry property editor.
        /// </summary>
        public EnumEditorCompType CurEditorCompType
        {
            get { return EnumEditorCompType.GeoPropEditUI; }
        }
        #endregion
    }


}
