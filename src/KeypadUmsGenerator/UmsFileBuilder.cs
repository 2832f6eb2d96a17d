using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonUtility.FileVerification;

namespace JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator
{
    /// <summary>
    /// Accumulates the bytes of a UMS file in network order (big-endian) and completes it with
    /// its size and footer.
    /// </summary>
    /// <remarks>
    /// Every UMS file starts like the screen definition file: byte 0 is reserved (0) and bytes 1-2
    /// hold the total file size, most significant byte first. The file ends with
    /// the CRC-16/MODBUS of every byte before it (2 bytes, most significant first) followed by a
    /// 6-byte UMAS frame: 2 ASCII characters naming the file type, then the label version as a
    /// big-endian 32-bit value. The CRC does not cover the UMAS frame. The size is 16-bit, so a
    /// file is at most 65535 bytes.
    /// </remarks>
    internal sealed class UmsFileBuilder
    {
        /// <summary>
        /// Offset of the 16-bit file size in every UMS file.
        /// </summary>
        internal const int FileSizeOffset = 1;

        /// <summary>
        /// Length of the CRC (2) plus the UMAS frame (6).
        /// </summary>
        internal const int FooterLength = 8;

        /// <summary>
        /// Largest size that the 16-bit size field and offsets can hold.
        /// </summary>
        internal const int MaxFileSize = ushort.MaxValue;

        private readonly List<byte> _buffer = new List<byte>();

        /// <summary>
        /// Tells whether a label version belongs to the keypad display family 0xDD01xxxx that
        /// the generators can write; 0 (display not supported) and any other family are refused.
        /// </summary>
        internal static bool IsSupportedVersion(uint labelVersion)
        {
            return (labelVersion & 0xFFFF0000u) == 0xDD010000u;
        }

        internal void WriteByte(byte value)
        {
            _buffer.Add(value);
        }

        internal void WriteUInt16(int value)
        {
            _buffer.Add((byte)(value >> 8));
            _buffer.Add((byte)(value & 0xFF));
        }

        internal void WriteBytes(byte[] values)
        {
            _buffer.AddRange(values);
        }

        /// <summary>
        /// Writes the file size and the footer and returns the whole file.
        /// </summary>
        /// <param name="fileTypeTag">Two ASCII characters naming the file type in the UMAS frame.</param>
        /// <param name="labelVersion">Version written in the UMAS frame.</param>
        /// <param name="data">The file, or null when it would exceed <see cref="MaxFileSize"/>.</param>
        /// <returns>false when the file would exceed <see cref="MaxFileSize"/>.</returns>
        internal bool TryComplete(string fileTypeTag, uint labelVersion, out byte[] data)
        {
            data = null;

            int totalSize = _buffer.Count + FooterLength;
            if (totalSize > MaxFileSize)
            {
                return false;
            }

            byte[] file = new byte[totalSize];
            _buffer.CopyTo(file);

            // The size is in place before the CRC is computed, so the CRC covers it.
            file[FileSizeOffset] = (byte)(totalSize >> 8);
            file[FileSizeOffset + 1] = (byte)(totalSize & 0xFF);

            int position = _buffer.Count;
            byte[] crc = CrcCalculator.ComputeCrc16InBytes(file, position);
            Buffer.BlockCopy(crc, 0, file, position, 2);
            position += 2;

            file[position++] = (byte)fileTypeTag[0];
            file[position++] = (byte)fileTypeTag[1];
            file[position++] = (byte)(labelVersion >> 24);
            file[position++] = (byte)((labelVersion >> 16) & 0xFF);
            file[position++] = (byte)((labelVersion >> 8) & 0xFF);
            file[position] = (byte)(labelVersion & 0xFF);

            data = file;
            return true;
        }
    }
}
