/*
 * Input pin of a function block. It stores a design-time Value, ignores runtime updates and
 * records whether it is the block's entry point.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    [Serializable]
    public class FbInputElement : FbElementBase, IFunctionBlockInputElement
    {
        /// <summary>
        /// Special constructor for serialization. SHOULD NOT BE USED OTHERWISE!
        /// </summary>
        private FbInputElement() : base(KindOfFunctionBlockElement.Input, null)
        {
        }

        /// <summary>
        /// The kind is always Input. visibleName is the shown label, and isEntryPoint is false
        /// unless the caller passes true.
        /// </summary>
        public FbInputElement(string id, string visibleName, bool isEntryPoint = false) : base(KindOfFunctionBlockElement.Input, id)
        {
            VisibleName = visibleName;
            IsEntryPoint = isEntryPoint;
        }

        public override object Value { get; set; }

        /// <summary>
        /// Always returns false and leaves Value untouched, so runtime data never changes an input.
        /// </summary>
        public override bool SetRuntimeValue(object value)
        {
            // not managed
            return false;
        }

        /// <summary>
        /// XmlIgnore keeps this out of XML, so XML serialization neither writes nor reads it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsEntryPoint { get; private set; }
    }
}
