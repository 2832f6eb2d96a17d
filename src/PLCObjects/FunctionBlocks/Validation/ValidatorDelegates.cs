/*
 * Validator signature: it takes a block, a parameter and a value, and returns a bool plus an out
 * list of errors.
 */
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Validation
{
    public delegate bool FbParameterContextualValidationDelegate(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, object value, out List<string> errors);
}
