namespace JaldeMex.Automation.SoMachineBasic.Common.CommonUtility.FileVerification
{
    /// <summary>
    /// CRC-16 used to protect the UMS files sent to the keypad display.
    /// </summary>
    /// <remarks>
    /// The variant is CRC-16/MODBUS: polynomial 0x8005 processed bit-reflected (0xA001), initial
    /// value 0xFFFF, input and output reflected, no final XOR. Its check value, the CRC of the
    /// ASCII string "123456789", is 0x4B37.
    /// </remarks>
    public static class CrcCalculator
    {
        /// <summary>
        /// Reflected form of the polynomial 0x8005.
        /// </summary>
        private const ushort ReflectedPolynomial = 0xA001;

        /// <summary>
        /// Initial register value of CRC-16/MODBUS.
        /// </summary>
        private const ushort InitialValue = 0xFFFF;

        /// <summary>
        /// Table of the CRC of every byte value, built once.
        /// </summary>
        private static readonly ushort[] Table = BuildTable();

        /// <summary>
        /// Computes the CRC-16/MODBUS of the first <paramref name="length"/> bytes of
        /// <paramref name="data"/>.
        /// </summary>
        /// <param name="data">The data, never null.</param>
        /// <param name="length">Number of bytes to cover, from index 0; 0 gives 0xFFFF.</param>
        /// <returns>The 16-bit CRC.</returns>
        public static ushort ComputeCrc16(byte[] data, int length)
        {
            ushort crc = InitialValue;
            for (int i = 0; i < length; i++)
            {
                crc = (ushort)((crc >> 8) ^ Table[(crc ^ data[i]) & 0xFF]);
            }

            return crc;
        }

        /// <summary>
        /// Computes the CRC-16/MODBUS of the first <paramref name="length"/> bytes of
        /// <paramref name="data"/> and returns it as the 2 bytes to store in a UMS file.
        /// </summary>
        /// <remarks>
        /// The bytes are in network order like every other 16-bit field of the UMS files: most
        /// significant byte first. For "123456789" the result is { 0x4B, 0x37 }.
        /// </remarks>
        /// <param name="data">The data, never null.</param>
        /// <param name="length">Number of bytes to cover, from index 0.</param>
        /// <returns>A new 2-byte array, most significant byte first.</returns>
        public static byte[] ComputeCrc16InBytes(byte[] data, int length)
        {
            ushort crc = ComputeCrc16(data, length);
            return new byte[] { (byte)(crc >> 8), (byte)(crc & 0xFF) };
        }

        /// <summary>
        /// Builds the 256-entry lookup table of the reflected algorithm.
        /// </summary>
        private static ushort[] BuildTable()
        {
            var table = new ushort[256];
            for (int value = 0; value < 256; value++)
            {
                ushort crc = (ushort)value;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ ReflectedPolynomial) : (ushort)(crc >> 1);
                }

                table[value] = crc;
            }

            return table;
        }
    }
}
