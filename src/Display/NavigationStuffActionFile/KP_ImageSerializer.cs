/*
 * Converts Image objects to and from a record that holds the image name in a 12-byte field,
 * written through ConvertStringToBytes and read back as ASCII. An image references no other
 * objects, so ExportSubObject does nothing. KP_DataObjectConfSerializer exports it into this
 * serializer's section and records its position.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    using System.Text;

    internal class KP_ImageSerializer : StructureUInt32<KP_ImageStruct, Image>
    {
        /// <summary>
        /// Gets the known instance.
        /// </summary>
        /// <value>
        /// The instance of class.
        /// </value>
        public static KP_ImageSerializer Instance
        {
            get
            {

                if (_myInstance == null)
                {
                    _myInstance = new KP_ImageSerializer();
                }

                return (KP_ImageSerializer) _myInstance;
            }
        }

        private KP_ImageSerializer()
            : base()
        {
        }

        /// <summary>
        /// Returns null for a null image, so no record is built.
        /// </summary>
        internal override KP_ImageStruct? CreateAndFillStruct(Image kpObject)
        {
            if (kpObject == null)
            {
                return null;
            }

            var res = new KP_ImageStruct()
                      {
                          name = ConvertStringToBytes(kpObject.Name, 12)
                      };

            return res;
        }

        /// <summary>
        /// Leaves everything unchanged for a null image; otherwise it overwrites Name.
        /// </summary>
        internal override void FillObject(Image kpObject, KP_ImageStruct kpStruct)
        {
            if (kpObject == null)
            {
                return;
            }

            // Trailing padding from the fixed-width field is removed from the decoded name.
            kpObject.Name = Encoding.ASCII.GetString(kpStruct.name).TrimEnd('\0');
        }

        internal override void ExportSubObject(Image _object)
        { }
    }
}
