/*
 * Base class for every data object shown on a display page. Its XmlInclude list lets XmlSerializer
 * write and read the listed subtypes through a KP_DataObject reference. It holds two export-time
 * numbers, AddressValue and DataObjectPosition, and ResetPositionWithoutEvent clears both before
 * the base reset. Subclasses give the Type and may renumber temporary variable ids.
 */
using System;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using System.Collections.Generic;
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [XmlInclude(typeof(Image))]
    [XmlInclude(typeof(Text))]
    [XmlInclude(typeof(NullValue))]
    [XmlInclude(typeof(PageParameter))]
    [XmlInclude(typeof(Label))]
    [XmlInclude(typeof(WordValue))]
    [XmlInclude(typeof(KP_Function))]
    [XmlInclude(typeof(MemoryValue))]
    [XmlInclude(typeof(TemporaryStrVariable))]
    [XmlInclude(typeof(AllocatedDataObject))]
    [XmlInclude(typeof(TemporaryVariable))]
    [XmlInclude(typeof(BitValue))]
    [XmlInclude(typeof(IoValue))]
    [XmlInclude(typeof(DateSystem))]
    public class KP_DataObject : KP_Base, IDataObject
    {
        #region Properties.
        /// <summary>
        /// Every concrete subclass has to override this; reading it on a plain KP_DataObject
        /// throws.
        /// </summary>
        public virtual DataObjectType Type
        {
            get { throw new Exception("KP_DataObject has no DataObjectType"); }
        }

        internal uint AddressValue
        {
            get;
            set;
        }
        #endregion Properties.

        #region methods

        /// <summary>
        /// The default does nothing; subclasses that refer to temporary variables, or that contain
        /// data objects, override it.
        /// </summary>
        public virtual void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
        }
        #endregion methods

        internal uint DataObjectPosition
        {
            get;
            set;
        }

        public override void ResetPositionWithoutEvent()
        {
            // Both export-time numbers go back to 0, the state of a never-exported object, before
            // the base class clears its own position.
            DataObjectPosition = 0;
            AddressValue = 0;
            base.ResetPositionWithoutEvent();
        }
    }
}
