/*
 * Converts a KP_Application to and from a fixed binary record. The record holds the counts and
 * addresses of the application's actions, pages, alarms and zones, plus the location, size and MD5
 * hash of the screen definition file. On export, CreateAndFillStruct stores counts and first-item
 * Positions. UpdatePointerAddresses later rewrites each stored record once the other serializers
 * can translate those Positions into final addresses. On import, Deserialize reads the record,
 * walks each child list from its address through the matching singleton serializer, and rebuilds
 * the screen definition file from its stored bytes.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using JaldeMex.Automation.SoMachineBasic.Common.CommonUtility.FileVerification;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.Tools;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_ApplicationSerializer : KpApplicationSerializerGeneric<KP_ApplicationStruct>
    {
        private KP_ApplicationSerializer()
        { }

        // get singleton instance
        public static KP_ApplicationSerializer Instance
        {
            get
            {
                // The instance is created on first access and reused afterwards; the `as` cast
                // yields null if the field already holds an object of another type.
                return (_myInstance = _myInstance ?? new KP_ApplicationSerializer()) as KP_ApplicationSerializer;
            }
        }

        /// <summary>
        /// Holds the bytes of the screen definition file; in this class only its length and MD5
        /// hash are written into the records.
        /// </summary>
        internal Byte[] ScreenDefinitionBuffer { get; set; }

        /// <summary>
        /// Rewrites every stored record in place, so call it only after all records have been
        /// created; every record gets the same screen definition address, size and hash.
        /// </summary>
        internal override void UpdatePointerAddresses(uint screenDefAddress)
        {
            KP_ApplicationStruct objectCopy;
            MD5 md5;

            // Managing memory address correspondences
            foreach (Pair<UInt64, Byte[]> entry in structures)
            {
                // Copy structure
                objectCopy = serializer.RawDeserialize(entry.Item2);

                // Update address correlation table
                KP_ZoneMemorySerializer.Instance.SetSpecialZoneNbObjectsToZero((int)objectCopy.monitoringZoneAddress);
                // These calls must come before the address rewrites below, because
                // SetSpecialZoneNbObjectsToZero reads the value still in the record as a 1-based
                // record index (from its low 24 bits); a zone value of 0 is skipped.
                KP_ZoneMemorySerializer.Instance.SetSpecialZoneNbObjectsToZero((int)objectCopy.alarmZoneAddress);
                KP_ZoneMemorySerializer.Instance.SetSpecialZoneNbObjectsToZero((int)objectCopy.alarmHistoryAddress);

                // Update addresses
                objectCopy.actionsAddress = KP_ActionSerializer.Instance.getAddress((int)objectCopy.actionsAddress);
                // Each getAddress call translates the Position that CreateAndFillStruct stored
                // into the final address of the first item.
                objectCopy.alarmHistoryAddress = KP_ZoneSerializer.Instance.getAddress((int)objectCopy.alarmHistoryAddress);
                objectCopy.alarmZoneAddress = KP_ZoneSerializer.Instance.getAddress((int)objectCopy.alarmZoneAddress);
                objectCopy.monitoringZoneAddress = KP_ZoneSerializer.Instance.getAddress((int)objectCopy.monitoringZoneAddress);
                objectCopy.alarmListAddress = KP_AlarmSerializer.Instance.getAddress((int)objectCopy.alarmListAddress);
                objectCopy.pagesAddress = KP_PageSerializer.Instance.getAddress((int)objectCopy.pagesAddress);

                // Update screen file definition size and address
                objectCopy.screenDefinitionFileAddress = screenDefAddress;
                // ScreenDefinitionBuffer must not be null here; after InitExport it is an empty
                // array, giving size 0.
                objectCopy.screenDefinitionSize = (uint)ScreenDefinitionBuffer.Length;

                using (md5 = MD5.Create())
                {
                    // The result of Md5Calculator.ComputeMd5Hash is stored as ASCII bytes; a new
                    // MD5 instance is created and disposed for each record.
                    objectCopy.screenDefinitionHash = Encoding.ASCII.GetBytes(Md5Calculator.ComputeMd5Hash(md5, ScreenDefinitionBuffer));
                }

                // put fields modification in the buffer
                Buffer.BlockCopy(serializer.RawSerialize(objectCopy), 0, entry.Item2, 0, (int)entry.Item2.Length);
            }
        }

        /// <summary>
        /// position is an absolute address, and subtracting BufferOffset turns it into an index
        /// into data, as for the screen file copy below. Child items are appended to kpObject's
        /// Actions, Pages and AlarmBits, which must already exist.
        /// </summary>
        internal override void Deserialize(KP_Application kpObject, Byte[] data, uint position)
        {
            // first deserialize struct
            KP_ApplicationStruct objectCopy = serializer.RawDeserialize(data, (int)(position - BufferOffset));
            FillObject(kpObject, objectCopy);

            // deserialize actions
            if (objectCopy.actionsAddress != 0)
            {
                KP_ActionSerializer actionSerializer = KP_ActionSerializer.Instance;
                // Actions lie back to back, so item i is read at actionsAddress +
                // InternalStructureSize * i, e.g. 4096 + 24 * 2 = 4144; the sum is computed in 64
                // bits and then cast to uint. Null results are skipped, so fewer than
                // numberOfActions items may be added.
                for (int i = 0; i < objectCopy.numberOfActions; i++)
                {
                    KP_Action a = actionSerializer.Deserialize(data, (uint)((UInt64)objectCopy.actionsAddress + (UInt64)actionSerializer.InternalStructureSize * (UInt64)i));
                    if (a != null)
                        kpObject.Actions.Add(a);
                }
            }

            // deserialize Pages
            if (objectCopy.pagesAddress != 0)
            {
                KP_PageSerializer pageSerializer = KP_PageSerializer.Instance;
                for (int i = 0; i < objectCopy.numberOfPages; i++)
                {
                    KP_Page p = pageSerializer.Deserialize(data, (uint)((UInt64)objectCopy.pagesAddress + (UInt64)pageSerializer.InternalStructureSize * (UInt64)i));
                    if (p != null)
                        kpObject.Pages.Add(p);
                }

                // Runs only when a page list is present, and only after every page has been added.
                KpApplicationHelper.UpdatePageIndex(kpObject.Pages);
            }

            // deserialize screen file
            if (objectCopy.screenDefinitionFileAddress != 0)
            {
                Byte[] buffer = new byte[objectCopy.screenDefinitionSize];
                // Copies screenDefinitionSize bytes from the file's address mapped into data the
                // same way as the record; an address of 0 gives an empty ScreenFile instead of
                // null.
                Buffer.BlockCopy(data, (int)(objectCopy.screenDefinitionFileAddress - BufferOffset), buffer, 0, (int)objectCopy.screenDefinitionSize);

                ScreenFile file = new ScreenFile(buffer);
                kpObject.ScreenDefinitionFile = file;
            }
            else
                kpObject.ScreenDefinitionFile = new ScreenDefinitionFile.ScreenFile();

            // deserialize alarms
            if (objectCopy.alarmListAddress != 0)
            {
                // This local shadows the inherited serializer field for the rest of the block.
                KP_AlarmSerializer serializer = KP_AlarmSerializer.Instance;
                for (int i = 0; i < objectCopy.numberOfAlarms; i++)
                {
                    KP_Alarm action = serializer.Deserialize(data, (uint)((UInt64)objectCopy.alarmListAddress + (UInt64)serializer.InternalStructureSize * (UInt64)i));
                    if (action != null)
                        kpObject.AlarmBits.Add(action);
                }
            }

            // Called last, after actions, pages, the screen file and alarms are loaded.
            KP_NavigationSerializer.Instance.UpdateDestinationName();
        }

        internal override void FillObject(KP_Application kpObject, KP_ApplicationStruct kpStruct)
        {
            if (kpObject == null)
                return;

            kpObject.DateFormat = (DateFormat)kpStruct.dateFormat;
            kpObject.TimeFormat = (TimeFormat)kpStruct.timeFormat;
            kpObject.Password = kpStruct.passsword;
            // Only the byte 1 maps to true; CreateAndFillStruct writes 1 or 0 through
            // Convert.ToByte.
            kpObject.IsSetupAppProtected = kpStruct.isSetupAppProtected == 1;
            kpObject.HomePageIndex = kpStruct.homePageIndex;
        }

        /// <summary>
        /// Returns null for a null object. Counts are stored as bytes, so a list of 256 or more
        /// items throws StructureSerializerException. Addresses are item Positions, which
        /// UpdatePointerAddresses translates later.
        /// </summary>
        internal override KP_ApplicationStruct? CreateAndFillStruct(KP_Application kpObject)
        {
            if (kpObject == null)
                return null;

            KP_ApplicationStruct objectCopy = new KP_ApplicationStruct();

            // actions
            if (kpObject.Actions != null)
            {
                if (kpObject.Actions.Count > Byte.MaxValue)
                    throw new StructureSerializerException();

                // The limit above checks the whole list, while only actions passing IsExported are
                // counted here; 300 actions throw even if only 10 of them are exported.
                objectCopy.numberOfActions = (byte)kpObject.Actions.Count(KP_ActionSerializer.IsExported);
                objectCopy.actionsAddress = KP_ActionSerializer.GetRunAddress(kpObject.Actions);
            }
            else
            {
                objectCopy.numberOfActions = 0;
                objectCopy.actionsAddress = 0;
            }

            // pages
            if (kpObject.Pages != null)
            {
                if (kpObject.Pages.Count > Byte.MaxValue)
                    throw new StructureSerializerException();

                objectCopy.numberOfPages = (byte)kpObject.Pages.Count;
                // Only the first page's Position is stored; Deserialize reads the remaining pages
                // at fixed steps of the page structure size from it.
                objectCopy.pagesAddress = (UInt32)(kpObject.Pages.Count > 0 ? kpObject.Pages[0].Position : 0);
            }
            else
            {
                objectCopy.numberOfPages = 0;
                objectCopy.pagesAddress = 0;
            }

            // alarms
            if (kpObject.AlarmBits != null)
            {
                if (kpObject.AlarmBits.Count > Byte.MaxValue)
                    throw new StructureSerializerException();

                objectCopy.numberOfAlarms = (byte)kpObject.AlarmBits.Count;
                objectCopy.alarmListAddress = (UInt32)(kpObject.AlarmBits.Count > 0 ? kpObject.AlarmBits[0].Position : 0);
            }
            else
            {
                objectCopy.numberOfAlarms = 0;
                objectCopy.alarmListAddress = 0;
            }

            // general info
            objectCopy.dateFormat = (byte)kpObject.DateFormat;
            objectCopy.timeFormat = (byte)kpObject.TimeFormat;
            objectCopy.passsword = kpObject.Password;
            objectCopy.isSetupAppProtected = Convert.ToByte(kpObject.IsSetupAppProtected);
            // A null zone gives 0, which SetSpecialZoneNbObjectsToZero ignores.
            objectCopy.monitoringZoneAddress = (UInt32)(kpObject.MonitoringZone != null ? kpObject.MonitoringZone.Position : 0);
            objectCopy.alarmZoneAddress = (UInt32)(kpObject.AlarmZone != null ? kpObject.AlarmZone.Position : 0);
            objectCopy.alarmHistoryAddress = (UInt32)(kpObject.AlarmHistoryZone != null ? kpObject.AlarmHistoryZone.Position : 0);
            // Size and address stay 0 here; UpdatePointerAddresses fills them in together with the
            // hash.
            objectCopy.screenDefinitionSize = 0;
            objectCopy.screenDefinitionFileAddress = 0;
            objectCopy.homePageIndex = kpObject.HomePageIndex;

            return objectCopy;
        }

        internal override void InitExport()
        {
            base.InitExport();
            // Each export starts with an empty buffer, so UpdatePointerAddresses can read its
            // length even if no screen definition was supplied.
            ScreenDefinitionBuffer = new byte[0];
        }

    }
}
