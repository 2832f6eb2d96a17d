/*
 * Pairs a memory object with a text naming the function block parameters that use it, computed
 * once in the constructor. For example, parameters whose visible names are IndexData and Quantity
 * give "{IndexData, Quantity}".
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    internal class MemoryObjectUsedByFbCom : IConsumedMemoryObjectDescription
    {
        public MemoryObjectUsedByFbCom(BasePlcObject memoryObject, IFunctionBlockParameterElement[] relatedParameters)
        {
            MemoryObject = memoryObject;
            UsageDetails = BuildUsageDetails(relatedParameters);
        }

        private string BuildUsageDetails(IFunctionBlockParameterElement[] relatedParameters)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("{");

            foreach (IFunctionBlockParameterElement parameter in relatedParameters)
            {
                builder.AppendFormat("{0}, ", parameter.VisibleName);
            }

            // Removes the trailing ", " left by the loop. This needs at least one parameter,
            // because with none the builder holds only "{" and Remove would get a negative start
            // index.
            builder.Remove(builder.Length - 2, 2);
            builder.Append("}");

            return builder.ToString();
        }

        public BasePlcObject MemoryObject
        {
            get; private set;
        }

        public string UsageDetails
        {
            get; private set;
        }
    }
}
