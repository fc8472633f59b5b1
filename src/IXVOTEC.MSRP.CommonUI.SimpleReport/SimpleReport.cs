/*
 * Turns a grid or list view into a ReportTable of header texts and row strings, then either writes
 * it to a file or previews it as printed pages. Only visible text columns and visible, committed
 * rows are taken from grids. Printing and the printerless preview share one ReportPrinter, which
 * lays out title, header and rows page by page. Its row cursor carries over between pages, and
 * BeginPrint resets it. Errors during export or preview are shown in a message box instead of
 * being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace IXVOTEC.MSRP.CommonUI.SimpleReport
{
    /// <summary>
    /// 简单报表：把表格/列表的可见列和可见行导出为文本文件，或打印预览。
    /// </summary>
    public static class SimpleReport
    {
        #region 公共方法
        /// <summary>
        /// 导出表格到用户选择的文件（.csv 逗号分隔，其它为制表符分隔）
        /// </summary>
        public static void ExportReport(DataGridView grid, string title)
        {
            if (grid == null)
                return;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = "导出" + title;
                dlg.Filter = "CSV 文件(*.csv)|*.csv|文本文件(*.txt)|*.txt";
                dlg.FileName = title;
                // Cancelling the dialog ends the export without touching any file.
                if (dlg.ShowDialog(grid.FindForm()) != DialogResult.OK)
                    return;
                try
                {
                    // The table is built only after a file is chosen, and inside the try, so a
                    // failure in reading the grid or writing the file is reported the same way.
                    WriteReport(ReportTable.FromGrid(grid), title, dlg.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("导出失败:" + ex.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// 打印预览表格
        /// </summary>
        public static void PreviewReport(DataGridView grid, string title)
        {
            if (grid != null)
                Preview(ReportTable.FromGrid(grid), title, grid.FindForm());
        }

        /// <summary>
        /// 打印预览列表
        /// </summary>
        public static void PreviewReport(ListView listView, string title)
        {
            if (listView != null)
                Preview(ReportTable.FromListView(listView), title, listView.FindForm());
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// 写报表文件：第一行标题，第二行列名，其后每行一条记录
        /// </summary>
        internal static void WriteReport(ReportTable table, string title, string fileName)
        {
            // The separator comes from the extension, case-insensitively. "Report.CSV" gets
            // commas; ".txt" or any other extension gets tabs.
            char sep = Path.GetExtension(fileName).ToLower() == ".csv" ? ',' : '\t';
            // Overwrites any existing file. UTF8Encoding(true) writes a byte-order mark.
            using (StreamWriter writer = new StreamWriter(fileName, false, new UTF8Encoding(true)))
            {
                writer.WriteLine(Quote(title, sep));
                writer.WriteLine(JoinLine(table.Headers.ToArray(), sep));
                foreach (string[] row in table.Rows)
                    writer.WriteLine(JoinLine(row, sep));
            }
        }

        /// <summary>
        /// Quotes each cell on its own before joining, so a separator inside a cell never splits it
        /// into two fields.
        /// </summary>
        private static string JoinLine(string[] cells, char sep)
        {
            string[] quoted = new string[cells.Length];
            for (int i = 0; i < cells.Length; i++)
                quoted[i] = Quote(cells[i], sep);
            return string.Join(sep.ToString(), quoted);
        }

        private static string Quote(string text, char sep)
        {
            // Tab-separated output has no quoting, so tabs and line breaks inside a cell become
            // spaces. Otherwise one cell could spill into the next field or the next record.
            if (sep == '\t')
                return text.Replace('\t', ' ').Replace("\r", " ").Replace("\n", " ");
            // CSV quoting doubles inner quotes and wraps the cell. a"b,c becomes "a""b,c". Text
            // without a comma, quote or line break is written unchanged.
            if (text.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
                return "\"" + text.Replace("\"", "\"\"") + "\"";
            return text;
        }

        private static void Preview(ReportTable table, string title, IWin32Window owner)
        {
            try
            {
                // A print preview needs an installed printer, so machines without one get page
                // images instead.
                if (PrinterSettings.InstalledPrinters.Count == 0)
                {
                    PreviewWithoutPrinter(table, title, owner);
                    return;
                }
                ReportPrinter printer = new ReportPrinter(table, title);
                using (PrintDocument doc = new PrintDocument())
                using (PrintPreviewDialog dlg = new PrintPreviewDialog())
                {
                    doc.DocumentName = title;
                    // BeginPrint clears the row cursor. Each time the dialog renders the document,
                    // or prints it from the preview, it starts again from the first row.
                    doc.BeginPrint += printer.BeginPrint;
                    doc.PrintPage += printer.PrintPage;
                    dlg.Document = doc;
                    dlg.Text = title;
                    dlg.ShowDialog(owner);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("打印预览失败:" + ex.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 没有安装打印机时（打印预览需要打印机），把各页画成 A4 大小的图片显示
        /// </summary>
        private static void PreviewWithoutPrinter(ReportTable table, string title, IWin32Window owner)
        {
            // Rendered up front, so the window title can show the page count.
            List<Bitmap> pages = RenderPages(table, title);
            using (Form frm = new Form())
            {
                FlowLayoutPanel pnlPages = new FlowLayoutPanel();
                pnlPages.Dock = DockStyle.Fill;
                pnlPages.AutoScroll = true;
                pnlPages.FlowDirection = FlowDirection.TopDown;
                pnlPages.WrapContents = false;
                pnlPages.BackColor = SystemColors.AppWorkspace;
                foreach (Bitmap page in pages)
                {
                    PictureBox pic = new PictureBox();
                    pic.Image = page;
                    pic.Size = page.Size;
                    pnlPages.Controls.Add(pic);
                }
                frm.Text = title + " - 打印预览（共 " + pages.Count + " 页）";
                frm.Size = new Size(880, 700);
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.Controls.Add(pnlPages);
                frm.ShowDialog(owner);
            }
            // The bitmaps are released only after the form, and the picture boxes showing them,
            // are closed and disposed.
            foreach (Bitmap page in pages)
                page.Dispose();
        }

        /// <summary>
        /// 按 A4 页面（单位 1/100 英寸，边距 1 英寸）画出报表的各页
        /// </summary>
        internal static List<Bitmap> RenderPages(ReportTable table, string title)
        {
            List<Bitmap> pages = new List<Bitmap>();
            // A4 in hundredths of an inch is 827 by 1169. With a 100-unit margin on each side, the
            // drawable area is 827 - 200 = 627 wide and 1169 - 200 = 969 high. On a bitmap, one
            // unit is one pixel.
            Rectangle pageBounds = new Rectangle(0, 0, 827, 1169);
            Rectangle marginBounds = new Rectangle(100, 100, 627, 969);
            ReportPrinter printer = new ReportPrinter(table, title);
            // No PrintDocument drives this loop, so the reset it would trigger is done by hand.
            printer.BeginPrint(null, new PrintEventArgs());
            bool bMorePages = true;
            // At least one page is always made, even for an empty table, because PrintPage still
            // draws the title and headers.
            while (bMorePages)
            {
                Bitmap page = new Bitmap(pageBounds.Width, pageBounds.Height);
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    // Page settings are passed as null; PrintPage reads only Graphics,
                    // MarginBounds and HasMorePages.
                    PrintPageEventArgs e = new PrintPageEventArgs(g, marginBounds, pageBounds, null);
                    printer.PrintPage(null, e);
                    bMorePages = e.HasMorePages;
                }
                pages.Add(page);
            }
            return pages;
        }
        #endregion

        #region 报表数据
        /// <summary>
        /// 报表的列名和行文本
        /// </summary>
        internal class ReportTable
        {
            /// <summary>
            /// Each row array holds one entry per header, in header order.
            /// </summary>
            public List<string> Headers = new List<string>();
            public List<string[]> Rows = new List<string[]>();

            public static ReportTable FromGrid(DataGridView grid)
            {
                List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
                foreach (DataGridViewColumn col in grid.Columns)
                {
                    // Hidden columns, and columns that hold objects rather than text, are left
                    // out. This matches the columns frmGrdColSelect and frmFilterRow offer.
                    if (col.Visible && IXVOTEC.MSRP.CommonUI.frmGrdColSelect.IsTextColumn(col))
                        cols.Add(col);
                }
                // Sorted by DisplayIndex so the report follows the column order on screen, not the
                // order the columns were added.
                cols.Sort(delegate(DataGridViewColumn a, DataGridViewColumn b) { return a.DisplayIndex.CompareTo(b.DisplayIndex); });

                ReportTable table = new ReportTable();
                foreach (DataGridViewColumn col in cols)
                    table.Headers.Add(string.IsNullOrEmpty(col.HeaderText) ? col.Name : col.HeaderText);
                foreach (DataGridViewRow row in grid.Rows)
                {
                    // Rows hidden by a filter, and the grid's blank new-row placeholder, are not
                    // reported.
                    if (!row.Visible || row.IsNewRow)
                        continue;
                    string[] cells = new string[cols.Count];
                    for (int i = 0; i < cols.Count; i++)
                    {
                        // Cells are read by the column's own Index, which can differ from its
                        // position after the sort.
                        object value = row.Cells[cols[i].Index].Value;
                        // Null and DBNull become empty strings, so no cell text is null when
                        // quoted or measured later.
                        cells[i] = (value == null || value is DBNull) ? "" : Convert.ToString(value);
                    }
                    table.Rows.Add(cells);
                }
                return table;
            }

            public static ReportTable FromListView(ListView listView)
            {
                ReportTable table = new ReportTable();
                foreach (ColumnHeader col in listView.Columns)
                    table.Headers.Add(col.Text);
                // Even with no columns defined, each item still gives one cell: its main text.
                int nCols = Math.Max(1, listView.Columns.Count);
                foreach (ListViewItem item in listView.Items)
                {
                    string[] cells = new string[nCols];
                    for (int i = 0; i < nCols; i++)
                        cells[i] = i < item.SubItems.Count ? item.SubItems[i].Text : "";
                    table.Rows.Add(cells);
                }
                if (listView.Columns.Count == 0)
                    table.Headers.Add("");
                return table;
            }
        }

        /// <summary>
        /// 按页绘制标题、列名和各行文本
        /// </summary>
        private class ReportPrinter
        {
            private ReportTable m_Table;
            private string m_Title;
            /// <summary>
            /// Index of the next row to draw. It carries over between PrintPage calls, so each page
            /// continues where the last one stopped.
            /// </summary>
            private int m_NextRow = 0;

            public ReportPrinter(ReportTable table, string title)
            {
                m_Table = table;
                m_Title = title;
            }

            public void BeginPrint(object sender, PrintEventArgs e)
            {
                m_NextRow = 0;
            }

            public void PrintPage(object sender, PrintPageEventArgs e)
            {
                Graphics g = e.Graphics;
                Rectangle bounds = e.MarginBounds;
                using (Font titleFont = new Font("宋体", 14f, FontStyle.Bold))
                using (Font headFont = new Font("宋体", 9f, FontStyle.Bold))
                using (Font font = new Font("宋体", 9f))
                {
                    // Each page repeats the centred title and the header row above its share of
                    // the rows.
                    float y = bounds.Top;
                    SizeF titleSize = g.MeasureString(m_Title, titleFont);
                    g.DrawString(m_Title, titleFont, Brushes.Black, bounds.Left + (bounds.Width - titleSize.Width) / 2, y);
                    y += titleSize.Height + 6;

                    // Widths are measured over all rows, not just this page's, so columns line up
                    // the same on every page.
                    float[] widths = ColumnWidths(g, font, headFont, bounds.Width);
                    float lineHeight = font.GetHeight(g) + 4;
                    y = DrawRow(g, m_Table.Headers.ToArray(), headFont, widths, bounds.Left, y, lineHeight);
                    g.DrawLine(Pens.Black, bounds.Left, y, bounds.Right, y);
                    while (m_NextRow < m_Table.Rows.Count)
                    {
                        // Stops before a row that would cross the bottom margin and asks for
                        // another page. m_NextRow still points at that row.
                        if (y + lineHeight > bounds.Bottom)
                        {
                            e.HasMorePages = true;
                            return;
                        }
                        y = DrawRow(g, m_Table.Rows[m_NextRow], font, widths, bounds.Left, y, lineHeight);
                        m_NextRow++;
                    }
                    e.HasMorePages = false;
                }
            }

            private float DrawRow(Graphics g, string[] cells, Font font, float[] widths, float x, float y, float lineHeight)
            {
                // NoWrap keeps each cell on one line, and the ellipsis marks text cut off by a
                // narrow column.
                using (StringFormat fmt = new StringFormat(StringFormatFlags.NoWrap))
                {
                    fmt.Trimming = StringTrimming.EllipsisCharacter;
                    // Stops at whichever is shorter, the widths or the cells, so a short row draws
                    // only the cells it has.
                    for (int i = 0; i < widths.Length && i < cells.Length; i++)
                    {
                        // Four units are kept free at the right of each cell, and the text sits
                        // two units below the row top.
                        g.DrawString(cells[i], font, Brushes.Black, new RectangleF(x, y + 2, widths[i] - 4, lineHeight), fmt);
                        x += widths[i];
                    }
                }
                return y + lineHeight;
            }

            /// <summary>
            /// 列宽按各列最宽文本的比例分配页面宽度
            /// </summary>
            private float[] ColumnWidths(Graphics g, Font font, Font headFont, float pageWidth)
            {
                int nCols = m_Table.Headers.Count;
                float[] widths = new float[nCols];
                float total = 0;
                for (int i = 0; i < nCols; i++)
                {
                    // A column's natural width is its widest text plus 8 units of padding,
                    // measuring the header in the bold font and the cells in the regular one.
                    widths[i] = g.MeasureString(m_Table.Headers[i], headFont).Width + 8;
                    foreach (string[] row in m_Table.Rows)
                    {
                        if (i < row.Length)
                            widths[i] = Math.Max(widths[i], g.MeasureString(row[i], font).Width + 8);
                    }
                    total += widths[i];
                }
                // Only shrinks. Natural widths of 400, 300 and 300 (1000 in total) on a 627-wide
                // page become 250.8, 188.1 and 188.1. Narrower tables keep their natural widths
                // and leave the right side empty.
                if (total > pageWidth)
                {
                    for (int i = 0; i < nCols; i++)
                        widths[i] = widths[i] * pageWidth / total;
                }
                return widths;
            }
        }
        #endregion
    }
}
