using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock
{
    /// <summary>
    /// Defines the object representing an ouput block element of the user function block.
    /// </summary>
    [Serializable]
    public class UserDefineFunctionBlockOutput : UserDefineFunctionBlockIo
    {
        #region CTORS

        public UserDefineFunctionBlockOutput()
        {
        }

        /// <param name="userFunctionObject"></param>
        /// <param name="name"></param>
        /// <param name="index"></param>
        public UserDefineFunctionBlockOutput(UserFunctionObject userFunctionObject, string name, int index)
            : base(userFunctionObject, name, index)
        {
        }
        #endregion

        #region ConfigurationHistory

        /// <summary>
        /// SetProperties for
        /// the IsDeepDirty from the ConfigurationHistory object.
        /// </summary>
        /// <returns>bool</returns>
        public override bool IsDeepDirty()
        {
            // An output has no tracked children; deep dirty is its own flag.
            return Dirty;
        }

        /// <summary>
        /// SetProperties for
        /// the IsLocalDeepDirty from the ConfigurationHistory object.
        /// </summary>
        /// <returns>bool</returns>
        public override bool IsLocalDeepDirty()
        {
            // The local dirty check returns this output's own flag.
            return LocalDirty;
        }

        /// <summary>
        /// SetProperties for
        /// the SetDeepClean from the ConfigurationHistory object.
        /// </summary>
        public override void SetDeepClean()
        {
            // A deep clean resets only this output's own state.
            SetClean();
        }

        /// <summary>
        /// SetProperties for
        /// the SetLocalDeepClean from the ConfigurationHistory object.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        #endregion
    }
}
