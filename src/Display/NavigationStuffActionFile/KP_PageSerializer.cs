/*
 * Serializes display pages and also keeps the page registry that navigation actions resolve
 * against. On export, each page struct gets provisional values for its actions, zones and help
 * text. Export records each page name with its id, so KP_NavigationSerializer can turn destination
 * names into ids through GetPageId. On import, each decoded page name is appended to _pagesName in
 * read order, and GetPageName indexes that list with the raw ids navigations carry.
 * UpdatePointerAddresses replaces the provisional values with the addresses the action, zone and
 * text serializers report.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_PageSerializer : StructureUInt32<KP_PageStruct, KP_Page>
    {
        /// <summary>
        /// Export-side map from page name to page id, filled by AddToPagesList.
        /// </summary>
        Dictionary<string, uint> _pagesNameToId;
        /// <summary>
        /// Import-side list of page names in the order pages were read. A page's index here is its
        /// id.
        /// </summary>
        List<string> _pagesName;
        internal string GetPageName(int pageId)
        {
            // Out-of-range ids, negative or past the end, give an empty name instead of an
            // exception.
            if (_pagesName.Count <= pageId || 0 > pageId)
            {
                return "";
            }
            return _pagesName[pageId];
        }

        internal ushort GetPageId(string pageName)
        {
            // A null or unrecorded name gives 0.
            if (null != pageName && _pagesNameToId.ContainsKey(pageName))
            {
                return (ushort)_pagesNameToId[pageName];
            }
            return 0;
        }

        public static KP_PageSerializer Instance
        {
            get
            {
                if (_myInstance == null)
                {
                    _myInstance = new KP_PageSerializer();
                }
                return _myInstance as KP_PageSerializer;
            }
        }

        /// <summary>
        /// PagesName list is only used during exportation.
        /// So we can override this method by calling clear on an userInterface data serializer to clear the _pagesName/Id 
        /// attribute too.
        /// </summary>
        public override void Clear()
        {
            _pagesName.Clear();
            _pagesNameToId.Clear();
        }

        internal override void InitExport()
        {
            base.InitExport();
            // Only the export-side map is reset here, and the import-side name list is left as is.
            _pagesNameToId.Clear();
        }

        /// <summary>
        /// The page names are read again by each import, so the list starts empty.
        /// </summary>
        internal override void InitImport(uint bufferOffset)
        {
            base.InitImport(bufferOffset);
            _pagesName.Clear();
        }

        private KP_PageSerializer()
        {
            _pagesNameToId = new Dictionary<string, uint>();
            _pagesName = new List<string>();
        }

        internal override void Export(KP_Page _object)
        {
            base.Export(_object);
            // The name is recorded after the base export, using the page's Position at that point.
            AddToPagesList(_object);
        }

        private void AddToPagesList(KP_Page _object)
        {
            // Only the first page with a given name is recorded, so later duplicates resolve to
            // that first id.
            if (!_pagesNameToId.ContainsKey((_object as KP_Page).Name))
            {
                // The id is Position minus one, so a page at Position 1 gets id 0.
                _pagesNameToId.Add((_object as KP_Page).Name, _object.Position - 1);
            }
        }

        internal override void Export(ObservableCollection<KP_Page> lstItems)
        {
            base.Export(lstItems);
            foreach (KP_Page page in lstItems)
            {
                AddToPagesList(page);
            }
        }
        
        internal override KP_PageStruct? CreateAndFillStruct(KP_Page kpObject)
        {
            if (kpObject == null)
            {
                return null;
            }
            KP_PageStruct kpStruct = new KP_PageStruct();
            if (kpObject.Actions != null)
            {
                if (byte.MaxValue < kpObject.Actions.Count)
                {
                    throw new StructureSerializerException();
                }
                // The 255 limit is checked on all actions, while the stored count includes only
                // those IsExported accepts.
                kpStruct.numberOfActions = (byte)kpObject.Actions.Count(KP_ActionSerializer.IsExported);
                kpStruct.actionsAddress = KP_ActionSerializer.GetRunAddress(kpObject.Actions);
            }
            else
            {
                kpStruct.numberOfActions = 0;
                kpStruct.actionsAddress = 0;
            }
            if (kpObject.Zones != null)
            {
                if (byte.MaxValue < kpObject.Zones.Count)
                {
                    throw new StructureSerializerException();
                }
                kpStruct.numberOfZones = (byte)kpObject.Zones.Count;
                // Only the first zone's Position is stored, and zones are read back as consecutive
                // structs from there.
                kpStruct.zonesAddress = (uint)(0 < kpObject.Zones.Count ? kpObject.Zones[0].Position : 0);
            }
            else
            {
                kpStruct.numberOfZones = 0;
                kpStruct.zonesAddress = 0;
            }
            // The help text is exported as a separate Text object and the page stores its
            // Position. UpdatePointerAddresses later maps that Position through the text
            // serializer.
            var text = new Text(kpObject.HelpText);
            KP_TextSerializer.Instance.Export(text);
            kpStruct.helpTextAddress = text.Position;
            if (ushort.MaxValue < kpObject.Password)
            {
                throw new StructureSerializerException();
            }
            kpStruct.password = (ushort)kpObject.Password;
            // ConvertStringToBytes writes Name and BackgroundName into fixed 7-byte fields.
            kpStruct.name = ConvertStringToBytes(kpObject.Name, 7);
            kpStruct.umasName = ConvertStringToBytes(kpObject.BackgroundName, 7);
            // Bit 0 marks read-only, bit 1 a label help text and bit 2 a Unicode help text, and
            // bits 1 and 2 are never both set. Example: a read-only page with Unicode help gets 1
            // + 4 = 5.
            kpStruct.flags = (byte)(kpObject.IsReadOnly ? 1 : 0);
            if (text.Type == DataObjectType.LABEL || kpObject.IsHelpTextLabel)
            {
                kpStruct.flags += 2;
            }
            else if (text.Type == DataObjectType.TEXT_UNICODE)
            {
                kpStruct.flags += 4;
            }
            if (byte.MaxValue < (byte)kpObject.TemplateId)
            {
                throw new StructureSerializerException();
            }
            kpStruct.templateId = (byte)kpObject.TemplateId;
            return kpStruct;
        }

        internal override void FillObject(KP_Page kpObject, KP_PageStruct kpStruct)
        {
            if (kpObject == null)
            {
                return;
            }
            kpObject.Password = kpStruct.password;
            // The trailing NUL padding is trimmed from both names.
            kpObject.Name = Encoding.GetEncoding(1252).GetString(kpStruct.name).TrimEnd(new char[] { '\0' });
            kpObject.BackgroundName = Encoding.GetEncoding(1252).GetString(kpStruct.umasName).TrimEnd(new char[] { '\0' });
            // Bits 0 and 1 are decoded back onto the page. Bit 2 is not kept on the object and is
            // checked only in Deserialize.
            kpObject.IsReadOnly = (1 & kpStruct.flags) == 1;
            kpObject.IsHelpTextLabel = (2 & kpStruct.flags) == 2;
            // A byte with no matching TemplateType member is kept as is, and TemplateIdString then
            // falls back to its numeric name.
            kpObject.TemplateId = (TemplateType)kpStruct.templateId;
        }

        internal override KP_Page Deserialize(byte[] data, uint? position)
        {
            KP_Page kpObject = new KP_Page();
            KP_PageStruct kpStruct = serializer.RawDeserialize(data, position.HasValue ? (int)(position.Value - BufferOffset) : 0);

            FillObject(kpObject, kpStruct);

            //Create the attributes
            if (kpStruct.actionsAddress != 0)
            {
                KP_ActionSerializer actionSerializer = KP_ActionSerializer.Instance;
                // Action i is read at actionsAddress + i * structure size. Null results are
                // skipped, so the list can be shorter than numberOfActions.
                for (int i = 0; i < kpStruct.numberOfActions; i++)
                {
                    KP_Action action = actionSerializer.Deserialize(data, (uint)((long)kpStruct.actionsAddress + i * actionSerializer.InternalStructureSize));
                    if (action != null)
                    {
                        kpObject.Actions.Add(action);
                    }
                }
            }

            //Create the attributes
            if (kpStruct.zonesAddress != 0)
            {
                KP_ZoneSerializer zoneSerializer = KP_ZoneSerializer.Instance;
                for (int i = 0; i < kpStruct.numberOfZones; i++)
                {
                    KP_Zone zone = zoneSerializer.Deserialize(data, (uint)((long)kpStruct.zonesAddress + i * zoneSerializer.InternalStructureSize));
                    if (zone != null)
                    {
                        kpObject.Zones.Add(zone);
                    }
                }
            }

            // With the label bit set, the help text is read as a Label and its Name is used.
            // Otherwise flags below 4 mean bit 2 is clear and plain TEXT is read, while flags 5,
            // for example, reads TEXT_UNICODE.
            if (kpObject.IsHelpTextLabel)
            {
                KP_LabelSerializer labelSerializer = KP_LabelSerializer.Instance;
                Label label = labelSerializer.Deserialize(data, kpStruct.helpTextAddress);
                kpObject.HelpText = label != null ? label.Name : "";
            }
            else
            {
                KP_TextSerializer textSerializer = KP_TextSerializer.Instance;
                Text text;
                if (kpStruct.flags < 4)
                {
                    text = textSerializer.Deserialize(data, kpStruct.helpTextAddress, DataObjectType.TEXT);
                }
                else
                {
                    text = textSerializer.Deserialize(data, kpStruct.helpTextAddress, DataObjectType.TEXT_UNICODE);
                }
                kpObject.HelpText = text != null ? text.TextValue : "";
            }
            // Names are appended in read order, so GetPageName answers id 0 with the first
            // imported page's name.
            _pagesName.Add(kpObject.Name);
            // Temporary-variable ids are assigned only after all of the page's actions and zones
            // have been read.
            kpObject.UpdateTemporaryVariableId();
            
            return kpObject;
        }
        
        internal override void ExportSubObject(KP_Page kpObject)
        {
            if (kpObject == null)
            {
                return;
            }
            KP_ActionSerializer.Instance.Export(kpObject.Actions);

            KP_ZoneSerializer.Instance.Export(kpObject.Zones);
        }

        internal void UpdatePointerAddresses()
        {
            foreach (var structs in structures)
            {
                // Each stored struct is re-read from its bytes and its action, zone and help-text
                // values are mapped to final addresses. The result is then copied back over the
                // same bytes.
                KP_PageStruct data = serializer.RawDeserialize(structs.Item2);

                data.actionsAddress = KP_ActionSerializer.Instance.getAddress((int)data.actionsAddress);
                data.zonesAddress = KP_ZoneSerializer.Instance.getAddress((int)data.zonesAddress);
                data.helpTextAddress = KP_TextSerializer.Instance.getAddress((int)data.helpTextAddress);

                Buffer.BlockCopy(serializer.RawSerialize(data), 0, structs.Item2, 0, structs.Item2.Length);
            }
        }
    }
}
