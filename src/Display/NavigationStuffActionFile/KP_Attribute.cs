using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

// ReSharper disable once CheckNamespace
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile

{
    /// <summary>
    /// A typed reference from a display object to a data object.
    /// </summary>
    public class KP_Attribute : KP_Base
    {
        /// <summary>
        /// Attribute type
        /// </summary>
        public KP_AttributeTypeEnum Type { get; set; }

        /// <summary>
        /// Reference of the Data
        /// </summary>
        public IDataObject DataObject { get; set; }

        public KP_Attribute()
        {
            
        }

        public KP_Attribute(KP_AttributeTypeEnum type, IDataObject dataObject)
        {
            Type = type;
            DataObject = dataObject;
        }

        /// <summary>
        /// Resets all positions of this object
        /// </summary>
        public override void ResetPositionWithoutEvent()
        {
            // DataObject stays null when the stored address was 0.
            if (DataObject != null)
                DataObject.ResetPositionWithoutEvent();

            base.ResetPositionWithoutEvent();
        }
    }
}
