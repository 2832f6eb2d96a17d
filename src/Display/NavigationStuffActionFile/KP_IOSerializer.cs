/*
 * Packs an IoValue into a byte-sized record and unpacks it again. The record holds the I/O type,
 * module, channel and a flags byte whose bit 0 holds HexFlag. KP_DataObjectConfSerializer stores
 * the packed bytes directly in a record's address field rather than in a separate section.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_IOSerializer : StructureUInt32<KP_IOStruct, IoValue>
    {
        /// <summary>
        /// Gets the known instance.
        /// </summary>
        /// <value>
        /// The instance of class.
        /// </value>
        public static KP_IOSerializer Instance
        {
            get
            {

                if (_myInstance == null)
                {
                    _myInstance = new KP_IOSerializer();
                }

                return (KP_IOSerializer) _myInstance;
            }
        }

        private KP_IOSerializer()
            : base()
        {
        }

        /// <summary>
        /// Module and Channel must fit in a byte: 255 is accepted, while 256 or more throws
        /// StructureSerializerException instead of being truncated.
        /// </summary>
        internal override KP_IOStruct? CreateAndFillStruct(IoValue kpObject)
        {
            var res = new KP_IOStruct();

            res.typeIO = (byte)kpObject.TypeIO;
            if (kpObject.Module > byte.MaxValue)
            {
                throw new StructureSerializerException();
            }

            res.module = (byte)kpObject.Module;
            if (kpObject.Channel > byte.MaxValue)
            {
                throw new StructureSerializerException();
            }

            res.channel = (byte)kpObject.Channel;
            res.flags = (byte)(kpObject.HexFlag ? 1 : 0);

            return res;
        }

        internal override void FillObject(IoValue kpObject, KP_IOStruct kpStruct)
        {
            kpObject.TypeIO = (Enum.IOType)kpStruct.typeIO;
            kpObject.Module = kpStruct.module;
            kpObject.Channel = kpStruct.channel;
            // Only bit 0 is read, so flags 0x03 still yields HexFlag true and the other bits are
            // ignored.
            kpObject.HexFlag = ((kpStruct.flags & 0x01) == 0x01);
        }

        internal override void ExportSubObject(IoValue kpObject)
        {}
    }
}
