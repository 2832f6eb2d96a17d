/*
 * Converts navigation actions to and from a fixed binary struct and resolves destination pages in
 * two passes through KP_PageSerializer. On export each distinct destination name gets a
 * provisional index in _destinations. UpdatePointerAddresses later replaces that index with the
 * real page id and maps the parameter position to its final address. On import each struct's raw
 * page id is kept with its object in _navigations, and UpdateDestinationName turns it into a name
 * from the page names already read. Parameters go through KP_DataObjectSerializer.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_NavigationSerializer : StructureUInt32<KP_NavigationStruct, KP_Navigation>
    {
        /// <summary>
        /// Distinct destination names in first-seen order. A name's index here is the provisional
        /// pageId written on export.
        /// </summary>
        List<string> _destinations;
        /// <summary>
        /// Imported navigations paired with the page id read from their struct, kept until the
        /// names can be resolved.
        /// </summary>
        List<Tuple<int, KP_Navigation>> _navigations;

        public static KP_NavigationSerializer Instance
        {
            get
            {
                if (_myInstance == null)
                {
                    _myInstance = new KP_NavigationSerializer();
                }
                return _myInstance as KP_NavigationSerializer;
            }
        }

        /// <summary>
        /// Destinations list is only used during exportation.
        /// So we can override this method by calling clear on an userInterface data serializer to clear the _destinations
        /// attribute too.
        /// </summary>
        public override void Clear()
        {
            _destinations.Clear();
            _navigations.Clear();
        }

        private KP_NavigationSerializer()
        {
            _destinations = new List<string>();
            _navigations = new List<Tuple<int, KP_Navigation>>();
        }

        internal override void InitExport()
        {
            base.InitExport();
            _destinations.Clear();
        }

        internal override void InitImport(uint bufferOffset)
        {
            base.InitImport(bufferOffset);
            _navigations.Clear();
        }

        internal override KP_NavigationStruct? CreateAndFillStruct(KP_Navigation kpObject)
        {
            var kpStruct = new KP_NavigationStruct();
            if (kpObject.Parameters != null)
            {
                // The struct stores the count in one byte, so more than 255 parameters are
                // rejected.
                if (byte.MaxValue < kpObject.Parameters.Count)
                {
                    throw new StructureSerializerException();
                }
                kpStruct.nbParameters = (byte)kpObject.Parameters.Count;
                // Only the first parameter's Position is stored, and the rest are read back as
                // consecutive structs from there. UpdatePointerAddresses later maps this value
                // through getAddress.
                kpStruct.parametersAddress = (uint)(0 < kpObject.Parameters.Count ? kpObject.Parameters[0].Position : 0);
            }
            else
            {
                kpStruct.nbParameters = 0;
                kpStruct.parametersAddress = 0;
            }
            kpStruct.historytype = (byte)kpObject.History;
            // Example: with destinations ["Main", "Setup"], a navigation to "Setup" gets 1, and a
            // new name "Alarms" is appended and gets 2.
            int pageId = _destinations.IndexOf(kpObject.Name);
            if (-1 == pageId)
            {
                pageId = _destinations.Count;
                _destinations.Add(kpObject.Name);
            }
            UpdateDestinationName();
            kpStruct.pageId = (ushort)pageId;
            return kpStruct;
        }


        internal override void FillObject(KP_Navigation kpObject, KP_NavigationStruct kpStruct)
        {
            kpObject.History = (NavigationHistoryType)kpStruct.historytype;
        }

        internal override KP_Navigation Deserialize(byte[] data, uint? position)
        {
            KP_Navigation kpObject = new KP_Navigation();
            // The position is absolute in the buffer, so BufferOffset is subtracted to get the
            // index into data. A null position reads from index 0.
            KP_NavigationStruct kpStruct = serializer.RawDeserialize(data, position.HasValue ? (int)(position.Value - BufferOffset) : 0);
            
            FillObject(kpObject, kpStruct);
            KP_DataObjectSerializer dataObjectSerializer = KP_DataObjectSerializer.Instance;
            //fill sub attribute value with uliPosition
            for (int i = 0; i < kpStruct.nbParameters; i++)
            {
                // Parameter i sits at parametersAddress + i * structure size, e.g. address 0x200
                // and size 12 put parameter 2 at 0x218. Null results are skipped.
                KP_DataObject action = dataObjectSerializer.Deserialize(data, (uint)((long)kpStruct.parametersAddress + i * dataObjectSerializer.InternalStructureSize));
                if (action != null)
                {
                    kpObject.Parameters.Add(action);
                }
            }
            // The raw pageId is kept so UpdateDestinationName can fill in the destination Name
            // later.
            _navigations.Add(new Tuple<int, KP_Navigation>(kpStruct.pageId, kpObject));
            return kpObject;
        }

        internal override void ExportSubObject(KP_Navigation kpObject)
        {
            if (kpObject.Parameters != null)
            {
                KP_DataObjectSerializer.Instance.Export(kpObject.Parameters);
            }
        }

        /// To use when all serialization have been done to update with the right value address
        /// which is the datas in _destinations.
        internal void UpdatePointerAddresses()
        {
            foreach (var structs in structures)
            {
                KP_NavigationStruct data = serializer.RawDeserialize(structs.Item2);
                data.parametersAddress = KP_DataObjectSerializer.Instance.getAddress((int)data.parametersAddress);
                // The provisional index gives back the name, and the name gives the id
                // KP_PageSerializer recorded at page export. Names it never recorded give 0.
                data.pageId = KP_PageSerializer.Instance.GetPageId(_destinations[data.pageId]);
                // The patched struct is copied over the same byte array, so each stored structure
                // keeps its place.
                Buffer.BlockCopy(serializer.RawSerialize(data), 0, structs.Item2, 0, structs.Item2.Length);
            }
        }

        internal void UpdateDestinationName()
        {
            foreach (Tuple<int, KP_Navigation> navigation in _navigations)
            {
                // GetPageName returns an empty string when the stored id is outside the list of
                // imported page names.
                navigation.Item2.Name = KP_PageSerializer.Instance.GetPageName(navigation.Item1);
            }

        }
    }
}
