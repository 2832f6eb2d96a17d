using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using UserFub = JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock.UserFunctionBlockPou;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// This class contains all loaded PLC objects and wraps collections.
    /// </summary>
    public partial class PlcObjects : IDisposable
    {
        /// <summary>
        /// Provides suggestion set of physical, variable and custom symbol addresses for Contact editor when entered address base
        /// </summary>
        /// <param name="addressBase">Address Base</param>
        /// <param name="isEdge">Boolean indicates whether the contact is edge or not</param>
        /// <returns>Address Suggestion Set</returns>
        /// <remarks>Address Base - address entered by user</remarks>
        public IEnumerable<string> GetContactAddressSuggestions(string addressBase, bool isEdge)
        {
            var suggestions = new List<string>();

            //This pass will handle only single and double bit addresses and those are sorted in code
            var upperInvariantAddressBase = addressBase.ToUpperInvariant();
            // Substring match, not prefix: "1" matches "%I0.1" and "%I0.10". Edge contacts are
            // limited to inputs and memory bits.
            suggestions.AddRange(_binaryInputs.Where(i => i.ToUpperInvariant().Contains(upperInvariantAddressBase)));
            suggestions.AddRange(_memoryBits.Where(mb => mb.ToUpperInvariant().Contains(upperInvariantAddressBase)));

            if (!isEdge)
            {
                suggestions.AddRange(_binaryOutputs.Where(o => o.ToUpperInvariant().Contains(upperInvariantAddressBase)));
                suggestions.AddRange(_grafcetSteps.Where(gs => gs.ToUpperInvariant().Contains(upperInvariantAddressBase)));
                var functionBlockAndNamedVariableAddSource = new Dictionary<string, List<string>>();             
                foreach(var fb in _functionBlockReadablePropertySuggestions.Where(f => f.ToUpperInvariant().Contains(upperInvariantAddressBase)))
                {
                    // Groups readable properties by their block, e.g. "%TM1.Q" and "%TM1.V" both
                    // go under "%TM1"; a name without '.' is its own key.
                    var fbAddress = fb.Contains(".")
                        ? fb.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries)[0]
                        : fb;
                    if (functionBlockAndNamedVariableAddSource.ContainsKey(fbAddress))
                    {
                        functionBlockAndNamedVariableAddSource[fbAddress].Add(fb);
                    }
                    else
                    {
                        functionBlockAndNamedVariableAddSource.Add(fbAddress, new List<string>{fb});
                    }
                }

                // Blocks are ordered by StringSorter and each block's properties by the same
                // sorter, so a block's properties stay together in the result.
                foreach (var item in functionBlockAndNamedVariableAddSource.OrderBy(a => a.Key, new CommonHelper.StringSorter()))
                {
                    // Always true, since the keys come from this dictionary.
                    if (functionBlockAndNamedVariableAddSource.ContainsKey(item.Key))
                    {
                        suggestions.AddRange(functionBlockAndNamedVariableAddSource[item.Key].OrderBy(a => a, new CommonHelper.StringSorter()));
                    }
                }

                // Word part of a bit-extraction input, e.g. "%MW3:X" gives "%MW3", and ":" gives
                // an empty part.
                var baseAddress = upperInvariantAddressBase.Contains(":")
                ? upperInvariantAddressBase.Split(new[] { ':' })[0]
                : upperInvariantAddressBase;
                // For bit extraction, user can enter base address as suggestions or whole address as suggestions based on his input
                if (_wordBitExtractionMainAddress.Contains(baseAddress) && _addresses.ContainsKey(baseAddress))
                {
                    var obj = _addresses[baseAddress] as IWordBitExtraction;
                    if (obj != null)
                    {
                        // StartsWith here is culture-sensitive and case-sensitive, unlike the
                        // Contains filters above.
                        suggestions.AddRange(obj.GetWordBitExtractionAddress.Where(ex => ex.StartsWith(upperInvariantAddressBase)));
                    }
                }                
            }

            // No de-duplication is done, so an address held in two collections is listed twice.
            return suggestions;
        }

        /// <summary>
        /// Provides suggestion set of physical, variable and custom symbol names for Contact editor when entered symbol base
        /// </summary>
        /// <param name="symbolBase">Symbol Base</param>
        /// <param name="isEdge">Boolean indicates whether the contact is edge or not</param>
        /// <returns>Address Suggestion Set</returns>
        /// <remarks>Symbol Base - symbol entered by user</remarks>
        public IEnumerable<string> GetContactSymbolSuggestions(string symbolBase, bool isEdge)
        {
            // Such list is needed to precisely select necessary items and put them in _symbolsSuggestions sorted in a proper order
            IList<string> specificSymbolsForSuggestionList = new List<string>();
            // For accurate preview of sorted symbols we put suggestion lists in _symbolsSuggestions
            var symbolToCompare = symbolBase.ToLowerInvariant();
            // Splitting on ':' keeps only the word part, e.g. "speed:x3" gives "speed", and ":"
            // gives an empty part.
            var baseSymbol = symbolToCompare.Contains(":")
                ? symbolToCompare.Split(new[] {':'})[0]
                : symbolToCompare;
            foreach (var symbol in _symbols)
            {
                // Only the first address of a symbol is checked; if the list is empty, address is
                // null and the Contains/ContainsKey lookups below depend on the collections
                // accepting null.
                var address = symbol.Value.FirstOrDefault(); // symbol.Value is an address list (%MD15, %MD16, ...) with the same symbol name
                var tempSymbol = symbol.Key;
                if (tempSymbol.ToLowerInvariant().StartsWith(baseSymbol))
                {
                    // Inputs and memory bits suit both normal and edge contacts; outputs and steps
                    // are added only for non-edge contacts.
                    if (_binaryInputs.Contains(address) || _memoryBits.Contains(address))
                    {
                        specificSymbolsForSuggestionList.Add(tempSymbol);
                    }
                    else if (!isEdge && (_binaryOutputs.Contains(address) || _grafcetSteps.Contains(address)))
                    {
                        specificSymbolsForSuggestionList.Add(tempSymbol);                         
                    }
                    else if (_addresses.ContainsKey(address))
                    {
                        var obj = _addresses[address];
                        // Other addresses are offered only when they are custom symbols.
                        if (obj is CustomSymbol)
                        {
                            specificSymbolsForSuggestionList.Add(tempSymbol);
                        }
                    }
                }

                // For bit extraction suggestion works the same way as above
                if (!tempSymbol.Equals(baseSymbol, StringComparison.InvariantCultureIgnoreCase) || !_wordBitExtractionMainAddress.Contains(address) || !_addresses.ContainsKey(address))
                { 
                    continue;
                }

                var obj1 = _addresses[address] as IWordBitExtraction;
                if (obj1 == null)
                {
                    continue;
                }

                foreach (var e in obj1.GetWordBitExtractionAddress)
                {
                   // Rewrites the extraction address with the symbol in place of the word address,
                   // e.g. "%MW3:X5" with symbol "speed" becomes "speed:X5". Replace changes every
                   // occurrence of the address in the string.
                   var value = e.Replace(address, tempSymbol);
                   // Compared with the original symbolBase, not the lowercased base, so an input
                   // of "speed:X" narrows the bits, while "speed" lists all of them.
                   if (value.StartsWith(symbolBase, StringComparison.InvariantCultureIgnoreCase))
                   {
                      specificSymbolsForSuggestionList.Add(value);
                   }
                }
            }

            return specificSymbolsForSuggestionList;
        }

        /// <summary>
        /// Provides suggestion set of physical, variable and custom symbol addresses for Coil editor when entered address base
        /// </summary>
        /// <param name="addressBase">Address Base</param>
        /// <param name="isSet">Boolean indicates whether the coil is set or not</param>
        /// <param name="isGrafcet">Boolean indicates whether the coil is grafcet or not</param>
        /// <returns>Address Suggestion Set</returns>
        /// <remarks>Address Base - address entered by user</remarks>
        public IEnumerable<string> GetCoilAddressSuggestions(string addressBase, bool isSet, bool isGrafcet)
        {
            var suggestions = new List<string>();

            var upperInvariantAddress = addressBase.ToUpperInvariant();
            if (!isGrafcet)
            {
                // All %Q and %QX addresses containing user input
                suggestions.AddRange(_binaryOutputs.Where(o => o.ToUpperInvariant().Contains(upperInvariantAddress)));
                suggestions.AddRange(_memoryBits.Where(mb => mb.ToUpperInvariant().Contains(upperInvariantAddress)));
                var baseAddress = upperInvariantAddress.Contains(":")
                ? upperInvariantAddress.Split(new[] { ':' })[0]
                : upperInvariantAddress;
                // For bit extraction, user can enter base address as suggestions or whole address as suggestions based on his input
                // IW not available as targets in coil.
                if (_wordBitExtractionMainAddress.Contains(baseAddress) && _addresses.ContainsKey(baseAddress) && !baseAddress.StartsWith("%IW", StringComparison.InvariantCultureIgnoreCase))
                {
                    var obj = _addresses[baseAddress] as IWordBitExtraction;
                    if (obj != null)
                    {
                        suggestions.AddRange(obj.GetWordBitExtractionAddress.Where(ex => ex.StartsWith(upperInvariantAddress)));
                    }
                }
            }
            // Steps are added for set coils even when not grafcet, so a set coil gets outputs,
            // memory bits and steps.
            if (isSet || isGrafcet)
            {
                suggestions.AddRange(_grafcetSteps.Where(gs => gs.ToUpperInvariant().Contains(upperInvariantAddress)));
            }
            return suggestions;
        }

        /// <summary>
        /// Provides suggestion set of physical, variable and custom symbol names for Coil editor when entered symbol base
        /// </summary>
        /// <param name="symbolBase">Symbol Base</param>
        /// <param name="isSet">Boolean indicates whether the coil is set or not</param>
        /// <param name="isGrafcet">Boolean indicates whether the coil is grafcet or not</param>
        /// <returns>Address Suggestion Set</returns>
        /// <remarks>Symbol Base - symbol entered by user</remarks>
        public IEnumerable<string> GetCoilSymbolSuggestions(string symbolBase, bool isSet, bool isGrafcet)
        {
            // Such list is needed to precisely select necessary items and put them in _symbolsSuggestions sorted in a proper order
            IList<string> specificSymbolsForSuggestionList = new List<string>();
            // For accurate preview of sorted symbols we perform sorting in coil editor myself and put suggestion lists in _symbolsSuggestions
            var symbolToCompare = symbolBase.ToLowerInvariant();
            var baseSymbol = symbolToCompare.Contains(":")
                ? symbolToCompare.Split(new[] { ':' })[0]
                : symbolToCompare;            
            foreach (var symbol in _symbols)
            {
                var address = symbol.Value.FirstOrDefault(); // symbol.Value is an address list (%MD15, %MD16, ...) with the same symbol name
                var tempSymbol = symbol.Key;
                // All %Q and %QX addresses containing user input
                if (tempSymbol.ToLowerInvariant().StartsWith(symbolToCompare))
                {
                    // Outputs and memory bits are offered for normal coils; steps are offered only
                    // to set or grafcet coils.
                    if (!isGrafcet && (_binaryOutputs.Contains(address) || _memoryBits.Contains(address)))
                    {
                        specificSymbolsForSuggestionList.Add(tempSymbol);
                    }
                    else if ((isGrafcet || isSet) && _grafcetSteps.Contains(address))
                    {
                        specificSymbolsForSuggestionList.Add(tempSymbol);                        
                    }
                }

                // For bit extraction suggestion works the same way as above
                // IW not available as targets in coil.
                if (!tempSymbol.Equals(baseSymbol, StringComparison.InvariantCultureIgnoreCase) || !_wordBitExtractionMainAddress.Contains(address) || !_addresses.ContainsKey(address) || address.StartsWith("%IW", StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                var obj = _addresses[address] as IWordBitExtraction;
                if (obj == null)
                {
                    continue;
                }

                foreach (var e in obj.GetWordBitExtractionAddress)
                {
                    // Same substitution as in the contact symbols, e.g. "%MW3:X5" becomes
                    // "speed:X5".
                    var value = e.Replace(address, tempSymbol);
                    if (value.StartsWith(symbolBase, StringComparison.InvariantCultureIgnoreCase))
                    {
                        specificSymbolsForSuggestionList.Add(value);
                    }
                }
            }

            return specificSymbolsForSuggestionList;
        }

        /// <summary>
        /// Provides suggestion set of function block addresses for pou editor when entered address base
        /// </summary>
        /// <param name="addressBase">Address Base</param>
        /// <param name="fbParentPou">Parent Pou</param>
        /// <param name="functionBlockType">ProgramElementTypes for pou</param>
        /// <param name="functionBlockName">Function Block name</param>
        /// <returns>Address Suggestion Set</returns>
        /// <remarks>Address Base - address entered by user</remarks>
        public IEnumerable<string> GetFunctionBlockAddressSuggestions(string addressBase, UserFub fbParentPou, 
                                                                      ProgramElementTypes functionBlockType, string functionBlockName = null)
        {
            var suggestions = new List<string>();
            // Returns situable template function block of Pou if available 
            // Edited template function block should not be used inside their program to avoid auto refresh issues.
            if (fbParentPou != null)
            {
                // Template blocks of the parent POU come first and are not filtered by
                // addressBase, so every template of the requested type is always listed.
                var templateFunctionBlockSuggestions = fbParentPou.TemplateFunctionBlocks.Where(x => x.Type == functionBlockType).
                    Select(x => x.TemplateAddress);
                suggestions.AddRange(templateFunctionBlockSuggestions);
            }

            // Returns other situable function block
            suggestions.AddRange(GetFunctionBlockAddressSuggestions(addressBase, functionBlockType, functionBlockName));
            return suggestions;
        }

        /// <summary>
        /// Provides suggestion set of function block addresses for pou editor when entered address base
        /// </summary>
        /// <param name="addressBase">Address Base</param>
        /// <param name="functionBlockType">Pou type</param>
        /// <param name="functionBlockName">Function Block name</param>
        /// <returns>Address Suggestion Set</returns>
        /// <remarks>Address Base - address entered by user</remarks>
        public IEnumerable<string> GetFunctionBlockAddressSuggestions(string addressBase, ProgramElementTypes functionBlockType,
                                                                      string functionBlockName = null)
        {
            var suggestions = new List<string>();         
            var upperInvariantAddress = addressBase.ToUpperInvariant();
            // Exact-type pass: an entry qualifies only if its address contains the input and its
            // IFunctionBlock.ProgramElementType equals the requested type. When anything matches,
            // the type switch below is skipped entirely.
            var suggestionSetWithExactFbType = _functionBlocks.Where(fbAddress => fbAddress.ToUpperInvariant().Contains(upperInvariantAddress) &&
                _addresses.ContainsKey(fbAddress) && (_addresses[fbAddress] is IFunctionBlock) 
                && ((IFunctionBlock)_addresses[fbAddress]).ProgramElementType == functionBlockType).Select(fbAddress => _addresses[fbAddress]);
            if (suggestionSetWithExactFbType.Any())
            {
                suggestions.AddRange(suggestionSetWithExactFbType.Select(item => item.Address));
            }
            else
            {
                // For each fb block type we check that corresponding function blocks are contained in the list 
                // and that the input matches these function blocks
                switch (functionBlockType)
                {
                    // These kinds have no addressable block, so an empty list is returned.
                    case ProgramElementTypes.Comparison:
                    case ProgramElementTypes.Operation:   
                    case ProgramElementTypes.Line:                    
                        break;
                    case ProgramElementTypes.Timer:
                        suggestions.AddRange(_functionBlocks.Where(o => o.ToUpperInvariant().Contains(upperInvariantAddress) && _addresses.ContainsKey(o) && _addresses[o] is TimerTM));
                        break;
                    case ProgramElementTypes.Register:
                        suggestions.AddRange(_functionBlocks.Where(o => o.ToUpperInvariant().Contains(upperInvariantAddress) && _addresses.ContainsKey(o) && _addresses[o] is Register));
                        break;
                    case ProgramElementTypes.ShiftBitRegister:
                        suggestions.AddRange(_functionBlocks.Where(o => o.ToUpperInvariant().Contains(upperInvariantAddress) && _addresses.ContainsKey(o) && _addresses[o] is ShiftBitRegister));
                        break;
                    case ProgramElementTypes.Counter:  
                        //Counter is the same as FastCounter but we do not need FastCounter to come up here                      
                        suggestions.AddRange(_functionBlocks.Where(o => o.ToUpperInvariant().Contains(upperInvariantAddress) && _addresses.ContainsKey(o) && _addresses[o] is Counter && !(_addresses[o] is FastCounter)));
                        break;
                    case ProgramElementTypes.StepCounter:
                        suggestions.AddRange(_functionBlocks.Where(o => o.ToUpperInvariant().Contains(upperInvariantAddress) && _addresses.ContainsKey(o) && _addresses[o] is StepCounter));
                        break;
                    case ProgramElementTypes.FastCounter:
                        foreach (var obj in _functionBlocks)
                        {
                            if (obj.ToUpperInvariant().Contains(upperInvariantAddress) && _addresses.ContainsKey(obj))
                            {
                                // for FC and HSC only those that are configured will be offered
                                var fastCounter = _addresses[obj] as FastCounter;
                                // Fast counters whose Configured is NotUsed are left out.
                                if (fastCounter != null && fastCounter.Configured != FunctionBlocks.Enums.FastCounterConfigurationEnum.NotUsed)
                                {
                                    suggestions.Add(obj);
                                }                                             
                            }
                        }
                        break;
                    case ProgramElementTypes.HighSpeedCounter:
                        foreach (var obj in _functionBlocks)
                        {
                            if (obj.ToUpperInvariant().Contains(upperInvariantAddress) && _addresses.ContainsKey(obj))
                            {
                                var hsc = _addresses[obj] as HighSpeedCounter;
                                // High-speed counters whose Type is NotConfigured are left out.
                                if (hsc != null && hsc.Type != IOObjects.Enums.HscTypeEnum.NotConfigured)
                                {
                                    suggestions.Add(obj);
                                }
                            }
                        }
                        break;                    
                    case ProgramElementTypes.Pulse:
                    case ProgramElementTypes.ModulationPulse:
                    case ProgramElementTypes.FrequencyGenerator:
                        foreach (var obj in _functionBlocks)
                        {
                            if (obj.ToUpperInvariant().Contains(upperInvariantAddress) && _addresses.ContainsKey(obj))
                            {
                                var pto = _addresses[obj] as PulseTrainOutput;
                                //for Pulse PTO's only those that have Type PLS will be offered                                
                                //for Modulation Pulse PTO's only those that have Type PWM will be offered
                                //for Frequency Generators PTO's only those that have Type FREQGEN will be offered
                                // we do not offer address that are configured to PTO Type NOTCONFIGURED(also IoScanner objects canot be extracted)
                                if (pto != null && (
                                                    (pto.Type == PtoTypeEnum.PLS && functionBlockType == ProgramElementTypes.Pulse) 
                                                    || (pto.Type == PtoTypeEnum.PWM && functionBlockType == ProgramElementTypes.ModulationPulse) 
                                                    || (pto.Type == PtoTypeEnum.FREQGEN && functionBlockType == ProgramElementTypes.FrequencyGenerator)))
                                {
                                    suggestions.Add(obj);
                                }
                            }
                        }
                        // Only this branch sorts its result with StringSorter; every other branch
                        // keeps the order of _functionBlocks.
                        suggestions = suggestions.OrderBy(obj => obj, new CommonHelper.StringSorter()).ToList();                       
                        break;                    
                    case ProgramElementTypes.Drum:
                        suggestions.AddRange(_functionBlocks.Where(o => o.ToUpperInvariant().Contains(upperInvariantAddress) && _addresses.ContainsKey(o) && _addresses[o] is Drum));
                        break;

                    case ProgramElementTypes.UserDefineFunctionBlock:
                        // Filters by functionBlockName, not by the typed address, both upper-cased.
                        // A null name throws, so callers asking for this type must supply it.
                        suggestions.AddRange(_functionBlocks.Where(o => o.ToUpperInvariant().Contains(functionBlockName.ToUpperInvariant()) 
                            && _addresses.ContainsKey(o) && _addresses[o] is UserDefineFunctionBlock 
                            && ((UserDefineFunctionBlock)_addresses[o]).UserDefineFunctionPouName == functionBlockName));
                        break;
                    case ProgramElementTypes.Message:
                        suggestions.AddRange(_functionBlocks.Where(o => o.ToUpperInvariant().Contains(upperInvariantAddress) && _addresses.ContainsKey(o) && _addresses[o] is MessageBlock));
                        break;
                }
            }
            return suggestions;
        }
    }
}
