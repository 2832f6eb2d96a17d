using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

// ReSharper disable once CheckNamespace
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// KP_Object serializer
    /// </summary>
    internal class KP_ActionSerializer : StructureUInt32<KP_ActionStruct, KP_Action>
    {
        /// <summary>
        /// Gets the only one instance of this serializer
        /// </summary>
        public static KP_ActionSerializer Instance
        {
            // The instance is created lazily on first access, so every caller shares the same
            // serializer and its collected structures until Clear is called.
            get
            {
                if (_myInstance == null)
                {
                    _myInstance = new KP_ActionSerializer();                  
                }

                return (KP_ActionSerializer)_myInstance;
            }
        }

        /// <summary>
        /// Privacy constructor.
        /// </summary>
        private KP_ActionSerializer()
        {
        }

        /// <summary>
        /// Creates and fills the structure from KP_Zone
        /// </summary>
        /// <param name="_object">The KP object.</param>
        /// <returns>The resulting structure</returns>
        internal override KP_ActionStruct? CreateAndFillStruct(KP_Action _object)
        {
            // An action with no target or with EventType.NA yields no structure, so it takes no
            // space in the exported buffer.
            if (!IsExported(_object)) return null;
            KP_ActionStruct structure = new KP_ActionStruct
            {
                eventId = (byte) _object.Event
            };
            // The type is matched exactly, not with "is", so a subclass of KP_Function or
            // KP_Navigation falls through to the exception.
            if (typeof(KP_Function) == _object.DoAction.GetType())
                structure.actiontype = 1;
            else if (typeof(KP_Navigation) == _object.DoAction.GetType())
                structure.actiontype = 0;
            else
                throw new StructureSerializerException();
            // This holds the target's position as it is now; UpdatePointerAddresses later rewrites
            // it into a buffer address.
            structure.actionAddress = _object.DoAction.Position;

            return structure;
        }

        /// <summary>
        /// Tells whether an action is written: one with no target or with EventType.NA is left
        /// out, so the action counts stored with a run of actions count only the written ones.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns>true when the action gets a structure.</returns>
        internal static bool IsExported(KP_Action action)
        {
            return action.DoAction != null && action.Event != EventType.NA;
        }

        /// <summary>
        /// Gives the address of a run of actions: the position of its first written action, or 0
        /// when none is written.
        /// </summary>
        /// <param name="actions">The actions of the run.</param>
        /// <returns>The position of the first written action.</returns>
        internal static uint GetRunAddress(IEnumerable<KP_Action> actions)
        {
            return actions.Where(IsExported).Select(action => action.Position).FirstOrDefault();
        }

        /// <summary>
        /// Fills the object from struct.
        /// </summary>
        /// <param name="kpObject">The KP Object.</param>
        /// <param name="kpStruct">The KP Structure.</param>
        internal override void FillObject(KP_Action kpObject, KP_ActionStruct kpStruct)
        {
            // Only the event is restored here; Deserialize rebuilds DoAction from actiontype and
            // actionAddress.
            kpObject.Event = (EventType) kpStruct.eventId;
        }

        /// <summary>
        /// Export deep and sub object (Zone mainly)
        /// </summary>
        /// <param name="_object">The KP object.</param>
        internal override void ExportSubObject(KP_Action _object)
        {
            if (_object.DoAction == null) return;
            if (typeof (KP_Function) == _object.DoAction.GetType())
                KP_FunctionSerializer.Instance.Export((KP_Function) _object.DoAction);
            else if (typeof (KP_Navigation) == _object.DoAction.GetType())
                KP_NavigationSerializer.Instance.Export((KP_Navigation) _object.DoAction);
        }

        /// <summary>
        /// Deserializes the specified serialized data to a KP Image
        /// </summary>
        /// <param name="data">The serialized data.</param>
        /// <param name="position">The position of the object in the buffer</param>
        /// <returns>The KP Base.</returns>
        internal override KP_Action Deserialize(byte[] data, uint? position)
        {
            KP_Action kpObject = new KP_Action();
            // The absolute position is turned into a buffer index by subtracting BufferOffset.
            // With no position, the struct is read from index 0.
            KP_ActionStruct structure = serializer.RawDeserialize(data, position.HasValue ? (int)(position.Value - BufferOffset) : 0);
            FillObject(kpObject, structure);
            // Actiontype 1 means a function and 0 means a navigation, matching
            // CreateAndFillStruct. Any other value throws, so a corrupt buffer stops the import.
            if (1 == structure.actiontype)
            {
                kpObject.DoAction = KP_FunctionSerializer.Instance.Deserialize(data, structure.actionAddress);
            }
            else if (0 == structure.actiontype)
            {
                kpObject.DoAction = KP_NavigationSerializer.Instance.Deserialize(data, structure.actionAddress);
            }
            else
            {
                throw new StructureSerializerException();
            }

            return kpObject;
        }

        /// <summary>
        /// Sets a new value to all Position fields of KP_Actions
        /// This method should be called only on MasterApplication (for the None) and AlarmApplication
        /// after Structure and Sub-Structure were created.
        /// </summary>
        internal void UpdatePointerAddresses()
        {
            // Each stored structure is decoded, its target pointer is swapped for the address that
            // the matching serializer hands out, and it is written back in place.
            foreach (Structure<KP_ActionStruct>.Pair<ulong, byte[]> data in structures)
            {
                KP_ActionStruct original = serializer.RawDeserialize(data.Item2);
                if (1 == original.actiontype)
                {
                    // This only works after the function and navigation serializers have laid out
                    // their own structures, because getAddress maps through their tables.
                    original.actionAddress = KP_FunctionSerializer.Instance.getAddress((int)original.actionAddress);
                }
                else if (0 == original.actiontype)
                {
                    original.actionAddress = KP_NavigationSerializer.Instance.getAddress((int)original.actionAddress);
                }
                // The copy length is the length of the stored array, so the re-serialized struct
                // has to keep that same size.
                Buffer.BlockCopy(serializer.RawSerialize(original), 0, data.Item2, 0, data.Item2.Length);
            }
        }
    }
}
