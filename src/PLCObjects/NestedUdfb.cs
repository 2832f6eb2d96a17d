using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// Defines all nested udfb instances of a udfb
    /// </summary>
    public class NestedUdfb
    {
        #region Attribute
        /// <summary>
        /// The nested block is held by reference; this class does not copy or own it.
        /// </summary>
        private UserFunctionBlockPou _userFunctionBlockPou;
        private int _insertionOrder;

        #endregion

        #region Properties

        /// <summary>
        /// Nested Udfb instance in udfb
        /// </summary>
        public virtual UserFunctionBlockPou UserFunctionBlockPou
        {
            get { return _userFunctionBlockPou; }
            set
            {
                // A reference comparison, so assigning the same instance again does nothing.
                if (_userFunctionBlockPou != value)
                {
                    _userFunctionBlockPou = value;
                }
            }
        }

        /// <summary>
        /// Insertion order is the position where the nested udfb instance is inserted in the parent udfb FBD ladder
        /// </summary>
        public int InsertionOrder
        {
            get { return _insertionOrder; }
            set
            {
                // The order is only stored; this class does not check that it is unique or
                // non-negative among siblings.
                if (_insertionOrder != value)
                {
                    _insertionOrder = value;
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public NestedUdfb()
        {
        }

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public NestedUdfb(UserFunctionBlockPou userFunctionBlockPou, int insertionOrder)
        {
            // Both values are stored as passed; a null block is accepted.
            _userFunctionBlockPou = userFunctionBlockPou;
            _insertionOrder = insertionOrder;
        }
        #endregion
    }
}
