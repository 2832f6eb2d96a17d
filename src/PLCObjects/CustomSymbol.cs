using System;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// Class that represents a custom symbol.
    /// </summary>
    [Serializable]
    public class CustomSymbol : BasePlcObject
    {
        #region Deepcopy management

        /// <summary>
        /// Set the Dirty and LocalDirty flags to false.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }

        /// <summary>
        /// Test if the entity is Dirty.
        /// </summary>
        /// <returns>true or false</returns>
        public override bool IsDeepDirty()
        {
            return this.Dirty;
        }

        /// <summary>
        /// Checks the currently LocalDirty flag.
        /// </summary>
        /// <returns>true if LocalDirty, false otherwise</returns>
        public override bool IsLocalDeepDirty()
        {
            return this.LocalDirty;
        }

        /// <summary>
        /// Clears the LocalDirty flag.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        /// <summary>
        /// A source that is not a CustomSymbol is ignored without error, so nothing is loaded.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            CustomSymbol sourceSymbol = source as CustomSymbol;
            if (sourceSymbol != null)
            {
                base.Load(sourceSymbol);
            }
        }

        /// <summary>
        /// Always reports the default configuration, whatever the symbol holds.
        /// </summary>
        public override bool IsConfigurationByDefault()
        {
            return true;
        }

        /// <summary>
        /// Restores the object from a set of metadatas.
        /// </summary>
        /// <param name="metadatas">The metadatas.</param>
        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            ((BaseEntity)this).Load(metadatas);
        }
        #endregion

        #region Clonable
        /// <summary>
        /// Creates a copy of the object.
        /// </summary>
        /// <returns>The object copy</returns>
        public override object Clone()
        {
            // Only Address, Comment, Index and Symbol are copied, and the copy starts clean so it
            // does not show up as a pending change.
            var toReturn = new CustomSymbol
            {
                Address = this.Address,
                Comment = this.Comment,
                Index = this.Index,
                Symbol = this.Symbol
            };
            toReturn.SetClean();
            return toReturn;
        }
        #endregion
    }

}
