using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Annotations
{
    /// <summary>
    /// Flags of usages.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        ///     Default means that symbol is marked explicitly (same as Access | Assign | InstantiatedWithFixedConstructorSignature).
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>
        ///     Access of symbol doesn't (also) mean usage when applied (e.g. to a field declaration).
        /// </summary>
        Access = 1,

        /// <summary>
        ///     Assign of symbol doesn't (also) mean usage when applied (e.g. to a field declaration).
        /// </summary>
        Assign = 2,

        /// <summary>
        ///     Symbol was instantiated automatically (e.g. instance of attribute).
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>
        ///     Symbol was instantiated automatically (e.g. instance of ContractClassForAttribute).
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8,
    }

    /// <summary>
    /// Classifier of symbol's target.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default equals Itself (1), and WithMembers is Itself | Members = 3. In
        /// ImplicitUseKindFlags above, Default is Access | Assign |
        /// InstantiatedWithFixedConstructorSignature = 1 | 2 | 4 = 7, which leaves out
        /// InstantiatedNoFixedConstructorSignature (8).
        /// </summary>
        Default = Itself,

        /// <summary>
        ///     Itself means that a symbol is used in code like a call to a method.
        /// </summary>
        Itself = 1,

        /// <summary>
        ///     Member means that class members are used implicitly, but all inner symbols are only usages should be reported.
        /// </summary>
        Members = 2,

        /// <summary>
        ///     WithMembers means that class members are used implicitly with class.
        /// </summary>
        WithMembers = Itself | Members
    }
}
