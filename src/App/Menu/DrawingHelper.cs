using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BrivoNor.Model;
using Localization;

namespace App.Menu
{
    /// <summary>
    /// Text drawing for the owner-drawn boxes, and the name search of the station lists.
    /// </summary>
    public static class DrawingHelper
    {
        /// <summary>
        /// Draws the text left-aligned and vertically centred, in the largest size from maxSize
        /// down to minSize that fits the width; text that fits at no size is cut with an ellipsis.
        /// </summary>
        public static void DrawText(string text, Graphics g, Rectangle rect, Color color, FontStyle style, int maxSize, int minSize)
        {
            DrawFitted(text, g, rect, color, style, maxSize, minSize, StringAlignment.Near);
        }

        /// <summary>
        /// As DrawText, centred in the rectangle.
        /// </summary>
        public static void DrawCenteredText(string text, Graphics g, Rectangle rect, Color color, FontStyle style, int maxSize, int minSize)
        {
            DrawFitted(text, g, rect, color, style, maxSize, minSize, StringAlignment.Center);
        }

        /// <summary>
        /// Draws the text at the right end of the rectangle, with the padding on both sides, and
        /// returns the bounds it took, so links can be laid out from right to left.
        /// </summary>
        public static Rectangle DrawText(string text, Graphics g, Rectangle rect, int padding, Color color, FontStyle style, int size)
        {
            using (Font font = new Font(Strings.FontName(), size, style))
            {
                int width = (int)Math.Ceiling(g.MeasureString(text, font).Width) + 2 * padding;
                Rectangle bounds = new Rectangle(rect.Right - width, rect.Top, width, rect.Height);
                DrawFitted(text, g, bounds, color, style, size, size, StringAlignment.Center);
                return bounds;
            }
        }

        private static void DrawFitted(string text, Graphics g, Rectangle rect, Color color, FontStyle style, int maxSize, int minSize, StringAlignment alignment)
        {
            if (string.IsNullOrEmpty(text))
                return;
            int size = maxSize;
            Font font = new Font(Strings.FontName(), size, style);
            while (size > minSize && g.MeasureString(text, font).Width > rect.Width)
            {
                font.Dispose();
                font = new Font(Strings.FontName(), --size, style);
            }
            using (font)
            using (Brush brush = new SolidBrush(color))
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap) { Alignment = alignment, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            {
                g.DrawString(text, font, brush, rect, format);
            }
        }

        /// <summary>
        /// The text as it is written into a URL query.
        /// </summary>
        public static string EscapeForUrl(string text)
        {
            return Uri.EscapeDataString(text);
        }

        /// <summary>
        /// The stations whose names contain the query, ignoring case, those starting with it first,
        /// each group in list order; at most max of them, or all when max is negative.
        /// </summary>
        public static List<Station> Search(string query, List<Station> stations, int max)
        {
            string key = query.Trim();
            IEnumerable<Station> found = stations.Where(s => s.Name != null && s.Name.IndexOf(key, StringComparison.CurrentCultureIgnoreCase) >= 0)
                .OrderBy(s => s.Name.StartsWith(key, StringComparison.CurrentCultureIgnoreCase) ? 0 : 1);
            return (max < 0 ? found : found.Take(max)).ToList();
        }
    }
}
