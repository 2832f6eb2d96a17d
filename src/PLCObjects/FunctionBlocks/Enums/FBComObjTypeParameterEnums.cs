using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    #region FBComObj
    /// <summary>
    /// Values are implicit from 0 and the type is serializable, so reordering members changes what
    /// is stored for existing data. MW is 0 and is therefore the default.
    /// </summary>
    [System.Serializable]
    public enum FBComObjTypeParameterEnums
    {
        /// <summary>
        /// Object Type MW
        /// </summary>
        [StringEnumValue("ObjectTypeMW")]
        MW,
        /// <summary>
        /// Object type input %I
        /// </summary>
        [StringEnumValue("ObjectTypeI")]
        I,
        /// <summary>
        /// Object type output %Q
        /// </summary>
        [StringEnumValue("ObjectTypeQ")]
        Q,
        /// <summary>
        /// Object Type Input word %IW
        /// </summary>
        [StringEnumValue("ObjectTypeIW")]
        IW,
        /// <summary>
        /// Single Coil
        /// </summary>
        [StringEnumValue("ObjectTypeSingleCoil")]
        SINGLE_COIL,
        /// <summary>
        /// Single Holding Register 
        /// </summary>        
        [StringEnumValue("ObjectTypeSingleHoldingReg")]
        SINGLE_REG,
    }
    #endregion
}
