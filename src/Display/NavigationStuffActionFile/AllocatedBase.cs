using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// Base class of allocated keypad objects
    /// </summary>
    public class AllocatedBase : KP_Base
    {
        /// <summary>
        /// Allocated length
        /// </summary>
        public uint Length
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public AllocatedBase()
        {
        }

        /// <summary>
        /// Constructor with length
        /// </summary>
        /// <param name="length">allocated length</param>
        public AllocatedBase(uint length)
        {
            Length = length;
        }

        internal void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
        }

        public override string ToString()
        {
            return Length.ToString();
        }
    }
}
