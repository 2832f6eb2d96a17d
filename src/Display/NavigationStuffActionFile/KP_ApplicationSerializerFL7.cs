/*
 * Converts a KP_Application to and from the FL7 form of the application record. This form adds a
 * multilingual flag and the size, address and MD5 hash of a user labels file and a user fonts file
 * to the fields handled by KP_ApplicationSerializer. On export, CreateAndFillStruct stores counts
 * and item Positions with all file fields set to zero. UpdatePointerAddresses then maps the
 * Positions to final addresses and lays the three files out back to back from the given screen
 * definition address. On import, Deserialize reads the record, walks the actions, pages and
 * alarms, and rebuilds the screen definition and user labels files from their bytes. All three
 * buffers must be set, by InitExport or by assignment, before UpdatePointerAddresses reads their
 * lengths.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using JaldeMex.Automation.SoMachineBasic.Common.CommonUtility.FileVerification;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.Tools;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabelsDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.FontsDefinitionFile;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_ApplicationSerializerFL7 : KpApplicationSerializerGeneric<KP_ApplicationStructFL7>
    {
        private KP_ApplicationSerializerFL7()
        { }

        // get singleton instance
        public static KP_ApplicationSerializerFL7 Instance
        {
            get
            {
                return (_myInstance = _myInstance ?? new KP_ApplicationSerializerFL7()) as KP_ApplicationSerializerFL7;
            }
        }

        /// <summary>
        /// Bytes of the three embedded files; UpdatePointerAddresses uses only their lengths and
        /// MD5 hashes.
        /// </summary>
        internal Byte[] ScreenDefinitionBuffer { get; set; }
        internal Byte[] UserLabelsDefinitionBuffer { get; set; }
        internal Byte[] UserFontsDefinitionBuffer { get; set; }

        /// <summary>
        /// Rewrites every stored record in place; every record gets the same layout of the three
        /// files, starting at screenDefAddress.
        /// </summary>
        internal override void UpdatePointerAddresses(uint screenDefAddress)
        {
            KP_ApplicationStructFL7 objectCopy;
            MD5 md5;

            // Managing memory address correspondences
            foreach (Pair<UInt64, Byte[]> entry in structures)
            {
                // Copy structure
                objectCopy = serializer.RawDeserialize(entry.Item2);

                // Update address correlation table
                KP_ZoneMemorySerializer.Instance.SetSpecialZoneNbObjectsToZero((int)objectCopy.monitoringZoneAddress);
                // Must run before the zone addresses are rewritten, since the zeroing reads each
                // zone value as it stands in the record; a value of 0 is ignored.
                KP_ZoneMemorySerializer.Instance.SetSpecialZoneNbObjectsToZero((int)objectCopy.alarmZoneAddress);
                KP_ZoneMemorySerializer.Instance.SetSpecialZoneNbObjectsToZero((int)objectCopy.alarmHistoryAddress);

                // Update addresses
                objectCopy.actionsAddress = KP_ActionSerializer.Instance.getAddress((int)objectCopy.actionsAddress);
                // getAddress maps each Position stored by CreateAndFillStruct to the final address
                // of the first item.
                objectCopy.alarmHistoryAddress = KP_ZoneSerializer.Instance.getAddress((int)objectCopy.alarmHistoryAddress);
                objectCopy.alarmZoneAddress = KP_ZoneSerializer.Instance.getAddress((int)objectCopy.alarmZoneAddress);
                objectCopy.monitoringZoneAddress = KP_ZoneSerializer.Instance.getAddress((int)objectCopy.monitoringZoneAddress);
                objectCopy.alarmListAddress = KP_AlarmSerializer.Instance.getAddress((int)objectCopy.alarmListAddress);
                objectCopy.pagesAddress = KP_PageSerializer.Instance.getAddress((int)objectCopy.pagesAddress);

                // Update screen file definition size and address
                objectCopy.screenDefinitionFileAddress = screenDefAddress;
                // ScreenDefinitionBuffer must not be null; after InitExport its length is 0.
                objectCopy.screenDefinitionSize = (uint)ScreenDefinitionBuffer.Length;

                using (md5 = MD5.Create())
                {
                    // The hash result is stored as its ASCII bytes, using a new MD5 instance that
                    // is disposed right after.
                    objectCopy.screenDefinitionHash = Encoding.ASCII.GetBytes(Md5Calculator.ComputeMd5Hash(md5, ScreenDefinitionBuffer));
                }

                // future address
                UInt32 futureAddress = objectCopy.screenDefinitionFileAddress + objectCopy.screenDefinitionSize;

                // Update user labels def file size and address and Hash
                objectCopy.userLabelsDefinitionSize = (uint)UserLabelsDefinitionBuffer.Length;
                // Files follow each other with no gap. With screenDefAddress 8192 and a 300-byte
                // screen file, labels start at 8492, and 100 bytes of labels put fonts at 8592. An
                // empty labels buffer gets address 0, and fonts then start at 8492.
                if(objectCopy.userLabelsDefinitionSize != 0)
                {
                    objectCopy.userLabelsDefinitionFileAddress = futureAddress;
                    futureAddress = objectCopy.userLabelsDefinitionFileAddress + objectCopy.userLabelsDefinitionSize;
                }
                else
                    objectCopy.userLabelsDefinitionFileAddress = 0;

                // The hash is computed even for an empty buffer, so a zero-size file still gets
                // the MD5 of no bytes.
                using (md5 = MD5.Create())
                {
                    objectCopy.userLabelsDefinitionHash = Encoding.ASCII.GetBytes(Md5Calculator.ComputeMd5Hash(md5, UserLabelsDefinitionBuffer));
                }

                // Update user fonts def file size and address and Hash
                objectCopy.userFontsDefinitionSize = (uint)UserFontsDefinitionBuffer.Length;
                // Follows the same rule as the labels file: an empty fonts buffer gets address 0
                // but still receives a hash below.
                if (objectCopy.userFontsDefinitionSize != 0)
                {
                    objectCopy.userFontsDefinitionFileAddress = futureAddress;
                    futureAddress = objectCopy.userFontsDefinitionFileAddress + objectCopy.userFontsDefinitionSize;
                }
                else
                    objectCopy.userFontsDefinitionFileAddress = 0;

                using (md5 = MD5.Create())
                {
                    objectCopy.userFontsDefinitionHash = Encoding.ASCII.GetBytes(Md5Calculator.ComputeMd5Hash(md5, UserFontsDefinitionBuffer));
                }

                // put fields modification in the buffer
                Buffer.BlockCopy(serializer.RawSerialize(objectCopy), 0, entry.Item2, 0, (int)entry.Item2.Length);
            }
        }

        /// <summary>
        /// position is an absolute address mapped into data by subtracting BufferOffset; child
        /// items are appended to kpObject's existing Actions, Pages and AlarmBits lists.
        /// </summary>
        internal override void Deserialize(KP_Application kpObject, Byte[] data, uint position)
        {
            // first deserialize struct
            KP_ApplicationStructFL7 objectCopy = serializer.RawDeserialize(data, (int)(position - BufferOffset));
            FillObject(kpObject, objectCopy);

            // deserialize actions
            if (objectCopy.actionsAddress != 0)
            {
                KP_ActionSerializer actionSerializer = KP_ActionSerializer.Instance;
                for (int i = 0; i < objectCopy.numberOfActions; i++)
                {
                    // Item i is read at actionsAddress + InternalStructureSize * i, e.g. 4096 + 24
                    // * 3 = 4168; null results are skipped, so the list may end up shorter than
                    // numberOfActions.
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
                    if(p != null)
                        kpObject.Pages.Add(p);
                }

                // Runs only when a page list exists, after every page has been added.
                KpApplicationHelper.UpdatePageIndex(kpObject.Pages);
            }

            // deserialize screen file
            if (objectCopy.screenDefinitionFileAddress != 0)
            {
                Byte[] buffer = new byte[objectCopy.screenDefinitionSize];
                // Copies screenDefinitionSize bytes starting at the file's address minus
                // BufferOffset; an address of 0 gives an empty ScreenFile instead of null.
                Buffer.BlockCopy(data, (int)(objectCopy.screenDefinitionFileAddress - BufferOffset), buffer, 0, (int)objectCopy.screenDefinitionSize);

                ScreenFile file = new ScreenFile(buffer);
                kpObject.ScreenDefinitionFile = file;
            }
            else
                kpObject.ScreenDefinitionFile = new ScreenDefinitionFile.ScreenFile();

            // deserialize user labels file
            if (objectCopy.userLabelsDefinitionFileAddress != 0)
            {
                Byte[] buffer = new byte[objectCopy.userLabelsDefinitionSize];
                // Uses the same mapping for the user labels bytes; an address of 0 gives a new
                // UserLabelsFile rather than null.
                Buffer.BlockCopy(data, (int)(objectCopy.userLabelsDefinitionFileAddress - BufferOffset), buffer, 0, (int)objectCopy.userLabelsDefinitionSize);

                UserLabelsFile file = new UserLabelsFile(buffer);
                kpObject.UserLabelsDefinitionFile = file;
            }
            else
                kpObject.UserLabelsDefinitionFile = new UserLabelsDefinitionFile.UserLabelsFile();

            kpObject.UserFontsDefinitionFile = new UserFontsFile();

            // deserialize alarms
            if (objectCopy.alarmListAddress != 0)
            {
                // This local shadows the inherited serializer field within the block.
                KP_AlarmSerializer serializer = KP_AlarmSerializer.Instance;
                for (int i = 0; i < objectCopy.numberOfAlarms; i++)
                {
                    KP_Alarm action = serializer.Deserialize(data, (uint)((UInt64)objectCopy.alarmListAddress + (UInt64)serializer.InternalStructureSize * (UInt64)i));
                    if (action != null)
                        kpObject.AlarmBits.Add(action);
                }
            }

            // Runs after actions, pages, files and alarms have all been loaded.
            KP_NavigationSerializer.Instance.UpdateDestinationName();
        }

        internal override void FillObject(KP_Application kpObject, KP_ApplicationStructFL7 kpStruct)
        {
            if (kpObject == null)
                return;

            kpObject.DateFormat = (DateFormat)kpStruct.dateFormat;
            kpObject.TimeFormat = (TimeFormat)kpStruct.timeFormat;
            kpObject.Password = kpStruct.passsword;
            // Only the byte 1 maps to true, matching the 1 or 0 that CreateAndFillStruct writes.
            kpObject.IsSetupAppProtected = kpStruct.isSetupAppProtected == 1;
            kpObject.HomePageIndex = kpStruct.homePageIndex;
            // MultilingualSupport is copied unchanged here and in CreateAndFillStruct.
            kpObject.MultilingualSupport = kpStruct.multilingualSupport;
        }

        /// <summary>
        /// Returns null for a null object; any list longer than 255 throws
        /// StructureSerializerException, because counts are stored as bytes.
        /// </summary>
        internal override KP_ApplicationStructFL7? CreateAndFillStruct(KP_Application kpObject)
        {
            if (kpObject == null)
                return null;

            KP_ApplicationStructFL7 objectCopy = new KP_ApplicationStructFL7();

            // actions
            if (kpObject.Actions != null)
            {
                if (kpObject.Actions.Count > Byte.MaxValue)
                    throw new StructureSerializerException();

                // The 255 limit above checks the whole list, while only actions passing IsExported
                // are counted.
                objectCopy.numberOfActions = (byte)kpObject.Actions.Count(KP_ActionSerializer.IsExported);
                // A list with no exported action yields address 0, which Deserialize treats as absent.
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
                // Stores only the first page's Position; Deserialize reaches the other pages at
                // fixed steps from it, and UpdatePointerAddresses translates the Position later.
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
            // A null zone is stored as 0, which the zeroing step in UpdatePointerAddresses skips.
            objectCopy.monitoringZoneAddress = (UInt32)(kpObject.MonitoringZone != null ? kpObject.MonitoringZone.Position : 0);
            objectCopy.alarmZoneAddress = (UInt32)(kpObject.AlarmZone != null ? kpObject.AlarmZone.Position : 0);
            objectCopy.alarmHistoryAddress = (UInt32)(kpObject.AlarmHistoryZone != null ? kpObject.AlarmHistoryZone.Position : 0);
            // Screen file fields stay 0 until UpdatePointerAddresses places the buffer.
            objectCopy.screenDefinitionSize = 0;
            objectCopy.screenDefinitionFileAddress = 0;
            objectCopy.homePageIndex = kpObject.HomePageIndex;
            objectCopy.multilingualSupport = kpObject.MultilingualSupport;

            // Label and font file sizes and addresses likewise stay 0 until UpdatePointerAddresses
            // lays the buffers out.
            objectCopy.userLabelsDefinitionSize = 0;
            objectCopy.userLabelsDefinitionFileAddress = 0;
            objectCopy.userFontsDefinitionSize = 0;
            objectCopy.userFontsDefinitionFileAddress = 0;

            return objectCopy;
        }

        internal override void InitExport()
        {
            base.InitExport();
            // All three buffers start empty, so UpdatePointerAddresses can read their lengths and
            // give zero-size label and font files address 0.
            ScreenDefinitionBuffer = new byte[0];
            UserLabelsDefinitionBuffer = new byte[0];
            UserFontsDefinitionBuffer = new byte[0];
        }

    }
}
