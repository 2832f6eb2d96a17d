using System;
using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// Grafcet element interface
    /// </summary>
    public interface IGrafcetElement : ICloneable
    {
        /// <summary>
        /// Element id
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Element type
        /// </summary>
        GrafcetElementType ElementType { get; }

        /// <summary>
        /// From elements
        /// </summary>
        object From { get; }

        /// <summary>
        /// To elements
        /// </summary>
        object To { get; }
        /// <summary>
        /// Change tracking contract, mirroring the entity classes: deep variants cover the element
        /// and whatever it owns.
        /// </summary>
        bool IsDeepDirty();
        bool IsLocalDeepDirty();
        void SetLocalDeepClean();
        void SetDeepClean();
    }

    /// <summary>
    /// Grafcet element interface
    /// </summary>
    /// <typeparam name="TFrom">From elements type</typeparam>
    /// <typeparam name="TTo">To elements type</typeparam>
    public interface IGrafcetElement<TFrom, TTo> : IGrafcetElement
        where TFrom : class
        where TTo : class
    {
        /// <summary>
        /// From elements
        /// </summary>
        new TFrom From { get; }

        /// <summary>
        /// To elements
        /// </summary>
        new TTo To { get; }
    }

    /// <summary>
    /// Grafcet several elements as input interface
    /// </summary>
    public interface IGrafcetMultipleInputsElement : IGrafcetElement
    {
        /// <summary>
        /// From elements
        /// </summary>
        new ObservableCollection<IGrafcetElement> From { get; }
    }

    /// <summary>
    /// Grafcet several elements as output interface
    /// </summary>
    public interface IGrafcetMultipleOutputsElement : IGrafcetElement
    {
        /// <summary>
        /// To elements
        /// </summary>
        new ObservableCollection<IGrafcetElement> To { get; }

    }

    /// <summary>
    /// Grafcet an element as input interface
    /// </summary>
    public interface IGrafcetSingleInputElement : IGrafcetElement
    {
        /// <summary>
        /// From element
        /// </summary>
        new IGrafcetElement From { get; set; }
    }

    /// <summary>
    /// Grafcet an element as ouput interface
    /// </summary>
    public interface IGrafcetSingleOutputElement : IGrafcetElement
    {
         /// <summary>
        /// To element
        /// </summary>
        new IGrafcetElement To { get; set; }
    }
}
