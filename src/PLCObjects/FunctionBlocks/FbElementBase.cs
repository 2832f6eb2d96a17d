/*
 * Abstract base for function block elements. It holds a kind, an id, a visible name and an element
 * type, and leaves to each subclass how Value is stored and how SetRuntimeValue applies a value at
 * runtime.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// This base class represents the function block elements : 
    ///     -Input 
    ///     -output  
    ///     -Parameter
    ///     -Data linkage
    /// </summary>
    [Serializable]
    public abstract class FbElementBase : IFunctionBlockElement 
    {
        protected FbElementBase()
        {
        }

        protected FbElementBase(KindOfFunctionBlockElement kindOfElement, string id)
        {
            this.KindOf = kindOfElement;
            this.Id = id;
        }


        /// <summary>
        /// KindOf and ElementType have protected setters and are excluded from XML, so after
        /// deserialization only subclass code can restore them.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public KindOfFunctionBlockElement KindOf { get; protected set; }

        public virtual string Id
        {
            get;
            set;
        }

        public virtual string VisibleName
        {
            get;
            set;
        }
        [System.Xml.Serialization.XmlIgnore]
        public System.Type ElementType { get; protected set; }
        [System.Xml.Serialization.XmlIgnore]
        public abstract object Value
        {
            get;
            set;
        }
        public abstract bool SetRuntimeValue(object value);

    }
}
