/*
 * Builds a device's list of pulse train output mappings from its nested custom configuration and
 * keeps them as typed mapping objects. Parse walks the Configuration dictionary and then the
 * PTOIoMapping dictionary inside it, reading the type and number from each entry key. It creates
 * the matching PTO, PLS, PWM or frequency generator mapping and fills that mapping's
 * attribute-tagged PropertyMapping properties by reflection through SetPtoProperty. Load rebuilds
 * the list from another collection as fresh mappings of the same types. The dirty and clean
 * members cascade from the collection to each mapping.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

    /// <summary>
    /// Represent the entity that contains the mapping between the index and the type of the pto. 
    /// </summary>
    public class PtoIoMappingCollection : BaseEntity, IPtoIoMappingCollection
    {
        /// <summary>
        /// Names of the regex groups in _pulseTrainOutputRegex that capture an entry's type letters
        /// and its number.
        /// </summary>
        private const string IndexKey = "index";
        private const string TypeKey = "type";
        /// <summary>
        /// Keys of the two nested dictionary levels Parse descends through: Configuration first,
        /// then PTOIoMapping inside it.
        /// </summary>
        private const string CustomConfigurationFieldName = "Configuration";
        private const string PtoIoMappingFieldName = "PTOIoMapping";
        /// <summary>
        /// Key of the per-entry dictionary holding XML attributes such as shared, access, required
        /// and defaultValue.
        /// </summary>
        private const string XmlAttibute = "XmlAttributes";
        /// <summary>
        /// Removed from mask strings before hexadecimal parsing, because the hex number style does
        /// not accept a prefix; only this lowercase form is removed, so "0X10" fails to parse.
        /// </summary>
        private const string HexaPrefix = @"0x";
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public PtoIoMappingCollection()
        {
            // Created once; Parse and Load clear and refill this same list instance.
            this._ptoMappings = new List<PulseTrainOutputMapping>();
        }

        /// <summary>
        /// Gets the pulse train outputs list.
        /// </summary>
        public IList<PulseTrainOutputMapping> PtoMappings
        {
            // Returns the live list rather than a copy, so changes made through it alter this
            // collection directly.
            get { return this._ptoMappings; }
        }

        /// <summary>
        /// Parse the specific custom configuration from device. 
        /// </summary>
        /// <param name="device">The device containing the custom configuration to parse.</param>
        public void Parse(Device device)
        {
            // Clearing first makes each Parse replace the earlier content. When a nested level is
            // missing or is not a dictionary, the method returns with the list empty.
            this._ptoMappings.Clear();
            IDictionary<string, object> expandoObject = device.Custom;

            if (expandoObject.ContainsKey(CustomConfigurationFieldName))
            {
                expandoObject = expandoObject[CustomConfigurationFieldName] as IDictionary<string, object>;
                if (expandoObject != null
                    && expandoObject.ContainsKey(PtoIoMappingFieldName))
                {
                    expandoObject = expandoObject[PtoIoMappingFieldName] as IDictionary<string, object>;
                    if (expandoObject != null)
                    {
                        // loop on expando object short name
                        // ex : PTO0PulseDirectionFirstOutputMapping
                        foreach (string expandoShortName in expandoObject.Keys)
                        {
                            // get type, index
                            Match regexResult = this._pulseTrainOutputRegex.Match(expandoShortName);
                            int index;

                            // A key must be capital letters, then digits, then exactly "Mapping":
                            // "PLS2Mapping" gives type "PLS" and index 2, and "FREQGEN10Mapping"
                            // gives "FREQGEN" and 10. Keys that do not match, or whose digits
                            // overflow an int, are skipped silently.
                            if (regexResult.Success &&
                                int.TryParse(
                                    regexResult.Groups[IndexKey].Value,
                                    NumberStyles.Integer,
                                    CultureInfo.InvariantCulture,
                                    out index))
                            {
                                string objectName = regexResult.Groups[TypeKey].Value;

                                if (!string.IsNullOrEmpty(objectName))
                                {
                                    PtoTypeEnum ptoType;
                                    // Enum.TryParse is case-sensitive here, so the letters must
                                    // spell a member name exactly. A key such as "ABC1Mapping"
                                    // matches the pattern but names no member, so it throws,
                                    // leaving the mappings already added in the list.
                                    if (Enum.TryParse(objectName, out ptoType))
                                    {
                                        var expandoObjects = expandoObject[expandoShortName] as IDictionary<string, object>;
                                        // An entry whose value is not a dictionary, or whose
                                        // XmlAttributes value is not one, is skipped without
                                        // creating a mapping.
                                        if (expandoObjects != null)
                                        {
                                            var xmlAttributes = expandoObjects[XmlAttibute] as IDictionary<string, object>;
                                            if (xmlAttributes != null)
                                            {
                                                // The shared index defaults to -1 and otherwise
                                                // takes the first run of digits in the shared
                                                // attribute. "PTO1" gives 1, while text with no
                                                // digits, or digits too large for an int, leaves -1.
                                                int shared = -1;
                                                
                                                if (xmlAttributes.ContainsKey("shared"))
                                                {
                                                    if (!int.TryParse(Regex.Match(xmlAttributes["shared"].ToString(), @"\d+").Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out shared))
                                                    {
                                                        shared = -1;
                                                    }
                                                }

                                                PulseTrainOutputMapping pulseTrainOutputMapping;

                                                switch (ptoType)
                                                {
                                                    case PtoTypeEnum.PTO:
                                                        pulseTrainOutputMapping = new PtoMapping(index, shared);
                                                        break;
                                                    case PtoTypeEnum.PLS:
                                                        pulseTrainOutputMapping = new PlsMapping(index, shared);
                                                        break;
                                                    case PtoTypeEnum.PWM:
                                                        pulseTrainOutputMapping = new PwmMapping(index, shared);
                                                        break;
                                                    case PtoTypeEnum.FREQGEN:
                                                        pulseTrainOutputMapping = new FreqGenMapping(index, shared);
                                                        break;
                                                    default:
                                                        // Any other PtoTypeEnum member aborts parsing with
                                                        // an exception.
                                                        throw new InvalidOperationException("Impossible to define mapping for this type");
                                                }

                                                // load value inside the pto
                                                // Mask, DefaultValue and Required value
                                                foreach (var propertyInformation in pulseTrainOutputMapping.GetType().GetProperties())
                                                {
                                                    var ptoAttribute = Attribute.GetCustomAttribute(propertyInformation, typeof(PropertyIdentifierAttribute)) as PropertyIdentifierAttribute;

                                                    if (ptoAttribute != null)
                                                    {
                                                        foreach (string ptoProperty in pulseTrainOutputMapping.Properties)
                                                        {
                                                            if (ptoProperty.Equals(ptoAttribute.Identifier))
                                                            {
                                                                this.SetPtoProperty(propertyInformation, pulseTrainOutputMapping, ptoProperty, expandoObjects);
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }

                                                // The mapping is added even when none of its
                                                // properties could be set; those properties then
                                                // stay null.
                                                this._ptoMappings.Add(pulseTrainOutputMapping);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        throw new InvalidOperationException("Impossible to get the pulse train output type");
                                    }
                                }
                                else
                                {
                                    throw new InvalidOperationException("Impossible to get the pulse train output type");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set a pto mapping property with its caracteristics
        /// </summary>
        /// <param name="ptoPropertyInfo">The PropertyInfo of the corresponding PTO</param>
        /// <param name="ptoMapping">The pto mapping</param>
        /// <param name="propertyName">the name of the property to load</param>
        /// <param name="expandoObjects">The expando object containing the information</param>
        private void SetPtoProperty(PropertyInfo ptoPropertyInfo, PulseTrainOutputMapping ptoMapping, string propertyName, IDictionary<string, object> expandoObjects)
        {
            // A missing key leaves the property untouched. The value can take two shapes: a
            // dictionary holding the mask under the same key plus XML attributes, or a plain mask
            // string that gets default settings.
            if (expandoObjects.ContainsKey(propertyName))
            {
                var expandoObject = expandoObjects[propertyName] as IDictionary<string, object>;
                ushort mask;
                // The mask is read as hexadecimal once the prefix is removed: "0x00FF" becomes
                // "00FF" and gives 255. A value above FFFF, or one with non-hex characters, fails
                // the parse and sets nothing from this shape.
                if (expandoObject != null && ushort.TryParse(expandoObject[propertyName].ToString().Replace(HexaPrefix, string.Empty), NumberStyles.HexNumber, CultureInfo.InvariantCulture.NumberFormat, out mask))
                {
                    // Defaults used when the XML attributes dictionary is absent or lacks an
                    // attribute: write access, not required, and a default value of -1.
                    AccessRight access = AccessRight.Write;
                    bool required = false;
                    int defaultValue = -1;
                    var xmlAttributes = expandoObject[XmlAttibute] as IDictionary<string, object>;
                    if (xmlAttributes != null)
                    {
                        if (xmlAttributes.ContainsKey("access"))
                        {
                            access = AccessConverter(xmlAttributes["access"].ToString());
                        }

                        if (xmlAttributes.ContainsKey("required"))
                        {
                            required = RequiredConverter(xmlAttributes["required"].ToString());
                        }

                        if (xmlAttributes.ContainsKey("defaultValue"))
                        {
                            defaultValue = DefaultValueConverter(xmlAttributes["defaultValue"].ToString());
                        }
                    }

                    var propertyMapping = new PropertyMapping
                    {
                        Access = access,
                        Required = required,
                        DefaultValue = defaultValue,
                        Mask = mask
                    };

                    // The null index argument is for a non-indexed property; the new
                    // PropertyMapping replaces whatever the property held before.
                    ptoPropertyInfo.SetValue(ptoMapping, propertyMapping, null);
                }

                // When the value was a dictionary this cast yields null, so at most one of the two
                // branches assigns the property.
                var mask2 = expandoObjects[propertyName] as string;
                ushort stringMask;
                if ((mask2 != null) && ushort.TryParse(mask2.Replace(HexaPrefix, string.Empty), NumberStyles.HexNumber, CultureInfo.InvariantCulture.NumberFormat, out stringMask))
                {
                    var propertyMapping = new PropertyMapping
                    {
                        Access = AccessRight.Write,
                        Required = false,
                        DefaultValue = -1,
                        Mask = stringMask
                    };

                    ptoPropertyInfo.SetValue(ptoMapping, propertyMapping, null);
                }
            }
        }


        private static AccessRight AccessConverter(string enumValue)
        {
            switch (enumValue)
            {
                // Only the exact lowercase text "read" gives read access; any other text,
                // including "Read", gives write access.
                case "read":
                    return AccessRight.Read;

                default:
                    return AccessRight.Write;
            }
        }

        private static bool RequiredConverter(string enumValue)
        {
            switch (enumValue)
            {
                // Only the exact lowercase "true" counts as required; "True" or "1" give false.
                case "true":
                    return true;

                default:
                    return false;
            }
        }

        private static int DefaultValueConverter(string defaultValue)
        {
            int value;
            // Accepts decimal integers only, with an optional sign and surrounding spaces: "5"
            // gives 5, while "0x5" or a number beyond int range falls back to -1.
            if (int.TryParse(defaultValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }


            return -1;
        }

        private readonly IList<PulseTrainOutputMapping> _ptoMappings;
        /// <summary>
        /// Anchored pattern: capital letters are captured as the type and the following digits as
        /// the index, and the key must end with the literal Mapping.
        /// </summary>
        private readonly Regex _pulseTrainOutputRegex = new Regex("^(?<type>[A-Z]+)(?<index>\\d+)(Mapping)$");

        #region AStateEntity Implementation

        /// <summary>
        /// Cleans the collection and each of its mappings.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
            // PtoMapping and PlsMapping clean only their own flag, so for those types the cascade
            // stops at the mapping itself.
            foreach (PulseTrainOutputMapping mapping in this._ptoMappings)
            {
                mapping.SetDeepClean();
            }
        }

        /// <summary>
        /// True when the collection or one of its mappings is dirty.
        /// </summary>
        public override bool IsDeepDirty()
        {
            // Checks this collection's own flag first, then stops at the first dirty mapping; with
            // a clear flag, an empty list counts as clean.
            return Dirty || this._ptoMappings.Any(mapping => mapping.IsDeepDirty());
        }

        /// <summary>
        /// True when the collection or one of its mappings is local dirty.
        /// </summary>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty || this._ptoMappings.Any(mapping => mapping.IsLocalDeepDirty());
        }

        /// <summary>
        /// Cleans the local flag of the collection and of each of its mappings.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
            foreach (PulseTrainOutputMapping mapping in this._ptoMappings)
            {
                mapping.SetLocalDeepClean();
            }
        }

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="source">source to load</param>
        public override void Load(BaseEntity source)
        {
            // A source of any other type leaves the list unchanged.
            var entity = source as PtoIoMappingCollection;
            if (entity != null)
            {
                // Each source mapping is recreated as a new instance with the same type, index and
                // shared index, then copies the source's property mappings through its own Load,
                // so this collection holds none of the source's mapping objects.
                this._ptoMappings.Clear();
                foreach (PulseTrainOutputMapping item in entity.PtoMappings)
                {
                    PulseTrainOutputMapping ptoMapping;
                    switch (item.Type)
                    {
                        case PtoTypeEnum.PTO:
                            ptoMapping = new PtoMapping(item.Index, item.SharedIndex);
                            break;
                        case PtoTypeEnum.PLS:
                            ptoMapping = new PlsMapping(item.Index, item.SharedIndex);
                            break;
                        case PtoTypeEnum.PWM:
                            ptoMapping = new PwmMapping(item.Index, item.SharedIndex);
                            break;
                        case PtoTypeEnum.FREQGEN:
                            ptoMapping = new FreqGenMapping(item.Index, item.SharedIndex);
                            break;
                        default:
                            // A mapping of any other type throws, leaving the mappings already
                            // built in the list.
                            throw new InvalidOperationException("Unknown type");
                    }

                    ptoMapping.Load(item);
                    this._ptoMappings.Add(ptoMapping);
                }
            }
        }

        #endregion
    }
}
