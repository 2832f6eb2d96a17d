/*
 * Keeps the plc object index in step with the project: a shared address dictionary (_addresses), a
 * symbol map (_symbols) and separate address lists for binary inputs, binary outputs, memory bits,
 * grafcet steps, function blocks, block extensions and word bit extraction. SubscribeProjectEvent
 * hooks handlers on the project's hardware and software collections and registers the IO scanner
 * entity, while UnsubscribeProjectEvent detaches the same handlers and removes that entity. Add
 * methods register an object under its Address, attach OnBaseObjectPropertyChanged and map its
 * symbol if the symbol is still free. Update methods locate the object's old key by reference,
 * drop it and register it again under its current Address, and Remove methods undo the adds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    public partial class PlcObjects : IDisposable
    {
        #region Private methods

        /// <summary>
        /// Never overwrites: when the address is already a key, the existing object stays and false
        /// is returned, so callers that need replacement remove the key first.
        /// </summary>
        private bool AddPlcObject(string address, BasePlcObject plcObject)
        {
            if (_addresses.ContainsKey(address))
                return false;

            _addresses.Add(address, plcObject);
            return true;
        }

        private bool AddPlcObject(BasePlcObject plcObject)
        {
            return AddPlcObject(plcObject.Address, plcObject);
        }

        /// <summary>
        /// Only the dictionary entry is dropped; the per-kind lists and the symbol map are left for
        /// the caller to clean up.
        /// </summary>
        private bool RemovePlcObjectByAddress(string address)
        {
            if (!_addresses.ContainsKey(address))
                return false;

            _addresses.Remove(address);
            return true;
        }

        /// <summary>
        /// Every handler attached here must be detached in UnsubscribeProjectEvent, or the project
        /// collections keep this instance alive and keep calling into it.
        /// </summary>
        private void SubscribeProjectEvent()
        {
            // The application context is optional, so its handler is attached only when one was
            // supplied.
            if (_applicationContext != null)
                _applicationContext.PropertyChanged += ApplicationContextOnPropertyChanged;

            _project.HardwareConfiguration.Plc.Extensions.CollectionChanged +=
                OnExtensionCollectionChanged;

            _project.HardwareConfiguration.Plc.PropertyChanged += OnPlcPropertyChanged;

            _project.HardwareConfiguration.Plc.Cpu.PropertyChanged += OnCpuPropertyChanged;

            // Each CPU collection gets its own handler, except that analog inputs and outputs
            // share one handler, and pulse train outputs, high speed counters, message blocks and
            // function blocks share another.
            _project.HardwareConfiguration.Plc.Cpu.DigitalInputs.CollectionChanged +=
                OnCpuDigitalInputsCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.DigitalOutputs.CollectionChanged +=
                OnCpuDigitalOutputsCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.AnalogInputs.CollectionChanged +=
                OnCpuAnalogIoCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.AnalogOutputs.CollectionChanged +=
                OnCpuAnalogIoCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.PulseTrainOutputs.CollectionChanged
                +=
                OnCpuFunctionBlockCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.HighSpeedCounters.
                CollectionChanged +=
                OnCpuFunctionBlockCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.HoldingRegisters.CollectionChanged
                +=
                OnHoldingRegisterCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.InputRegisters.CollectionChanged +=
                OnInputRegisterCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.InputAssemblys.CollectionChanged +=
                OnInputAssemblyCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.OutputAssemblys.CollectionChanged
                +=
                OnOutputAssemblyCollectionChanged;

            int startingAddress;
            // The IO scanner entity built from the project is registered alongside the event
            // hooks, and UnsubscribeProjectEvent removes the entity obtained by the same call.
            AddIoScannerEntity(IoScannerHelper.GetIoScannerEntity(_project, out startingAddress, false));

            _project.SoftwareConfiguration.MessageBlocks.CollectionChanged +=
                OnCpuFunctionBlockCollectionChanged;

            _project.SoftwareConfiguration.FunctionBlocks.CollectionChanged +=
                (OnCpuFunctionBlockCollectionChanged);

            _project.SoftwareConfiguration.Pids.CollectionChanged +=
                OnPidsCollectionChanged;

            // User function handlers are hooked through a public method, so they can also be
            // detached and reattached on their own; calling it twice without unsubscribing
            // attaches each handler twice.
            SubscribeAllUserFunctionHandlers();
        }

        /// <summary>
        /// Hooks the three user defined POU and function block collections; pairs with
        /// UnsubscribeAllUserFunctionHandlers.
        /// </summary>
        public void SubscribeAllUserFunctionHandlers()
        {
            _project.SoftwareConfiguration.UserFunctionPous.CollectionChanged += OnUserFunctionPousCollectionChanged;
            _project.SoftwareConfiguration.UserFunctionBlockPous.CollectionChanged += OnUserFunctionBlockPousCollectionChanged;
            _project.SoftwareConfiguration.UserDefineFunctionBlocks.CollectionChanged += OnUserDefineFunctionBlocksCollectionChanged;
        }

        /// <summary>
        /// Mirrors SubscribeProjectEvent, detaching the same handlers from the same collections.
        /// </summary>
        private void UnsubscribeProjectEvent()
        {
            if (_applicationContext != null)
                _applicationContext.PropertyChanged -= ApplicationContextOnPropertyChanged;

            _project.HardwareConfiguration.Plc.Extensions.CollectionChanged -=
                OnExtensionCollectionChanged;

            _project.HardwareConfiguration.Plc.PropertyChanged -= OnPlcPropertyChanged;

            _project.HardwareConfiguration.Plc.Cpu.PropertyChanged -= OnCpuPropertyChanged;

            _project.HardwareConfiguration.Plc.Cpu.DigitalInputs.CollectionChanged -=
                OnCpuDigitalInputsCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.DigitalOutputs.CollectionChanged -=
                OnCpuDigitalOutputsCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.AnalogInputs.CollectionChanged -=
                OnCpuAnalogIoCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.AnalogOutputs.CollectionChanged -=
                OnCpuAnalogIoCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.PulseTrainOutputs.
                CollectionChanged -=
                OnCpuFunctionBlockCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.HighSpeedCounters.CollectionChanged
                -=
                OnCpuFunctionBlockCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.HoldingRegisters.CollectionChanged
                -=
                OnHoldingRegisterCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.InputRegisters.CollectionChanged -=
                OnInputRegisterCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.InputAssemblys.CollectionChanged -=
                OnInputAssemblyCollectionChanged;

            _project.HardwareConfiguration.Plc.Cpu.OutputAssemblys.CollectionChanged
                -=
                OnOutputAssemblyCollectionChanged;

            _project.SoftwareConfiguration.MessageBlocks.CollectionChanged -=
                OnCpuFunctionBlockCollectionChanged;

            _project.SoftwareConfiguration.FunctionBlocks.CollectionChanged -=
                OnCpuFunctionBlockCollectionChanged;

            _project.SoftwareConfiguration.Pids.CollectionChanged -=
                OnPidsCollectionChanged;

            int startingAddress;
            // The entity is fetched again from the project here, with the same arguments used when
            // subscribing, and then removed.
            RemoveIoScannerEntity(IoScannerHelper.GetIoScannerEntity(_project, out startingAddress, false));

            UnsubscribeAllUserFunctionHandlers();
        }

        public void UnsubscribeAllUserFunctionHandlers()
        {
            //Stop managing changes in the UserFunctionPOUs
            (_project.SoftwareConfiguration.UserFunctionPous).CollectionChanged -= OnUserFunctionPousCollectionChanged;

            //Stop managing changes in the UserFunctionBlockPOUs
            (_project.SoftwareConfiguration.UserFunctionBlockPous).CollectionChanged -= OnUserFunctionBlockPousCollectionChanged;

            //Stop managing changes in the UserFunctionBlocks
            (_project.SoftwareConfiguration.UserDefineFunctionBlocks).CollectionChanged -= OnUserDefineFunctionBlocksCollectionChanged;
        }

        /// <summary>
        /// A null device is ignored. Analog entries go through AddBaseIo, digital entries through
        /// the binary add methods and pulse train outputs and counters through AddFunctionBlock;
        /// network assemblies and registers are added only when the device is a CpuDeviceObject.
        /// </summary>
        private void AddDeviceObject(DeviceObject deviceObject)
        {
            if (deviceObject == null)
                return;

            foreach (AnalogIO analogInput in deviceObject.AnalogInputs)
                AddBaseIo(analogInput);

            foreach (AnalogIoStatus analogInputStatus in deviceObject.AnalogInputsStatus)
                AddBaseIo(analogInputStatus);

            foreach (AnalogIO analogOutput in deviceObject.AnalogOutputs)
                AddBaseIo(analogOutput);

            foreach (AnalogIoStatus analogOutputStatus in deviceObject.AnalogOutputsStatus)
                AddBaseIo(analogOutputStatus);

            foreach (DiscretInput binaryInput in deviceObject.DigitalInputs)
                AddBinaryInput(binaryInput);

            foreach (DiscretOutput binarayOutput in deviceObject.DigitalOutputs)
                AddBinaryOutput(binarayOutput);

            foreach (PulseTrainOutput pulstrainOutput in deviceObject.PulseTrainOutputs)
                AddFunctionBlock(pulstrainOutput);

            foreach (HighSpeedCounter hsc in deviceObject.HighSpeedCounters)
                AddFunctionBlock(hsc);

            var cpuDeviceObject = deviceObject as CpuDeviceObject;
            if (cpuDeviceObject != null)
                AddNetworkObjects(cpuDeviceObject);
        }

        /// <summary>
        /// A bit is registered only when its address is non-empty and not yet a key; a duplicate
        /// address leaves the earlier object in place and attaches no handler.
        /// </summary>
        private void AddMemoryBit(BasePlcObject bit)
        {
            if (!string.IsNullOrEmpty(bit.Address) && !_addresses.ContainsKey(bit.Address))
            {
                bit.PropertyChanged += OnBaseObjectPropertyChanged;

                //We add the element in the addresses dictionary
                AddPlcObject(bit);

                //We add the element in the internal addresses list.
                _memoryBits.Add(bit.Address);

                // The first object to claim a symbol keeps it; a later object with the same symbol
                // is not added to that symbol's list.
                if (!string.IsNullOrEmpty(bit.Symbol) && !_symbols.ContainsKey(bit.Symbol))
                    _symbols.Add(bit.Symbol, new List<string> { bit.Address });
            }
        }
        /// <summary>
        /// Follows the same rules as AddMemoryBit, but records the address in the grafcet step
        /// list.
        /// </summary>
        private void AddGrafcetStep(BasePlcObject step)
        {
            if (!string.IsNullOrEmpty(step.Address) && !_addresses.ContainsKey(step.Address))
            {
                step.PropertyChanged += OnBaseObjectPropertyChanged;

                //We add the element in the addresses dictionary
                AddPlcObject(step);

                //We add the element in the internal addresses list.
                _grafcetSteps.Add(step.Address);
                
                if (!string.IsNullOrEmpty(step.Symbol) && !_symbols.ContainsKey(step.Symbol))
                    _symbols.Add(step.Symbol, new List<string> { step.Address });
            }
        }

        /// <summary>
        /// Unlike AddMemoryBit, an existing entry at the same address is replaced, so the object
        /// passed last wins the address.
        /// </summary>
        private void AddBinaryInput(BasePlcObject io)
        {
            if (!string.IsNullOrEmpty(io.Address))
            {
                if (_addresses.ContainsKey(io.Address))
                    RemovePlcObjectByAddress(io.Address);

                AddPlcObject(io);

                // The list check keeps each address once even when the entry is replaced.
                if (!_binaryInputs.Contains(io.Address))
                    _binaryInputs.Add(io.Address);

                // The handler is attached on every call, so an object added twice receives it
                // twice.
                io.PropertyChanged += OnBaseObjectPropertyChanged;

                // An address with an empty symbol gets no symbol entry, and a symbol already
                // mapped keeps its earlier address.
                if (!string.IsNullOrEmpty(io.Symbol))
                    if (!_symbols.ContainsKey(io.Symbol))
                        _symbols.Add(io.Symbol, new List<string> { io.Address });
            }
        }


        /// <summary>
        /// Adds the specified io to the dictionnary
        /// </summary>
        /// <param name="io"></param>
        private void AddBinaryOutput(BasePlcObject io)
        {
            // Same replace-then-add rules as AddBinaryInput, recorded in the binary output list.
            if (!string.IsNullOrEmpty(io.Address))
            {
                if (_addresses.ContainsKey(io.Address))
                    RemovePlcObjectByAddress(io.Address);

                AddPlcObject(io);

                if (!_binaryOutputs.Contains(io.Address))
                    _binaryOutputs.Add(io.Address);

                io.PropertyChanged += OnBaseObjectPropertyChanged;

                if (!string.IsNullOrEmpty(io.Symbol))
                    if (!_symbols.ContainsKey(io.Symbol))
                        _symbols.Add(io.Symbol, new List<string> { io.Address });
            }
        }


        /// <summary>
        /// Adds the specified io to the dictionnary
        /// </summary>
        /// <param name="io"></param>
        private void AddBaseIo(BasePlcObject io)
        {
            // Used for analog IO, status words, network objects and IO scanner registers; it
            // replaces any entry at the same address, as the binary adds do, but keeps no per-kind
            // list.
            if (!string.IsNullOrEmpty(io.Address))
            {
                if (_addresses.ContainsKey(io.Address))
                    RemovePlcObjectByAddress(io.Address);

                AddPlcObject(io);

                // Objects supporting word bit extraction also have their main address recorded
                // once in _wordBitExtractionMainAddress.
                if (io is IWordBitExtraction && !_wordBitExtractionMainAddress.Contains(io.Address))
                    _wordBitExtractionMainAddress.Add(io.Address);

                io.PropertyChanged += OnBaseObjectPropertyChanged;

                if (!string.IsNullOrEmpty(io.Symbol))
                    if (!_symbols.ContainsKey(io.Symbol))
                        _symbols.Add(io.Symbol, new List<string> { io.Address });
            }
        }

        /// <summary>
        /// A block whose address is empty or already registered is skipped entirely, including its
        /// extensions.
        /// </summary>
        private void AddFunctionBlock(BasePlcObject functionBlock)
        {
            if (!string.IsNullOrEmpty(functionBlock.Address) && !_addresses.ContainsKey(functionBlock.Address))
            {
                functionBlock.PropertyChanged += OnBaseObjectPropertyChanged;

                //We add the element in the addresses dictionary
                AddPlcObject(functionBlock);

                //We add the element in the internal addresses list.
                _functionBlocks.Add(functionBlock.Address);

                if (!string.IsNullOrEmpty(functionBlock.Symbol) && !_symbols.ContainsKey(functionBlock.Symbol))
                    _symbols.Add(functionBlock.Symbol, new List<string> { functionBlock.Address });

                //We add the ability to access function block output extensions (ex : .DN, .ERR, etc....)
                AddFunctionBlockExtensions(functionBlock);
            }
        }

        /// <summary>
        /// Objects that are neither IOtherFunctionBlock nor IFunctionBlock add nothing here.
        /// </summary>
        private void AddFunctionBlockExtensions(BasePlcObject functionBlock)
        {
            var otherFunctionBlock = functionBlock as IOtherFunctionBlock;

            if (otherFunctionBlock != null)
            {
                // For IOtherFunctionBlock the input, output and extension names are taken as the
                // block returns them, with no address prefix or case change added here.
                var names = new List<string>();
                names.AddRange(otherFunctionBlock.GetFunctionBlockInputs);
                names.AddRange(otherFunctionBlock.GetFunctionBlockOutputs);
                names.AddRange(otherFunctionBlock.GetFunctionBlockExtensions);

                foreach (var name in names)
                {
                    _functionBlockExtensions.Add(name);
                }

                foreach (var s in otherFunctionBlock.GetFunctionBlockReadableOutputs)
                {
                    _functionBlockReadablePropertySuggestions.Add(s);
                }
                
                // Word bit extraction is recorded here only in the IOtherFunctionBlock branch.
                if (functionBlock is IWordBitExtraction && !_wordBitExtractionMainAddress.Contains(functionBlock.Address))
                    _wordBitExtractionMainAddress.Add(functionBlock.Address);
            }
            else
            {
                // For IFunctionBlock each element becomes "ADDRESS.NAME" in upper case; for
                // example address "%TM1" with element "q" gives "%TM1.Q".
                var functionBlockInstance = functionBlock as IFunctionBlock;
                if (functionBlockInstance != null)
                {
                    foreach (var element in functionBlockInstance.AllElements)
                    {
                        _functionBlockExtensions.Add(
                            string.Format(CultureInfo.InvariantCulture, "{0}.{1}", functionBlock.Address, element.VisibleName)
                                .ToUpperInvariant());
                    }

                    // Only outputs become readable suggestions, while every element, inputs
                    // included, becomes an extension.
                    foreach (var element in functionBlockInstance.Outputs)
                    {
                        _functionBlockReadablePropertySuggestions.Add(
                            string.Format(CultureInfo.InvariantCulture, "{0}.{1}", functionBlock.Address, element.VisibleName)
                                    .ToUpperInvariant());
                    }
                }
            }
        }

        /// <summary>
        /// Input and output assemblies and input and holding registers all go through AddBaseIo, so
        /// they replace any earlier entry at the same address.
        /// </summary>
        private void AddNetworkObjects(CpuDeviceObject cpuDevice)
        {
            foreach (NetworkObject inputAssembly in cpuDevice.InputAssemblys)
                AddBaseIo(inputAssembly);

            foreach (NetworkObject outputAssembly in cpuDevice.OutputAssemblys)
                AddBaseIo(outputAssembly);

            foreach (NetworkObject inputRegister in cpuDevice.InputRegisters)
                AddBaseIo(inputRegister);

            foreach (NetworkObject holdingRegister in cpuDevice.HoldingRegisters)
                AddBaseIo(holdingRegister);
        }

        /// <summary>
        /// Called after obj's Address or Symbol has changed: the old key is found by reference,
        /// because the object now reports its new address.
        /// </summary>
        private void UpdateBinary(BasePlcObject obj, IList<string> dedicatedList)
        {
            var addressKey = string.Empty;

            // Linear scan over the whole dictionary; the first key whose value is this exact
            // instance is taken as the old address.
            foreach (var plcObject in _addresses)
            {
                if (plcObject.Value == obj)
                {
                    addressKey = plcObject.Key;
                    break;
                }
            }

            int pos = -1;

            // When the object was not registered, addressKey stays empty, pos stays -1 and the
            // address is later appended at the end.
            if (!string.IsNullOrEmpty(addressKey))
            {
                RemovePlcObjectByAddress(addressKey);
                // The old position is kept so the renamed address takes the same place; for
                // example with list ["A","B","C"] and B renamed to "D", pos is 1 and the list ends
                // as ["A","D","C"].
                pos = dedicatedList.IndexOf(addressKey);

                if (pos != -1)
                    dedicatedList.Remove(addressKey);
            }

            // If another object already holds the new address it is overwritten in the dictionary,
            // while its entry in the dedicated list stays.
            if (!_addresses.ContainsKey(obj.Address))
            {
                AddPlcObject(obj);
            }
            else
            {
                _addresses[obj.Address] = obj;
            }

            // The contains check avoids a duplicate when the new address was already listed.
            if (!dedicatedList.Contains(obj.Address))
            {
                if (pos == -1)
                    dedicatedList.Add(obj.Address);
                else
                    dedicatedList.Insert(pos, obj.Address);
            }

            // A symbol already mapped is reset so it lists only this object's address; an empty
            // symbol leaves the map untouched.
            if (!string.IsNullOrEmpty(obj.Symbol))
            {
                if (_symbols.ContainsKey(obj.Symbol))
                {
                    _symbols[obj.Symbol].Clear();
                    _symbols[obj.Symbol].Add(obj.Address);
                }
                else
                {
                    _symbols.Add(obj.Symbol, new List<string> { obj.Address });
                }
            }
        }

        private void UpdateBinaryInput(BasePlcObject input)
        {
            UpdateBinary(input, _binaryInputs);
        }

        private void UpdateBinaryOutput(BasePlcObject output)
        {
            UpdateBinary(output, _binaryOutputs);
        }

        /// <summary>
        /// Same re-keying as UpdateBinary but with no ordered list to maintain, and
        /// _wordBitExtractionMainAddress is not touched.
        /// </summary>
        private void UpdateAnalogIo(BasePlcObject analogIo)
        {
            var addressKey = string.Empty;

            foreach (var plcObject in _addresses)
            {
                if (plcObject.Value == analogIo)
                {
                    addressKey = plcObject.Key;
                    break;
                }
            }

            if (!string.IsNullOrEmpty(addressKey))
            {
                RemovePlcObjectByAddress(addressKey);
            }

            if (!_addresses.ContainsKey(analogIo.Address))
            {
                AddPlcObject(analogIo);
            }
            else
            {
                _addresses[analogIo.Address] = analogIo;
            }

            if (!string.IsNullOrEmpty(analogIo.Symbol))
            {
                if (_symbols.ContainsKey(analogIo.Symbol))
                {
                    _symbols[analogIo.Symbol].Clear();
                    _symbols[analogIo.Symbol].Add(analogIo.Address);
                }
                else
                {
                    _symbols.Add(analogIo.Symbol, new List<string> { analogIo.Address });
                }
            }
        }

        /// <summary>
        /// Determines whether the key belongs to the block with the given address.
        /// </summary>
        private static bool IsKeyOfBlock(string key, string address)
        {
            // Case-insensitive prefix test that must end at a non-digit: key "%tm1.Q" matches
            // "%TM1", key "%TM1" matches itself, but "%TM10.Q" does not, because the character
            // after the prefix is '1'.
            return key.StartsWith(address, StringComparison.OrdinalIgnoreCase)
                && (key.Length == address.Length || !char.IsDigit(key[address.Length]));
        }

        /// <summary>
        /// Besides re-keying the block, it drops every extension, suggestion and word bit entry
        /// tied to the old address and rebuilds them from the block's current state.
        /// </summary>
        private void UpdateFunctionBlock(BasePlcObject basePlcObject)
        {
            var addressKey = string.Empty;

            foreach (var plcObject in _addresses)
            {
                if (plcObject.Value == basePlcObject)
                {
                    addressKey = plcObject.Key;
                    break;
                }
            }

            if (!string.IsNullOrEmpty(addressKey))
            {
                RemovePlcObjectByAddress(addressKey);

                if (_functionBlocks.Contains(addressKey))
                    _functionBlocks.Remove(addressKey);

                // Matches are gathered first and removed in a second loop, because changing a
                // collection while a foreach walks it throws InvalidOperationException.
                var toRemoveFunctionBlockExtension = new List<string>();
                //We remove all the previous function blocks extensions as the original function block address is moved.
                foreach (var extension in _functionBlockExtensions)
                {
                    // The match is a case-insensitive prefix test that must end at the address, so
                    // an old key such as "%TM1" does not remove entries of "%TM10", "%TM11" and so on.
                    if (IsKeyOfBlock(extension, addressKey))
                        toRemoveFunctionBlockExtension.Add(extension);
                }
                foreach (var toRemoveExtension in toRemoveFunctionBlockExtension)
                {
                    _functionBlockExtensions.Remove(toRemoveExtension);
                }

                var toRemoveSuggestions = new List<string>();
                foreach (var suggestion in _functionBlockReadablePropertySuggestions)
                {
                    if (IsKeyOfBlock(suggestion, addressKey))
                        toRemoveSuggestions.Add(suggestion);
                }
                foreach (var toRemoveSuggestion in toRemoveSuggestions)
                {
                    _functionBlockReadablePropertySuggestions.Remove(toRemoveSuggestion);
                }

                var toRemoveWordBitExtractionMainAddress = new List<string>();
                foreach (var s in _wordBitExtractionMainAddress)
                {
                    if (IsKeyOfBlock(s, addressKey))
                        toRemoveWordBitExtractionMainAddress.Add(s);
                }
                foreach (var toRemove in toRemoveWordBitExtractionMainAddress)
                {
                    _wordBitExtractionMainAddress.Remove(toRemove);
                }
            }

            // Unlike UpdateBinary, an object already sitting at the new address is kept, not
            // overwritten.
            if (!_addresses.ContainsKey(basePlcObject.Address))
            {
                AddPlcObject(basePlcObject);
            }

            if (!_functionBlocks.Contains(basePlcObject.Address))
            {
                _functionBlocks.Add(basePlcObject.Address);
            }

            // A symbol is updated only when it is already in the map; a symbol not yet mapped is
            // not added here.
            if (!string.IsNullOrEmpty(basePlcObject.Symbol) && _symbols.ContainsKey(basePlcObject.Symbol))
            {
                _symbols[basePlcObject.Symbol].Clear();
                _symbols[basePlcObject.Symbol].Add(basePlcObject.Address);
            }

            // Extensions are rebuilt under the new address, after the old ones have been removed
            // above.
            AddFunctionBlockExtensions(basePlcObject);
        }

        /// <summary>
        /// Method called on instanciation to add all IO, must be managed elsewhere on collection add/delete.
        /// </summary>
        /// <param name="ioScannerEntity"></param>
        public void AddIoScannerEntities(IoScannerEntityBase ioScannerEntity)
        {
            // Digital scanner points split into binary inputs and outputs, while registers, status
            // words and drives go through AddBaseIo; every add replaces any entry at the same
            // address.
            foreach (DigitalIoScanner discretInputIoScanner in ioScannerEntity.DigitalInputsIoScanner)
                AddBinaryInput(discretInputIoScanner);

            foreach (DigitalIoScanner discretOutputIoScanner in ioScannerEntity.DigitalOutputsIoScanner)
                AddBinaryOutput(discretOutputIoScanner);

            foreach (RegisterIoScanner registerInputIoScanner in ioScannerEntity.RegisterInputsIoScanner)
                AddBaseIo(registerInputIoScanner);

            foreach (RegisterIoScanner registerOutputIoScanner in ioScannerEntity.RegisterOutputsIoScanner)
                AddBaseIo(registerOutputIoScanner);

            foreach (RegisterIoScannerStatus registerDeviceStatusIoScanner in ioScannerEntity.RegisterDeviceStatusIoScanner)
                AddBaseIo(registerDeviceStatusIoScanner);

            foreach (RegisterIoScannerStatus registerInputStatusIoScanner in ioScannerEntity.RegisterInputsStatusIoScanner)
                AddBaseIo(registerInputStatusIoScanner);

            foreach (Drive driveIoScanner in ioScannerEntity.Drives)
                AddBaseIo(driveIoScanner);
        }

        /// <summary>
        /// Mirrors AddIoScannerEntities collection by collection, so both must change together when
        /// a scanner collection is added.
        /// </summary>
        public void RemoveIoScannerEntities(IoScannerEntityBase ioScannerEntity)
        {
            foreach (DigitalIoScanner discretInputIoScanner in ioScannerEntity.DigitalInputsIoScanner)
                RemoveBinaryInput(discretInputIoScanner);

            foreach (DigitalIoScanner discretOutputIoScanner in ioScannerEntity.DigitalOutputsIoScanner)
                RemoveBinaryOutput(discretOutputIoScanner);

            foreach (RegisterIoScanner registerInputIoScanner in ioScannerEntity.RegisterInputsIoScanner)
                RemoveIo(registerInputIoScanner);

            foreach (RegisterIoScanner registerOutputIoScanner in ioScannerEntity.RegisterOutputsIoScanner)
                RemoveIo(registerOutputIoScanner);

            foreach (RegisterIoScannerStatus registerDeviceStatusIoScanner in ioScannerEntity.RegisterDeviceStatusIoScanner)
                RemoveIo(registerDeviceStatusIoScanner);

            foreach (RegisterIoScannerStatus registerInputStatusIoScanner in ioScannerEntity.RegisterInputsStatusIoScanner)
                RemoveIo(registerInputStatusIoScanner);

            foreach (Drive driveIoScanner in ioScannerEntity.Drives)
                RemoveIo(driveIoScanner);
        }

        /// <summary>
        /// The symbol and comment are dissociated while the address entry still exists, then the
        /// address is dropped from the dictionary and from both binary lists, since a scanner point
        /// can be either.
        /// </summary>
        public void RemoveIoScannerAddress(BasePlcObject ioScannerAddress)
        {
            DissociateSymbolAndComment(ioScannerAddress.Address);
            RemovePlcObjectByAddress(ioScannerAddress.Address);

            if (_binaryInputs.Contains(ioScannerAddress.Address))
                _binaryInputs.Remove(ioScannerAddress.Address);

            if (_binaryOutputs.Contains(ioScannerAddress.Address))
                _binaryOutputs.Remove(ioScannerAddress.Address);

            // The object is disposed here, so the caller must not use it afterwards.
            ioScannerAddress.Dispose();
        }

        public void CreateIoScannerAddress(BasePlcObject ioScannerAddress)
        {
            // Direction is inferred from the address text: a digital point whose address starts
            // with "%IN" is an input, and any other digital point is an output.
            if (ioScannerAddress is DigitalIoScanner)
            {
                // StartsWith without a comparison argument is case-sensitive and uses the current
                // culture.
                if (ioScannerAddress.Address.StartsWith("%IN"))
                    AddBinaryInput(ioScannerAddress);
                else
                    AddBinaryOutput(ioScannerAddress);
            }
            else
            {
                // Non-digital scanner objects, such as registers and drives, are registered
                // through AddBaseIo.
                AddBaseIo(ioScannerAddress);
            }
        }

        /// <summary>
        /// A null device is ignored; only analog and digital IO are removed here, through RemoveIo
        /// and the binary remove methods.
        /// </summary>
        private void RemoveDeviceObjects(DeviceObject extension)
        {
            if (extension == null)
                return;

            foreach (AnalogIO analogInput in extension.AnalogInputs)
                RemoveIo(analogInput);

            foreach (AnalogIoStatus analogInputStatus in extension.AnalogInputsStatus)
                RemoveIo(analogInputStatus);

            foreach (AnalogIO analogOutput in extension.AnalogOutputs)
                RemoveIo(analogOutput);

            foreach (AnalogIoStatus analogOutputStatus in extension.AnalogOutputsStatus)
                RemoveIo(analogOutputStatus);

            foreach (DiscretInput binaryInput in extension.DigitalInputs)
                RemoveBinaryInput(binaryInput);

            foreach (DiscretOutput binarayOutput in extension.DigitalOutputs)
                RemoveBinaryOutput(binarayOutput);
        }

        /// <summary>
        /// Dictionary and list cleanup happen only when the address is non-empty, but symbol
        /// removal and handler detachment run in every case.
        /// </summary>
        private void RemoveBinaryInput(BasePlcObject input)
        {
            if (!string.IsNullOrEmpty(input.Address))
            {
                if (_addresses.ContainsKey(input.Address))
                    RemovePlcObjectByAddress(input.Address);

                if (_binaryInputs.Contains(input.Address))
                    _binaryInputs.Remove(input.Address);
            }

            // The whole symbol entry is removed, including any other addresses listed under it.
            if (!string.IsNullOrEmpty(input.Symbol) && _symbols.ContainsKey(input.Symbol))
                _symbols.Remove(input.Symbol);

            input.PropertyChanged -= OnBaseObjectPropertyChanged;
        }

        /// <summary>
        /// Same steps as RemoveBinaryInput, applied to the binary output list.
        /// </summary>
        private void RemoveBinaryOutput(BasePlcObject output)
        {
            if (!string.IsNullOrEmpty(output.Address))
            {
                if (_addresses.ContainsKey(output.Address))
                    RemovePlcObjectByAddress(output.Address);

                if (_binaryOutputs.Contains(output.Address))
                    _binaryOutputs.Remove(output.Address);
            }

            if (!string.IsNullOrEmpty(output.Symbol) && _symbols.ContainsKey(output.Symbol))
                _symbols.Remove(output.Symbol);

            output.PropertyChanged -= OnBaseObjectPropertyChanged;
        }

        #endregion
    }
}
