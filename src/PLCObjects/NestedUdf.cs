using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// Defines all nested udf instances of a udf
    /// </summary>
    public class NestedUdf
    {
        #region Attribute
        /// <summary>
        /// The nested function is held by reference and may be null when built by the parameterless
        /// constructor.
        /// </summary>
        private UserFunctionPou _userFunctionPou;
        private int _insertionOrder;
        #endregion

        #region Properties

        /// <summary>
        /// Nested Udf instance in udf
        /// </summary>
        public virtual UserFunctionPou UserFunctionPou
        {
            get { return _userFunctionPou; }
            set
            {
                // This is a reference comparison, so reassigning the same instance is a no-op.
                if (_userFunctionPou != value)
                {
                    _userFunctionPou = value;
                }
            }
        }

        /// <summary>
        /// Insertion order is the position where the nested udf instance is inserted in the parent udf rung
        /// </summary>
        public int InsertionOrder
        {
            get { return _insertionOrder; }
            set
            {
                // The position is stored without range checks; keeping sibling orders distinct is
                // left to the caller.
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
        public NestedUdf()
        {
        }

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public NestedUdf(UserFunctionPou userFunctionPou, int insertionOrder)
        {
            // Stored as passed, with no null check on the function.
            _userFunctionPou = userFunctionPou;
            _insertionOrder = insertionOrder;
        }
        #endregion
    }
}
