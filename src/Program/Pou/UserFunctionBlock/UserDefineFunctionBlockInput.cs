using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock
{
    /// <summary>
    /// Defines the object representing an input block element of the user function block.
    /// </summary>
    [Serializable]
    public class UserDefineFunctionBlockInput : UserDefineFunctionBlockIo
    {
        #region CTORS

        public UserDefineFunctionBlockInput()
        {
        }

        /// <param name="userFunctionObject"></param>
        /// <param name="name"></param>
        /// <param name="index"></param>
        public UserDefineFunctionBlockInput(UserFunction.UserFunctionObject userFunctionObject, string name, int index)
            : base(userFunctionObject, name, index)
        {
        }
        #endregion

        #region ConfigurationHistory

        /// <summary>
        /// SetProperties for
        /// the IsDeepDirty from the ConfigurationHistory object.
        /// </summary>
        /// <returns></returns>
        public override bool IsDeepDirty()
        {
            // An input has no tracked children, so deep dirty is just its own flag.
            return Dirty;
        }

        /// <summary>
        /// SetProperties for
        /// the IsLocalDeepDirty from the ConfigurationHistory object.
        /// </summary>
        /// <returns></returns>
        public override bool IsLocalDeepDirty()
        {
            // The local state is read from the object's own flag.
            return LocalDirty;
        }

        /// <summary>
        /// SetProperties for
        /// the SetDeepClean from the ConfigurationHistory object.
        /// </summary>
        public override void SetDeepClean()
        {
            // Cleaning deeply only resets this object's own state.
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
