using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    /// <summary>
    /// This class represent a background object in a screen
    /// </summary>
    public class BackgroundObject : StructureUInt16<UmasBackgroundObjectStruct>
    {
        #region Properties
        /// <summary>
        /// Get the type of the background object
        /// </summary>
        /// <returns>A BackgroundObjectType</returns>
        /// <remarks>This is an XmlAttribute</remarks>
        /// <seealso cref="JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum.BackgroundObjectType"/>
        [XmlAttribute]
        public BackgroundObjectType ObjectType { get; set; }

        /// <summary>
        /// Get the horizontal offset of the background object in pixels
        /// </summary>
        /// <returns>an integer</returns>
        /// <remarks>This is an XmlAttribute</remarks>
        [XmlAttribute]
        public int HorizontalOffset { get; set; }

        /// <summary>
        /// Get the vertical offset of the background object in pixels
        /// </summary>
        /// <returns>an integer hich represent the vertical offset in pixels of the background object</returns>
        /// <remarks>This is an XmlAttribute</remarks>
        [XmlAttribute]
        public int VerticalOffset { get; set; }

        /// <summary>
        /// Get or set the raw data of the background object
        /// </summary>
        /// <returns>An array of byte which contains the raw data</returns>
        /// <seealso cref="System.Byte"/>
        /// <seealso cref="System.Array"/>
        [SuppressMessage("Microsoft.Security", "CA2105:ArrayFieldsShouldNotBeReadOnly")]
        public byte[] Data { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize a new instance of background object
        /// </summary>
        public BackgroundObject()
        {
        }

        /// <summary>
        /// Initialize a new instance of background object
        /// </summary>
        /// <param name="data">The raw data</param>
        /// <param name="position">the position of the ScreenLabel in the raw data</param>
        public BackgroundObject(byte[] data, int position)
            : base(data, position)
        {
        }
        #endregion

        #region internal

        /// <summary>
        /// This overrides the base load because the struct is followed by a variable-length
        /// payload. The payload length is taken from the size byte, and the payload starts right
        /// after the marshalled struct.
        /// </summary>
        protected internal override void load(byte[] data, int position = 0)
        {
            var backgroundStruct = new UmasBackgroundObjectStruct();
            backgroundStruct = serializer.RawDeserialize(data, position);
            ObjectType = (BackgroundObjectType)backgroundStruct.objectType;
            HorizontalOffset = backgroundStruct.horizontalOffset;
            VerticalOffset = backgroundStruct.verticalOffset;
            Data = new byte[backgroundStruct.size];
            // The payload is copied starting at position plus the marshalled struct size. If the
            // size byte overruns the buffer, BlockCopy throws ArgumentException.
            System.Buffer.BlockCopy(data, position + Marshal.SizeOf(backgroundStruct), Data, 0, backgroundStruct.size);
        }

        /// <summary>
        /// Loading goes through load(), which also reads the trailing payload, so this struct-only
        /// path is refused.
        /// </summary>
        protected internal override void setData(UmasBackgroundObjectStruct umasObject)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The exported block is the marshalled header followed by Data. The size byte is the
        /// payload length, so the header and payload stay in step on reload.
        /// </summary>
        protected internal override byte[] getExportData()
        {
            var backgroundObjectStruct = new UmasBackgroundObjectStruct();
            backgroundObjectStruct.objectType = (byte)ObjectType;
            if (byte.MaxValue < HorizontalOffset)
            {
                throw getOverflowException("HorizontalOffset", byte.MaxValue);
            }
            backgroundObjectStruct.horizontalOffset = (byte)HorizontalOffset;
            if (byte.MaxValue < VerticalOffset)
            {
                throw getOverflowException("VerticalOffset", byte.MaxValue);
            }
            backgroundObjectStruct.verticalOffset = (byte)VerticalOffset;
            backgroundObjectStruct.size = (byte)Data.Length;
            var sizeOfStruct = Marshal.SizeOf(backgroundObjectStruct);
            // For example, with a 4-byte header and a 10-byte Data array, the buffer is 14 bytes:
            // the header goes at 0 to 3 and the payload at 4 to 13.
            var buffer = new byte[sizeOfStruct + backgroundObjectStruct.size];
            System.Buffer.BlockCopy(serializer.RawSerialize(backgroundObjectStruct), 0, buffer, 0, sizeOfStruct);
            System.Buffer.BlockCopy(Data, 0, buffer, sizeOfStruct, backgroundObjectStruct.size);
            return buffer;
        }
        #endregion
    }
}
