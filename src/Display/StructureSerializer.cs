using System;
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display
{
    /// <summary>
    /// Class for blitting binary data into a structure and back into binary data.
    /// </summary>
    internal class StructureSerializer<T> where T : new()
    {
        #region Methods

        /// <summary>
        /// Creates a structure from raw byte array. The array requires size of the structure else an exception is thrown
        /// </summary>
        /// <param name="rawData">Raw byte array represents stucture</param>
        /// <returns>Structure</returns>
        public T RawDeserialize(byte[] rawData)
        {
            if (rawData == null)
            {
                // For value types default(T) is non-null, so an empty struct is returned.
                // Reference types get a new instance.
                if (default(T) != null)
                {
                    return default(T);
                }

                return new T();
            }

            return this.RawDeserialize(rawData, 0);
        }

        /// <summary>
        /// Creates a structure from raw byte array. The array requires size of the structure else an exception is thrown
        /// </summary>
        /// <param name="rawData">Raw byte array represents stucture</param>
        /// <param name="position">Startposition for structure</param>
        /// <returns>Structure</returns>
        public T RawDeserialize(byte[] rawData, int position)
        {
            int rawsize = Marshal.SizeOf(typeof(T));
            // Written as a subtraction so that position plus size cannot overflow. For example, a
            // 13-byte struct at position 90 needs at least 103 bytes.
            if (position < 0 || rawsize > rawData.Length - position)
            {
                throw new StructureSerializerException();
            }

            // Copying through unmanaged memory lets PtrToStructure apply the marshalling layout of
            // T.
            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            try
            {
                Marshal.Copy(rawData, position, buffer, rawsize);
                return (T)Marshal.PtrToStructure(buffer, typeof(T));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// Serialize a structure to a byte array
        /// </summary>
        /// <param name="item">Structure</param>
        /// <returns>Byte array</returns>
        public byte[] RawSerialize(T item)
        {
            int rawSize = Marshal.SizeOf(typeof(T));
            IntPtr buffer = Marshal.AllocHGlobal(rawSize);
            // The allocated memory is not cleared, and StructureToPtr writes neither padding nor
            // unset (null) fixed arrays, so the buffer is zeroed first: the same structure then
            // always gives the same bytes.
            Marshal.Copy(new byte[rawSize], 0, buffer, rawSize);
            // false: the freshly allocated buffer holds no earlier structure to release.
            Marshal.StructureToPtr(item, buffer, false);
            byte[] rawDatas = new byte[rawSize];
            Marshal.Copy(buffer, rawDatas, 0, rawSize);
            // Not inside finally, so if an earlier step throws, the buffer is not freed.
            Marshal.FreeHGlobal(buffer);
            return rawDatas;
        }

        #endregion
    }

    /// <summary>
    /// Class for StructureSerializer exception
    /// </summary>
    class StructureSerializerException : SystemException
    { }
}
