// Part of the Aspose.Words stand-in: turns inserted pictures into PNG or JPEG bytes that both
// writers can embed; SVG drawings are drawn through the Svg package.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace Aspose.Words.Rendering
{
    internal static class ImageConverter
    {
        public static byte[] ToPng(byte[] bytes, double widthPt, double heightPt, out string svg)
        {
            svg = null;
            if (bytes == null || bytes.Length == 0) return Blank(widthPt, heightPt);
            if (IsPng(bytes) || IsJpeg(bytes)) return bytes;
            var head = Encoding.UTF8.GetString(bytes, 0, Math.Min(bytes.Length, 512));
            if (head.Contains("<svg") || head.TrimStart('\uFEFF', ' ', '\r', '\n').StartsWith("<?xml", StringComparison.Ordinal))
            {
                svg = Encoding.UTF8.GetString(bytes);
                try
                {
                    var doc = Svg.SvgDocument.FromSvg<Svg.SvgDocument>(svg);
                    using (var bmp = doc.Draw(Math.Max(1, (int)(widthPt * 2)), Math.Max(1, (int)(heightPt * 2))))
                        return Png(bmp);
                }
                catch (Exception)
                {
                    return Blank(widthPt, heightPt);
                }
            }
            using (var img = Image.FromStream(new MemoryStream(bytes)))
                return Png(img);
        }

        public static bool IsJpeg(byte[] b) => b.Length > 3 && b[0] == 0xFF && b[1] == 0xD8;

        private static bool IsPng(byte[] b) => b.Length > 8 && b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G';

        private static byte[] Png(Image img)
        {
            using (var ms = new MemoryStream())
            {
                img.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        private static byte[] Blank(double w, double h)
        {
            using (var bmp = new Bitmap(Math.Max(1, (int)w), Math.Max(1, (int)h)))
            {
                using (var g = Graphics.FromImage(bmp)) g.Clear(Color.White);
                return Png(bmp);
            }
        }
    }
}
