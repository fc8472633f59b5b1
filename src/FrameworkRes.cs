/*
 * Supplies the framework's bitmaps, icons and cursors through static properties. Every bitmap and
 * icon property builds a new, fully transparent 16x16 image on each read, and the two cursors
 * return standard system cursors. Nothing is cached, so each caller gets its own Bitmap or Icon
 * object.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 框架用到的图片、图标和光标。图片资源文件不随源码提供，此处在代码中生成空白占位图。
    /// </summary>
    internal static class FrameworkRes
    {
        #region 图片
        /// <summary>
        /// Each read calls BlankBitmap again, so two reads of the same property return different
        /// objects.
        /// </summary>
        internal static Bitmap CmdClose { get { return BlankBitmap(); } }
        internal static Bitmap GeoPropEdit { get { return BlankBitmap(); } }
        internal static Bitmap ManagePropEdit { get { return BlankBitmap(); } }
        internal static Bitmap MapTips { get { return BlankBitmap(); } }
        internal static Bitmap NaviClose { get { return BlankBitmap(); } }
        internal static Bitmap NaviOpen { get { return BlankBitmap(); } }
        internal static Bitmap Open { get { return BlankBitmap(); } }
        internal static Bitmap Save { get { return BlankBitmap(); } }
        internal static Bitmap 删除 { get { return BlankBitmap(); } }
        internal static Bitmap 刷新 { get { return BlankBitmap(); } }
        internal static Bitmap 图层属性表 { get { return BlankBitmap(); } }
        internal static Bitmap 导出1 { get { return BlankBitmap(); } }
        internal static Bitmap 查询 { get { return BlankBitmap(); } }
        internal static Bitmap 检查更新 { get { return BlankBitmap(); } }
        internal static Bitmap 活动图层设置 { get { return BlankBitmap(); } }
        internal static Bitmap 符号旋转 { get { return BlankBitmap(); } }
        #endregion

        #region 图标
        internal static Icon Undo { get { return BlankIcon(); } }
        internal static Icon Redo { get { return BlankIcon(); } }
        #endregion

        #region 光标
        /// <summary>普通的箭头光标</summary>
        internal static Cursor wsnormal { get { return Cursors.Arrow; } }
        /// <summary>移动光标</summary>
        internal static Cursor cui_allMove { get { return Cursors.SizeAll; } }
        #endregion

        #region 占位图
        private static Bitmap BlankBitmap()
        {
            // A Bitmap created from a width and height uses 32-bit ARGB, so clearing to
            // Transparent gives every pixel zero alpha.
            Bitmap bmp = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bmp))
                g.Clear(Color.Transparent);
            return bmp;
        }

        /// <summary>
        /// 16x16 全透明图标（ICO 格式：文件头、目录项、32 位 DIB 和 AND 掩码）
        /// </summary>
        private static Icon BlankIcon()
        {
            const int size = 16;
            // The image data is the 40-byte header, 4 bytes per pixel and the AND mask; for 16x16
            // that is 40 + 1024 + 64 = 1128 bytes.
            int dibSize = 40 + size * size * 4 + size * 4;
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write((short)0); w.Write((short)1); w.Write((short)1);
            w.Write((byte)size); w.Write((byte)size); w.Write((byte)0); w.Write((byte)0);
            // The image data starts at offset 22: 6 bytes of file header plus one 16-byte
            // directory entry.
            w.Write((short)1); w.Write((short)32); w.Write(dibSize); w.Write(22);
            // The height is written doubled (32) because an icon's bitmap height covers both the
            // colour rows and the AND mask rows.
            w.Write(40); w.Write(size); w.Write(size * 2); w.Write((short)1); w.Write((short)32);
            w.Write(0); w.Write(size * size * 4); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
            w.Write(new byte[size * size * 4]);
            // The mask has one bit per pixel with rows padded to 4 bytes, giving 16 rows of 4
            // bytes; setting every bit marks every pixel transparent.
            byte[] mask = new byte[size * 4];
            for (int i = 0; i < mask.Length; i++)
                mask[i] = 0xFF;
            w.Write(mask);
            w.Flush();
            // The stream is rewound so the Icon reads from the first byte instead of the end left
            // by writing.
            ms.Position = 0;
            return new Icon(ms);
        }
        #endregion
    }
}
