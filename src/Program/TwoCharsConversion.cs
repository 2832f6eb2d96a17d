/*
 * Pairs a string-to-string map of a converted expression with an instruction of type T. Both are
 * fixed at construction, but the dictionary is kept by reference, so later changes made through it
 * by the caller show in ConvertedExpression.
 */
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    public class TwoCharsConversion<T>
    {
        private readonly Dictionary<string, string> _convertedExpression;
        private readonly T _instruction;

        public Dictionary<string, string> ConvertedExpression
        {
            get { return _convertedExpression; }
        }

        public T Instruction
        {
            get { return _instruction; }
        }

        public TwoCharsConversion(Dictionary<string, string> convertedExpression, T instruction)
        {
            _convertedExpression = convertedExpression;
            _instruction = instruction;
        }
    }
}
