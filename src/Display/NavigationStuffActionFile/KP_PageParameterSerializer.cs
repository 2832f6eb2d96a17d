/*
 * Converts PageParameter objects to and from a structure whose only field is a one-byte index,
 * through a lazily created single instance. Indexes above 255 are refused on write rather than
 * wrapped.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_PageParameterSerializer : StructureUInt32<KP_PageParameterStruct, PageParameter>
    {
        private KP_PageParameterSerializer() {}
        public new static KP_PageParameterSerializer Instance
        {
            get
            {
                if(_myInstance == null)
                    _myInstance = new KP_PageParameterSerializer();
                return _myInstance as KP_PageParameterSerializer;
            }

        }
        #region Public Methods

        internal override KP_PageParameterStruct? CreateAndFillStruct(PageParameter _object)
        {
            KP_PageParameterStruct st = new KP_PageParameterStruct();
            // Index 256 would wrap to 0 in a byte cast, so it raises StructureSerializerException
            // instead.
            if(_object.Index > 255)
            {
                throw new StructureSerializerException();
            }
            st.index = (byte)_object.Index;
            return st;
        }
        internal override void FillObject(PageParameter kpObject, KP_PageParameterStruct kpStruct)
        {
            kpObject.Index = kpStruct.index;
        }

        internal override void ExportSubObject(PageParameter _object)
        {
            
        }
        #endregion


    }

}
