// STAND-IN GLYPHS. The real glyph rasterizer of the keypad fonts is not available in this code
// base, and no font rasterizer is brought in to replace it. The bitmaps produced here are NOT
// drawings of the characters: each one is a fixed-size 8 x 8 pattern derived deterministically
// from the character code, so that the user fonts file around them (header, character codes,
// glyph sizes, offsets, CRC) is real and testable. Replace GetGlyph with the real rasterizer
// when it is available; the file format only depends on GlyphWidth, GlyphHeight and
// BytesPerGlyph.

namespace JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator.Fonts
{
    /// <summary>
    /// Stand-in for the real glyph rasterizer: gives a deterministic 8 x 8 monochrome bitmap for
    /// each character.
    /// </summary>
    /// <remarks>
    /// Bitmap format: one byte per row, rows from top to bottom, the most significant bit is the
    /// leftmost pixel, 1 is a lit pixel. Pattern: a white-space character (char.IsWhiteSpace)
    /// gives an all-zero bitmap; any other character gives row 0 = high byte of its code, row 1 =
    /// low byte of its code, rows 2 to 7 = bytes 7 down to 2 of the SplitMix64 finalizer of its
    /// code. Two different non-white-space characters therefore never share a bitmap.
    /// </remarks>
    internal static class StandInGlyphRasterizer
    {
        /// <summary>Width of a glyph in pixels.</summary>
        internal const int GlyphWidth = 8;

        /// <summary>Height of a glyph in pixels.</summary>
        internal const int GlyphHeight = 8;

        /// <summary>Length of a glyph bitmap in bytes: one byte per row.</summary>
        internal const int BytesPerGlyph = GlyphHeight * ((GlyphWidth + 7) / 8);

        /// <summary>
        /// Gets the stand-in bitmap of a character.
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

            glyph[0] = (byte)(character >> 8);
            glyph[1] = (byte)(character & 0xFF);

            ulong mixed = Mix(character);
            for (int row = 2; row < GlyphHeight; row++)
            {
                glyph[row] = (byte)(mixed >> (8 * (9 - row)));
            }

            return glyph;
        }

        /// <summary>
        /// SplitMix64 finalizer of the character code.
        /// </summary>
        private static ulong Mix(char character)
        {
            unchecked
            {
                ulong z = character + 0x9E3779B97F4A7C15UL;
                z = (z ^ (z >> 30)) * 0xBF58476D1CE4E5B9UL;
                z = (z ^ (z >> 27)) * 0x94D049BB133111EBUL;
                return z ^ (z >> 31);
            }
        }
    }
}
