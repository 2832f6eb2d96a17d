/*
 * Converts WordValue objects to and from a structure holding one value field, through a lazily
 * created single instance. When a word is exported as a sub-object, it is also written through
 * KP_DataObjectSerializer.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_WordValueSerializer : StructureUInt32<KP_WordStruct, WordValue>
    {
        private KP_WordValueSerializer() {}
        public new static KP_WordValueSerializer Instance
        {
            get
            {
                if(_myInstance == null)
                    _myInstance = new KP_WordValueSerializer();
                return _myInstance as KP_WordValueSerializer;
            }

        }
        #region Public Methods

        internal override KP_WordStruct? CreateAndFillStruct(WordValue _object)
        {
            KP_WordStruct st = new KP_WordStruct();
            st.value = _object.Value;
            return st;
        }

        internal override void FillObject(WordValue kpObject, KP_WordStruct kpStruct)
        {
            kpObject.Value = kpStruct.value;
        }

        internal override void ExportSubObject(WordValue _object)
        {
            // Feeds the word's own serialized bytes to serializerPointer.RawDeserialize and stores
            // the result in AddressValue. That value is set before the object is handed to
            // KP_DataObjectSerializer as a one-item collection.
            _object.AddressValue = serializerPointer.RawDeserialize(Serialize(_object));
            KP_DataObjectSerializer.Instance.Export(new System.Collections.ObjectModel.ObservableCollection<KP_DataObject>() { _object });
        }
        #endregion


    }
}
