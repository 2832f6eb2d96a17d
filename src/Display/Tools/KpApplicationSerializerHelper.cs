/*
 * Converts a KP_Application display model to and from three byte images: application,
 * configuration and memory, each tied to a start address. It picks the KP_ApplicationSerializerFL7
 * path when the management level supports display step 3, and otherwise the
 * KP_ApplicationSerializer path when it supports step 1. Import reads the language code from the
 * configuration image and hands all three images to the chosen serializer. Export takes two calls
 * in order: PrepareExportAndGetSize runs the serializers and reports the three sizes, then
 * GetExportBuffer gives each record block an address, updates pointers and copies the blocks into
 * new arrays. The two calls share state only through the serializer singletons and the static
 * Structure<T> start addresses and buffers, so they must act on the same exported application.
 */
using System;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using ManagementLevel = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.Tools
{
    /// <summary>
    /// Static entry point with no fields of its own. Everything it reads or writes lives on the
    /// serializer Instance singletons, on the static Structure&lt;T&gt; members and on
    /// SoMachineBasicContext.Instance.CurrentProject.
    /// </summary>
    public static class KpApplicationSerializerHelper
    {
        /// <summary>
        /// Unlike the export methods, the level comes in as a parameter instead of being read from
        /// the current project. Step 3 is tested first, so a level that supports both steps takes
        /// the FL7 path. A level that supports neither leaves kpApplication untouched. The three
        /// start addresses are passed through unchanged together with their buffers.
        /// </summary>
        public static void Import(KP_Application kpApplication, ManagementLevel.ManagementLevel functionalLevel, uint applicationStartAddress, byte[] applicationBuffer, uint confStartAddress, byte[] confBuffer, uint memoryStartAddress, byte[] memoryBuffer)
        {
            if (ManagementLevel.Supports.SupportsDisplayStep3(functionalLevel))
            {
                // FL7 path, which uses the FL7 serializer singleton.
                ImportFL7(kpApplication, applicationStartAddress, applicationBuffer, confStartAddress, confBuffer, memoryStartAddress, memoryBuffer);
            }
            else if (ManagementLevel.Supports.SupportsDisplayStep1(functionalLevel))
            {
                // FL3 path, taken only when step 3 is not supported but step 1 is.
                ImportFL3(kpApplication, applicationStartAddress, applicationBuffer, confStartAddress, confBuffer, memoryStartAddress, memoryBuffer);
            }
        }

        /// <summary>
        /// Reads the language, primes the FL3 serializer with every address and with the
        /// configuration and memory images, then deserializes the application image. The two-byte
        /// read drops trailing NUL padding. For example, a stored letter followed by a zero byte
        /// comes back as a one-character Language, mirroring how GetExportBufferFL3 writes it.
        /// </summary>
        private static void ImportFL3(KP_Application kpApplication, uint applicationStartAddress, byte[] applicationBuffer, uint confStartAddress, byte[] confBuffer, uint memoryStartAddress, byte[] memoryBuffer)
        {
            // An exception from any step stops the remaining steps and is not rethrown. A value
            // already assigned, such as Language, keeps its new value. A confBuffer shorter than
            // two bytes makes GetString throw before the serializer is touched.
            try
            {
                // The configuration image starts with the language code, NUL padded to 2 bytes.
                kpApplication.Language = Encoding.UTF8.GetString(confBuffer, 0, 2).TrimEnd('\0');
                // Runs before Deserialize, which receives only the application image and its
                // address. The configuration and memory images reach the serializer only through
                // this call.
                KP_ApplicationSerializer.Instance.InititializeBeforeImport(applicationStartAddress, confStartAddress, confBuffer, memoryStartAddress, memoryBuffer);
                // The application buffer is read relative to applicationStartAddress, the same
                // base the matching export used to lay out its blocks.
                KP_ApplicationSerializer.Instance.Deserialize(kpApplication, applicationBuffer, applicationStartAddress);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same three steps as ImportFL3, but against the KP_ApplicationSerializerFL7 singleton.
        /// The configuration image starts with the same two language bytes at offset 0 on both
        /// paths, matching what GetExportBufferFL7 writes.
        /// </summary>
        private static void ImportFL7(KP_Application kpApplication, uint applicationStartAddress, byte[] applicationBuffer, uint confStartAddress, byte[] confBuffer, uint memoryStartAddress, byte[] memoryBuffer)
        {
            try
            {
                // Same two-byte UTF-8 read with trailing NULs trimmed; 'e' followed by a zero byte
                // gives "e".
                kpApplication.Language = Encoding.UTF8.GetString(confBuffer, 0, 2).TrimEnd('\0');
                // Our application
                KP_ApplicationSerializerFL7.Instance.InititializeBeforeImport(applicationStartAddress, confStartAddress, confBuffer, memoryStartAddress, memoryBuffer);
                // Deserialize runs only after InititializeBeforeImport has received the
                // configuration and memory images.
                KP_ApplicationSerializerFL7.Instance.Deserialize(kpApplication, applicationBuffer, applicationStartAddress);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Must be called before GetExportBuffer. It runs each serializer's export, after which
        /// GetExportBuffer reads their TotalOutputSize values as block lengths. It also stores the
        /// definition buffers that GetExportBuffer appends and counts in its array length. The
        /// level is read from the current project. When neither display step is supported, no
        /// serializer runs and all three sizes stay at zero.
        /// </summary>
        public static void PrepareExportAndGetSize(KP_Application kpApplication, out uint applicationSize, out uint confSize, out uint memorySize)
        {
            // We init with default value
            applicationSize = 0;
            confSize = 0;
            memorySize = 0;

            // Step 3 is checked before step 1, the same precedence GetExportBuffer uses, so both
            // calls choose the same path as long as the project's level does not change between
            // them.
            if (ManagementLevel.Supports.SupportsDisplayStep3(SoMachineBasicContext.Instance.CurrentProject.ManagementLevel))
            {
                PrepareExportAndGetSizeFL7(kpApplication, out applicationSize, out confSize, out memorySize);
            }
            else if (ManagementLevel.Supports.SupportsDisplayStep1(SoMachineBasicContext.Instance.CurrentProject.ManagementLevel))
            {
                PrepareExportAndGetSizeFL3(kpApplication, out applicationSize, out confSize, out memorySize);
            }
        }

        /// <summary>
        /// Resets positions, initialises the serializer, refreshes each page's temporary variable
        /// ids and exports, in that order, then totals the bytes of each image. The serializers
        /// summed here must be the same set as the blocks laid out in GetExportBufferFL3, because
        /// the sizes returned are meant to equal the array lengths built there. A new block type
        /// has to be added in both places.
        /// </summary>
        private static void PrepareExportAndGetSizeFL3(KP_Application kpApplication, out uint applicationSize, out uint confSize, out uint memorySize)
        {
            // The same singleton is later read by GetExportBufferFL3, which relies on the
            // TotalOutputSize and ScreenDefinitionBuffer left on it by this method.
            KP_ApplicationSerializer serializer = KP_ApplicationSerializer.Instance;
            kpApplication.ResetPositionWithoutEvent();
            serializer.InitExport();
            // ToList takes a snapshot of the pages before ForEach runs. Every page gets
            // UpdateTemporaryVariableId before Export reads the application.
            kpApplication.Pages.ToList().ForEach(item => item.UpdateTemporaryVariableId());
            // After this call, the TotalOutputSize of each serializer below is read as the byte
            // length of its block.
            serializer.Export(kpApplication);
            // We compute the size of the application data.
            applicationSize = 0;
            // The application image is the header block followed by twenty-one record blocks, in
            // the same order GetExportBufferFL3 gives them addresses and copies them. The screen
            // definition buffer is added at the end.
            applicationSize += serializer.TotalOutputSize;
            applicationSize += KP_PageSerializer.Instance.TotalOutputSize;
            applicationSize += KP_ZoneSerializer.Instance.TotalOutputSize;
            applicationSize += KP_ObjectSerializer.Instance.TotalOutputSize;
            applicationSize += KP_AttributeSerializer.Instance.TotalOutputSize;
            applicationSize += KP_DataObjectSerializer.Instance.TotalOutputSize;
            applicationSize += KP_TextSerializer.Instance.TotalOutputSize;
            applicationSize += KP_LabelSerializer.Instance.TotalOutputSize;
            applicationSize += KP_ImageSerializer.Instance.TotalOutputSize;
            applicationSize += KP_IOSerializer.Instance.TotalOutputSize;
            applicationSize += KP_MemorySerializer.Instance.TotalOutputSize;
            applicationSize += KP_BitValueSerializer.Instance.TotalOutputSize;
            applicationSize += KP_WordValueSerializer.Instance.TotalOutputSize;
            applicationSize += KP_PageParameterSerializer.Instance.TotalOutputSize;
            applicationSize += KP_FunctionSerializer.Instance.TotalOutputSize;
            applicationSize += KP_TemporaryVariableSerializer.Instance.TotalOutputSize;
            applicationSize += KP_TemporaryStrVariableSerializer.Instance.TotalOutputSize;
            applicationSize += KP_GraphSerializer.Instance.TotalOutputSize;
            applicationSize += KP_ActionSerializer.Instance.TotalOutputSize;
            applicationSize += KP_NavigationSerializer.Instance.TotalOutputSize;
            applicationSize += KP_AlarmSerializer.Instance.TotalOutputSize;
            applicationSize += KP_DateSystemSerializer.Instance.TotalOutputSize;

            // We compute the size of the configuration data.
            confSize = 0;
            // Four bytes: two hold the language code and two stay zero. This matches offset 4,
            // where GetExportBufferFL3 places the data object configuration block.
            confSize += 4; // Size of the language code of the display simulator
            // Data object configuration, then allocated configuration: the same order used for
            // addresses and copies in the layout methods.
            confSize += KP_DataObjectConfSerializer.Instance.TotalOutputSize;
            confSize += KP_AllocatedConfSerializer.Instance.TotalOutputSize;

            // We compute the size of the memory data.
            memorySize = 0;
            // The memory image holds three blocks with no header, in the order zone, data object,
            // allocated. For example, blocks of 16, 32 and 8 bytes give memorySize 56.
            memorySize += KP_ZoneMemorySerializer.Instance.TotalOutputSize;
            memorySize += KP_DataObjectMemorySerializer.Instance.TotalOutputSize;
            memorySize += KP_AllocatedMemorySerializer.Instance.TotalOutputSize;

            // We set the application value in display object
            serializer.ScreenDefinitionBuffer = kpApplication.ScreenDefinitionFile.Export();
            // The buffer is stored on the singleton because GetExportBufferFL3 reads it again,
            // both for the array length and for the bytes it appends after the date block.
            // Whatever buffer the latest preparation stored is the one exported.
            applicationSize += (uint)serializer.ScreenDefinitionBuffer.Length;
        }

        /// <summary>
        /// Same steps as the FL3 variant, using KP_ApplicationSerializerFL7. In addition, the user
        /// labels and user fonts definition buffers are stored and counted. The twenty-one record
        /// serializers and the configuration and memory serializers are the same singletons the FL3
        /// path uses.
        /// </summary>
        private static void PrepareExportAndGetSizeFL7(KP_Application kpApplication, out uint applicationSize, out uint confSize, out uint memorySize)
        {
            // We export our application
            KP_ApplicationSerializerFL7 serializer = KP_ApplicationSerializerFL7.Instance;
            // Same preparation order as FL3: reset positions, init, refresh temporary ids on every
            // page, then export.
            kpApplication.ResetPositionWithoutEvent();
            serializer.InitExport();
            kpApplication.Pages.ToList().ForEach(item => item.UpdateTemporaryVariableId());
            serializer.Export(kpApplication);

            // We compute the size of the application data.
            applicationSize = 0;
            // Only the header size comes from the FL7 serializer. The record blocks after it are
            // the same set, in the same order, as on the FL3 path.
            applicationSize += serializer.TotalOutputSize;
            applicationSize += KP_PageSerializer.Instance.TotalOutputSize;
            applicationSize += KP_ZoneSerializer.Instance.TotalOutputSize;
            applicationSize += KP_ObjectSerializer.Instance.TotalOutputSize;
            applicationSize += KP_AttributeSerializer.Instance.TotalOutputSize;
            applicationSize += KP_DataObjectSerializer.Instance.TotalOutputSize;
            applicationSize += KP_TextSerializer.Instance.TotalOutputSize;
            applicationSize += KP_LabelSerializer.Instance.TotalOutputSize;
            applicationSize += KP_ImageSerializer.Instance.TotalOutputSize;
            applicationSize += KP_IOSerializer.Instance.TotalOutputSize;
            applicationSize += KP_MemorySerializer.Instance.TotalOutputSize;
            applicationSize += KP_BitValueSerializer.Instance.TotalOutputSize;
            applicationSize += KP_WordValueSerializer.Instance.TotalOutputSize;
            applicationSize += KP_PageParameterSerializer.Instance.TotalOutputSize;
            applicationSize += KP_FunctionSerializer.Instance.TotalOutputSize;
            applicationSize += KP_TemporaryVariableSerializer.Instance.TotalOutputSize;
            applicationSize += KP_TemporaryStrVariableSerializer.Instance.TotalOutputSize;
            applicationSize += KP_GraphSerializer.Instance.TotalOutputSize;
            applicationSize += KP_ActionSerializer.Instance.TotalOutputSize;
            applicationSize += KP_NavigationSerializer.Instance.TotalOutputSize;
            applicationSize += KP_AlarmSerializer.Instance.TotalOutputSize;
            applicationSize += KP_DateSystemSerializer.Instance.TotalOutputSize;

            // We compute the size of the configuration data.
            confSize = 0;
            // The configuration layout is identical to FL3: four language bytes, then the data
            // object and allocated configuration blocks.
            confSize += 4; // Size of the language code of the display simulator
            confSize += KP_DataObjectConfSerializer.Instance.TotalOutputSize;
            confSize += KP_AllocatedConfSerializer.Instance.TotalOutputSize;

            // We compute the size of the memory data.
            memorySize = 0;
            // Memory blocks in the same three-block order as FL3.
            memorySize += KP_ZoneMemorySerializer.Instance.TotalOutputSize;
            memorySize += KP_DataObjectMemorySerializer.Instance.TotalOutputSize;
            memorySize += KP_AllocatedMemorySerializer.Instance.TotalOutputSize;

            // We set the application value in display object
            serializer.ScreenDefinitionBuffer = kpApplication.ScreenDefinitionFile.Export();
            applicationSize += (uint)serializer.ScreenDefinitionBuffer.Length;
            // User labels and then user fonts follow the screen buffer, the same order
            // GetExportBufferFL7 appends them. For example, screen, labels and fonts buffers of
            // 300, 40 and 60 bytes add 400 to applicationSize.
            serializer.UserLabelsDefinitionBuffer = kpApplication.UserLabelsDefinitionFile.Export();
            applicationSize += (uint)serializer.UserLabelsDefinitionBuffer.Length;
            serializer.UserFontsDefinitionBuffer = kpApplication.UserFontsDefinitionFile.Export();
            applicationSize += (uint)serializer.UserFontsDefinitionBuffer.Length;
        }

        /// <summary>
        /// Returns false when the project's level supports neither display step, or when the chosen
        /// builder fails. In every case it assigns all three out arrays, empty on failure. The
        /// start addresses are the absolute bases for every block address set below, while the
        /// returned arrays are indexed from zero. The empty arrays are needed so the final false
        /// return still assigns each out parameter.
        /// </summary>
        public static bool GetExportBuffer(KP_Application kpApplication, uint applicationStartAddress, uint confStartAddress, uint memoryStartAddress, out byte[] applicationData, out byte[] confData, out byte[] memoryData)
        {
            // We init our buffer
            applicationData = new byte[0];
            confData = new byte[0];
            memoryData = new byte[0];

            // Same step 3 first precedence as PrepareExportAndGetSize, so the builder here matches
            // the preparation that stored the sizes and buffers.
            if (ManagementLevel.Supports.SupportsDisplayStep3(SoMachineBasicContext.Instance.CurrentProject.ManagementLevel))
            {
                // The FL7 builder reads the screen, user labels and user fonts buffers stored by
                // PrepareExportAndGetSizeFL7.
                return GetExportBufferFL7(kpApplication, applicationStartAddress, confStartAddress, memoryStartAddress, out applicationData, out confData, out memoryData);
            }
            if (ManagementLevel.Supports.SupportsDisplayStep1(SoMachineBasicContext.Instance.CurrentProject.ManagementLevel))
            {
                // The FL3 builder reads only the screen definition buffer stored by
                // PrepareExportAndGetSizeFL3.
                return GetExportBufferFL3(kpApplication, applicationStartAddress, confStartAddress, memoryStartAddress, out applicationData, out confData, out memoryData);
            }
            // Reached only when neither step is supported; the outputs remain the empty arrays
            // assigned above.
            return false;
        }

        /// <summary>
        /// Works in three passes. First, each block gets an absolute start address from running
        /// totals. Next, each serializer updates its pointer addresses after all starts are known.
        /// Last, each Structure&lt;T&gt; export buffer is copied into new arrays at zero-based
        /// offsets. It depends on PrepareExportAndGetSizeFL3 having run for the same application,
        /// since it reads the TotalOutputSize values and the ScreenDefinitionBuffer set there.
        /// </summary>
        private static bool GetExportBufferFL3(KP_Application kpApplication, uint applicationStartAddress, uint confStartAddress, uint memoryStartAddress, out byte[] applicationData, out byte[] confData, out byte[] memoryData)
        {
            // This is the same singleton that PrepareExportAndGetSizeFL3 stored
            // ScreenDefinitionBuffer on.
            KP_ApplicationSerializer serializer = KP_ApplicationSerializer.Instance;

            // Any exception from here on lands in the catch, which replaces all three outputs with
            // empty arrays and returns false. That includes a null ScreenDefinitionBuffer or a
            // copy that runs past an array's end.
            try
            {
                ///////////////////////////////
                uint currentApplicationPosition = applicationStartAddress;
                // Running-total layout: each block starts where the previous one ends. For
                // example, a start of 0x1000, a 0x40-byte header and 0x20 bytes of pages put
                // KP_PageStruct at 0x1040 and KP_ZoneStruct at 0x1060. The order here must match
                // the copy order below, or the addresses would not point at the bytes placed for
                // that block.
                Structure<KP_ApplicationStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += serializer.TotalOutputSize;
                Structure<KP_PageStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_PageSerializer.Instance.TotalOutputSize;
                Structure<KP_ZoneStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_ZoneSerializer.Instance.TotalOutputSize;
                Structure<KP_ObjectStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_ObjectSerializer.Instance.TotalOutputSize;
                Structure<KP_AttributeStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_AttributeSerializer.Instance.TotalOutputSize;
                Structure<KP_DataObjectStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_DataObjectSerializer.Instance.TotalOutputSize;
                Structure<KP_TextStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_TextSerializer.Instance.TotalOutputSize;
                Structure<KP_LabelStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_LabelSerializer.Instance.TotalOutputSize;
                Structure<KP_ImageStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_ImageSerializer.Instance.TotalOutputSize;
                Structure<KP_IOStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_IOSerializer.Instance.TotalOutputSize;
                Structure<KP_MemoryStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_MemorySerializer.Instance.TotalOutputSize;
                Structure<KP_BitStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_BitValueSerializer.Instance.TotalOutputSize;
                Structure<KP_WordStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_WordValueSerializer.Instance.TotalOutputSize;
                Structure<KP_PageParameterStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_PageParameterSerializer.Instance.TotalOutputSize;
                Structure<KP_FunctionStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_FunctionSerializer.Instance.TotalOutputSize;
                Structure<KP_TemporaryVariableStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_TemporaryVariableSerializer.Instance.TotalOutputSize;
                Structure<KP_TemporaryStrVariableStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_TemporaryStrVariableSerializer.Instance.TotalOutputSize;
                Structure<KP_GraphStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_GraphSerializer.Instance.TotalOutputSize;
                Structure<KP_ActionStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_ActionSerializer.Instance.TotalOutputSize;
                Structure<KP_NavigationStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_NavigationSerializer.Instance.TotalOutputSize;
                Structure<KP_AlarmStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_AlarmSerializer.Instance.TotalOutputSize;
                Structure<KP_DateStruct>.setStartAddress(currentApplicationPosition);
                // After this addition, currentApplicationPosition is the absolute address just
                // past the date block. That is where the screen definition buffer lands inside
                // applicationData.
                currentApplicationPosition += KP_DateSystemSerializer.Instance.TotalOutputSize;
                ///////////////////////////////

                uint currentConfPosition = confStartAddress;
                currentConfPosition += 4; //kpLanguageCode takes two bytes, we add 2 bytes to have 2 bytes aligned
                // With confStartAddress 0x2000, the data object configuration block starts at
                // 0x2004, after the four language bytes.
                Structure<KP_DataObjectConfStruct>.setStartAddress(currentConfPosition);
                currentConfPosition += KP_DataObjectConfSerializer.Instance.TotalOutputSize;
                Structure<KP_AllocatedConfStruct>.setStartAddress(currentConfPosition);
                // With a 12-byte data object configuration block and an 8-byte allocated block,
                // the allocated block starts at 0x2010 and the total ends at 0x2018. That gives a
                // 24-byte confData (4 + 12 + 8).
                currentConfPosition += KP_AllocatedConfSerializer.Instance.TotalOutputSize;
                ///////////////////////////////

                uint currentMemPosition = memoryStartAddress;
                // The memory image has no header, so its first block starts exactly at
                // memoryStartAddress.
                Structure<KP_ZoneMemoryStruct>.setStartAddress(currentMemPosition);
                currentMemPosition += KP_ZoneMemorySerializer.Instance.TotalOutputSize;
                Structure<KP_DataObjectMemoryStruct>.setStartAddress(currentMemPosition);
                currentMemPosition += KP_DataObjectMemorySerializer.Instance.TotalOutputSize;
                Structure<KP_AllocatedMemoryStruct>.setStartAddress(currentMemPosition);
                currentMemPosition += KP_AllocatedMemorySerializer.Instance.TotalOutputSize;
                ///////////////////////////////

                // We set the pointer of the kp Application
                serializer.UpdatePointerAddresses(currentApplicationPosition);

                // We set the pointer for Pages
                KP_PageSerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Zones
                KP_ZoneSerializer.Instance.UpdatePointerAddresses();
                // The zone memory serializer is updated right after the zone serializer. Every
                // call in this pass runs only after all start addresses in the three images have
                // been set above, and before any getExportBuffer is read below. Only the
                // application serializer receives an argument: the address just past the date
                // block, where the screen definition buffer is copied.
                KP_ZoneMemorySerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Objects
                KP_ObjectSerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Attributes
                KP_AttributeSerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Data Objects
                KP_DataObjectSerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Functions
                KP_FunctionSerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Actions
                KP_ActionSerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Navigation
                KP_NavigationSerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Alarms
                KP_AlarmSerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Date
                KP_DateSystemSerializer.Instance.UpdatePointerAddresses();

                // We set the value and position of the serializer for the graph
                KP_GraphSerializer.Instance.UpdatePointerAddresses();

                // We set the startAddress of the Memory and configuration data 
                KP_DataObjectConfSerializer.Instance.UpdatePointerAddresses();
                // The data object configuration and memory serializers are updated last, after
                // every application-image serializer.
                KP_DataObjectMemorySerializer.Instance.UpdatePointerAddresses();

                // We can now serialize the kp Application
                uint totalSerializedSize = currentApplicationPosition - applicationStartAddress + (uint)serializer.ScreenDefinitionBuffer.Length;
                // The size is the laid-out block bytes plus the screen definition buffer. That
                // equals the applicationSize PrepareExportAndGetSizeFL3 returned, provided the
                // serializers have not changed since.
                applicationData = new byte[totalSerializedSize];


                // The header goes to offset 0. From here on, currentApplicationPosition is reused
                // as a zero-based offset into applicationData instead of an absolute address. Each
                // block therefore lands at its start address minus applicationStartAddress; the
                // page block at 0x1040 from the example above lands at offset 0x40.
                System.Buffer.BlockCopy(Structure<KP_ApplicationStruct>.getExportBuffer(), 0, applicationData, 0, (int)serializer.TotalOutputSize);
                currentApplicationPosition = serializer.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_PageStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_PageSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_PageSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_ZoneStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_ZoneSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_ZoneSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_ObjectStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_ObjectSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_ObjectSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_AttributeStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_AttributeSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_AttributeSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_DataObjectStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_DataObjectSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_DataObjectSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_TextStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_TextSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_TextSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_LabelStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_LabelSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_LabelSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_ImageStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_ImageSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_ImageSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_IOStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_IOSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_IOSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_MemoryStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_MemorySerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_MemorySerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_BitStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_BitValueSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_BitValueSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_WordStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_WordValueSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_WordValueSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_PageParameterStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_PageParameterSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_PageParameterSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_FunctionStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_FunctionSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_FunctionSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_TemporaryVariableStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_TemporaryVariableSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_TemporaryVariableSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_TemporaryStrVariableStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_TemporaryStrVariableSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_TemporaryStrVariableSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_GraphStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_GraphSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_GraphSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_ActionStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_ActionSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_ActionSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_NavigationStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_NavigationSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_NavigationSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_AlarmStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_AlarmSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_AlarmSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_DateStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_DateSystemSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_DateSystemSerializer.Instance.TotalOutputSize;
                // The screen definition bytes fill the tail. Given the size computed above, the
                // final offset equals applicationData.Length exactly.
                System.Buffer.BlockCopy(serializer.ScreenDefinitionBuffer, 0, applicationData, (int)currentApplicationPosition, serializer.ScreenDefinitionBuffer.Length);
                currentApplicationPosition += (uint)serializer.ScreenDefinitionBuffer.Length;

                // There are several confStruct to serialize. They will be organized the following way : indices + configuration + buffer
                confData = new byte[currentConfPosition - confStartAddress];
                // confData is indexed from zero relative to confStartAddress, so the data object
                // block copied at offset 4 matches the address 4 bytes past the start set above.
                // The language is padded with NUL to two characters and cut to two, and its first
                // two UTF-8 bytes are copied. For example, "en" gives 'e','n', and a one-letter
                // code gives the letter followed by a zero byte.
                currentConfPosition = 0;
                // Data Objects confStruct serialization.
                System.Buffer.BlockCopy(Encoding.UTF8.GetBytes(kpApplication.Language.PadRight(2, '\0').Substring(0, 2)), 0, confData, (int)currentConfPosition, 2);
                // Bytes 2 and 3 are never written and stay zero from the allocation.
                currentConfPosition += 4; //2bytes padding
                System.Buffer.BlockCopy(Structure<KP_DataObjectConfStruct>.getExportBuffer(), 0, confData, (int)currentConfPosition, (int)KP_DataObjectConfSerializer.Instance.TotalOutputSize);
                currentConfPosition += KP_DataObjectConfSerializer.Instance.TotalOutputSize;
                // Zone Memory confStruct serialization
                System.Buffer.BlockCopy(Structure<KP_AllocatedConfStruct>.getExportBuffer(), 0, confData, (int)currentConfPosition, (int)KP_AllocatedConfSerializer.Instance.TotalOutputSize);
                currentConfPosition += KP_AllocatedConfSerializer.Instance.TotalOutputSize;

                // Memory data part
                memoryData = new byte[currentMemPosition - memoryStartAddress];
                // The memory image is copied from offset 0 in the order zone, data object,
                // allocated, matching the addresses set above. Its length is the sum of the three
                // block sizes.
                currentMemPosition = 0;
                System.Buffer.BlockCopy(Structure<KP_ZoneMemoryStruct>.getExportBuffer(), 0, memoryData, (int)currentMemPosition, (int)KP_ZoneMemorySerializer.Instance.TotalOutputSize);
                currentMemPosition += KP_ZoneMemorySerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_DataObjectMemoryStruct>.getExportBuffer(), 0, memoryData, (int)currentMemPosition, (int)KP_DataObjectMemorySerializer.Instance.TotalOutputSize);
                currentMemPosition += KP_DataObjectMemorySerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_AllocatedMemoryStruct>.getExportBuffer(), 0, memoryData, (int)currentMemPosition, (int)KP_AllocatedMemorySerializer.Instance.TotalOutputSize);
                currentMemPosition += KP_AllocatedMemorySerializer.Instance.TotalOutputSize;

                return true;
            }
            catch (Exception)
            {
                // Partially filled arrays are dropped, so the caller gets only empty outputs
                // together with false. Start addresses and pointer updates made before the failure
                // are not reverted.
                applicationData = new byte[0];
                confData = new byte[0];
                memoryData = new byte[0];
            }
            return false;
        }

        /// <summary>
        /// Same three passes and layout as GetExportBufferFL3, except for two things. The header
        /// uses Structure&lt;KP_ApplicationStructFL7&gt;, and three definition buffers are appended
        /// after the date block instead of one. It depends on PrepareExportAndGetSizeFL7 having set
        /// all three buffers on the FL7 serializer.
        /// </summary>
        private static bool GetExportBufferFL7(KP_Application kpApplication, uint applicationStartAddress, uint confStartAddress, uint memoryStartAddress, out byte[] applicationData, out byte[] confData, out byte[] memoryData)
        {
            KP_ApplicationSerializerFL7 serializer = KP_ApplicationSerializerFL7.Instance;

            try
            {
                ///////////////////////////////
                uint currentApplicationPosition = applicationStartAddress;
                // The header at applicationStartAddress uses the FL7 header structure. The
                // twenty-one blocks after it share their Structure<T> types with the FL3 layout.
                Structure<KP_ApplicationStructFL7>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += serializer.TotalOutputSize;
                Structure<KP_PageStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_PageSerializer.Instance.TotalOutputSize;
                Structure<KP_ZoneStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_ZoneSerializer.Instance.TotalOutputSize;
                Structure<KP_ObjectStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_ObjectSerializer.Instance.TotalOutputSize;
                Structure<KP_AttributeStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_AttributeSerializer.Instance.TotalOutputSize;
                Structure<KP_DataObjectStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_DataObjectSerializer.Instance.TotalOutputSize;
                Structure<KP_TextStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_TextSerializer.Instance.TotalOutputSize;
                Structure<KP_LabelStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_LabelSerializer.Instance.TotalOutputSize;
                Structure<KP_ImageStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_ImageSerializer.Instance.TotalOutputSize;
                Structure<KP_IOStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_IOSerializer.Instance.TotalOutputSize;
                Structure<KP_MemoryStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_MemorySerializer.Instance.TotalOutputSize;
                Structure<KP_BitStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_BitValueSerializer.Instance.TotalOutputSize;
                Structure<KP_WordStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_WordValueSerializer.Instance.TotalOutputSize;
                Structure<KP_PageParameterStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_PageParameterSerializer.Instance.TotalOutputSize;
                Structure<KP_FunctionStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_FunctionSerializer.Instance.TotalOutputSize;
                Structure<KP_TemporaryVariableStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_TemporaryVariableSerializer.Instance.TotalOutputSize;
                Structure<KP_TemporaryStrVariableStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_TemporaryStrVariableSerializer.Instance.TotalOutputSize;
                Structure<KP_GraphStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_GraphSerializer.Instance.TotalOutputSize;
                Structure<KP_ActionStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_ActionSerializer.Instance.TotalOutputSize;
                Structure<KP_NavigationStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_NavigationSerializer.Instance.TotalOutputSize;
                Structure<KP_AlarmStruct>.setStartAddress(currentApplicationPosition);
                currentApplicationPosition += KP_AlarmSerializer.Instance.TotalOutputSize;
                Structure<KP_DateStruct>.setStartAddress(currentApplicationPosition);
                // Now marks the absolute address of the screen definition buffer. The user labels
                // and user fonts buffers follow it in applicationData but get no start address
                // here.
                currentApplicationPosition += KP_DateSystemSerializer.Instance.TotalOutputSize;
                ///////////////////////////////

                uint currentConfPosition = confStartAddress;
                // The configuration image starts with the same four language bytes as on the FL3
                // path.
                currentConfPosition += 4; //kpLanguageCode takes two bytes, we add 2 bytes to have 2 bytes aligned
                Structure<KP_DataObjectConfStruct>.setStartAddress(currentConfPosition);
                currentConfPosition += KP_DataObjectConfSerializer.Instance.TotalOutputSize;
                Structure<KP_AllocatedConfStruct>.setStartAddress(currentConfPosition);
                currentConfPosition += KP_AllocatedConfSerializer.Instance.TotalOutputSize;
                ///////////////////////////////

                uint currentMemPosition = memoryStartAddress;
                Structure<KP_ZoneMemoryStruct>.setStartAddress(currentMemPosition);
                currentMemPosition += KP_ZoneMemorySerializer.Instance.TotalOutputSize;
                Structure<KP_DataObjectMemoryStruct>.setStartAddress(currentMemPosition);
                currentMemPosition += KP_DataObjectMemorySerializer.Instance.TotalOutputSize;
                Structure<KP_AllocatedMemoryStruct>.setStartAddress(currentMemPosition);
                currentMemPosition += KP_AllocatedMemorySerializer.Instance.TotalOutputSize;
                ///////////////////////////////

                // We set the pointer of the kp Application
                serializer.UpdatePointerAddresses(currentApplicationPosition);    

                // We set the pointer for Pages
                KP_PageSerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Zones
                KP_ZoneSerializer.Instance.UpdatePointerAddresses();
                // Same pointer pass and order as FL3, run after every start address in all three
                // images is set. The application serializer again receives the address just past
                // the date block.
                KP_ZoneMemorySerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Objects
                KP_ObjectSerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Attributes
                KP_AttributeSerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Data Objects
                KP_DataObjectSerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Functions
                KP_FunctionSerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Actions
                KP_ActionSerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Navigation
                KP_NavigationSerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Alarms
                KP_AlarmSerializer.Instance.UpdatePointerAddresses();

                // We set the pointer for Date
                KP_DateSystemSerializer.Instance.UpdatePointerAddresses();

                // We set the value and position of the serializer for the graph
                KP_GraphSerializer.Instance.UpdatePointerAddresses();

                // We set the startAddress of the Memory and configuration data 
                KP_DataObjectConfSerializer.Instance.UpdatePointerAddresses();
                KP_DataObjectMemorySerializer.Instance.UpdatePointerAddresses();

                // We can now serialize the kp Application
                uint totalSerializedSize = currentApplicationPosition - applicationStartAddress + (uint)serializer.ScreenDefinitionBuffer.Length + (uint)serializer.UserLabelsDefinitionBuffer.Length + (uint)serializer.UserFontsDefinitionBuffer.Length;
                // The three definition buffers are added to the laid-out block bytes, giving the
                // same total PrepareExportAndGetSizeFL7 reported. For example, 0x400 block bytes
                // plus buffers of 300, 40 and 60 bytes give 1424.
                applicationData = new byte[totalSerializedSize];

                // Offsets become zero-based from here, as in the FL3 copy, so each block lands at
                // its start address minus applicationStartAddress.
                System.Buffer.BlockCopy(Structure<KP_ApplicationStructFL7>.getExportBuffer(), 0, applicationData, 0, (int)serializer.TotalOutputSize);
                currentApplicationPosition = serializer.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_PageStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_PageSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_PageSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_ZoneStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_ZoneSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_ZoneSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_ObjectStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_ObjectSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_ObjectSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_AttributeStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_AttributeSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_AttributeSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_DataObjectStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_DataObjectSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_DataObjectSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_TextStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_TextSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_TextSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_LabelStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_LabelSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_LabelSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_ImageStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_ImageSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_ImageSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_IOStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_IOSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_IOSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_MemoryStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_MemorySerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_MemorySerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_BitStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_BitValueSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_BitValueSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_WordStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_WordValueSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_WordValueSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_PageParameterStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_PageParameterSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_PageParameterSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_FunctionStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_FunctionSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_FunctionSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_TemporaryVariableStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_TemporaryVariableSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_TemporaryVariableSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_TemporaryStrVariableStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_TemporaryStrVariableSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_TemporaryStrVariableSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_GraphStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_GraphSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_GraphSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_ActionStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_ActionSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_ActionSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_NavigationStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_NavigationSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_NavigationSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_AlarmStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_AlarmSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_AlarmSerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_DateStruct>.getExportBuffer(), 0, applicationData, (int)currentApplicationPosition, (int)KP_DateSystemSerializer.Instance.TotalOutputSize);
                currentApplicationPosition += KP_DateSystemSerializer.Instance.TotalOutputSize;
                // The definition buffers follow the date block in the order screen, user labels,
                // user fonts. Given the size computed above, the last copy ends exactly at the
                // array's end.
                System.Buffer.BlockCopy(serializer.ScreenDefinitionBuffer, 0, applicationData, (int)currentApplicationPosition, serializer.ScreenDefinitionBuffer.Length);
                currentApplicationPosition += (uint)serializer.ScreenDefinitionBuffer.Length;
                System.Buffer.BlockCopy(serializer.UserLabelsDefinitionBuffer, 0, applicationData, (int)currentApplicationPosition, serializer.UserLabelsDefinitionBuffer.Length);
                currentApplicationPosition += (uint)serializer.UserLabelsDefinitionBuffer.Length;
                System.Buffer.BlockCopy(serializer.UserFontsDefinitionBuffer, 0, applicationData, (int)currentApplicationPosition, serializer.UserFontsDefinitionBuffer.Length);
                currentApplicationPosition += (uint)serializer.UserFontsDefinitionBuffer.Length;

                // There are several confStruct to serialize. They will be organized the following way : indices + configuration + buffer
                confData = new byte[currentConfPosition - confStartAddress];
                // Same language bytes and zero padding as FL3, so the data object configuration
                // block again starts at offset 4.
                currentConfPosition = 0;
                // Data Objects confStruct serialization.
                System.Buffer.BlockCopy(Encoding.UTF8.GetBytes(kpApplication.Language.PadRight(2, '\0').Substring(0, 2)), 0, confData, (int)currentConfPosition, 2);
                currentConfPosition += 4; //2bytes padding
                System.Buffer.BlockCopy(Structure<KP_DataObjectConfStruct>.getExportBuffer(), 0, confData, (int)currentConfPosition, (int)KP_DataObjectConfSerializer.Instance.TotalOutputSize);
                currentConfPosition += KP_DataObjectConfSerializer.Instance.TotalOutputSize;
                // Zone Memory confStruct serialization
                System.Buffer.BlockCopy(Structure<KP_AllocatedConfStruct>.getExportBuffer(), 0, confData, (int)currentConfPosition, (int)KP_AllocatedConfSerializer.Instance.TotalOutputSize);
                currentConfPosition += KP_AllocatedConfSerializer.Instance.TotalOutputSize;

                // Memory data part
                memoryData = new byte[currentMemPosition - memoryStartAddress];
                currentMemPosition = 0;
                // Same zero-based memory layout as FL3: zone, data object, allocated.
                System.Buffer.BlockCopy(Structure<KP_ZoneMemoryStruct>.getExportBuffer(), 0, memoryData, (int)currentMemPosition, (int)KP_ZoneMemorySerializer.Instance.TotalOutputSize);
                currentMemPosition += KP_ZoneMemorySerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_DataObjectMemoryStruct>.getExportBuffer(), 0, memoryData, (int)currentMemPosition, (int)KP_DataObjectMemorySerializer.Instance.TotalOutputSize);
                currentMemPosition += KP_DataObjectMemorySerializer.Instance.TotalOutputSize;
                System.Buffer.BlockCopy(Structure<KP_AllocatedMemoryStruct>.getExportBuffer(), 0, memoryData, (int)currentMemPosition, (int)KP_AllocatedMemorySerializer.Instance.TotalOutputSize);
                currentMemPosition += KP_AllocatedMemorySerializer.Instance.TotalOutputSize;

                return true;
            }
            catch (Exception)
            {
                // As on the FL3 path, the outputs become empty arrays and the method returns
                // false.
                applicationData = new byte[0];
                confData = new byte[0];
                memoryData = new byte[0];
            }
            return false;
        }

        /// <summary>
        /// Clears the KP Application structure in case of any memory location is the project.
        /// </summary>
        public static void Clear()
        {
            // Reads the current project's level directly: ML3 to ML6 clear the FL3 serializer, ML7
            // clears the FL7 one, and any other level clears nothing. This switch is separate from
            // the SupportsDisplayStep checks the other methods use. A level missing from these
            // cases gets no clearing even where those checks send it down one of the paths.
            switch (SoMachineBasicContext.Instance.CurrentProject.ManagementLevel)
            {
                case ManagementLevel.ManagementLevel.ML3:
                case ManagementLevel.ManagementLevel.ML4:
                case ManagementLevel.ManagementLevel.ML5:
                case ManagementLevel.ManagementLevel.ML6:
                    KP_ApplicationSerializer.Instance.Clear();
                    break;
                case ManagementLevel.ManagementLevel.ML7:
                    KP_ApplicationSerializerFL7.Instance.Clear();
                    break;
            }
        }

        #region LOG
        /// <summary>
        /// Logs the export KP application.
        /// </summary>
        /// <param name="currentApplicationPosition">The current application position.</param>
        /// <param name="applicationStartAddress">The application start address.</param>
        /// <param name="applicationData">The application data.</param>
        /// <param name="currentConfPosition">The current configuration position.</param>
        /// <param name="confStartAddress">The configuration start address.</param>
        /// <param name="confData">The configuration data.</param>
        /// <param name="currentMemPosition">The current memory position.</param>
        /// <param name="memoryStartAddress">The memory start address.</param>
        /// <param name="memoryData">The memory data.</param>
        private static void LogExportKpApplication(uint currentApplicationPosition, uint applicationStartAddress, byte[] applicationData, uint currentConfPosition, uint confStartAddress, byte[] confData, uint currentMemPosition, uint memoryStartAddress, byte[] memoryData)
        {
            // The folder is created when absent. If both the existence check and the creation
            // fail, directoryInfo stays null, and each later write then fails inside
            // WriteBufferInLogFile's own catch.
            String path = "C:\\Temp\\Display";
            DirectoryInfo directoryInfo = null;
            try
            {
                directoryInfo = Directory.Exists(path) ? new DirectoryInfo(path) : Directory.CreateDirectory(path);
            }
            catch (Exception)
            {
            }
            try
            {
                StringBuilder builder = new StringBuilder();
                // Start addresses are written in hexadecimal ({0:X}) and the position values in
                // decimal. The size fields show whatever position values the caller passes.
                builder.AppendFormat("applicationStartAddress={0:X} ; applicationSize={1}\n", applicationStartAddress, currentApplicationPosition);
                builder.AppendFormat("confStartAddress={0:X}        ; configurationSize={1}\n", confStartAddress, currentConfPosition);
                builder.AppendFormat("memoryStartAddress={0:X}      ; memorySize={1}\n", memoryStartAddress, currentMemPosition);
                WriteBufferInLogFile(directoryInfo, "DisplayAddresses.txt", builder.ToString());
                WriteBufferInLogFile(directoryInfo, "DisplayApplication.dat", applicationData);
                WriteBufferInLogFile(directoryInfo, "DisplayConf.dat", confData);
                WriteBufferInLogFile(directoryInfo, "DisplayMemory.dat", memoryData);

                // The screen buffer is taken from the serializer that matches the level: the FL3
                // one without step 3. With step 3 it comes from the FL7 one, along with user
                // labels and user fonts.
                if (!ManagementLevel.Supports.SupportsDisplayStep3(SoMachineBasicContext.Instance.CurrentProject.ManagementLevel))
                {
                    WriteBufferInLogFile(directoryInfo, "Screens.ums", KP_ApplicationSerializer.Instance.ScreenDefinitionBuffer);
                }
                else
                {
                    WriteBufferInLogFile(directoryInfo, "Screens.ums", KP_ApplicationSerializerFL7.Instance.ScreenDefinitionBuffer);
                    WriteBufferInLogFile(directoryInfo, "UserLabels.ums", KP_ApplicationSerializerFL7.Instance.UserLabelsDefinitionBuffer);
                    WriteBufferInLogFile(directoryInfo, "UserFonts.ums", KP_ApplicationSerializerFL7.Instance.UserFontsDefinitionBuffer);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes the buffer in log file.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="log">The log.</param>
        private static void WriteBufferInLogFile(DirectoryInfo directory, string fileName, string log)
        {
            // Text is encoded as UTF-8, then written through the byte overload.
            WriteBufferInLogFile(directory, fileName, Encoding.UTF8.GetBytes(log));
        }

        /// <summary>
        /// Writes the buffer in log file.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="logInBytes">The log in bytes.</param>
        private static void WriteBufferInLogFile(DirectoryInfo directory, string fileName, byte[] logInBytes)
        {
            // FileMode.Create truncates an existing file of the same name, so each run replaces
            // earlier output. A null directory or null buffer throws here and is caught, leaving
            // only that file unwritten.
            try
            {
                String filePath = Path.Combine(directory.FullName, fileName);
                using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    fileStream.Write(logInBytes, 0, logInBytes.Length);
                    fileStream.Close();
                }
           }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
