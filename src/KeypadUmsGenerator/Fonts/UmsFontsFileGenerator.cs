using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator.Fonts
{
    /// <summary>
    /// Writes the UMS user fonts file.
    /// </summary>
    /// <remarks>
    /// Layout; every 16-bit value is big-endian:
    /// <code>
    /// 0x00  u8   reserved, 0                       (bytes 0-7 are UmasUserFontsFileStruct)
    /// 0x01  u16  file size (whole file, footer included)
    /// 0x03  u8   glyph width in pixels, 8
    /// 0x04  u8   glyph height in pixels, 12
    /// 0x05  u8   bytes per glyph, 12
    /// 0x06  u16  N, number of characters
    /// 0x08  N x { u16 UTF-16 code of the character, glyph bitmap (bytes per glyph) }
    ///       [CRC-16/MODBUS of all bytes before it, 2 bytes][UMAS frame "UF" + version, 4 bytes]
    /// </code>
    /// The entries are sorted by ascending character code, each code once, so that the keypad can
    /// search them by dichotomy. Control characters are left out. The generation fails (no exception) when the label version is not 0xDD01xxxx,
    /// when a required character is a surrogate (the display only has 16-bit characters), or when
    /// the file would exceed 65535 bytes (4679 characters with the footer).
    /// </remarks>
    public sealed class UmsFontsFileGenerator : IUmsFontsFileGenerator, IUmsFileGenerator
    {
        /// <summary>
        /// File type written in the UMAS frame.
        /// </summary>
        private const string FileTypeTag = "UF";

        /// <summary>
        /// Length of the header, where the first entry starts.
        /// </summary>
        private static readonly int HeaderLength = Marshal.SizeOf(typeof(UmasUserFontsFileStruct));

        private char[] _requiredCharacters;
        private uint _labelVersion;

        /// <summary>
        /// Sets the input of the next generations.
        /// </summary>
        /// <param name="requiredCharacters">The characters to provide, never null.</param>
        /// <param name="labelVersion">Version of the display label format, 0xDD01xxxx.</param>
        /// <param name="rejectControlCharacters">Not used: control characters are left out.</param>
        public void Initialize(char[] requiredCharacters, uint labelVersion, bool rejectControlCharacters)
        {
            _requiredCharacters = (char[])requiredCharacters.Clone();
            _labelVersion = labelVersion;
        }

        /// <summary>
        /// Generates the fonts file.
        /// </summary>
        /// <param name="appendFooter">Not used: the CRC and the UMAS frame are always appended.</param>
        /// <returns>The result, never null.</returns>
        public IUmsFileGenerationResult Generate(bool appendFooter)
        {
            byte[] data;
            if (!TryGenerate(out data))
            {
                return UmsFileGenerationResult.Failure();
            }

            return UmsFileGenerationResult.Success(data);
        }

        private bool TryGenerate(out byte[] data)
        {
            data = null;

            if (!UmsFileBuilder.IsSupportedVersion(_labelVersion))
            {
                return false;
            }

            // Sorting by char is ordinal, by UTF-16 code.
            var characters = new SortedSet<char>();
            foreach (char character in _requiredCharacters)
            {
                if (char.IsSurrogate(character))
                {
                    return false;
                }

                if (!char.IsControl(character))
                {
                    characters.Add(character);
                }
            }

            int entryLength = 2 + GlyphRasterizer.BytesPerGlyph;
            if (HeaderLength + ((long)characters.Count * entryLength) > UmsFileBuilder.MaxFileSize)
            {
                return false;
            }

            var builder = new UmsFileBuilder();
            builder.WriteByte(0);
            builder.WriteUInt16(0); // file size, written by TryComplete
            builder.WriteByte(GlyphRasterizer.GlyphWidth);
            builder.WriteByte(GlyphRasterizer.GlyphHeight);
            builder.WriteByte(GlyphRasterizer.BytesPerGlyph);
            builder.WriteUInt16(characters.Count);

            foreach (char character in characters)
            {
                builder.WriteUInt16(character);
                builder.WriteBytes(GlyphRasterizer.GetGlyph(character));
            }

            return builder.TryComplete(FileTypeTag, _labelVersion, out data);
        }
    }
}
