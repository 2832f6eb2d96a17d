using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    public partial class PlcObjects : IDisposable
    {
        #region IFunctionBlockCollection update

       
        /// <summary>
        /// Update the instance function blocks count
        /// </summary>
        /// <param name="programElementType"> The function block type</param>
        /// <param name="instanceRemaining"> Nubmer of needed instance				</param>
        public bool UpdateIFunctionBlockCollection(ProgramElementTypes programElementType, int instanceRemaining)
        {
            bool snackBarNotification = false;
            // Delete the remaining instance objects PTO function blocks
            var _ptoObjects = _project.SoftwareConfiguration.FunctionBlocks[programElementType].Where(fb => fb is PtoFunctionBlockBase).Cast<PtoFunctionBlockBase>().ToList();
            var _numberOfPtoObjects = _ptoObjects.Count();
            var allocatedObjectsCount = _project.SoftwareConfiguration.FunctionBlocks.GetPtoObjectAllocated(programElementType);
            // Any difference between the required count (allocated plus remaining) and the
            // existing PTO blocks is reported to the caller, whether blocks are then added or
            // removed.
            if ((allocatedObjectsCount + instanceRemaining) != _numberOfPtoObjects)
            {
                snackBarNotification = true;
            }
            if ((allocatedObjectsCount + instanceRemaining) < _numberOfPtoObjects)
            {
                // Blocks whose Index is at or past the required count are trimmed. With 2
                // allocated and 1 remaining, indexes 3 and above are removed and 0 to 2 are kept.
                var ptoTarget = _ptoObjects.Where(basePlc => basePlc.Index >= (allocatedObjectsCount + instanceRemaining)).ToList().Select(basePlc => basePlc.Address).ToList();
                foreach (var address in ptoTarget)
                {
                    var functionBlock = _ptoObjects.FirstOrDefault(basePlc => basePlc.Address.Equals(address));
                    if (functionBlock != null)
                    {
                        // The block is disposed before it is taken out of the collection, so it is
                        // already released when removal handlers run.
                        functionBlock.Dispose();
                        _project.SoftwareConfiguration.FunctionBlocks.Remove(functionBlock);
                    }
                }
            }
            // Create new instance PTO function blocks
            else if (allocatedObjectsCount + instanceRemaining > _numberOfPtoObjects)
            {
                // Creation starts at the current count and stops at the required count, so only
                // the missing indexes are built.
                var newObject = FunctionBlockFactoryManager.Instance.CreateMissingFunctionBlocks(_project.HardwareConfiguration.Plc.Cpu, programElementType, _numberOfPtoObjects, allocatedObjectsCount + instanceRemaining);
                foreach (var plcObject in newObject)
                {
                    _project.SoftwareConfiguration.FunctionBlocks.Add(plcObject);
                }
            }
            return snackBarNotification;
        }

        #endregion

        /// <summary>
        /// If devices have been updated on the controller, and PTO function blocks added or removed, this method will update the collection.  
        /// When update is done, plcObjects will have 2 events: CpuFunctionBlocks.CollectionChanged and CpuAnalogIO.CollectionChanged  
        /// </summary>
        private void OnCpuFunctionBlockCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset removes all CPU function blocks; OldItems are not given for a Reset, so it
            // cannot take the item-by-item path.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                RemoveAllCpuFunctionBlocks();
            }
            else
            {
                // For a Replace event both lists are set; old items are removed before new ones
                // are added, so a replaced item with the same address does not collide.
                if (e.OldItems != null)
                {
                    foreach (BasePlcObject item in e.OldItems)
                    {
                        RemoveFunctionBlock(item);
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (BasePlcObject item in e.NewItems)
                    {
                        AddFunctionBlock(item);
                    }
                }
            }

        }

        /// <summary>
        /// If PIDs have been added or removed, this method will update the collection.
        /// </summary>
        private void OnPidsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                RemoveAllPids();
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (Pid item in e.OldItems)
                    {
                        RemoveIo(item);
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (Pid item in e.NewItems)
                    {
                        AddBaseIo(item);
                    }
                }
            }
        }

        /// <summary>
        /// If devices have been updated on the controller, and Analog IO added or removed, this method will update the collection.
        /// </summary>
        private void OnCpuAnalogIoCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                RemoveAllCpuIos();
            }
            else
            {
                // The sender is the CPU's analog input or output collection.
                if (sender is ICollection<AnalogIO>)
                {
                    if (e.OldItems != null)
                    {
                        foreach (AnalogIO item in e.OldItems)
                        {
                            RemoveIo(item);
                        }
                    }
                    if (e.NewItems != null)
                    {
                        foreach (AnalogIO item in e.NewItems)
                        {
                            AddBaseIo(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// If devices have been updated on the controller, and Digital IO added or removed, this method will update the collection.
        /// </summary>
        private void OnCpuDigitalOutputsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                RemoveAllCpuDigitalOutputs();
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (DiscretOutput item in e.OldItems)
                    {
                        RemoveBinaryOutput(item);
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (DiscretOutput item in e.NewItems)
                    {
                        AddBinaryOutput(item);
                    }
                }
            }
        }

        /// <summary>
        /// If devices have been updated on the controller, and Digital IO added or removed, this method will update the collection.
        /// </summary>
        private void OnCpuDigitalInputsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                RemoveAllCpuDigitalInputs();
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (DiscretInput item in e.OldItems)
                    {
                        RemoveBinaryInput(item);
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (DiscretInput item in e.NewItems)
                    {
                        AddBinaryInput(item);
                    }
                }
            }
        }

        /// <summary>
        /// If output assembly is added or removed from plcOpen devices, this method will update the collection (NetworkObject)
        /// </summary>
        private void OnOutputAssemblyCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // If the event is Reset (when plcopen/devices update), remove all output assembl object. PlcObjects.OnProjectChanged will restore TM3 objects. 
                RemoveObjectsStartWith("%QWE");
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (NetworkObject item in e.OldItems)
                    {
                        RemoveIo(item);
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (NetworkObject item in e.NewItems)
                    {
                        AddBaseIo(item);
                    }
                }
            }
        }

        /// <summary>
        /// If input assembly is added or removed from plcOpen devices, this method will update the collection (NetworkObject)
        /// </summary>
        private void OnInputAssemblyCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // If the event is Reset (when plcopen/devices update), remove all input assembl object. PlcObjects.OnProjectChanged will restore TM3 objects. 
                RemoveObjectsStartWith("%IWE");
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (NetworkObject item in e.OldItems)
                    {
                        RemoveIo(item);
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (NetworkObject item in e.NewItems)
                    {
                        AddBaseIo(item);
                    }
                }
            }
        }

        /// <summary>
        /// If input register is added or removed from plcOpen devices, this method will update the collection (NetworkObject)
        /// </summary>
        private void OnInputRegisterCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // If the event is Reset (when plcopen/devices update), remove all input register object. PlcObjects.OnProjectChanged will restore TM3 objects. 
                RemoveObjectsStartWith("%QWM");
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (NetworkObject item in e.OldItems)
                    {
                        RemoveIo(item);
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (NetworkObject item in e.NewItems)
                    {
                        AddBaseIo(item);
                    }
                }
            }
        }

        /// <summary>
        /// If holding register is added or removed from plcOpen devices, this method will update the collection (NetworkObject)
        /// </summary>
        private void OnHoldingRegisterCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // If the event is Reset (when plcopen/devices update), remove all holding register object. PlcObjects.OnProjectChanged will restore TM3 objects. 
                RemoveObjectsStartWith("%IWM");
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (NetworkObject item in e.OldItems)
                    {
                        RemoveIo(item);
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (NetworkObject item in e.NewItems)
                    {
                        AddBaseIo(item);
                    }
                }
            }
        }

        private void OnUserFunctionBlockPouPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var changedPou = sender as UserFunctionBlockPou;
            if (changedPou != null)
            {
                // A change to the definition removes every instance of this POU and builds it
                // again, rather than patching instances one by one; removal comes first so old and
                // new instances never coexist.
                if (e.PropertyName == "UpdateRelatedUdfBlocks")
                {
                    RemoveUserDefineFunctionBlocks(changedPou, true);
                    CreateUserDefineFunctionBlocks(changedPou, true);
                }
                else if (e.PropertyName == "Name")
                {
                    // A rename only updates names; the instances are kept.
                    UpdateSymbolsAndBlocksName(changedPou);
                }
            }
        }
              
        /// <summary>
        /// Reacts on user function object collection is changed.  
        /// Adds/removes a user function IO to/from collection a its parent pou is visible.
        /// </summary>
        /// <param name="sender">Collection of user function pous</param>
        /// <param name="e">Event arguments</param>
        private void OnUserFunctionObjectsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A Reset event carries no OldItems and comes once the sender is empty, so the
                // registered objects that no user function, user function block or instance
                // holds any more are removed.
                var software = _project.SoftwareConfiguration;
                var heldObjects = new HashSet<UserFunctionObject>(software.UserFunctionPous.SelectMany(pou => pou.UserFunctionObjects)
                    .Concat(software.UserFunctionBlockPous.SelectMany(pou => pou.AllUserFunctionObjects))
                    .Concat(software.UserDefineFunctionBlocks.SelectMany(block => block.AllUserFunctionObjects)));
                foreach (var userFunctionObject in _addresses.Values.OfType<UserFunctionObject>().Where(o => !heldObjects.Contains(o)).ToList())
                {
                    RemoveUserFunctionObject(userFunctionObject);
                }
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (UserFunctionObject userFunctionObject in e.OldItems)
                    {
                        RemoveUserFunctionObject(userFunctionObject);
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (UserFunctionObject userFunctionObject in e.NewItems)
                    {
                        AddUserFunctionObject(userFunctionObject);
                    }
                }
            }
        }
        
        /// <summary>
        /// Reacts on collection of template function block is changed.  
        /// Adds/removes a template function block to/from collection a its parent pou is visible.
        /// </summary>
        /// <param name="sender">Collection of user function pous</param>
        /// <param name="e">Event arguments</param>
        private void OnTemplateFunctionBlocksCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                var templateFunctionBlocks = sender as ICollection<TemplateFunctionBlock>;
                if (templateFunctionBlocks != null)
                {
                    foreach (var templateFunctionBlock in templateFunctionBlocks)
                    {
                        RemoveTemplateFunctionBlock(templateFunctionBlock);
                    }
                }
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (var templateFunctionBlock in e.OldItems)
                    {
                        // Items come untyped from the event; a wrong element type throws
                        // InvalidCastException here.
                        RemoveTemplateFunctionBlock((TemplateFunctionBlock)templateFunctionBlock);
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (var templateFunctionBlock in e.NewItems)
                    {
                        AddTemplateFunctionBlock((TemplateFunctionBlock)templateFunctionBlock);
                    }
                }
            }
        }

        /// <summary>
        /// Reacts on collection of instance function block is changed.  
        /// Adds/removes a instance function block to/from collection a its parent pou is visible.
        /// </summary>
        /// <param name="sender">Collection of instance function blocks</param>
        /// <param name="e">Event arguments</param>
        private void OnInstanceFunctionBlocksCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                var instanceFunctionBlocks = sender as ICollection<InstanceFunctionBlock>;
                if (instanceFunctionBlocks != null)
                {
                    foreach (var instanceFunctionBlock in instanceFunctionBlocks)
                    {
                        RemoveInstanceFunctionBlock(instanceFunctionBlock);
                    }
                }
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (var templateFunctionBlock in e.OldItems)
                    {
                        RemoveInstanceFunctionBlock((InstanceFunctionBlock)templateFunctionBlock);
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (var templateFunctionBlock in e.NewItems)
                    {
                        AddInstanceFunctionBlock((InstanceFunctionBlock)templateFunctionBlock);
                    }
                }
            }
        }

       

        /// <summary>
        /// Adds user function object to collection
        /// </summary>
        /// <param name="userFunctionObject">User function object</param>
        private void AddUserFunctionObject(UserFunctionObject userFunctionObject)
        {
            // Objects without an address are not registered, but they are still watched, so a
            // later property change can be handled by OnBaseObjectPropertyChanged.
            if (!string.IsNullOrEmpty(userFunctionObject.Address))
            {
                AddPlcObject(userFunctionObject);
            }
            userFunctionObject.PropertyChanged += OnBaseObjectPropertyChanged;
        }

        /// <summary>
        /// Removes user function object fromcollection
        /// </summary>
        /// <param name="userFunctionObject">User function object</param>
        private void RemoveUserFunctionObject(UserFunctionObject userFunctionObject)
        {
            // Unsubscribing comes first so that removing the object cannot feed a property change
            // back into this handler.
            userFunctionObject.PropertyChanged -= OnBaseObjectPropertyChanged;
            if (!string.IsNullOrEmpty(userFunctionObject.Address))
            {
                RemovePlcObjectByAddress(userFunctionObject.Address);
            }
        }

        /// <summary>
        /// Reacts on user function pous collection is changed.  
        /// Adds new sytem objects to collection if it has objects at least with one address with the range %mw0 - %MW511 (%IWn/%QWn).  
        /// Removes system objects from collection if pou was deleted.
        /// </summary>
        /// <param name="sender">Collection of user function pous</param>
        /// <param name="e">Event arguments</param>
        private void OnUserFunctionPousCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // The sender is already empty, so the registered POUs are removed.
                foreach (var userFunctionPou in _registeredUserFunctionPous.ToList())
                {
                    RemoveUserFunctionPou(userFunctionPou);
                }
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (var userFunctionPou in e.OldItems)
                    {
                        RemoveUserFunctionPou((UserFunctionPou)userFunctionPou);
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (var userFunctionPou in e.NewItems)
                    {
                        AddUserFunctionPou((UserFunctionPou)userFunctionPou);
                    }
                }
            }
        }

        private readonly List<UserFunctionPou> _registeredUserFunctionPous = new List<UserFunctionPou>();

        /// <summary>
        /// Removes user function pou from collection
        /// </summary>
        /// <param name="userFunctionPou">User function pou</param>
        private void RemoveUserFunctionPou(UserFunctionPou userFunctionPou)
        {
            _registeredUserFunctionPous.Remove(userFunctionPou);
            foreach (var userFunctionObject in userFunctionPou.UserFunctionObjects)
            {
                RemoveUserFunctionObject(userFunctionObject);
            }
            // The handler is detached after the objects are removed, while AddUserFunctionPou
            // attaches it before adding them. The add order lets changes during the add be
            // tracked.
            userFunctionPou.UserFunctionObjects.CollectionChanged -= OnUserFunctionObjectsCollectionChanged;
        }

        /// <summary>
        /// Adds user function pou to collection
        /// </summary>
        /// <param name="userFunctionPou">User function pou</param>
        private void AddUserFunctionPou(UserFunctionPou userFunctionPou)
        {
            _registeredUserFunctionPous.Add(userFunctionPou);
            userFunctionPou.UserFunctionObjects.CollectionChanged += OnUserFunctionObjectsCollectionChanged;
            foreach (var userFunctionObject in userFunctionPou.UserFunctionObjects)
            {
                AddUserFunctionObject(userFunctionObject);
            }
        }


        /// <summary>
        /// Rebuilds one instance per slot for every user function block POU, UdfbInstanceMax slots
        /// each, and lines them up with the loaded UserDefineFunctionBlocks by position. Loaded
        /// entries are matched in order, so the stored list must follow POU order and then instance
        /// order, or entries are inserted instead of reused.
        /// </summary>
        public static void UpdateUdfbCollection(ProjectDescriptor projectDescriptor, bool update_in_out_obj)
        {
            // The UDFB index numbering starts after all user function and user function block
            // POUs. With 3 user functions and 2 user function block POUs it starts at 6.
            int UdfPosition = projectDescriptor.SoftwareConfiguration.UserFunctionPous.Count + projectDescriptor.SoftwareConfiguration.UserFunctionBlockPous.Count + 1;
            // cnt is the position in UserDefineFunctionBlocks that the next generated instance is
            // compared with or inserted at; it grows by one per slot across all POUs.
            int cnt = 0;
            for (int i = 0; i < projectDescriptor.SoftwareConfiguration.UserFunctionBlockPous.Count(); i++)
            {
                var pou = projectDescriptor.SoftwareConfiguration.UserFunctionBlockPous.ElementAt(i);
                if (update_in_out_obj)
                {
                    // Update UDFB IN/OUT user function variables
                    pou.UpdateUserFunctionBlockPou(projectDescriptor.ManagementLevel);
                }
                for (var instance = 0; instance < projectDescriptor.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.UdfbInstanceMax; instance++)
                {
                    // Create UDFB
                    var instanceFunctionBlock = new UserDefineFunctionBlock(pou, projectDescriptor.ManagementLevel)
                    {
                        Address = string.Format("{0}{1}", pou.BaseAddress, instance),
                        Index = instance
                    };
                    // Each POU owns a block of UdfbInstanceMax consecutive indexes. With a start
                    // of 6 and UdfbInstanceMax 4, POU 1 instance 2 gets 6 + 4 + 2 = 12.
                    instanceFunctionBlock.UpdateUdfbIndex(UdfPosition + (i * projectDescriptor.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.UdfbInstanceMax) + instance);
                    if (cnt < projectDescriptor.SoftwareConfiguration.UserDefineFunctionBlocks.Count)
                    {
                        var loaded_instance = projectDescriptor.SoftwareConfiguration.UserDefineFunctionBlocks.ElementAt(cnt);
                        // Only an entry whose address matches keeps its loaded settings. Any other
                        // entry stays in place and is pushed one position on by the insert, so it
                        // is compared again with the next slot.
                        if (loaded_instance.Address == instanceFunctionBlock.Address)
                        {
                            loaded_instance.LoadConfiguration(instanceFunctionBlock);
                        }
                        else
                        {
                            projectDescriptor.SoftwareConfiguration.UserDefineFunctionBlocks.Insert(cnt, instanceFunctionBlock);
                        }
                    }
                    else
                        projectDescriptor.SoftwareConfiguration.UserDefineFunctionBlocks.Insert(cnt, instanceFunctionBlock);
                    cnt++;
                }
            }
        }

        /// <summary>
        /// Reacts on user function block pous collection is changed.  
        /// Adds new sytem objects to collection if it has objects at least with one address with the range %mw0 - %MW511 (%IWn/%QWn).  
        /// Removes system objects from collection if pou was deleted.
        /// </summary>
        /// <param name="sender">Collection of user function block pous</param>
        /// <param name="e">Event arguments</param>
        private void OnUserFunctionBlockPousCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // The sender is already empty, so the registered POUs are removed, and with them
                // every instance, since each instance belongs to one of them.
                foreach (var userFunctionBlockPou in _registeredUserFunctionBlockPous.ToList())
                {
                    RemoveUserFunctionBlockPou(userFunctionBlockPou);
                }
                _project.SoftwareConfiguration.UserDefineFunctionBlocks.Clear();
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (var userFunctionBlockPou in e.OldItems)
                    {
                        RemoveUserFunctionBlockPou((UserFunctionBlockPou)userFunctionBlockPou);
                        // While delayed mode is on, the removal of instances is queued and run
                        // later; the POU's own objects are removed at once in either mode.
                        if (_useDelayedUserFunctionBlockActions)
                        {
                            // The lambda captures the loop variable. This is correct in C# 5 and
                            // later, where each foreach iteration gets a fresh variable.
                            _delayedUserFunctionBlockActions.Add(() => RemoveUserDefineFunctionBlocks((UserFunctionBlockPou)userFunctionBlockPou, false));
                        }
                        else
                        {
                            RemoveUserDefineFunctionBlocks((UserFunctionBlockPou)userFunctionBlockPou, false);
                        }

                    }
                }

                if (e.NewItems != null)
                {
                    foreach (var userFunctionBlockPou in e.NewItems)
                    {
                        AddUserFunctionBlockPou((UserFunctionBlockPou)userFunctionBlockPou);
                        if (_useDelayedUserFunctionBlockActions)
                        {
                            // Creation is queued the same way as removal, so queued actions run in
                            // the order the events arrived.
                            _delayedUserFunctionBlockActions.Add(() => CreateUserDefineFunctionBlocks((UserFunctionBlockPou)userFunctionBlockPou, false));
                        }
                        else
                        {
                            CreateUserDefineFunctionBlocks((UserFunctionBlockPou)userFunctionBlockPou, false);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Removes user function block pou from collection
        /// </summary>
        /// <param name="userFunctionBlockPou">User function block pou</param>
        private void RemoveUserFunctionBlockPou(UserFunctionBlockPou userFunctionBlockPou)
        {
            // Handlers are detached before objects are removed, so the removals raise no further
            // events into this class.
            _registeredUserFunctionBlockPous.Remove(userFunctionBlockPou);
            userFunctionBlockPou.PropertyChanged -= OnUserFunctionBlockPouPropertyChanged;
            foreach (var userFunctionObject in userFunctionBlockPou.InputObjects)
            {
                RemoveUserFunctionObject(userFunctionObject);
            }
            foreach (var userFunctionObject in userFunctionBlockPou.OutputObjects)
            {
                RemoveUserFunctionObject(userFunctionObject);
            }
            userFunctionBlockPou.UserFunctionObjects.CollectionChanged -= OnUserFunctionObjectsCollectionChanged;
            userFunctionBlockPou.TemplateFunctionBlocks.CollectionChanged -= OnTemplateFunctionBlocksCollectionChanged;
            // These objects are removed even if they were also listed among the input or output
            // objects above, so RemovePlcObjectByAddress may be called twice for one address.
            foreach (var userFunctionObject in userFunctionBlockPou.UserFunctionObjects)
            {
                RemoveUserFunctionObject(userFunctionObject);
            }
            foreach (var templateFunctionBlock in userFunctionBlockPou.TemplateFunctionBlocks)
            {
                RemoveTemplateFunctionBlock(templateFunctionBlock);
            }
        }
    }
}
