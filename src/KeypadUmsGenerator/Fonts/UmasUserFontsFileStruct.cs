using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator.Fonts
{
    /// <summary>
    /// The 8-byte header of the UMS user fonts file, with the same first 3 bytes as the screen
    /// and labels files: fileSize is at offset 1.
    /// </summary>
    /// <remarks>
    /// The file is in network order, so once this struct is read on a little-endian host the
    /// 16-bit fields hold byte-swapped values, as for UmasScreenFileStruct.fileSize: swap them to
    /// get the numbers. The header is followed by numberOfCharacters entries of
    /// (2 + bytesPerGlyph) bytes each: the UTF-16 code of the character, big-endian, then its
    /// glyph.
    /// </remarks>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UmasUserFontsFileStruct
    {
        /// <summary>Reserved, 0.</summary>
        public byte empty;

        /// <summary>Total size of the file in bytes, footer included (big-endian).</summary>
        public ushort fileSize;

        /// <summary>Width of every glyph in pixels.</summary>
        public byte glyphWidth;

        /// <summary>Height of every glyph in pixels.</summary>
        public byte glyphHeight;

        /// <summary>Length of one glyph bitmap in bytes.</summary>
        public byte bytesPerGlyph;

        /// <summary>Number of character entries after the header (big-endian).</summary>
        public ushort numberOfCharacters;
    }
}
