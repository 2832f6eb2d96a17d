/*
 * Decides whether a PLC address or a symbol exists in the loaded project and, for addresses,
 * whether the object behind it currently has memory allocated. ContainsAddress splits composite
 * forms (bit extraction with ":X", ranges with ":" and bracketed container/member pairs) into
 * simpler addresses and calls itself on each part. A plain address is then looked up in the
 * _addresses dictionary or the upper-cased _functionBlockExtensions set, rejected if its function
 * block type is turned off in the software configuration, and finally given an allocation result
 * from its type's allocation mode. ContainsSymbol resolves names through _symbols and hands
 * composite symbols back to ContainsAddress.
 */
using System;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using Timer = JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.TimerTM;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;


namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    public partial class PlcObjects : IDisposable
    {
        /// <summary>
        /// Check that the address is contained in the project.
        /// Allowed addresses :
        /// ID.MEMORY BIT,
        /// ID.MEMORY WORD,
        /// ID.DOUBLE WORD
        /// ID.FLOATING WORD
        /// ID.EXPRESSION BITS,
        /// ID.EXPRESSION WORD,
        /// ID.EXPRESSION DOUBLE WORD
        /// ID.EXPRESSION FLOATING WORD
        /// ID.CONSTANT WORD,
        /// ID.CONSTANT DOUBLE WORD,
        /// ID.CONSTANT FLOATING WORD,
        /// ID.TIMER FUNCTION BLOCK
        /// ID.COUNTER FUNCTION BLOCK
        /// ID.REGISTER FUNCTION BLOCK
        /// ID.DRUM CONTROLLER FUNCTION BLOCK
        /// ID.SHIFT BIT REGISTER FUNCTION BLOCK
        /// ID.STEP COUNTER FUNCTION BLOCK
        /// ID.Symbol
        /// ID.Symbol.EXPRESSION
        /// ID.[ContainerId].[SubOrMemberId]
        /// ID.USER DEFINE FUNCTION BLOCK
        /// </summary>
        /// <param name="address">Address to check.</param>
        /// <param name="isAllocated">If object is allocated.</param>
        /// <returns>True if contained, otherwise false.</returns>
        public bool ContainsAddress(string address, out bool isAllocated)
        {
            // isAllocated starts as true, so every path that never sets it (an address found only
            // through the extensions, an automatic allocation while offline, or an object
            // GetPlcObject does not return as the expected type) reports the address as allocated.
            isAllocated = true;

            // Expression bits for library operands
            if (address.Contains(":X"))
            {
                // Splitting "A:X3" gives ["A", "3"]. If there is more than one ":X" or the text
                // after it is not an integer, this block does nothing and control falls to the
                // general lookup below with the full address.
                string[] splitAddressAndExpression = address.Split(new[] { ":X" }, StringSplitOptions.None);
                int expressionIndex;
                if (splitAddressAndExpression.Length == 2 && int.TryParse(splitAddressAndExpression[1], out expressionIndex))
                {
                    string operandAddress = splitAddressAndExpression[0];
                    // The recursive call validates the operand on its own and overwrites
                    // isAllocated with that operand's allocation result, which is then kept for
                    // the bit-extraction form.
                    if (ContainsAddress(operandAddress, out isAllocated))
                    {
                        // The bit index must fit the operand width: below WordBitsCount for a
                        // word, below 32 for double and float operands. For example ":X31" on a
                        // double word passes while ":X32" fails. When the bound test fails, the
                        // code still tries the user-defined block case and then the general
                        // lookup.
                        if (_addresses.ContainsKey(operandAddress))
                        {
                            // check FB or Operand here
                            if ((address.Contains("W") && expressionIndex < WordBitsCount) || (address.Contains("D") && expressionIndex < 32) || (address.Contains("F") && expressionIndex < 32))
                            {
                                return true;
                            }
                        }

                        // A bit of a user-defined function block instance is accepted only when
                        // the operand's upper-cased address is listed in _functionBlockExtensions.
                        if (GetPlcObject(operandAddress, false, true) is UserDefineFunctionBlock)
                        {
                            return _functionBlockExtensions.Contains(operandAddress.ToUpperInvariant());
                        }
                    }
                }
            }
            // Expression for libraries operands and addresses to Arrays
            else if (address.Contains(":"))
            {
                // ":X" was tested first, so here the colon starts a count. "A:5" splits into ["A",
                // "5"]. Every path in this branch returns, so these addresses never reach the
                // general lookup.
                string[] splitAddressAndExpression = address.Split(':');
                int expressionIndex;
                if (splitAddressAndExpression.Length == 2 && int.TryParse(splitAddressAndExpression[1], out expressionIndex))
                {
                    string addressWithExpression = splitAddressAndExpression[0];

                    // Expression Arrays
                    if (!ContainsAddress(addressWithExpression, out isAllocated))
                    {
                        // The range is rejected as soon as its first element is not in the
                        // project. isAllocated then carries the first element's result.
                        return false;
                    }
                    else
                    {
                        // Split between operand type and its index
                        string operandMask = AddressParser.ItsOperandMask(addressWithExpression);
                        // addressIndex receives the numeric index of the first element. How it is
                        // extracted depends on which of the three address kinds below matches.
                        int addressIndex;

                        // Special for Io address for each bit scanner addressing
                        if (AddressParser.IsTheAddressAnIo(operandMask) && AddressParser.ExtractLastIndexFromVariable(addressWithExpression, out addressIndex))
                        {
                            // For IO addresses only the number after the last '.' changes. An
                            // address ending ".2" with a count of 3 gives lastIndex 2 + 3 - 1 = 4,
                            // and the address with ".4" in place of ".2" is checked.
                            var lastIndex = addressIndex + expressionIndex - 1;
                            var lastExpressionItemAddress = addressWithExpression.Substring(0, addressWithExpression.LastIndexOf('.') + 1) + lastIndex;

                            // Only the first and last elements are checked. If both exist, the
                            // range is accepted, and isAllocated reflects the last element.
                            if (!ContainsAddress(lastExpressionItemAddress, out isAllocated))
                            {
                                return false;
                            }
                        }
                        // Special for Io scanner address for each bit scanner addressing
                        else if (AddressParser.IsTheAddressIoScanner(operandMask) && AddressParser.ExtractIndexFromVariable(addressWithExpression, 2, out addressIndex))
                        {
                            // The same first-plus-count-minus-one rule applies to IO scanner
                            // addresses, but the start index comes from ExtractIndexFromVariable
                            // called with 2, and the result replaces the text after the last '.'.
                            var lastIndex = addressIndex + expressionIndex - 1;
                            var lastExpressionItemAddress = addressWithExpression.Substring(0, addressWithExpression.LastIndexOf('.') + 1) + lastIndex;

                            if (!ContainsAddress(lastExpressionItemAddress, out isAllocated))
                            {
                                return false;
                            }
                        }
                        // Basic address and local variable
                        else if (AddressParser.ExtractIndexFromVariable(addressWithExpression, out addressIndex))
                        {
                            // Double-width operands take two index slots each, so the step is 2.
                            // For a start index of 10 and a count of 3, the last double element is
                            // 10 + 2 × 2 = 14, while a single-width operand gives 10 + 3 - 1 = 12.
                            // The last address is rebuilt as the operand mask followed by that
                            // number.
                            var lastIndex = AddressParser.IsTheAddressDouble(operandMask) ? addressIndex + 2 * (expressionIndex - 1) : addressIndex + expressionIndex - 1;
                            var lastExpressionItemAddress = operandMask + lastIndex;

                            if (!ContainsAddress(lastExpressionItemAddress, out isAllocated))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // When no index can be read from the first element, the range cannot
                            // be resolved and is rejected.
                            return false;
                        }

                        // Valid Index
                        return true;
                    }
                }
                else
                {
                    // The ":" form needs exactly one colon followed by an integer count. "A:B" or
                    // "A:1:2" is rejected here.
                    return false;
                }
            }
            // Address to Arrays
            else if (address.Contains("[") && address.Contains("]"))
            {
                // Splitting "A[B]" on both brackets with empty entries removed gives ["A", "B"],
                // the container and the member. Any other number of parts skips this block and
                // goes on to the general lookup with the whole text.
                var splitAddressToArrays = address.Split(new[] { "[", "]" }, StringSplitOptions.RemoveEmptyEntries);
                if (splitAddressToArrays.Length == 2)
                {
                    bool isSubAllocated;
                    bool isMemberAllocated;
                    // Both parts are checked recursively, each with its own allocation flag, so
                    // neither call overwrites the other's result.
                    var isSubAddressContainArray = ContainsAddress(splitAddressToArrays[0], out isSubAllocated);
                    var isMemberAddressContainArray = ContainsAddress(splitAddressToArrays[1], out isMemberAllocated);
                    // Check that address is containted
                    var result = isSubAddressContainArray && isMemberAddressContainArray &&
                                 _addresses.ContainsKey(splitAddressToArrays[0]) && _addresses.ContainsKey(splitAddressToArrays[1]);
                    // The pair counts as allocated only if both parts are. The pair is contained
                    // only if each part also has its own entry in _addresses, so a part known only
                    // through the extensions set is not enough.
                    isAllocated = isSubAllocated && isMemberAllocated;
                    return result;
                }
            }
            
            // An empty or null address is never contained. _addresses is queried with the address
            // as given, while the extensions set is queried in upper case.
            var isContain = !string.IsNullOrEmpty(address) &&
                            (this._addresses.ContainsKey(address) || this._functionBlockExtensions.Contains(address.ToUpperInvariant()));
            if (!isContain)
            {
                return false;
            }

            //We have to check that the address's type is not disable in device
            if (_addresses.ContainsKey(address))
            {
                // Only entries of _addresses can be switched off by the device configuration.
                // Addresses matched only through the extensions set skip this check.
                var item = _addresses[address];
                var elements = item as TemplateFunctionBlock;
                // For each built-in function block type, a null allocation entry in the software
                // configuration means that type is turned off, so its addresses count as absent.
                if (elements != null)
                {
                    var e = elements;
                    if (e.Type == ProgramElementTypes.Timer)
                    {
                        if (_project.SoftwareConfiguration.TimersMemoryAllocation == null)
                            return false;
                    }
                    else if (e.Type == ProgramElementTypes.Counter)
                    {
                        if (_project.SoftwareConfiguration.CountersMemoryAllocation == null)
                            return false;
                    }
                    else if (e.Type == ProgramElementTypes.Register)
                    {
                        if (_project.SoftwareConfiguration.RegistersMemoryAllocation == null)
                            return false;
                    }
                    else if (e.Type == ProgramElementTypes.Drum)
                    {
                        if (_project.SoftwareConfiguration.DrumsMemoryAllocation == null)
                            return false;
                    }
                    else if (e.Type == ProgramElementTypes.ShiftBitRegister)
                    {
                        if (_project.SoftwareConfiguration.SbrsMemoryAllocation == null)
                            return false;
                    }
                    else if (e.Type == ProgramElementTypes.StepCounter)
                    {
                        if (_project.SoftwareConfiguration.ScsMemoryAllocation == null)
                            return false;
                    }
                    else if (e.Type == ProgramElementTypes.ScheduleBlock)
                    {
                        if (_project.SoftwareConfiguration.SchsMemoryAllocation == null)
                            return false;
                    }
                    else
                    {
                        // Any other template function block type counts as present only if the
                        // configuration's FunctionBlocks list holds an entry with the same program
                        // element type.
                        if (!_project.SoftwareConfiguration.FunctionBlocks.Any(p => p.ProgramElementType == e.Type))
                            return false;
                    }
                }
            }


            // Following operand are not an instruction or a micro instruction, it is a real address
            
            // Memory bit
            if (AddressParser.MemoryBit.IsMatch(address))
            {
                // From here on, the first matching address pattern decides the allocation rule,
                // and each branch only adjusts isAllocated. If GetPlcObject does not return a
                // MemoryBit, the default of true stays.
                var instruction = this.GetPlcObject(address, false, true) as MemoryBit;

                if (instruction != null)
                {
                    // In manual mode, the configured ForcedCount is the number of allocated
                    // objects. With ForcedCount 100, index 99 is allocated and index 100 is not.
                    if (_project.SoftwareConfiguration.MemoryBitsMemoryAllocation.Allocation == AllocationModeEnum.Manual)
                    {
                        isAllocated = instruction.Index < _project.SoftwareConfiguration.MemoryBitsMemoryAllocation.ForcedCount;
                    }
                    else if (_project.SoftwareConfiguration.MemoryBitsMemoryAllocation.Allocation == AllocationModeEnum.Automatic && _applicationContext != null && _applicationContext.IsConnected)
                    {
                        if (_lastAllocatedBasePlcObjects.ContainsKey(typeof(MemoryBit)))
                        {
                            // _lastAllocatedBasePlcObjects holds the last allocated index per
                            // object type, so the comparison is inclusive. A type missing from
                            // that map has nothing allocated.
                            isAllocated = instruction.Index <= _lastAllocatedBasePlcObjects[typeof(MemoryBit)];
                        }
                        else
                        {
                            isAllocated = false;
                        }
                    }

                }
            }
            // Memory word
            else if (AddressParser.MemoryWord.IsMatch(address))
            {
                // Memory words follow the memory bit rules, using the memory word allocation
                // settings.
                var instruction = this.GetPlcObject(address, false, true) as MemoryWord;

                if (instruction != null)
                {
                    if (_project.SoftwareConfiguration.MemoryWordsMemoryAllocation.Allocation == AllocationModeEnum.Manual)
                    {
                        isAllocated = instruction.Index < _project.SoftwareConfiguration.MemoryWordsMemoryAllocation.ForcedCount;
                    }
                    else if (_project.SoftwareConfiguration.MemoryWordsMemoryAllocation.Allocation == AllocationModeEnum.Automatic && _applicationContext != null && _applicationContext.IsConnected)
                    {
                        if (_lastAllocatedBasePlcObjects.ContainsKey(typeof(MemoryWord)))
                        {
                            isAllocated = instruction.Index <= _lastAllocatedBasePlcObjects[typeof(MemoryWord)];

                        }
                        else if (instruction.Index == 0)
                        {
                            isAllocated = true;
                        }
                        else
                        {
                            isAllocated = false;
                        }
                    }
                }
            }
            // Memory double word
            else if (AddressParser.MemoryDoubleWord.IsMatch(address))
            {
                var instruction = this.GetPlcObject(address, false, true) as MemoryDoubleWord;

                if (instruction != null)
                {
                    // Double words share the memory word allocation settings.
                    if (_project.SoftwareConfiguration.MemoryWordsMemoryAllocation.Allocation == AllocationModeEnum.Manual)
                    {
                        // A double word occupies its index and the next one, so both must fall
                        // below ForcedCount. With ForcedCount 10, index 8 is allocated (9 < 10)
                        // but index 9 is not (10 < 10 fails).
                        isAllocated = instruction.Index + 1 < _project.SoftwareConfiguration.MemoryWordsMemoryAllocation.ForcedCount;
                    }
                    else if (_project.SoftwareConfiguration.MemoryWordsMemoryAllocation.Allocation == AllocationModeEnum.Automatic && _applicationContext != null && _applicationContext.IsConnected)
                    {
                        if (_lastAllocatedBasePlcObjects.ContainsKey(typeof(MemoryDoubleWord)))
                        {
                            // Online, the last index comes from the entry recorded for the double
                            // word type itself, not from the memory word entry.
                            isAllocated = instruction.Index <= _lastAllocatedBasePlcObjects[typeof(MemoryDoubleWord)];
                        }
                        else
                        {
                            isAllocated = false;
                        }
                    }
                }
            }
            // Memory float word
            else if (AddressParser.MemoryFloatWord.IsMatch(address))
            {
                // Floating words also use the memory word settings and, like double words, need
                // their index plus one to be below ForcedCount in manual mode.
                var instruction = this.GetPlcObject(address, false, true) as MemoryFloat;

                if (instruction != null)
                {
                    if (_project.SoftwareConfiguration.MemoryWordsMemoryAllocation.Allocation == AllocationModeEnum.Manual)
                    {
                        isAllocated = instruction.Index + 1 < _project.SoftwareConfiguration.MemoryWordsMemoryAllocation.ForcedCount;
                    }
                    else if (_project.SoftwareConfiguration.MemoryWordsMemoryAllocation.Allocation == AllocationModeEnum.Automatic && _applicationContext != null && _applicationContext.IsConnected)
                    {
                        if (_lastAllocatedBasePlcObjects.ContainsKey(typeof(MemoryFloat)))
                        {
                            // The inclusive comparison against the last index recorded for the
                            // float type mirrors the double word branch.
                            isAllocated = instruction.Index <= _lastAllocatedBasePlcObjects[typeof(MemoryFloat)];
                        }
                        else
                        {
                            isAllocated = false;
                        }
                    }
                }
            }
            // Constant word
            else if (AddressParser.ConstantWord.IsMatch(address))
            {
                // Constant words use their own allocation settings with the same manual and online
                // rules as memory words, but with no special case for index 0.
                var instruction = this.GetPlcObject(address, false, true) as ConstantWord;

                if (instruction != null)
                {
                    if (_project.SoftwareConfiguration.ConstantWordsMemoryAllocation.Allocation == AllocationModeEnum.Manual)
                    {
                        isAllocated = instruction.Index < _project.SoftwareConfiguration.ConstantWordsMemoryAllocation.ForcedCount;
                    }
                    else if (_project.SoftwareConfiguration.ConstantWordsMemoryAllocation.Allocation == AllocationModeEnum.Automatic && _applicationContext != null && _applicationContext.IsConnected)
                    {
                        if (_lastAllocatedBasePlcObjects.ContainsKey(typeof(ConstantWord)))
                        {
                            isAllocated = instruction.Index <= _lastAllocatedBasePlcObjects[typeof(ConstantWord)];
                        }
                        else
                        {
                            isAllocated = false;
                        }
                    }
                }
            }
            // Constant double word
            else if (AddressParser.ConstantDoubleWord.IsMatch(address))
            {
                // Constant double words draw on the constant word settings. In manual mode they
                // need their index plus one below ForcedCount because they span two slots.
                var instruction = this.GetPlcObject(address, false, true) as ConstantDoubleWord;

                if (instruction != null)
                {
                    if (_project.SoftwareConfiguration.ConstantWordsMemoryAllocation.Allocation == AllocationModeEnum.Manual)
                    {
                        isAllocated = instruction.Index + 1 < _project.SoftwareConfiguration.ConstantWordsMemoryAllocation.ForcedCount;
                    }
                    else if (_project.SoftwareConfiguration.ConstantWordsMemoryAllocation.Allocation == AllocationModeEnum.Automatic && _applicationContext != null && _applicationContext.IsConnected)
                    {
                        if (_lastAllocatedBasePlcObjects.ContainsKey(typeof(ConstantDoubleWord)))
                        {
                            isAllocated = instruction.Index <= _lastAllocatedBasePlcObjects[typeof(ConstantDoubleWord)];
                        }
                        else
                        {
                            isAllocated = false;
                        }
                    }
                }
            }
            // Constant float word
            else if (AddressParser.ConstantFloatWord.IsMatch(address))
            {
                // Constant floats follow the constant double word rules, including the two-slot
                // check against ForcedCount.
                var instruction = this.GetPlcObject(address, false, true) as ConstantFloat;

                if (instruction != null)
                {
                    if (_project.SoftwareConfiguration.ConstantWordsMemoryAllocation.Allocation == AllocationModeEnum.Manual)
                    {
                        isAllocated = instruction.Index + 1 < _project.SoftwareConfiguration.ConstantWordsMemoryAllocation.ForcedCount;
                    }
                    else if (_project.SoftwareConfiguration.ConstantWordsMemoryAllocation.Allocation == AllocationModeEnum.Automatic && _applicationContext != null && _applicationContext.IsConnected)
                    {
                        if (_lastAllocatedBasePlcObjects.ContainsKey(typeof(ConstantFloat)))
                        {
                            isAllocated = instruction.Index <= _lastAllocatedBasePlcObjects[typeof(ConstantFloat)];
                        }
                        else
                        {
                            isAllocated = false;
                        }
                    }
                }
            }
            // Timer
            else if (AddressParser.TimerFunctionBlock.IsMatch(address))
            {
                // Timer allocation is read from the timer settings. Manual mode compares the index
                // with ForcedCount, and online automatic mode compares it with the last recorded
                // timer index.
                var instruction = this.GetPlcObject(address, false, true) as Timer;

                if (instruction != null)
                {
                    if (_project.SoftwareConfiguration.TimersMemoryAllocation.Allocation == AllocationModeEnum.Manual)
                    {
                        isAllocated = instruction.Index < _project.SoftwareConfiguration.TimersMemoryAllocation.ForcedCount;
                    }
                    else if (_project.SoftwareConfiguration.TimersMemoryAllocation.Allocation == AllocationModeEnum.Automatic && _applicationContext != null && _applicationContext.IsConnected)
                    {
                        if (_lastAllocatedBasePlcObjects.ContainsKey(typeof(Timer)))
                        {
                            isAllocated = instruction.Index <= _lastAllocatedBasePlcObjects[typeof(Timer)];
                        }
                        else
                        {
                            isAllocated = false;
                        }
                    }
                }
            }
            // Counter
            else if (AddressParser.CounterFunctionBlock.IsMatch(address))
            {
                // Counters apply the same two rules against the counter allocation settings and
                // the last recorded counter index.
                var instruction = this.GetPlcObject(address, false, true) as Counter;

                if (instruction != null)
                {
                    if (_project.SoftwareConfiguration.CountersMemoryAllocation.Allocation == AllocationModeEnum.Manual)
                    {
                        isAllocated = instruction.Index < _project.SoftwareConfiguration.CountersMemoryAllocation.ForcedCount;
                    }
                    else if (_project.SoftwareConfiguration.CountersMemoryAllocation.Allocation == AllocationModeEnum.Automatic && _applicationContext != null && _applicationContext.IsConnected)
                    {
                        if (_lastAllocatedBasePlcObjects.ContainsKey(typeof(Counter)))
                        {
                            isAllocated = instruction.Index <= _lastAllocatedBasePlcObjects[typeof(Counter)];
                        }
                        else
                        {
                            isAllocated = false;
                        }
                    }
                }
            }
            // Register
            else if (AddressParser.LifoFifoRegisterFunctionBlock.IsMatch(address))
            {
                // Register addresses take their allocation from the register settings and the last
                // recorded register index.
                var instruction = this.GetPlcObject(address, false, true) as Register;

                if (instruction != null)
                {
                    if (_project.SoftwareConfiguration.RegistersMemoryAllocation.Allocation == AllocationModeEnum.Manual)
                    {
                        isAllocated = instruction.Index < _project.SoftwareConfiguration.RegistersMemoryAllocation.ForcedCount;
                    }
                    else if (_project.SoftwareConfiguration.RegistersMemoryAllocation.Allocation == AllocationModeEnum.Automatic && _applicationContext != null && _applicationContext.IsConnected)
                    {
                        if (_lastAllocatedBasePlcObjects.ContainsKey(typeof(Register)))
                        {
                            isAllocated = instruction.Index <= _lastAllocatedBasePlcObjects[typeof(Register)];
                        }
                        else
                        {
                            isAllocated = false;
                        }
                    }
                }
            }
            // Drum
            else if (AddressParser.DrumControllerFunctionBlock.IsMatch(address))
            {
                // Drum addresses take their allocation from the drum settings and the last
                // recorded drum index.
                var instruction = this.GetPlcObject(address, false, true) as Drum;

                if (instruction != null)
                {
                    if (_project.SoftwareConfiguration.DrumsMemoryAllocation.Allocation == AllocationModeEnum.Manual)
                    {
                        isAllocated = instruction.Index < _project.SoftwareConfiguration.DrumsMemoryAllocation.ForcedCount;
                    }
                    else if (_project.SoftwareConfiguration.DrumsMemoryAllocation.Allocation == AllocationModeEnum.Automatic && _applicationContext != null && _applicationContext.IsConnected)
                    {
                        if (_lastAllocatedBasePlcObjects.ContainsKey(typeof(Drum)))
                        {
                            isAllocated = instruction.Index <= _lastAllocatedBasePlcObjects[typeof(Drum)];
                        }
                        else
                        {
                            isAllocated = false;
                        }
                    }
                }
            }
            // Shift bit register
            else if (AddressParser.ShiftBitRegisterFunctionBlock.IsMatch(address))
            {
                // Shift bit register addresses use SbrsMemoryAllocation and the last recorded
                // index for their type.
                var instruction = this.GetPlcObject(address, false, true) as ShiftBitRegister;

                if (instruction != null)
                {
                    if (_project.SoftwareConfiguration.SbrsMemoryAllocation.Allocation == AllocationModeEnum.Manual)
                    {
                        isAllocated = instruction.Index < _project.SoftwareConfiguration.SbrsMemoryAllocation.ForcedCount;
                    }
                    else if (_project.SoftwareConfiguration.SbrsMemoryAllocation.Allocation == AllocationModeEnum.Automatic && _applicationContext != null && _applicationContext.IsConnected)
                    {
                        if (_lastAllocatedBasePlcObjects.ContainsKey(typeof(ShiftBitRegister)))
                        {
                            isAllocated = instruction.Index <= _lastAllocatedBasePlcObjects[typeof(ShiftBitRegister)];
                        }
                        else
                        {
                            isAllocated = false;
                        }
                    }
                }
            }
            // Step counter
            else if (AddressParser.StepCounterFunctionBlock.IsMatch(address))
            {
                // Step counter addresses use ScsMemoryAllocation and the last recorded index for
                // their type.
                var instruction = this.GetPlcObject(address, false, true) as StepCounter;

                if (instruction != null)
                {
                    if (_project.SoftwareConfiguration.ScsMemoryAllocation.Allocation == AllocationModeEnum.Manual)
                    {
                        isAllocated = instruction.Index < _project.SoftwareConfiguration.ScsMemoryAllocation.ForcedCount;
                    }
                    else if (_project.SoftwareConfiguration.ScsMemoryAllocation.Allocation == AllocationModeEnum.Automatic && _applicationContext != null && _applicationContext.IsConnected)
                    {
                        if (_lastAllocatedBasePlcObjects.ContainsKey(typeof(StepCounter)))
                        {
                            isAllocated = instruction.Index <= _lastAllocatedBasePlcObjects[typeof(StepCounter)];
                        }
                        else
                        {
                            isAllocated = false;
                        }
                    }
                }
            }
            // Grafcet step
            else if (AddressParser.GrafcetStep.IsMatch(address))
            {
                int addressIndex;
                // Grafcet steps start as not allocated. If no index can be read, the method falls
                // through to the final return with the address still reported as contained.
                isAllocated = false;
                if (AddressParser.ExtractIndexFromVariable(address, out addressIndex))
                {
                    // Step indexes in the configuration are one lower than the number in the
                    // address. An address index of 3 matches the step whose Index is 2, and an
                    // address with no matching step is rejected.
                    var grafcetStep = this._project.SoftwareConfiguration.GrafcetSteps.FirstOrDefault(g => g.Index + 1 == addressIndex);
                    if (grafcetStep == null)
                    {
                        return false;
                    }

                    //Only define steps are allocated.
                    if (grafcetStep.Defined)
                    {
                        // Only a defined step is allocated. An undefined step still counts as
                        // contained.
                        isAllocated = true;
                    }
                    return true;

                }
            }
            else if (AddressParser.UserDefineFunctionBlockRegex != null && AddressParser.UserDefineFunctionBlockRegex.IsMatch(address))
            {
                // The regex may be null, and then this branch is skipped. Online, the block's own
                // IsAllocatedOnline flag decides, and if the object is not a
                // UserDefineFunctionBlock the default stays. Offline, the instance always counts
                // as allocated.
                if (_applicationContext != null && _applicationContext.IsConnected)
                {
                    var instruction = this.GetPlcObject(address, false, true) as UserDefineFunctionBlock;

                    if (instruction != null)
                    {
                        isAllocated = instruction.IsAllocatedOnline;
                    }
                }
                else
                {
                    isAllocated = true;
                }
            }
            else if (AddressParser.LocalFunctionBlockRegex != null && AddressParser.LocalFunctionBlockRegex.IsMatch(address))
            {
                // Local function block instances count as allocated both offline and online.
                // Online, the flag is set only when GetPlcObject returns an InstanceFunctionBlock,
                // but the default is already true.
                if (_applicationContext != null && _applicationContext.IsConnected)
                {
                    var instruction = this.GetPlcObject(address, false, true) as InstanceFunctionBlock;

                    if (instruction != null)
                    {
                        isAllocated = true;
                    }
                }
                else
                {
                    isAllocated = true;
                }
            }

            // Every address that got past the lookup and the configuration checks is contained.
            // Only its allocation flag differs from branch to branch.
            return (true);
        }

        /// <summary>
        /// Checks that symbol is defined in the project.
        /// </summary>
        /// <param name="symbol">Symbol name.</param>
        /// <returns>True if symbol is contained, otherwise false.</returns>
        public bool ContainsSymbol(string symbol)
        {
            // A null or empty symbol skips every test and returns false.
            if (!string.IsNullOrEmpty(symbol))
            {
                // An exact key in _symbols is enough. The composite forms below are tried only
                // when that lookup fails.
                if (this._symbols.ContainsKey(symbol))
                {
                    return true;
                }

                // Expression bits for library operands
                if (symbol.Contains(":X"))
                {
                    // "S:X3" is split into the symbol and the bit number. Only the symbol part is
                    // checked, so the bit number is neither parsed nor bounds-checked here.
                    string[] splitSymbolAndExpression = symbol.Split(new[] { ":X" }, StringSplitOptions.None);
                    if (splitSymbolAndExpression.Length == 2)
                    {
                        return ContainsSymbol(splitSymbolAndExpression[0]);
                    }
                }
                // Member of Function Block instance
                else if (symbol.Contains("."))
                {
                    // Only a single dot is handled. "a.b.c" gives three parts and returns false.
                    string[] intanceMemberSplit = symbol.Split(new[] { "." }, StringSplitOptions.None);
                    if (intanceMemberSplit.Length == 2)
                    {
                        string instanceName = intanceMemberSplit[0];
                        string memberName = intanceMemberSplit[1];
                        if (this._symbols.ContainsKey(instanceName))
                        {
                            // A member is checked through the first address bound to the instance
                            // symbol, written as address.member in upper case, against the
                            // function block extensions.
                            return this._functionBlockExtensions.Contains(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this._symbols[instanceName].FirstOrDefault(), memberName).ToUpperInvariant());
                        }
                    }
                }
                // Expression Bit and sub array and member address
                else if (symbol.Contains(":"))
                {
                    // Empty entries are dropped, so "S:" yields one part and falls through to
                    // false.
                    string[] splitSub = symbol.Split(new[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                    bool isAllocated;
                    if (splitSub.Length == 2)
                    {
                        // The part before the colon must be a known symbol, and the address that
                        // GetAddress returns for the whole symbol must then pass ContainsAddress.
                        // Its allocation result is discarded.
                        return _symbols.ContainsKey(splitSub[0]) && ContainsAddress(GetAddress(symbol), out isAllocated);
                    }
                }
                else if (symbol.Contains("[") && symbol.Contains("]"))
                {
                    // "A[B]" splits into ["A", "B"]. Any other shape returns false.
                    string[] splitAddResult = symbol.Split(new[] { "[", "]" }, StringSplitOptions.RemoveEmptyEntries);
                    if (splitAddResult.Length == 2)
                    {
                        // Only one side of the bracket pair needs to be a known symbol. A side
                        // containing '%' is not looked up as a symbol.
                        return (!splitAddResult[0].Contains("%") && _symbols.ContainsKey(splitAddResult[0])) ||
                               (!splitAddResult[1].Contains("%") && _symbols.ContainsKey(splitAddResult[1]));
                    }
                }
            }

            return false;
        }
    }
}
