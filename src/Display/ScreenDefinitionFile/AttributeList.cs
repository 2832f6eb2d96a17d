/*
 * Reads and writes an attribute header that points to an attribute type and to three parallel
 * lists of alignment, font and offset entries. Each list holds nbAttributes entries stored one
 * after another. load follows the header's endian-swapped 16-bit addresses to build the type and
 * fill the lists. getExportData writes the Position of each list's first entry, or 0 for an empty
 * list. addToExportBuffer queues the type and the three lists before the header itself.
 * UpdateAddressInBuffer later rewrites the four 16-bit fields of every queued header with the
 * addresses the matching structure types resolve.
 */
using System;
using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    public class AttributeList : StructureUInt16<UmasAttributeStruct>
    {
        /// <summary>
        /// Entry count for each of the three lists. Only the loading constructor sets it, so a list
        /// built with the parameterless constructor loads no entries.
        /// </summary>
        private int nbAttributes;
        public AttributeType Type { get; set; }
        public ObservableCollection<AttributeAlignment> Alignments { get; set; }
        public ObservableCollection<AttributeFont> FontsSize { get; set; }
        public ObservableCollection<AttributeOffset> Offsets { get; set; }

        public AttributeList()
        {
            Type = new AttributeType();
            Alignments = new ObservableCollection<AttributeAlignment>();
            FontsSize = new ObservableCollection<AttributeFont>();
            Offsets = new ObservableCollection<AttributeOffset>();
        }
        public AttributeList(byte[] data, int position, int nbAttributes)
            : this()
        {
            // nbAttributes must be set before load, because load reads that many entries per list.
            this.nbAttributes = nbAttributes;
            load(data, position);
        }
        #region Protected Methods

        protected internal override void load(byte[] data, int position = 0)
        {
            UmasAttributeStruct st = new UmasAttributeStruct();
            st = serializer.RawDeserialize(data, position);
            // Clears the lists first, so a repeated load replaces entries instead of appending to
            // them.
            Alignments.Clear();
            FontsSize.Clear();
            Offsets.Clear();
            // Header addresses are stored in the opposite byte order, so each is swapped before it
            // is used as an index into data.
            Type = new AttributeType(data, (int)StructureUInt16<UmasAttributeStruct>.EndianSwap(st.attributeTypeAddress));
            // AttributeAlignment List
            if(nbAttributes != 0)
            {

                int attributeAlignmentAddress = (int)StructureUInt16<UmasAttributeStruct>.EndianSwap(st.attributeAlignmentAddress);
                // A zero address means the list is absent and is skipped. Otherwise entries are
                // read every structure-size bytes: with address a and entry size s, at a, a + s, a
                // + 2s and so on, for nbAttributes entries.
                if(attributeAlignmentAddress != 0)
                {
                    for(int i = 0;i < nbAttributes;i++, attributeAlignmentAddress += Structure<UmasAttributeAlignmentStruct>.GetInternalStructureSize())
                    {
                        AttributeAlignment attributeAlignment = new AttributeAlignment(data, attributeAlignmentAddress);
                        Alignments.Add(attributeAlignment);
                    }
                }
                int attributeFontAddress = (int)StructureUInt16<UmasAttributeStruct>.EndianSwap(st.attributeFontAddress);
                if(attributeFontAddress != 0)
                {
                    for(int index = 0;index < nbAttributes;index++, attributeFontAddress += Structure<UmasAttributeFontStruct>.GetInternalStructureSize())
                    {
                        AttributeFont font = new AttributeFont(data, attributeFontAddress);
                        FontsSize.Add(font);
                    }
                }
                int attributeOffsetAddress = (int)StructureUInt16<UmasAttributeStruct>.EndianSwap(st.attributeOffsetAddress);
                if(attributeOffsetAddress != 0)
                {
                    for(int index = 0;index < nbAttributes;index++, attributeOffsetAddress += Structure<UmasAttributeOffsetStruct>.GetInternalStructureSize())
                    {
                        AttributeOffset offset = new AttributeOffset(data, attributeOffsetAddress);
                        Offsets.Add(offset);
                    }
                }
            }
        }

        protected internal override void setData(UmasAttributeStruct umasObject)
        {
            throw new NotImplementedException();
        }

        protected internal override byte[] getExportData()
        {
            UmasAttributeStruct umasAttributeStruct = new UmasAttributeStruct();
            // Writes Positions, not final addresses; UpdateAddressInBuffer maps them later.
            umasAttributeStruct.attributeTypeAddress = Type.Position;
            // Alignment
            if(Alignments.Count != 0)
            {
                // Only the first entry's Position is written, since load reads the rest as
                // consecutive entries.
                umasAttributeStruct.attributeAlignmentAddress = Alignments[0].Position;
            }
            else
            {
                umasAttributeStruct.attributeAlignmentAddress = 0;
            }
            // FontSize
            if(FontsSize.Count != 0)
            {
                umasAttributeStruct.attributeFontAddress = FontsSize[0].Position;
            }
            else
            {
                umasAttributeStruct.attributeFontAddress = 0;
            }
            // Offset
            if(Offsets.Count != 0)
            {
                umasAttributeStruct.attributeOffsetAddress = Offsets[0].Position;
            }
            else
            {
                umasAttributeStruct.attributeOffsetAddress = 0;
            }
            return serializer.RawSerialize(umasAttributeStruct);
        }

        /// <summary>
        /// Queues the type and the three lists before base.addToExportBuffer, so the children enter
        /// the export buffer ahead of this header.
        /// </summary>
        public override void addToExportBuffer()
        {
            Type.addToExportBuffer();
            Structure<UmasAttributeAlignmentStruct>.addToExportBuffer<AttributeAlignment>(Alignments);
            Structure<UmasAttributeFontStruct>.addToExportBuffer<AttributeFont>(FontsSize);
            Structure<UmasAttributeOffsetStruct>.addToExportBuffer<AttributeOffset>(Offsets);

            base.addToExportBuffer();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// The four 16-bit header fields sit at offsets 0, 2, 4 and 6, in the order type,
        /// alignment, font, offset. Each stored Position is passed to the getAddress of its own
        /// structure type, and the first two bytes of the result's BitConverter encoding are
        /// written back in place. Call this once those structure types hold their exported entries.
        /// </summary>
        internal static void UpdateAddressInBuffer()
        {
            foreach(var structure in structures)
            {
                System.Buffer.BlockCopy(BitConverter.GetBytes(StructureUInt16<UmasAttributeTypeStruct>.getAddress(BitConverter.ToUInt16(structure.Item2, 0))), 0, structure.Item2, 0, 2);
                System.Buffer.BlockCopy(BitConverter.GetBytes(StructureUInt16<UmasAttributeAlignmentStruct>.getAddress(BitConverter.ToUInt16(structure.Item2, 2))), 0, structure.Item2, 2, 2);
                System.Buffer.BlockCopy(BitConverter.GetBytes(StructureUInt16<UmasAttributeFontStruct>.getAddress(BitConverter.ToUInt16(structure.Item2, 4))), 0, structure.Item2, 4, 2);
                System.Buffer.BlockCopy(BitConverter.GetBytes(StructureUInt16<UmasAttributeOffsetStruct>.getAddress(BitConverter.ToUInt16(structure.Item2, 6))), 0, structure.Item2, 6, 2);
            }
        }
        #endregion
    }
}
