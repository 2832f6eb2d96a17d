using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.FontsDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display
{
    /// <summary>
    /// Base for a fixed-layout structure T that is exported into one shared buffer. The buffer
    /// state is static, so it is shared by every instance with the same T, and each export run must
    /// start with initExport.
    /// </summary>
    public abstract class Structure<T> where T : new()
    {
        internal StructureSerializer<T> serializer;

        /// <summary>
        /// Each entry pairs a block's byte offset from startAddress with its bytes, in export
        /// order. A 1-based index into this list is what the position fields hold.
        /// </summary>
        protected static List<Pair<ulong, byte[]>> structures;
        protected static ulong currentTotalSize;
        protected static ulong startAddress;

        /// <summary>
        /// A 1-based index into structures of the block that matches this object, or 0 when it has
        /// not been exported. For example, 3 means structures[2].
        /// </summary>
        protected ulong position;

        /// <summary>
        /// Construct an empty structure
        /// </summary>
        public Structure()
        {
            serializer = new StructureSerializer<T>();
        }

        /// <summary>
        /// Construct a structure with a byte array containing data
        /// </summary>
        /// <param name="data">byte array that contains the umas structure data(in network order)</param>
        /// <param name="position">index to read data</param>
        public Structure(byte[] data, int position)
            : this()
        {
            // The constructor chains to this() first, so serializer exists before load reads data.
            load(data, position);
        }

        protected internal abstract void setData(T umasObject);

        protected internal abstract byte[] getExportData();

        /// <summary>
        /// Get export exception
        /// </summary>        
        /// <param name="variableName">variable name</param>
        /// <param name="maxValue">max allowed value</param>
        /// <returns>export exception</returns>
        protected ExportException getOverflowException(string variableName, int maxValue)
        {
            return new ExportException(string.Format(DisplayResources.Overflow, variableName, maxValue));
        }

        /// <summary>
        /// Load a umas structure from a network order byte array to umas objects
        /// </summary>
        /// <param name="data">byte array</param>
        /// <param name="position">index to read umas structure from</param>
        protected internal virtual void load(byte[] data, int position = 0)
        {
            T kpObject = serializer.RawDeserialize(data, position);
            setData(kpObject);
        }
        /// <summary>
        /// Initialize the export, umas structures buffer is cleared
        /// </summary>
        internal static void initExport()
        {
            // The list is replaced rather than cleared, so positions held by objects from an
            // earlier run no longer match this list.
            structures = new List<Pair<ulong, byte[]>>();
            startAddress = 0;
            currentTotalSize = 0;
        }
        /// <summary>
        /// Update umas structures addresses by a offset
        /// </summary>
        /// <param name="value">offset to apply</param>
        internal static void setStartAddress(long value)
        {
            // The old start is removed and the new one added, which moves every offset by the same
            // amount. For example, with startAddress 0x100, an entry at 0x120 goes to 0x220 when
            // value is 0x200.
            foreach (Pair<ulong, byte[]> p in structures)
                p.Item1 = p.Item1 - startAddress + (ulong)value;
            startAddress = (ulong)value;
        }
        /// <summary>
        /// Get the data of the current exporting work
        /// </summary>
        /// <returns>Data of the current exporting work</returns>
        internal static byte[] getExportBuffer()
        {
            // The blocks are stored back to back with no padding, so the buffer length is the sum
            // of their lengths and each block lands at its recorded offset minus startAddress.
            byte[] buffer = new byte[currentTotalSize];
            ulong index = 0;
            foreach (Pair<ulong, byte[]> p in structures)
            {
                // The int cast limits the buffer to Int32.MaxValue bytes.
                Buffer.BlockCopy(p.Item2, 0, buffer, (int)index, p.Item2.Length);
                index += (ulong)p.Item2.Length;
            }
            return buffer;
        }
        /// <summary>
        /// Add this structure to the export buffer
        /// </summary>
        public virtual void addToExportBuffer()
        {
            byte[] export = getExportData();
            bool found = false;

            // If identical bytes are already present, the object reuses that entry instead of
            // adding a copy. This keeps one stored block per distinct content.
            for (int i = 0; structures.Count > i; ++i)
                if (export.SequenceEqual(structures[i].Item2))
                {
                    position = (ulong)i + 1;
                    found = true;
                    break;
                }

            if (!found)
            {
                structures.Add(new Pair<ulong, byte[]>(currentTotalSize, export));
                // Count after Add is the 1-based index of the new entry.
                position = (ulong)structures.Count;
                currentTotalSize += (ulong)export.Length;
            }
        }
        /// <summary>
        /// Adds the CSV item list to the export buffer. 
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <param name="lstItems">The process values items list.</param>
        internal static void addToExportBuffer<T1>(System.Collections.ObjectModel.ObservableCollection<T1> lstItems)
            where T1 : Structure<T>
        {
            List<byte[]> datas = new List<byte[]>();
            foreach (T1 item in lstItems)
            {
                Structure<T> o = item;
                datas.Add(o.getExportData());
            }

            // Items are stored as one contiguous run, so that a reference to the first item can
            // reach the rest by order. An existing identical run is reused as a whole.
            if (datas.Count != 0)
            {
                int index = getIndexOfDatasInStructures(datas);
                if (-1 == index)
                {
                    index = structures.Count;
                    foreach (byte[] data in datas)
                    {
                        structures.Add(new Pair<ulong, byte[]>(currentTotalSize, data));
                        currentTotalSize += (ulong)data.Length;
                    }
                }
                int position = 0;
                foreach (T1 item in lstItems)
                {
                    Structure<T> o = item;
                    // The pre-increment makes the first item index+1, which matches the 1-based
                    // scheme. This relies on the items being enumerated in the same order as when
                    // datas was built.
                    o.position = (ulong)(index + ++position);
                }
            }
        }

        public static int getIndexOfDatasInStructures(List<byte[]> datas)
        {
            // This checks every start at which all of datas still fits. When datas is longer than
            // structures the upper bound is at most 0, so no start is tried and the result is -1.
            for (int i = 0; i < structures.Count-datas.Count+1; ++i)
            {
                int j;
                for (j = 0; j < datas.Count; ++j)
                {
                    if (!datas[j].SequenceEqual(structures[i + j].Item2))
                        break;
                }
                if (j == datas.Count)
                    return i;
            }
            return -1;
        }


        /// <summary>
        /// The result is always length bytes. The string is padded with NULs or truncated to length
        /// characters, then encoded as code page 1252, one byte per character. A null string gives
        /// length zero bytes.
        /// </summary>
        protected byte[] ConvertStringToBytes(string str, int length)
        {
            if (str == null)
                return new byte[length];
            else
                return Encoding.GetEncoding(1252).GetBytes(str.PadRight(length, '\0').Substring(0, length));
        }

        /// <summary>
        /// Convert a string in an array of bytes, add '.NULL' at the end if needed
        /// to have the final buffer size aligned on alignment
        /// </summary>
        /// <param name="str"></param>
        /// <param name="alignment"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        protected byte[] ConvertStringToAlignedBytes(string str, int alignment, Encoding encoding)
        {
            if (str == null)
                return null;

            // At least one NUL terminator is always added. More NULs follow until the byte count
            // is a multiple of alignment. For example, "abc" with alignment 4 gives 4 bytes and
            // "abcd" gives 8. A null string returns null.
            string strBuff = str + '\0';
            byte[] buff;
            // The string is re-encoded on each pass because a multibyte encoding can change the
            // byte count per character.
            while ((buff = encoding.GetBytes(strBuff)).Length % alignment != 0)
                strBuff += '\0';

            return buff;
        }

        public int InternalStructureSize
        {
            get
            {
                return GetInternalStructureSize();
            }
        }

        /// <summary>
        /// Get object size in bytes
        /// </summary>
        /// <returns>Object Size in bytes</returns>
        internal static int GetInternalStructureSize()
        {
            var o = new T();
            // This is the marshalled (unmanaged) size of T, which can differ from its managed
            // size.
            return Marshal.SizeOf(o);
        }

        public class Pair<T1, T2>
        {
            public T1 Item1 { get; set; }
            public T2 Item2 { get; set; }

            public Pair(T1 item1, T2 item2)
            {
                this.Item1 = item1;
                this.Item2 = item2;
            }
        }
    }


    /// <summary>
    /// A variant whose addresses are 16-bit and stored byte-swapped.
    /// </summary>
    public abstract class StructureUInt16<T> : Structure<T> where T : new()
    {

        protected static UInt16 EndianSwap(UInt16 value)
        {
            // Swaps the two bytes, for example 0x1234 to 0x3412.
            return (UInt16)((((UInt16)value & 0x00FF) << 8) | (((UInt16)value & 0xFF00) >> 8));
        }

        #region Constructor
        public StructureUInt16()
            : base()
        { }

        public StructureUInt16(byte[] data, int position)
            : base(data, position)
        { }
        #endregion


        internal static int TotalOutputSize
        {
            // Not cut to 16 bits, so that a file too long for 16-bit addresses can be detected.
            get { return (int)currentTotalSize; }
        }

        /// <summary>
        /// Position representing last export for this element
        /// </summary>
        [XmlIgnore()]
        internal UInt16 Position
        {
            get
            {
                return (UInt16)position;
            }
            set
            {
                position = value;
            }
        }

        /// <summary>
        /// position follows the 1-based scheme, and 0 yields the null address 0. Addresses above
        /// 0xFFFF cannot be stored in 16 bits, so they throw instead.
        /// </summary>
        internal static ushort getAddress(int position)
        {
            if (position == 0)
                return 0;

            ulong address = structures[position - 1].Item1;
            if (0xFFFF < address)
                throw new ExportException(); // FUNC_EXP only for UInt16 Type export if needed
            return EndianSwap((ushort)address);
        }
    }













    /// <summary>Common Methods For User Fonts File/Menu File</summary>
    /// <typeparam name="TFileHeaderStruct">File Header Structure Type</typeparam>
    public abstract class UmasFileBase<TFileHeaderStruct> : StructureUInt16<TFileHeaderStruct>, IXmlSerializable
        where TFileHeaderStruct : new()
    {
        /// <summary>To satisfy the IXmlSerializable interface</summary>
        /// <returns>null</returns>
        public XmlSchema GetSchema()
        {
            return null;
        }
        public UmasFileBase()
            : base()
        { }

        public UmasFileBase(byte[] buffer)
            : this()
        {
            this.load(buffer);
        }

        /// <summary>
        /// Export the Current project to Display
        /// </summary>
        /// <returns>A double <see cref="System.Byte"/> array.</returns>
        public abstract byte[] Export();

        public abstract void ReadXml(XmlReader reader);
        public abstract void WriteXml(XmlWriter writer);
    }
}
