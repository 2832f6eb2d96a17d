using System.Drawing;
using System.Drawing.Text;

namespace JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator.Fonts
{
    /// <summary>
    /// Draws the monochrome bitmap of each character with the system's monospace font.
    /// </summary>
    /// <remarks>
    /// Bitmap format: one byte per row, rows from top to bottom, the most significant bit is the
    /// leftmost pixel, 1 is a lit pixel. The font is sized so that its line (ascent plus descent)
    /// is the cell height, and every character is drawn from the same origin, so all of them sit on
    /// one baseline; the line box, as the renderer measures it, ends at the bottom of the cell. A
    /// white-space character (char.IsWhiteSpace) gives an all-zero bitmap.
    /// </remarks>
    internal static class GlyphRasterizer
    {
        /// <summary>Width of a glyph in pixels.</summary>
        internal const int GlyphWidth = 8;

        /// <summary>Height of a glyph in pixels, the smallest that keeps accented letters legible.</summary>
        internal const int GlyphHeight = 12;

        /// <summary>Length of a glyph bitmap in bytes: one byte per row.</summary>
        internal const int BytesPerGlyph = GlyphHeight * ((GlyphWidth + 7) / 8);

        /// <summary>
        /// Draws the bitmap of a character.
        /// </summary>
        /// <param name="character">The character.</param>
        /// <returns>A new array of <see cref="BytesPerGlyph"/> bytes.</returns>
        internal static byte[] GetGlyph(char character)
        {
            byte[] glyph = new byte[BytesPerGlyph];
            if (char.IsWhiteSpace(character))
            {
                return glyph;
            }

            FontFamily family = FontFamily.GenericMonospace;
            float lineHeight = (float)(family.GetCellAscent(FontStyle.Regular) + family.GetCellDescent(FontStyle.Regular)) / family.GetEmHeight(FontStyle.Regular);
            string text = character.ToString();
            using (var font = new Font(family, GlyphHeight / lineHeight, GraphicsUnit.Pixel))
            using (var bitmap = new Bitmap(GlyphWidth, GlyphHeight))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.Black);
                graphics.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                float top = GlyphHeight - graphics.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic).Height;
                graphics.DrawString(text, font, Brushes.White, 0, top, StringFormat.GenericTypographic);
                for (int row = 0; row < GlyphHeight; row++)
                {
                    for (int column = 0; column < GlyphWidth; column++)
                    {
                        if (bitmap.GetPixel(column, row).G >= 128)
                        {
                            glyph[row] |= (byte)(0x80 >> column);
                        }
                    }
                }
            }

            return glyph;
        }
    }
}
