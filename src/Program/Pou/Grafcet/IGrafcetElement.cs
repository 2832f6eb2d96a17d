using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// Grafcet graph element: cloneable, identified by a Guid, typed by ElementType, with untyped
    /// From and To links. Two dirty queries pair with two clean setters, a local one and a deep
    /// one.
    /// </summary>
    public interface IGrafcetElement : ICloneable
    {
        Guid Id { get; }
        GrafcetElementType ElementType { get; }
        object From { get; }
        object To { get; }
        bool IsDeepDirty();
        bool IsLocalDeepDirty();
        void SetLocalDeepClean();
        void SetDeepClean();
    }
}
