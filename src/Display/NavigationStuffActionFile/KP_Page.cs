/*
 * Models a display page with its actions, zones of objects, help text, password, names, flags and
 * template. Title is derived by searching the zone objects. The dirty and clean methods walk the
 * action and zone trees, so a change anywhere below shows on the page. UpdateTemporaryVariableId
 * builds one id dictionary for the whole page and hands it to every action and object.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class KP_Page : KP_Base
    {
        /// <summary>
        /// Actions and zones are reset before the base resets the page's own position.
        /// </summary>
        public override void ResetPositionWithoutEvent()
        {
            foreach (var action in Actions)
            {
                action.ResetPositionWithoutEvent();
            }

            foreach (var zone in Zones)
            {
                zone.ResetPositionWithoutEvent();
            }

            base.ResetPositionWithoutEvent();
        }

        public void UpdateTemporaryVariableId()
        {
            // A new dictionary is made on each call, so ids are shared within this page but not
            // carried over from other pages or earlier calls.
            var tempVarIds = new Dictionary<string, int>();
            foreach (var action in Actions.Where(action => null != action.DoAction))
            {
                action.DoAction.UpdateTemporaryVariableId(tempVarIds);
            }

            // Null zones and zones without an object list are skipped.
            foreach (var zone in Zones.Where(zone => zone != null && null != zone.Objects))
            {
                foreach (var obj in zone.Objects)
                {
                    obj.UpdateTemporaryVariableId(tempVarIds);
                }
            }
        }

        public ObservableCollection<KP_Action> Actions { get; set; }

        public ObservableCollection<KP_Zone> Zones { get; set; }

        public string HelpText { get; set; }

        /// <summary>
        /// The serializer stores this in a 16-bit field, so values above 65535 are rejected on
        /// export.
        /// </summary>
        public int Password { get; set; }

        public string Name { get; set; }

        public string BackgroundName { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsHelpTextLabel { get; set; }

        public TemplateType TemplateId { get; set; }

        /// <summary>
        /// Gives the localized label for the template. Values without a case fall back to the enum
        /// member name.
        /// </summary>
        public string TemplateIdString
        {
            get
            {
                switch (TemplateId)
                {
                    case TemplateType.EmptyPage:
                        return LocalizationResources.TemplateTypeEmptyPage;
                    case TemplateType.EmptyTemplate:
                        return LocalizationResources.TemplateTypeEmptyTemplate;
                    case TemplateType.Menu:
                        return LocalizationResources.TemplateTypeMenu;
                    case TemplateType.Monitor:
                        return LocalizationResources.TemplateTypeMonitor;
                    case TemplateType.CtrlTable:
                        return LocalizationResources.TemplateTypeCtrlTable;
                    case TemplateType.BarGraph:
                        return LocalizationResources.TemplateTypeBarGraph;
                    case TemplateType.VuMeter:
                        return LocalizationResources.TemplateTypeVuMeter;
                    case TemplateType.DoubleBarGraph:
                        return LocalizationResources.TemplateTypeDoubleBargraph;
                    case TemplateType.CtrlTableMono:
                        return LocalizationResources.TemplateTypeCtrlTableMono;
                    default:
                        return TemplateId.ToString();
                }
            }
        }

        public string Title
        {
            get
            {
                // Returns the text of the first Value attribute holding a Text, scanning zones,
                // then their objects, then attributes in collection order. A page with none gives
                // an empty string.
                foreach (var zone in Zones)
                {
                    foreach (var kpobject in zone.Objects)
                    {
                        foreach (var kpAttribute in kpobject.Attributes)
                        {
                            if (KP_AttributeTypeEnum.Value == kpAttribute.Type)
                            {
                                var text = kpAttribute.DataObject as Text;
                                if (text != null)
                                {
                                    return text.TextValue;
                                }
                            }
                        }
                    }
                }
                return string.Empty;
            }
        }

        public int Id { get; set; }

        public KP_Page()
        {
            Actions = new ObservableCollection<KP_Action>();
            Zones = new ObservableCollection<KP_Zone>();
            // New pages start with the literal name "Name". The page serializer writes the name
            // into a 7-byte field and uses it as the lookup key for navigation targets.
            Name = "Name";
        }

        /// <summary>
        /// Clears this page's own flag, then asks each action and zone to clear its whole subtree.
        /// Null collections are skipped.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
            if (Actions != null)
            {
                foreach (KP_Action action in Actions)
                {
                    action.SetDeepClean();
                }
            }
            if (Zones != null)
            {
                foreach (KP_Zone zone in Zones)
                {
                    zone.SetDeepClean();
                }
            }
        }

        /// <summary>
        /// Returns true as soon as the page itself or any action or zone reports deep dirtiness.
        /// Any stops at the first hit, so later children are not queried.
        /// </summary>
        public override bool IsDeepDirty()
        {
            if (Dirty)
            {
                return true;
            }
            if (Actions != null)
            {
                if (Actions.Any(a => a.IsDeepDirty()))
                {
                    return true;
                }
            }
            if (Zones != null)
            {
                if (Zones.Any(z => z.IsDeepDirty()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same walk as IsDeepDirty, but on LocalDirty and the children's local checks.
        /// </summary>
        public override bool IsLocalDeepDirty()
        {
            if (LocalDirty)
            {
                return true;
            }
            if (Actions != null)
            {
                if (Actions.Any(a => a.IsLocalDeepDirty()))
                {
                    return true;
                }
            }
            if (Zones != null)
            {
                if (Zones.Any(z => z.IsLocalDeepDirty()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Local counterpart of SetDeepClean, walking the same actions and zones.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
            if (Actions != null)
            {
                foreach (KP_Action action in Actions)
                {
                    action.SetLocalDeepClean();
                }
            }
            if (Zones != null)
            {
                foreach (KP_Zone zone in Zones)
                {
                    zone.SetLocalDeepClean();
                }
            }
        }
    }
}
