/*
 * Converts KP_Function objects to and from KP_FunctionStruct records holding the function id, the
 * parameter count and the address of the first parameter record. Parameters are exported as one
 * list through KP_DataObjectSerializer and read back as consecutive data-object records.
 * UpdatePointerAddresses then rewrites each stored parameter address through
 * KP_DataObjectSerializer.getAddress.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using System;
using System.Linq;


namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_FunctionSerializer : StructureUInt32<KP_FunctionStruct, KP_Function>
    {
        public static KP_FunctionSerializer Instance
        {
            get
            {
                if (_myInstance == null)
                {
                    _myInstance = new KP_FunctionSerializer();
                }

                return (KP_FunctionSerializer) _myInstance; // cast to this object type
            }
        }
        
        private KP_FunctionSerializer()
            : base()
        {

        }

        /// <summary>
        /// The count is stored in a byte, so more than 255 parameters throws rather than wrapping.
        /// The address is the first parameter's Position, or 0 with no parameters or a null list.
        /// </summary>
        internal override KP_FunctionStruct? CreateAndFillStruct(KP_Function kpObject)
        {
            KP_FunctionStruct functionStruct = new KP_FunctionStruct();

            if (kpObject.Parameters != null)
            {
                if(255 < kpObject.Parameters.Count)
                    throw new StructureSerializerException();
                functionStruct.nbParameters = (byte)kpObject.Parameters.Count;
                functionStruct.parametersAddress = (UInt32)((0 < kpObject.Parameters.Count) ? kpObject.Parameters[0].Position : 0);
            }
            else
            {
                functionStruct.nbParameters = 0;
                functionStruct.parametersAddress = 0;
            }

            functionStruct.functionId = (UInt16)kpObject.FunctionId;

            return functionStruct;
        }
    
        /// <summary>
        /// Only the function id comes from the record; Deserialize adds the parameters.
        /// </summary>
        internal override void FillObject(KP_Function kpObject, KP_FunctionStruct kpStruct)
        {
            kpObject.FunctionId = (FunctionType)kpStruct.functionId;
        }

        internal override KP_Function Deserialize(byte[] data, uint? position)
        {
            KP_Function kpFunction = new KP_Function();

            KP_FunctionStruct functionStruct = serializer.RawDeserialize(data, (position != null) ? (int)(position.Value - BufferOffset) : 0);
            FillObject(kpFunction, functionStruct);

            KP_DataObjectSerializer dataObjectSerializer = KP_DataObjectSerializer.Instance;
            // Parameter i is read at parametersAddress plus i record sizes, so with a size of 8
            // and address 0x100, three parameters are read at 0x100, 0x108 and 0x110. Null results
            // are skipped, so the list can come out shorter than nbParameters.
            for (int i = 0; i < functionStruct.nbParameters; i++)
            {
                var p = dataObjectSerializer.Deserialize(data, (UInt32)functionStruct.parametersAddress + (UInt32)((i) * dataObjectSerializer.InternalStructureSize));
                
                if (p != null)
                    kpFunction.Parameters.Add(p);
            }
            return kpFunction;
        }

        internal override void ExportSubObject(KP_Function kpObject)
        {
            if (kpObject.Parameters != null)
            {
                // The IDataObject overload exports a lone KP_DataObject by itself and otherwise
                // filters the list and exports it.
                KP_DataObjectSerializer.Instance.Export(kpObject.Parameters);
            }
        }

        internal void UpdatePointerAddresses()
        {
            foreach (var p in Structure<KP_FunctionStruct>.structures)
            {
                KP_FunctionStruct structCh = serializer.RawDeserialize(p.Item2);
                
                // The translation also routes positions carrying the memory or configuration bits
                // to those zones' data-object serializers.
                structCh.parametersAddress = KP_DataObjectSerializer.Instance.getAddress((int)structCh.parametersAddress);
                
                Buffer.BlockCopy(serializer.RawSerialize(structCh), 0, p.Item2, 0, p.Item2.Length);
            }
        }
    }
}
