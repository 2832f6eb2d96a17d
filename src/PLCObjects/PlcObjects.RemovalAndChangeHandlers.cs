/*
 * Keeps the PlcObjects registries in step with the project when objects are removed or the
 * hardware layout changes. The Remove methods take an object out of the address, symbol,
 * function-block and word-bit-extraction collections and detach OnBaseObjectPropertyChanged. The
 * RemoveAll methods pick objects from _addresses by key prefix and pass each one to the matching
 * Remove method. The PLC and CPU handlers work in pairs: a "...Changing" notification unregisters
 * the current cartridge or I/O scanner, and the final notification registers the new one.
 * Collection-change handlers send removed items to RemoveDeviceObjects and added items to
 * AddDeviceObject, and OnBaseObjectPropertyChanged re-registers an object when its address, symbol
 * or configuration changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using TemplateFunctionBlock_Template = JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock.TemplateFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    public partial class PlcObjects : IDisposable
    {
        #region Methods

        /// <summary>
        /// Removes the io.
        /// </summary>
        /// <param name="io">The io.</param>
        private void RemoveIo(BasePlcObject io)
        {
            // An empty or null address was never registered, so the address lookup is skipped for
            // it and only the symbol and handler steps below apply.
            if (!string.IsNullOrEmpty(io.Address))
            {
                if (_addresses.ContainsKey(io.Address))
                {
                    RemovePlcObjectByAddress(io.Address);
                }
            }
            // Only objects implementing IWordBitExtraction can appear in the main-address set.
            // Their address is dropped from it when present; for other objects the set is not
            // touched.
            if (io is IWordBitExtraction)
            {
                var isWordBitExtractionMainAddress = _wordBitExtractionMainAddress.Contains(io.Address);
                if (isWordBitExtractionMainAddress)
                {
                    _wordBitExtractionMainAddress.Remove(io.Address);
                }
            }
            // Symbols are keyed independently of addresses, so an object with a symbol but no
            // address still gets its symbol entry removed here.
            if (!string.IsNullOrEmpty(io.Symbol))
            {
                if (_symbols.ContainsKey(io.Symbol))
                {
                    _symbols.Remove(io.Symbol);
                }
            }
            // Detaching last means OnBaseObjectPropertyChanged no longer updates the registries
            // when the removed object's address or symbol changes later.
            io.PropertyChanged -= OnBaseObjectPropertyChanged;
        }

        /// <summary>
        /// Removes the function block.
        /// </summary>
        /// <param name="functionBlock">The function block.</param>
        private void RemoveFunctionBlock(BasePlcObject functionBlock)
        {
            // Everything keyed by the block's address is handled inside this branch, so a block
            // with an empty address only has its symbol removed below.
            if (!string.IsNullOrEmpty(functionBlock.Address))
            {
                functionBlock.PropertyChanged -= OnBaseObjectPropertyChanged;
                // The function-block set holds addresses only; _addresses holds the object itself.
                // Both are cleared so later lookups by this address find nothing.
                if (_functionBlocks.Contains(functionBlock.Address))
                {
                    _functionBlocks.Remove(functionBlock.Address);
                }
                if (_addresses.ContainsKey(functionBlock.Address))
                {
                    RemovePlcObjectByAddress(functionBlock.Address);
                }

                #region remove extensions
                // Extensions are keyed by the block address followed by a suffix, so a prefix
                // match collects all of them. Matching is case-insensitive, and a digit right after
                // the prefix marks another block, so removing "%HSC1" keeps extensions of "%HSC10".
                // The keys are gathered first so the set is not changed while it is being enumerated.
                var listToRemove = new List<string>();
                foreach (var extension in _functionBlockExtensions)
                {
                    if (IsKeyOfBlock(extension, functionBlock.Address))
                    {
                        listToRemove.Add(extension);
                    }
                }
                foreach (var extension in listToRemove)
                {
                    _functionBlockExtensions.Remove(extension);
                }
                #endregion remove function extensioons

                #region remove FBReadable Property Suggestions
                // Readable-property suggestions use the same prefix rule as the extensions,
                // including the exclusion of longer addresses.
                var listToRemoveFbReadabaleHashSet = new List<string>();
                foreach (var extension in _functionBlockReadablePropertySuggestions)
                {
                    if (IsKeyOfBlock(extension, functionBlock.Address))
                    {
                        listToRemoveFbReadabaleHashSet.Add(extension);
                    }
                }
                foreach (var extension in listToRemoveFbReadabaleHashSet)
                {
                    _functionBlockReadablePropertySuggestions.Remove(extension);
                }
                #endregion remove FBReadable Property Suggestions

                #region remove WordBitExtraction
                // The main-address set of word-bit extractions is pruned with the same block-key
                // rule. This removes entries that belong to this block's address even though they
                // are not function-block extensions.
                var listToRemoveWholeWordHashSet = new List<string>();
                foreach (var extension in _wordBitExtractionMainAddress)
                {
                    if (IsKeyOfBlock(extension, functionBlock.Address))
                    {
                        listToRemoveWholeWordHashSet.Add(extension);
                    }
                }
                foreach (var extension in listToRemoveWholeWordHashSet)
                {
                    _wordBitExtractionMainAddress.Remove(extension);
                }
                #endregion remove WordBitExtraction
            }
            // As in RemoveIo, the symbol is removed even when the address is empty.
            if (!string.IsNullOrEmpty(functionBlock.Symbol))
            {
                if (_symbols.ContainsKey(functionBlock.Symbol))
                {
                    _symbols.Remove(functionBlock.Symbol);
                }
            }
        }

        /// <summary>
        /// Removes all cpu ios.
        /// </summary>
        private void RemoveAllCpuIos()
        {
            // Matches are gathered before any removal so that _addresses is not modified during
            // the foreach that reads it.
            var ios = new List<BasePlcObject>();
            foreach (var key in _addresses)
            {
                // "%IW" + "0" forms the prefix "%IW0", compared case-insensitively. For example
                // "%IW0.1" and "%qw0.0" match, while "%IW1.0" does not.
                if (key.Key.StartsWith("%IW" + "0", StringComparison.OrdinalIgnoreCase)
                    || key.Key.StartsWith("%QW" + "0", StringComparison.OrdinalIgnoreCase))
                {
                    ios.Add(key.Value);
                }
            }
            foreach (var io in ios)
            {
                // Each match goes through RemoveIo, which clears its address, word-bit and symbol
                // entries and detaches the property handler.
                RemoveIo(io);
            }
        }

        /// <summary>
        /// Removes all cpu digital inputs.
        /// </summary>
        private void RemoveAllCpuDigitalInputs()
        {
            var binaryInputs = new List<BasePlcObject>();
            foreach (var key in _addresses)
            {
                // The prefix "%I0" does not catch analog words: in "%IW0.0" the third character is
                // W, not 0. Only bit addresses such as "%I0.3" match, and they go to
                // RemoveBinaryInput.
                if (key.Key.StartsWith("%I" + "0", StringComparison.OrdinalIgnoreCase))
                {
                    binaryInputs.Add(key.Value);
                }
            }
            foreach (var input in binaryInputs)
            {
                RemoveBinaryInput(input);
            }
        }

        /// <summary>
        /// Removes all cpu digital outputs.
        /// </summary>
        private void RemoveAllCpuDigitalOutputs()
        {
            var binaryOutputs = new List<BasePlcObject>();
            foreach (var key in _addresses)
            {
                // Same rule as the inputs: "%Q0.2" matches, while "%QW0.0" is left for
                // RemoveAllCpuIos.
                if (key.Key.StartsWith("%Q" + "0", StringComparison.OrdinalIgnoreCase))
                {
                    binaryOutputs.Add(key.Value);
                }
            }
            foreach (var output in binaryOutputs)
            {
                RemoveBinaryOutput(output);
            }
        }

        /// <summary>
        /// Removes all cpu function blocks.
        /// </summary>
        private void RemoveAllCpuFunctionBlocks()
        {
            var functionsBlocks = new List<BasePlcObject>();
            foreach (var key in _addresses)
            {
                // Keys starting with any of these five prefixes, in any letter case, are
                // collected. For example "%hsc1" matches the "%HSC" prefix.
                if (key.Key.StartsWith("%PLS", StringComparison.OrdinalIgnoreCase)
                    || key.Key.StartsWith("%PWM", StringComparison.OrdinalIgnoreCase)
                    || key.Key.StartsWith("%PTO", StringComparison.OrdinalIgnoreCase)
                    || key.Key.StartsWith("%FREQGEN", StringComparison.OrdinalIgnoreCase)
                    || key.Key.StartsWith("%HSC", StringComparison.OrdinalIgnoreCase))
                {
                    functionsBlocks.Add(key.Value);
                }
            }
            foreach (var functionsBlock in functionsBlocks)
            {
                // Going through RemoveFunctionBlock rather than RemoveIo also purges each block's
                // extensions, readable-property suggestions and word-bit entries.
                RemoveFunctionBlock(functionsBlock);
            }
        }

        /// <summary>
        /// Removes all pids.
        /// </summary>
        private void RemoveAllPids()
        {
            var pids = new List<BasePlcObject>();
            foreach (var key in _addresses)
            {
                if (key.Key.StartsWith(" PID", StringComparison.OrdinalIgnoreCase))
                {
                    pids.Add(key.Value);
                }
            }
            foreach (var pid in pids)
            {
                // Matches are removed through RemoveIo, the same path used for plain I/O objects.
                RemoveIo(pid);
            }
        }

        /// <summary>
        /// Removes the objects start with.
        /// </summary>
        /// <param name="startWith">The start with.</param>
        private void RemoveObjectsStartWith(string startWith)
        {
            var objects = new List<BasePlcObject>();
            foreach (var key in _addresses)
            {
                // Any key beginning with the given text is matched, ignoring case. An empty
                // startWith matches every key, so all registered objects would be removed through
                // RemoveIo.
                if (key.Key.StartsWith(startWith, StringComparison.OrdinalIgnoreCase))
                {
                    objects.Add(key.Value);
                }
            }
            foreach (var @object in objects)
            {
                RemoveIo(@object);
            }
        }

        /// <summary>
        /// Called when [application context property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void ApplicationContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsConnected notifications from an IApplicationContext sender are handled; any
            // other sender or property name changes nothing.
            var card = sender as IApplicationContext;
            if (card != null && e.PropertyName == "IsConnected")
            {
                if (!card.IsConnected)
                {
                    // On disconnect, each object in _addresses that implements IMonitorableObject
                    // gets ResetRuntimeValues(null). Objects of other types keep their values.
                    foreach (var @object in _addresses)
                    {
                        var obj = @object.Value as IMonitorableObject;
                        if (obj != null)
                        {
                            obj.ResetRuntimeValues(null);
                        }
                    }
                    // After the runtime values are reset, the last-allocated list is cleared; on
                    // reconnect it is filled again with FillLastAllocatedBasePlcObjects(false).
                    ClearLastAllocatedBasePlcObjects();
                }
                else
                {
                    FillLastAllocatedBasePlcObjects(false);
                }
            }
        }

        /// <summary>
        /// Called when [plc property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnPlcPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Cartridge1Changing")
            {
                // This code reads the cartridge that is still set when the Changing notification
                // arrives. It detaches that cartridge's scanner before the property moves to the
                // new cartridge, which the "Cartridge1" branch then attaches.
                if (_project.HardwareConfiguration.Plc.Cartridge1 != null && _project.HardwareConfiguration.Plc.Cartridge1.AdditionalSerialLineConfiguration != null)
                {
                    RemoveIoScannerEntity(_project.HardwareConfiguration.Plc.Cartridge1.AdditionalSerialLineConfiguration.IoScannerEntity);
                }
            }
            else if (e.PropertyName == "Cartridge1")
            {
                // Addresses matching any of the three Cartridge1 patterns are gathered first and
                // then removed, so _addresses is not changed while it is enumerated.
                var ios = new List<BasePlcObject>();
                foreach (var key in _addresses)
                {
                    if (Cartridge1AnalogIoRegex.IsMatch(key.Key) || Cartridge1AnalogIoStatusRegex.IsMatch(key.Key) || Cartridge1DigitalIoRegex.IsMatch(key.Key))
                    {
                        ios.Add(key.Value);
                    }
                }
                foreach (var io in ios)
                {
                    RemoveIo(io);
                }
                // The new cartridge's objects are registered only after the old cartridge's
                // addresses are gone, so addresses the two cartridges share end up belonging to
                // the new one.
                AddDeviceObject(_project.HardwareConfiguration.Plc.Cartridge1);
                // A cartridge without an additional serial-line configuration, or no cartridge at
                // all, adds no scanner devices.
                if (_project.HardwareConfiguration.Plc.Cartridge1 != null && _project.HardwareConfiguration.Plc.Cartridge1.AdditionalSerialLineConfiguration != null)
                {
                    AddIoScannerEntity(_project.HardwareConfiguration.Plc.Cartridge1.AdditionalSerialLineConfiguration.IoScannerEntity);
                }
            }
            else if (e.PropertyName == "Cartridge2Changing")
            {
                if (_project.HardwareConfiguration.Plc.Cartridge2 != null && _project.HardwareConfiguration.Plc.Cartridge2.AdditionalSerialLineConfiguration != null)
                {
                    RemoveIoScannerEntity(_project.HardwareConfiguration.Plc.Cartridge2.AdditionalSerialLineConfiguration.IoScannerEntity);
                }
            }
            else if (e.PropertyName == "Cartridge2")
            {
                // This mirrors the Cartridge1 branch, using the Cartridge2 address patterns and
                // the Cartridge2 serial-line scanner.
                var ios = new List<BasePlcObject>();
                foreach (var key in _addresses)
                {
                    if (Cartridge2AnalogIoRegex.IsMatch(key.Key) || Cartridge2AnalogIoStatusRegex.IsMatch(key.Key) || Cartridge2DigitalIoRegex.IsMatch(key.Key))
                    {
                        ios.Add(key.Value);
                    }
                }
                foreach (var io in ios)
                {
                    RemoveIo(io);
                }
                AddDeviceObject(_project.HardwareConfiguration.Plc.Cartridge2);
                if (_project.HardwareConfiguration.Plc.Cartridge2 != null && _project.HardwareConfiguration.Plc.Cartridge2.AdditionalSerialLineConfiguration != null)
                {
                    AddIoScannerEntity(_project.HardwareConfiguration.Plc.Cartridge2.AdditionalSerialLineConfiguration.IoScannerEntity);
                }
            }
            else if (e.PropertyName == "SerialLineConfigurationChanging")
            {
                // The serial-line scanner is detached on the Changing notification and the new one
                // attached on "SerialLineConfiguration". A null configuration on either side is
                // skipped.
                if (_project.HardwareConfiguration.Plc.SerialLineConfiguration != null)
                {
                    RemoveIoScannerEntity(_project.HardwareConfiguration.Plc.SerialLineConfiguration.IoScannerEntity);
                }
            }
            else if (e.PropertyName == "SerialLineConfiguration")
            {
                if (_project.HardwareConfiguration.Plc.SerialLineConfiguration != null)
                {
                    AddIoScannerEntity(_project.HardwareConfiguration.Plc.SerialLineConfiguration.IoScannerEntity);
                }
            }
            else if (e.PropertyName == "CpuChanging")
            {
                int ioScannerIndex;
                // The scanner entity is looked up from the project rather than taken from the
                // event. On CpuChanging it is found while the old CPU is still set; on "Cpu" the
                // same lookup returns the new one. The index output is not used.
                var ioScannerEntity = IoScannerHelper.GetIoScannerEntity(_project, out ioScannerIndex, false);
                RemoveIoScannerEntity(ioScannerEntity);
            }
            else if (e.PropertyName == "Cpu")
            {
                int ioScannerIndex;
                var ioScannerEntity = IoScannerHelper.GetIoScannerEntity(_project, out ioScannerIndex, false);
                AddIoScannerEntity(ioScannerEntity);
            }
        }

        /// <summary>
        /// Adds the io scanner entity.
        /// </summary>
        /// <param name="ioScannerEntity">The io scanner entity.</param>
        private void AddIoScannerEntity(IoScannerEntityBase ioScannerEntity)
        {
            // A null entity is ignored, so callers can pass possibly missing configurations
            // directly.
            if (ioScannerEntity != null)
            {
                // The handler is attached before the existing devices are registered, so later
                // device additions and removals go through OnIoScannerEntityDevicesChanged. Each
                // Add must be balanced by one RemoveIoScannerEntity, because attaching twice would
                // make each later change run twice.
                ioScannerEntity.Devices.CollectionChanged += OnIoScannerEntityDevicesChanged;
                // The foreach casts each device to SerialLineIoScannerDeviceEntity, so every item
                // in Devices must be of that type.
                foreach (SerialLineIoScannerDeviceEntity entity in ioScannerEntity.Devices)
                {
                    AddSerialLineDeviceEntity(entity);
                }
            }
        }

        /// <summary>
        /// Removes the io scanner entity.
        /// </summary>
        /// <param name="ioScannerEntity">The io scanner entity.</param>
        private void RemoveIoScannerEntity(IoScannerEntityBase ioScannerEntity)
        {
            if (ioScannerEntity != null)
            {
                // Detaching first stops collection events from this scanner during teardown. Then
                // each current device's modules are unregistered through
                // RemoveSerialLineDeviceEntity.
                ioScannerEntity.Devices.CollectionChanged -= OnIoScannerEntityDevicesChanged;
                foreach (SerialLineIoScannerDeviceEntity entity in ioScannerEntity.Devices)
                {
                    RemoveSerialLineDeviceEntity(entity);
                }
            }
        }

        /// <summary>
        /// Called when [cpu property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnCpuPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // This check and the next are separate ifs, but the property names differ, so at most
            // one of them runs for a notification.
            if (e.PropertyName == "AdditionalSerialLineConfigurationChanging")
            {
                if (_project.HardwareConfiguration.Plc.Cpu.AdditionalSerialLineConfiguration != null)
                {
                    RemoveIoScannerEntity(_project.HardwareConfiguration.Plc.Cpu.AdditionalSerialLineConfiguration.IoScannerEntity);
                }
            }
            if (e.PropertyName == "AdditionalSerialLineConfiguration")
            {
                if (_project.HardwareConfiguration.Plc.Cpu.AdditionalSerialLineConfiguration != null)
                {
                    AddIoScannerEntity(_project.HardwareConfiguration.Plc.Cpu.AdditionalSerialLineConfiguration.IoScannerEntity);
                }
            }
            else if (e.PropertyName == "EthernetConfigurationChanging")
            {
                if (_project.HardwareConfiguration.Plc.Cpu.EthernetConfiguration != null)
                {
                    // The Ethernet Modbus TCP slave is handled like a serial-line scanner: its
                    // Devices are detached here and attached again on "EthernetConfiguration",
                    // with each device cast to SerialLineIoScannerDeviceEntity.
                    RemoveIoScannerEntity(_project.HardwareConfiguration.Plc.Cpu.EthernetConfiguration.ModbusTcpSlave);
                }
            }
            else if (e.PropertyName == "EthernetConfiguration")
            {
                if (_project.HardwareConfiguration.Plc.Cpu.EthernetConfiguration != null)
                {
                    AddIoScannerEntity(_project.HardwareConfiguration.Plc.Cpu.EthernetConfiguration.ModbusTcpSlave);
                }
            }
        }

        /// <summary>
        /// Called when [extension collection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
        private void OnExtensionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // With both lists present, as in a Replace, only the first old and new items are
            // compared, by reference. For example, replacing a device with the same instance does
            // nothing, while a different instance causes every old item to be removed and then
            // every new item to be added.
            if (e.OldItems != null && e.NewItems != null)
            {
                if (e.OldItems.Count > 0 && e.NewItems.Count > 0 && e.OldItems[0] != e.NewItems[0])
                {
                    foreach (var device in e.OldItems)
                    {
                        RemoveDeviceObjects((DeviceObject)device);
                    }
                    foreach (var device in e.NewItems)
                    {
                        AddDeviceObject((DeviceObject)device);
                    }
                }
            }
            else if (e.NewItems != null)
            {
                // Add events register each new item as a DeviceObject; the cast fails for items of
                // any other type.
                foreach (var device in e.NewItems)
                {
                    AddDeviceObject((DeviceObject)device);
                }
            }
            else if (e.OldItems != null)
            {
                // A Reset event carries neither list and falls through every branch, so no device
                // objects change.
                foreach (var device in e.OldItems)
                {
                    RemoveDeviceObjects((DeviceObject)device);
                }
            }
        }

        /// <summary>
        /// Called when [io scanner entity devices changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
        private void OnIoScannerEntityDevicesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Old items are removed first, then new items are added, so a Replace event handles
            // both lists. A Reset event has neither list, so it changes nothing.
            if (e.OldItems != null)
            {
                foreach (var entity in e.OldItems)
                {
                    RemoveSerialLineDeviceEntity((SerialLineIoScannerDeviceEntity)entity);
                }
            }
            if (e.NewItems != null)
            {
                foreach (var entity in e.NewItems)
                {
                    AddSerialLineDeviceEntity((SerialLineIoScannerDeviceEntity)entity);
                }
            }
        }

        /// <summary>
        /// Adds the serial line device entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        private void AddSerialLineDeviceEntity(SerialLineIoScannerDeviceEntity entity)
        {
            // Subscribing before the loop ensures modules added to this device later are
            // registered through EntityModulesExtensionCollectionChanged.
            entity.ModulesExtensionObject.CollectionChanged += EntityModulesExtensionCollectionChanged;
            foreach (ModuleExtensionObject module in entity.ModulesExtensionObject)
            {
                AddDeviceObject(module);
            }
        }

        /// <summary>
        /// Removes the serial line device entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        private void RemoveSerialLineDeviceEntity(SerialLineIoScannerDeviceEntity entity)
        {
            // The handler is detached before the modules are unregistered, so that changes to this
            // device's module list no longer reach the registries.
            entity.ModulesExtensionObject.CollectionChanged -= EntityModulesExtensionCollectionChanged;
            foreach (ModuleExtensionObject module in entity.ModulesExtensionObject)
            {
                RemoveDeviceObjects(module);
            }
        }

        /// <summary>
        /// Called when [entity modules extension collection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
        private void EntityModulesExtensionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Module collections use a single-branch rule: Replace only removes and Reset is
            // ignored.
            if (e.OldItems != null)
            {
                foreach (var module in e.OldItems)
                {
                    RemoveDeviceObjects((ModuleExtensionObject)module);
                }
            }
            else if (e.NewItems != null)
            {
                foreach (var module in e.NewItems)
                {
                    AddDeviceObject((ModuleExtensionObject)module);
                }
            }
        }

        /// <summary>
        /// Called when [base object property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnBaseObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Senders that are not BasePlcObject are ignored. Property names not handled below
            // also change nothing.
            var plcObject = sender as BasePlcObject;
            if (plcObject != null)
            {
                if (e.PropertyName == "Address")
                {
                    // The type tests run in order and the first match wins. Address changes of
                    // types not listed here are ignored.
                    if (plcObject is PulseTrainOutput)
                    {
                        UpdateFunctionBlock(plcObject);
                    }
                    else if (plcObject is DiscretInput)
                    {
                        UpdateBinaryInput(plcObject);
                    }
                    else if (plcObject is DiscretOutput)
                    {
                        UpdateBinaryOutput(plcObject);
                    }
                    else if (plcObject is AnalogIO)
                    {
                        UpdateAnalogIo(plcObject);
                    }
                    else if (plcObject is AnalogIoStatus)
                    {
                        UpdateAnalogIo(plcObject);
                    }
                    else if (plcObject is RegisterIoScanner || plcObject is RegisterIoScannerStatus || plcObject is DigitalIoScanner)
                    {
                        UpdateAnalogIo(plcObject);
                    }
                    else if (plcObject is UserFunctionObject)
                    {
                        UpdateAnalogIo(plcObject);
                    }
                    else if (plcObject is UserDefineFunctionBlock)
                    {
                        UpdateUserDefineFunctionBlock((UserDefineFunctionBlock)plcObject);
                    }
                    else if (plcObject is TemplateFunctionBlock_Template)
                    {
                        UpdateFunctionBlock(plcObject);
                    }
                }
                else if (e.PropertyName == "Symbol")
                {
                    // The symbol registry is updated from the object's current address and new
                    // symbol before any custom-symbol notification is raised.
                    UpdateSymbol(plcObject.Address, plcObject.Symbol);
                    var symbol = plcObject as CustomSymbol;
                    if (symbol != null)
                    {
                        // A CustomSymbol does not raise the notification itself. The object
                        // registered at its address is looked up and raises
                        // RaiseCustomSymbolChanged on its behalf.
                        var raiseSymbol = GetPlcObject(symbol.Address, false, true);
                        raiseSymbol.RaiseCustomSymbolChanged();
                    }
                }
                else if (e.PropertyName == "Comment")
                {
                    // A comment change is handled only for custom symbols, using the same lookup
                    // and notification as a symbol change.
                    var symbol = plcObject as CustomSymbol;
                    if (symbol != null)
                    {
                        var raiseComment = GetPlcObject(symbol.Address, false, true);
                        raiseComment.RaiseCustomSymbolChanged();
                    }
                }
                else if (e.PropertyName.Equals("IsAllocated")
                    && Common.CommonCore.ManagementLevel.Supports.SupportsPtoMultiAllocation(_project.ManagementLevel)
                    && _inProcess == false)
                {
                    // Only function blocks in the single-axis, motion-task or administrative
                    // families trigger reallocation. Other IsAllocated changes are ignored, and so
                    // are all of them when the management level lacks PTO multi-allocation
                    // support.
                    var functionBlockPlcObject = plcObject as IFunctionBlock;
                    if (functionBlockPlcObject != null
                        && (_project.SoftwareConfiguration.FunctionBlocks.IsMotionSingleAxisProgramElementType(functionBlockPlcObject.ProgramElementType)
                            || _project.SoftwareConfiguration.FunctionBlocks.IsMotionMotionTaskProgramElementType(functionBlockPlcObject.ProgramElementType)
                            || _project.SoftwareConfiguration.FunctionBlocks.IsAdministrativeProgramElementType(functionBlockPlcObject.ProgramElementType)))
                    {
                        // _inProcess is set around the update so that any IsAllocated
                        // notifications raised while it runs fail the _inProcess check and do not
                        // start a second, nested update.
                        _inProcess = true;
                        UpdatePtoObjectsAccordingAllocation(functionBlockPlcObject.ProgramElementType);
                        _inProcess = false;
                    }
                }
                else if (e.PropertyName == "IsConfigured")
                {
                    var plcMotionTask = plcObject as MotionTaskTable;
                    if (plcMotionTask != null)
                    {
                        if (plcMotionTask.IsConfigured)
                        {
                            // A configured motion task table is registered or refreshed as a
                            // function block. An unconfigured one goes through
                            // RemoveFunctionBlock, which also clears its extensions and
                            // suggestions.
                            UpdateFunctionBlock(plcObject);
                        }
                        else
                        {
                            RemoveFunctionBlock(plcObject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the pto objects according allocation.
        /// </summary>
        /// <param name="programElementType">Type of the program element.</param>
        public void UpdatePtoObjectsAccordingAllocation(ProgramElementTypes programElementType)
        {
            // The flag records whether any family collection changed. It uses |= so that every
            // UpdateIFunctionBlockCollection call still runs after one has returned true.
            var modify = false;
            // All single axis instances are available as long as one single axis instance is still available
            if (_project.SoftwareConfiguration.FunctionBlocks.IsMotionSingleAxisProgramElementType(programElementType))
            {
                var maxMotionSingleAxisPtoObjectsStillAvailable = _project.SoftwareConfiguration.FunctionBlocks.MotionSingleAxisPtoObjectsStillAvailable;
                // The triggering type is excluded, and every other type of its family is updated
                // with the same available count. For example, with single-axis types A, B and C
                // and a change on A, B and C each receive the count.
                foreach (var type in FunctionBlockCollection.MotionSingleAxisTypes.Where(type => type != programElementType))
                {
                    modify |= UpdateIFunctionBlockCollection(type, maxMotionSingleAxisPtoObjectsStillAvailable);
                }
            }
            // All Motion taskes management are available as long as one motion task management instance is still available
            {
                // The three family checks run one after another inside plain scope blocks. A type
                // that belonged to several families would update each of them before the single
                // event below.
                if (_project.SoftwareConfiguration.FunctionBlocks.IsMotionMotionTaskProgramElementType(programElementType))
                {
                    var maxMotionMotionTaskPtoObjectsStillAvailable = _project.SoftwareConfiguration.FunctionBlocks.MotionMotionTaskPtoObjectsStillAvailable;
                    foreach (var type in FunctionBlockCollection.MotionMotionTaskTypes.Where(type => type != programElementType))
                    {
                        modify |= UpdateIFunctionBlockCollection(type, maxMotionMotionTaskPtoObjectsStillAvailable);
                    }
                }
                // All Administrative instances are available as long as one Administrative instance is still available
                {
                    if (_project.SoftwareConfiguration.FunctionBlocks.IsAdministrativeProgramElementType(programElementType))
                    {
                        // The administrative family follows the same rule: the still-available
                        // count read once here is applied to every other administrative type.
                        var maxAdministrativePtoObjectsStillAvailable = _project.SoftwareConfiguration.FunctionBlocks.AdministrativePtoObjectsStillAvailable;
                        foreach (var type in FunctionBlockCollection.AdministrativeTypes.Where(type => type != programElementType))
                        {
                            modify |= UpdateIFunctionBlockCollection(type, maxAdministrativePtoObjectsStillAvailable);
                        }
                    }
                    // The BaseEntityCollectionChanged event is raised once, after all families have been updated, and
                    // only when at least one collection actually changed.
                    if (modify && BaseEntityCollectionChanged != null)
                    {
                        BaseEntityCollectionChanged(this, new EventArgs());
                    }
                }
            }
        }

        #endregion Methods
    }
}
