/*
 * Serializes a bar graph as a struct of five references, one for each of its data objects. Export
 * first stores each child's Position in the struct and exports the children one by one through the
 * data object serializer. UpdatePointerAddresses then rewrites those stored values in place as
 * addresses from that serializer. Import reads the struct at a buffer-relative position and
 * rebuilds each child from the address stored in it. The struct slots do not match the property
 * names one for one: Title is stored as definitionAddress.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    #region Serializer

    internal class KP_GraphSerializer : StructureUInt32<KP_GraphStruct, BarGraph_VuMeter>
    {
        public static KP_GraphSerializer Instance
        {
            get
            {
                if (_myInstance == null)
                {
                    _myInstance = new KP_GraphSerializer();
                }
                return (KP_GraphSerializer)_myInstance;
            }
        }

        private KP_GraphSerializer()
        {
        }

        internal override KP_GraphStruct? CreateAndFillStruct(BarGraph_VuMeter kpObject)
        {
            // At this point each field holds the child's Position, not a final address;
            // UpdatePointerAddresses converts them later.
            return new KP_GraphStruct
            {
                minAddress = kpObject.Min.Position,
                maxAddress = kpObject.Max.Position,
                definitionAddress = kpObject.Title.Position,
                valueAddress = kpObject.Value.Position,
                unitAddress = kpObject.Unit.Position
            };
        }

        internal override void FillObject(BarGraph_VuMeter kpObject, KP_GraphStruct kpStruct)
        {
        }

        internal override BarGraph_VuMeter Deserialize(byte[] data, uint? position)
        {
            var gObject = new BarGraph_VuMeter();

            // A given position is absolute, so BufferOffset is subtracted to index into data; no
            // position means the struct is read from the start of data.
            var gStruct = serializer.RawDeserialize(data, position.HasValue ? (int)(position.Value - BufferOffset) : 0);

            FillObject(gObject, gStruct);

            var serializerInstance = KP_DataObjectSerializer.Instance;

            // Each child is decoded from the address stored in the struct, and a slot is set only
            // when the data object serializer returns an object, so a null result leaves it empty.
            var min = serializerInstance.Deserialize(data, gStruct.minAddress);
            if (min != null) gObject.Min = min;

            var max = serializerInstance.Deserialize(data, gStruct.maxAddress);
            if (max != null) gObject.Max = max;

            var title = serializerInstance.Deserialize(data, gStruct.definitionAddress);
            if (title != null) gObject.Title = title;

            var value = serializerInstance.Deserialize(data, gStruct.valueAddress);
            if (value != null) gObject.Value = value;

            var unit = serializerInstance.Deserialize(data, gStruct.unitAddress);
            if (unit != null) gObject.Unit = unit;
            return gObject;
        }

        internal override void ExportSubObject(BarGraph_VuMeter kpObject)
        {
            // Every child goes into its own one-item collection for the data object serializer, in
            // the order min, max, title, value, unit.
            KP_DataObjectSerializer.Instance.Export(new System.Collections.ObjectModel.ObservableCollection<IDataObject> { kpObject.Min });
            KP_DataObjectSerializer.Instance.Export(new System.Collections.ObjectModel.ObservableCollection<IDataObject> { kpObject.Max });
            KP_DataObjectSerializer.Instance.Export(new System.Collections.ObjectModel.ObservableCollection<IDataObject> { kpObject.Title });
            KP_DataObjectSerializer.Instance.Export(new System.Collections.ObjectModel.ObservableCollection<IDataObject> { kpObject.Value });
            KP_DataObjectSerializer.Instance.Export(new System.Collections.ObjectModel.ObservableCollection<IDataObject> { kpObject.Unit });
        }

        /// <summary>
        /// Every exported struct is decoded from its stored bytes, its five fields are mapped
        /// through getAddress, and the result is copied back into the same byte array. The array
        /// keeps its place and length in structures, so the offsets recorded at export still hold.
        /// </summary>
        internal void UpdatePointerAddresses()
        {
            foreach (var structure in structures)
            {
                var s = serializer.RawDeserialize(structure.Item2);
                s.minAddress = KP_DataObjectSerializer.Instance.getAddress((int)s.minAddress);
                s.maxAddress = KP_DataObjectSerializer.Instance.getAddress((int)s.maxAddress);
                s.definitionAddress = KP_DataObjectSerializer.Instance.getAddress((int)s.definitionAddress);
                s.valueAddress = KP_DataObjectSerializer.Instance.getAddress((int)s.valueAddress);
                s.unitAddress = KP_DataObjectSerializer.Instance.getAddress((int)s.unitAddress);
                Buffer.BlockCopy(serializer.RawSerialize(s), 0, structure.Item2, 0, structure.Item2.Length);
            }
        }
    }

    #endregion Serializer
}
