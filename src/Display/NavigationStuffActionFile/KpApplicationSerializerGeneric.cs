/*
 * Base for the top-level application serializer and the point that coordinates every nested
 * serializer. Before an import, InititializeBeforeImport gives the offset of the application area
 * to the structure serializers and the configuration or memory offset, with its buffer, to the
 * serializers for those areas. The data object serializer receives all three offsets. InitExport
 * resets this serializer and then each nested one, so a new export starts with no leftover
 * entries. Export starts from the application's pages, actions and alarm bits. Derived classes
 * decode the application itself and fix pointer addresses after export.
 */
using System.Xml.Serialization;
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    #region Serializer

    internal abstract class KpApplicationSerializerGeneric<TKPStruct> : StructureUInt32<TKPStruct, KP_Application> where TKPStruct : struct
    {
        
        /// <summary>
        /// The size of the output buffer is the TotalOutputSize gathered during export.
        /// </summary>
        private uint BufferSize
        {
            get
            {
                return TotalOutputSize;
            }
        }



        internal virtual void InititializeBeforeImport(uint applicationOffset, uint confOffset, Byte[] confBuffer, uint memoryOffset, Byte[] memoryBuffer)
        {
            InitImport(applicationOffset);
            KP_PageSerializer.Instance.InitImport(applicationOffset);
            KP_ZoneSerializer.Instance.InitImport(applicationOffset);
            KP_ObjectSerializer.Instance.InitImport(applicationOffset);
            KP_AttributeSerializer.Instance.InitImport(applicationOffset);
            KP_DataObjectSerializer.Instance.InitImport(applicationOffset, confOffset, memoryOffset);

            KP_TextSerializer.Instance.InitImport(applicationOffset);
            KP_LabelSerializer.Instance.InitImport(applicationOffset);
            KP_ImageSerializer.Instance.InitImport(applicationOffset);
            KP_IOSerializer.Instance.InitImport(applicationOffset);
            KP_MemorySerializer.Instance.InitImport(applicationOffset);
            KP_BitValueSerializer.Instance.InitImport(applicationOffset);
            KP_WordValueSerializer.Instance.InitImport(applicationOffset);
            KP_PageParameterSerializer.Instance.InitImport(applicationOffset);
            KP_FunctionSerializer.Instance.InitImport(applicationOffset);
            KP_TemporaryVariableSerializer.Instance.InitImport(applicationOffset);
            KP_TemporaryStrVariableSerializer.Instance.InitImport(applicationOffset);

            KP_ActionSerializer.Instance.InitImport(applicationOffset);
            KP_NavigationSerializer.Instance.InitImport(applicationOffset);
            KP_AlarmSerializer.Instance.InitImport(applicationOffset);
            KP_DateSystemSerializer.Instance.InitImport(applicationOffset);
            KP_GraphSerializer.Instance.InitImport(applicationOffset);

            // The configuration serializers get the configuration area's offset and buffer instead
            // of the application offset, so configuration data is read from its own buffer.
            KP_DataObjectConfSerializer.Instance.InitImport(confOffset, confBuffer);
            KP_AllocatedConfSerializer.Instance.InitImport(confOffset, confBuffer);

            // The memory serializers get the memory area's offset and buffer in the same way.
            KP_ZoneMemorySerializer.Instance.InitImport(memoryOffset, memoryBuffer);
            KP_DataObjectMemorySerializer.Instance.InitImport(memoryOffset, memoryBuffer);
            KP_AllocatedMemorySerializer.Instance.InitImport(memoryOffset, memoryBuffer);
        }

        internal override void InitExport()
        {
            // Runs base.InitExport first so this serializer's own state is cleared together with
            // each nested serializer's.
            base.InitExport();
            KP_PageSerializer.Instance.InitExport();
            KP_ZoneSerializer.Instance.InitExport();
            KP_ObjectSerializer.Instance.InitExport();
            KP_AttributeSerializer.Instance.InitExport();
            KP_DataObjectSerializer.Instance.InitExport();

            KP_TextSerializer.Instance.InitExport();
            KP_LabelSerializer.Instance.InitExport();
            KP_ImageSerializer.Instance.InitExport();
            KP_IOSerializer.Instance.InitExport();
            KP_MemorySerializer.Instance.InitExport();
            KP_BitValueSerializer.Instance.InitExport();
            KP_WordValueSerializer.Instance.InitExport();
            KP_PageParameterSerializer.Instance.InitExport();
            KP_FunctionSerializer.Instance.InitExport();
            KP_TemporaryVariableSerializer.Instance.InitExport();
            KP_TemporaryStrVariableSerializer.Instance.InitExport();

            KP_ActionSerializer.Instance.InitExport();
            KP_NavigationSerializer.Instance.InitExport();
            KP_AlarmSerializer.Instance.InitExport();
            KP_DateSystemSerializer.Instance.InitExport();
            KP_GraphSerializer.Instance.InitExport();

            KP_DataObjectConfSerializer.Instance.InitExport();
            KP_AllocatedConfSerializer.Instance.InitExport();
            KP_ZoneMemorySerializer.Instance.InitExport();
            KP_DataObjectMemorySerializer.Instance.InitExport();
            KP_AllocatedMemorySerializer.Instance.InitExport();
        }

        internal override void ExportSubObject(KP_Application kpObject)
        {
            if (kpObject == null)
                return;

            // Each collection is exported only when it is set, so an application with no pages,
            // actions or alarm bits simply leaves those out.
            if (kpObject.Pages != null)
                KP_PageSerializer.Instance.Export(kpObject.Pages);
            if (kpObject.Actions != null)
                KP_ActionSerializer.Instance.Export(kpObject.Actions);
            if (kpObject.AlarmBits != null)
                KP_AlarmSerializer.Instance.Export(kpObject.AlarmBits);
        }
        internal override KP_Application Deserialize(byte[] data, uint? position)
        {
            var KPObj = new KP_Application();
            // When position is null, decoding starts at 0; the real work is in the abstract
            // overload below.
            Deserialize(KPObj, data, (position == null) ? 0 : (uint)position);
            return KPObj;
        }
        /// <summary>
        /// Derived classes rewrite the exported pointers here, using the screen definition address
        /// they receive.
        /// </summary>
        internal abstract void UpdatePointerAddresses(uint screenDefAddress);

        internal abstract void Deserialize(KP_Application kpObject, byte[] data, uint position);
    }

    #endregion Serializer
}
