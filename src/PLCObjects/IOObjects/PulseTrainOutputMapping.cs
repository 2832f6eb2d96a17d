using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// Base class for different <see cref="PulseTrainOutput"/> declarations.
    /// </summary>
    public abstract class PulseTrainOutputMapping : BaseEntity, ICloneable, IPulseTrainOutputMapping
    {
        /// <summary>
        /// Constants for the Xml serializer.
        /// </summary>
        public const string SharedAttributeName = "shared";

        /// <summary>
        /// Type, index and shared index are fixed at construction, so a Clone override must pass
        /// them to the constructor.
        /// </summary>
        private readonly PtoTypeEnum _type;
        private readonly int _index;
        private readonly int _sharedIndex;

        /// <summary>
        /// Gets the list of the properties names.
        /// Each implementation must provide the types names.
        /// </summary>
        /// <value>List of mappings type names</value>
        public abstract IEnumerable<string> Properties { get; }

        /// <summary>
        /// Clones the instance.
        /// </summary>
        /// <returns>A clone of the instance.</returns>
        public abstract object Clone();

        /// <summary>
        /// The three properties below have getters only. Their values can only be set through the
        /// constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "Value is given in the constructor.")]
        public PtoTypeEnum Type
        {
            get { return _type; }
        }

        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "Value is given in the constructor.")]
        public int Index
        {
            get { return _index; }
        }

        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "Value is given in the constructor.")]
        public int SharedIndex
        {
            get { return _sharedIndex; }
        }


        /// <summary>
        /// Initializes a new instance of the PulseTrainOutputMapping class
        /// </summary>
        /// <param name="type">The declared PTO type.</param>
        /// <param name="index">The index in the shared PTO type declaration</param>
        /// <param name="sharedIndex">The index in the device PTO declaration</param>
        protected PulseTrainOutputMapping(PtoTypeEnum type, int index, int sharedIndex)
        {
            _type = type;
            _index = index;
            _sharedIndex = sharedIndex;
        }
    }
}
