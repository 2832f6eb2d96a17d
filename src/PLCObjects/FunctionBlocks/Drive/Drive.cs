/*
 * Represents a drive object with no settings of its own. Load runs the base load only when the
 * source is a Drive, IsConfigurationByDefault returns true, and Clone copies address, symbol,
 * comment, index and the symbol-error flag into a new Drive. ToString shows the address when one
 * is set. The monitoring members do nothing or return fixed values.
 */
using System;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive
{
    /// <summary>
    /// Derives from BasePlcObject directly rather than FunctionBlockBase, so it has no reflected
    /// inputs, outputs or parameters.
    /// </summary>
    public class Drive : BasePlcObject, IMonitorableObject2
    {
        #region IDirtyable Members
        public override void SetDeepClean()
        {
            SetClean();
        }

        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }
        #endregion
        #region Load

        public override void Load(BaseEntity source)
        {
            // A source of any other type leaves this object unchanged.
            var block = source as Drive;
            if (block != null)
            {
                base.Load(block);  
            }
        }
        #endregion

        #region IFunctionBlock Members

        public override bool IsConfigurationByDefault()
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Restoring reuses Load, so it has the same Drive-only rule.
        /// </summary>
        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            Load(metadatas);
        }

        /// <summary>
        /// A new object is built by hand instead of a base clone; only these five members are
        /// copied.
        /// </summary>
        public override object Clone()
        {
            return new Drive
                       {
                           Address = Address,
                           Symbol = Symbol,
                           Comment = Comment,
                           Index = Index,
                           HasSymbolError = HasSymbolError
                       };
        }

        /// <summary>
        /// Returns the base text when Address is null or empty, otherwise the address itself.
        /// </summary>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(Address))
            {
                return base.ToString();
            }
            return Address;
        }

        /// <summary>
        /// This implementation does nothing.
        /// </summary>
        /// <param name="param">not used</param>
        public void ResetRuntimeValues(string param = null)
        {
        }

        /// <summary>
        /// Only the private setter can change this, and nothing in this class calls it, so it keeps
        /// its default of false.
        /// </summary>
        [XmlIgnore]
        public bool CanBeMonitored { get; private set; }

        /// <summary>
        /// Always returns true since we don't support to modify the configuration online.
        /// </summary>
        public bool IsConsideredAsConstant
        {
            get { return true; }
        }
    }
}
