/*
 * Builds and searches a lookup of PLC objects by address and symbol, which the editor uses for
 * suggestions. ConstructLists empties the shared collections (_addresses, _symbols,
 * _functionBlocks and the others) and fills them again from the loaded project's hardware and
 * software configuration, then raises BaseEntityCollectionChanged. The suggestion methods read
 * those same collections, so their results match the most recent rebuild.
 * GetFunctionBlockSymbolSuggestions filters symbols by prefix and block kind, and
 * GetWatchlistSuggestions matches substrings in addresses and symbols. Two delayed-action methods
 * set _useDelayedUserFunctionBlockActions to true and then back to false, and the stored actions
 * run in between.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Common.CommonCore;
    using Common.CommonHelper;
    using Common.CommonResources;
    using Common.CommonUtility;
    using Helpers;
    using DeviceEntities;
    using FunctionBlocks;
    using FunctionBlocks.Pto;
    using FunctionBlocks.UserDefineFunctionBlock;
    using IOObjects;
    using IOObjects.Enums;
    using SimpleObjects;
    using Program;
    using Program.Pou;
    using Program.Pou.UserFunction;
    using Program.Pou.UserFunctionBlock;

    public partial class PlcObjects : IDisposable
    {
        /// <summary>
        /// Gets the available symbols for a given function block type
        /// </summary>
        /// <param name="symbolBase">The symbol base to search for</param>
        /// <param name="functionBlockType">the type of function block to search for</param>
        /// <returns>The available symbols</returns>
        public IEnumerable<string> GetFunctionBlockSymbolSuggestions(string symbolBase, ProgramElementTypes functionBlockType)
        {
            var suggestions = new List<string>();
            // Both sides are lowered with the invariant culture, so the prefix test ignores case.
            // symbolBase must not be null, because ToLowerInvariant is called on it. An empty
            // symbolBase matches every symbol, since StartsWith("") is true.
            string lowerSymbol = symbolBase.ToLowerInvariant();
            // Each _symbols entry maps a symbol name to a list of addresses, and only the first
            // address in that list is used below.
            foreach (KeyValuePair<string, List<string>> symbol in _symbols)
            {
                string s = symbol.Key;

                // Example: a symbolBase of "tim" matches the keys "Timer_1" and "TIMEOUT" but not
                // "MyTimer".
                if (s.ToLowerInvariant().StartsWith(lowerSymbol))
                {
                    // If the list is sorted, and because all interface names are simple strings without extended characters, 
                    // Getting the first one will always be the base name, and no the extended property name
                    string address = symbol.Value.FirstOrDefault();

                    // Only symbols whose first address is registered in _functionBlocks go on to
                    // the type checks. The lookup on the next line relies on every such address
                    // also being a key of _addresses.
                    if (_functionBlocks.Contains(address))
                    {
                        BasePlcObject basePlcObject = _addresses[address];

                        // An exact ProgramElementType match adds the symbol, and continue skips
                        // the switch, so this path adds a symbol at most once.
                        if (basePlcObject is IFunctionBlock && ((IFunctionBlock)basePlcObject).ProgramElementType == functionBlockType)
                        {
                            suggestions.Add(s);
                            continue;
                        }

                        // When the element type does not match, the requested kind is checked with
                        // a type test on the object instead. Comparison, Operation and Line never
                        // add anything, and kinds with no case also add nothing.
                        switch (functionBlockType)
                        {
                            case ProgramElementTypes.Comparison:
                                break;
                            case ProgramElementTypes.Operation:
                                break;
                            case ProgramElementTypes.Line:
                                break;
                            case ProgramElementTypes.Timer:
                                if (basePlcObject is TimerTM)
                                {
                                    suggestions.Add(s);
                                }

                                break;
                            case ProgramElementTypes.Register:
                                if (basePlcObject is Register)
                                {
                                    suggestions.Add(s);
                                }

                                break;
                            case ProgramElementTypes.ShiftBitRegister:
                                if (basePlcObject is ShiftBitRegister)
                                {
                                    suggestions.Add(s);
                                }

                                break;
                            case ProgramElementTypes.Counter:
                                // FastCounter objects are left out here even when the type test
                                // for Counter would accept them. The FastCounter case below
                                // handles them instead.
                                if (basePlcObject is Counter && !(basePlcObject is FastCounter))
                                {
                                    suggestions.Add(s);
                                }

                                break;
                            case ProgramElementTypes.StepCounter:
                                if (basePlcObject is StepCounter)
                                {
                                    suggestions.Add(s);
                                }

                                break;
                            case ProgramElementTypes.FastCounter:
                                {
                                    // The as-cast yields null for any object that is not a
                                    // FastCounter, so nothing is added for it.
                                    var fastCounter = basePlcObject as FastCounter;
                                    if (fastCounter != null)
                                    {
                                        // A fast counter is only suggested once it has a purpose.
                                        // Unconfigured ones (NotUsed) are hidden from the editor.
                                        if (fastCounter.Configured != FunctionBlocks.Enums.FastCounterConfigurationEnum.NotUsed)
                                        {
                                            suggestions.Add(s);
                                        }
                                    }
                                }

                                break;
                            case ProgramElementTypes.HighSpeedCounter:
                                {
                                    // A non-HighSpeedCounter object gives null and is skipped.
                                    // Only the Type check decides whether a high speed counter is
                                    // suggested.
                                    var highSpeedCounter = basePlcObject as HighSpeedCounter;
                                    if (highSpeedCounter != null)
                                    {
                                        // A high speed counter whose type is NotConfigured is not
                                        // configured and is left out of the suggestions.
                                        if (highSpeedCounter.Type != HscTypeEnum.NotConfigured)
                                        {
                                            suggestions.Add(s);
                                        }
                                    }

                                    break;
                                }

                            // Pulse, ModulationPulse and FrequencyGenerator share one block, which
                            // tells them apart by the PTO's configured Type.
                            case ProgramElementTypes.Pulse:
                            case ProgramElementTypes.ModulationPulse:
                            case ProgramElementTypes.FrequencyGenerator:
                                {
                                    var pulseTrainOutput = basePlcObject as PulseTrainOutput;
                                    if (pulseTrainOutput != null)
                                    {
                                        // Skip this PTO block unless its configured type matches
                                        // the requested kind: PLS only for Pulse, PWM only for
                                        // ModulationPulse, FREQGEN only for FrequencyGenerator.
                                        // Blocks whose type is NotConfigured are skipped too. The continue
                                        // moves to the next symbol, so a mismatched symbol is
                                        // never added.
                                        if (pulseTrainOutput.Type != PtoTypeEnum.NotConfigured
                                            && (pulseTrainOutput.Type != PtoTypeEnum.PLS || functionBlockType != ProgramElementTypes.Pulse)
                                            && (pulseTrainOutput.Type != PtoTypeEnum.PWM || functionBlockType != ProgramElementTypes.ModulationPulse)
                                            && (pulseTrainOutput.Type != PtoTypeEnum.FREQGEN || functionBlockType != ProgramElementTypes.FrequencyGenerator))
                                        {
                                            // Worked case: a PWM block requested as Pulse. The
                                            // type is not NotConfigured, so the first test is
                                            // true. The type is not PLS, so the second is true.
                                            // The third is true because the requested kind is not
                                            // ModulationPulse, and the fourth is true because the
                                            // type is not FREQGEN. The block is therefore skipped.
                                            // The same PWM block requested as ModulationPulse
                                            // makes the third test false, so it is added.
                                            continue;
                                        }

                                        suggestions.Add(s);
                                    }

                                    break;
                                }

                            case ProgramElementTypes.Drum:
                                if (basePlcObject is Drum)
                                {
                                    suggestions.Add(s);
                                }

                                break;
                            case ProgramElementTypes.Message:
                                if (basePlcObject is MessageBlock)
                                {
                                    suggestions.Add(s);
                                }

                                break;
                        }
                    }
                }
            }

            return suggestions;
        }

        /// <summary>
        /// Label addresses depend only on the limit constant, not on the project. A limit of 3
        /// yields "%L0", "%L1" and "%L2", and a limit of zero or less yields an empty list.
        /// </summary>
        public IEnumerable<string> GetLabelAvailableAddresses()
        {
            var list = new List<string>();
            for (int i = 0; i < PlcObjectLimitationConstants.RungLabelLimitation; i++)
            {
                list.Add(string.Format(CultureInfo.InvariantCulture, "{0}{1}", "%L", i));
            }

            return list;
        }

        public IEnumerable<string> GetSubroutineAvailableAddresses()
        {
            // Cast throws InvalidCastException if any item from GetAllSubroutines is not a
            // Subroutine. Because Cast is lazy, the exception surfaces at ToList below. The result
            // is formatted without an explicit culture, unlike the label addresses.
            IEnumerable<Subroutine> subroutines = _project.SoftwareConfiguration.GetAllSubroutines().Cast<Subroutine>();
            // One "SR" entry per subroutine, built from its Number: subroutine 5 yields "SR5". The
            // result follows the order of GetAllSubroutines.
            return subroutines.Select(subroutine =>
                                              string.Format("{0}{1}", "SR", subroutine.Number)).ToList();
        }

        /// <summary>
        /// Returns a list of address and symbols that contains the given name
        /// </summary>
        /// <param name="startName">The name or address to search for</param>
        /// <returns>A list of address and symbols</returns>
        public IEnumerable<string> GetWatchlistSuggestions(string startName)
        {
            var suggestions = new List<string>();
            // A null, empty or one-character search returns an empty list, so the watch list only
            // searches from two characters on.
            if (!string.IsNullOrEmpty(startName) && startName.Length > 1)
            {
                // Address keys come first and symbol keys follow, each in the collection's
                // enumeration order. A string that is both an address key and a symbol key appears
                // twice. Example: "m1" matches "%M1", "%M10" and a symbol "Pump1_Motor".
                suggestions.AddRange(_addresses.Keys.Where(a => a.Contains(startName, StringComparison.InvariantCultureIgnoreCase)));
                suggestions.AddRange(_symbols.Keys.Where(s => s.Contains(startName, StringComparison.InvariantCultureIgnoreCase)));
            }

            return suggestions;
        }

        /// <summary>
        /// Clearing first drops any actions left over from an earlier batch that was never
        /// executed. The flag then tells the rest of the class to store actions instead of running
        /// them.
        /// </summary>
        public void InitializeDelayedUserFunctionBlockActions()
        {
            _delayedUserFunctionBlockActions.Clear();
            _useDelayedUserFunctionBlockActions = true;
        }

        public void ExecuteDelayedUserFunctionBlockActions()
        {
            // Actions run in the order they were stored. The list is not cleared here, so a second
            // call runs the same actions again until InitializeDelayedUserFunctionBlockActions
            // clears it. If an action throws, the flag stays true.
            foreach (Action delayedAction in _delayedUserFunctionBlockActions)
            {
                delayedAction();
            }

            _useDelayedUserFunctionBlockActions = false;
        }

        /// <summary>
        /// Rebuilds every lookup collection from _project and leaves them empty when no project is
        /// loaded. Callers see the new contents only after the method returns, and listeners are
        /// told through BaseEntityCollectionChanged.
        /// </summary>
        private void ConstructLists()
        {
            // Handlers are detached from every indexed object before the dictionaries are emptied.
            // After the clear these objects can no longer be reached, so their PropertyChanged
            // handlers would otherwise stay attached.
            foreach (KeyValuePair<string, BasePlcObject> addressEntry in _addresses)
            {
                addressEntry.Value.PropertyChanged -= OnBaseObjectPropertyChanged;
            }

            _addresses.Clear();
            _symbols.Clear();
            _binaryInputs.Clear();
            _memoryBits.Clear();
            _grafcetSteps.Clear();
            _functionBlocks.Clear();
            _functionBlockExtensions.Clear();
            _binaryOutputs.Clear();
            _functionBlockReadablePropertySuggestions.Clear();
            _wordBitExtractionMainAddress.Clear();
            _registeredUserDefineFunctionBlocks.Clear();
            _registeredUserFunctionBlockPous.Clear();
            _registeredUserFunctionPous.Clear();

            // With no project loaded the index stays empty, though reordering and the BaseEntityCollectionChanged
            // notification still run below.
            if (_project != null)
            {
                // CPU Device Inputs & outputs
                AddDeviceObject(_project.HardwareConfiguration.Plc.Cpu);

                // Cartridge Device Inputs & outputs
                AddDeviceObject(_project.HardwareConfiguration.Plc.Cartridge1);
                // Devices are added in a fixed order: CPU, cartridge 1, cartridge 2, then
                // extensions in list order.
                AddDeviceObject(_project.HardwareConfiguration.Plc.Cartridge2);

                //To optimize performance, use for instead of foreach 
                int extensionsCount = _project.HardwareConfiguration.Plc.Extensions.Count;
                // The count is read once before the loop, so the loop covers the extensions
                // present when the rebuild started.
                for (int index = 0; index < extensionsCount; index++)
                {
                    ModuleExtensionObject extension = _project.HardwareConfiguration.Plc.Extensions[index];
                    AddDeviceObject(extension);
                }

                // IO Scanner Entities
                int moduleIndex;
                // A null entity means the project has no IO scanner, and that step is skipped.
                // moduleIndex is not used after this call.
                IoScannerEntityBase entity = IoScannerHelper.GetIoScannerEntity(_project, out moduleIndex, false);
                if (entity != null)
                {
                    AddIoScannerEntities(entity);
                }

                // Grafset steps
                foreach (GrafcetStep grafcetStep in _project.SoftwareConfiguration.GrafcetSteps)
                {
                    AddGrafcetStep(grafcetStep);
                }

                // User function Pous
                foreach (UserFunctionPou pou in _project.SoftwareConfiguration.UserFunctionPous)
                {
                    AddUserFunctionPou(pou);
                }

                // User function block Pous
                foreach (UserFunctionBlockPou ufbPou in _project.SoftwareConfiguration.UserFunctionBlockPous)
                {
                    AddUserFunctionBlockPou(ufbPou);
                }

                // Udfb library
                if (_applicationContext != null && !_applicationContext.IsConnected)
                {
                    // The library refresh runs only when an application context exists and is not
                    // connected. It runs before the loop below reads UserDefineFunctionBlocks.
                    UpdateUdfbCollection(_project, true);
                }

                foreach (UserDefineFunctionBlock udfb in _project.SoftwareConfiguration.UserDefineFunctionBlocks)
                {
                    AddUserDefineFunctionBlock(udfb);
                }

                // System Bits
                foreach (MemoryBit bit in _project.SoftwareConfiguration.SystemBits)
                {
                    // System bits and system words are indexed before the user memory bits, words
                    // and constants.
                    AddMemoryBit(bit);
                }

                foreach (SystemWord systemWord in _project.SoftwareConfiguration.SystemWords)
                {
                    AddBaseIo(systemWord);
                }

                // Base plc objects
                foreach (MemoryBit bit in _project.SoftwareConfiguration.MemoryBits)
                {
                    AddMemoryBit(bit);
                }

                foreach (MemoryDoubleWord doubleWord in _project.SoftwareConfiguration.MemoryDoubleWords)
                {
                    AddBaseIo(doubleWord);
                }

                foreach (MemoryFloat memoryFloat in _project.SoftwareConfiguration.MemoryFloats)
                {
                    AddBaseIo(memoryFloat);
                }

                foreach (MemoryWord word in _project.SoftwareConfiguration.MemoryWords)
                {
                    AddBaseIo(word);
                }

                foreach (ConstantDoubleWord doubleWord in _project.SoftwareConfiguration.ConstantDoubleWords)
                {
                    AddBaseIo(doubleWord);
                }

                foreach (ConstantFloat constantMemoryFloat in _project.SoftwareConfiguration.ConstantMemoryFloats)
                {
                    AddBaseIo(constantMemoryFloat);
                }

                foreach (ConstantWord constantWord in _project.SoftwareConfiguration.ConstantWords)
                {
                    AddBaseIo(constantWord);
                }

                // Function Blocks
                foreach (ScheduleBlock scheduleBlock in _project.SoftwareConfiguration.ScheduleBlocks)
                {
                    AddFunctionBlock(scheduleBlock);
                }

                foreach (TimerTM timer in _project.SoftwareConfiguration.Timers)
                {
                    AddFunctionBlock(timer);
                }

                foreach (Counter counter in _project.SoftwareConfiguration.Counters)
                {
                    AddFunctionBlock(counter);
                }

                foreach (StepCounter stepCounter in _project.SoftwareConfiguration.StepCounters)
                {
                    AddFunctionBlock(stepCounter);
                }

                foreach (FastCounter counter in _project.SoftwareConfiguration.FastCounters)
                {
                    AddFunctionBlock(counter);
                }

                foreach (Register register in _project.SoftwareConfiguration.Registers)
                {
                    AddFunctionBlock(register);
                }

                foreach (ShiftBitRegister shiftBitRegister in _project.SoftwareConfiguration.ShiftBitRegisters)
                {
                    AddFunctionBlock(shiftBitRegister);
                }

                foreach (Drum drum in _project.SoftwareConfiguration.Drums)
                {
                    AddFunctionBlock(drum);
                }

                foreach (MessageBlock messageBlockBlock in _project.SoftwareConfiguration.MessageBlocks)
                {
                    AddFunctionBlock(messageBlockBlock);
                }

                foreach (MotionTaskTable motionTaskTable in _project.SoftwareConfiguration.MotionTaskTables)
                {
                    // The handler is attached to every motion task table, but only tables whose
                    // IsConfigured is true are indexed as function blocks.
                    motionTaskTable.PropertyChanged += OnBaseObjectPropertyChanged;
                    if (motionTaskTable.IsConfigured)
                    {
                        AddFunctionBlock(motionTaskTable);
                    }
                }

                foreach (CustomSymbol customSymbol in _project.SoftwareConfiguration.CustomSymbols)
                {
                    AddBaseIo(customSymbol);
                }

                foreach (Pid pid in _project.SoftwareConfiguration.Pids)
                {
                    AddBaseIo(pid);
                }

                foreach (IFunctionBlock block in _project.SoftwareConfiguration.FunctionBlocks)
                {
                    // Entries of the generic FunctionBlocks list that are not BasePlcObject are
                    // skipped, because AddFunctionBlock takes a BasePlcObject.
                    var basePlcObject = block as BasePlcObject;
                    if (basePlcObject != null)
                    {
                        AddFunctionBlock(basePlcObject);
                    }
                }

                // Project events are subscribed only when a project is present, after all of its
                // objects have been indexed.
                SubscribeProjectEvent();
            }

            foreach (KeyValuePair<string, BasePlcObject> addressEntry in _addresses)
            {
                // ReorderDelegates runs on every indexed object, and only once all objects have
                // been added. With no project loaded, _addresses is empty and the loop does
                // nothing.
                addressEntry.Value.ReorderDelegates();
            }

            // The event is raised even when no project is loaded, so listeners also refresh after
            // the lists are emptied. The null check avoids invoking an event that has no
            // subscribers.
            if (BaseEntityCollectionChanged != null)
            {
                BaseEntityCollectionChanged(this, new EventArgs());
            }
        }

        private void ClearLastAllocatedBasePlcObjects()
        {
            // Only _lastAllocatedBasePlcObjects is emptied. The address and symbol collections
            // built by ConstructLists are left untouched.
            _lastAllocatedBasePlcObjects.Clear();
        }
    }
}
