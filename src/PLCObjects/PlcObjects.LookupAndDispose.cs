using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// This class represents the PLC Objects.
    /// </summary>
    public partial class PlcObjects : IDisposable
    {
        /// <summary>
        /// Gets the object using the address that is passed as a string.
        /// </summary>
        /// <param name="address">Address of the object</param>
        /// <param name="isCustomSymbol">Indicates if the address a custom symbol or not</param>
        /// <param name="convertInstructionFromBusCoupler"> </param>
        /// <returns>BasePlcObject Instance of the plc objects</returns>
        public BasePlcObject GetPlcObject(string address, bool isCustomSymbol = false, bool convertInstructionFromBusCoupler = true)
        {
            // Any exception from the bus coupler conversion is swallowed and reported as not
            // found, so callers cannot tell a failed conversion from an unknown address.
            if (convertInstructionFromBusCoupler)
            {
                try
                {
                    address = ConvertInstructionFromBusCoupler(_project, address);
                }
                catch (Exception)
                {
                    return null;
                }
            }

            if (!string.IsNullOrEmpty(address))
            {
                // Keys are matched in upper case, so the same address in any letter case reaches
                // the same entry.
                address = address.ToUpperInvariant();
                if (_addresses.ContainsKey(address))
                {
                    // A CustomSymbol entry is only returned when isCustomSymbol is set. Otherwise
                    // the lookup carries on to the member and bit forms, which can still resolve
                    // to a different object.
                    if (isCustomSymbol || !(_addresses[address] is CustomSymbol))
                    {
                        return _addresses[address];
                    }
                }

                // This is the same upper-casing as above in invariant culture, so addressUpper
                // always equals address at this point.
                string addressUpper = address.ToUpper(CultureInfo.InvariantCulture);
                // The block-extension check compares the whole uppercased address, not just the
                // suffix. For a two-part "NAME.MEMBER" address it returns the block registered
                // under NAME, and any other number of parts falls through to null.
                if (_functionBlockExtensions.Contains(addressUpper))
                {
                    string[] addressText = address.Split(new string[1] { "." }, StringSplitOptions.None);
                    if (addressText.Length == 2)
                    {
                        string masterKey = addressText[0];
                        if (_addresses.ContainsKey(masterKey) && (isCustomSymbol || !(_addresses[masterKey] is CustomSymbol)))
                        {
                            return _addresses[masterKey];
                        }
                    }
                }
                else if (address.Contains(":X"))
                {
                    string[] addressText = address.Split(new string[1] { ":X" }, StringSplitOptions.None);
                    // integerAddress is the bit index after ":X". A suffix that is not an integer
                    // leaves the address unresolved.
                    int integerAddress;
                    if (addressText.Length == 2 && int.TryParse(addressText[1], out integerAddress))
                    {
                        string wordAddress = addressText[0];
                        if (_addresses.ContainsKey(wordAddress))
                        {
                            // A user-defined function block keyed by the part before ":X" is
                            // returned before any bit-range check. With isCustomSymbol the entry
                            // stored under that key is returned instead.
                            UserDefineFunctionBlock userDefineFunctionBlock = GetPlcObject(wordAddress) as UserDefineFunctionBlock;
                            if (userDefineFunctionBlock != null)
                            {
                                return isCustomSymbol ? _addresses[wordAddress] : userDefineFunctionBlock;
                            }
                            // Each word prefix has its own bit-index limit: W accepts bits below
                            // WordBitsCount, and D or F accept bits below twice that. So when
                            // WordBitsCount is 16, "%MW3:X15" resolves to %MW3 while "%MW3:X16"
                            // falls through to null. The test looks for the letter anywhere in the
                            // whole string, including the ":X" suffix.
                            if (address.Contains("W") && integerAddress < WordBitsCount ||
                                (address.Contains("D") && integerAddress < 2 * WordBitsCount ||
                                 address.Contains("F") && integerAddress < 2 * WordBitsCount))
                            {
                                if (isCustomSymbol || !(_addresses[wordAddress] is CustomSymbol))
                                {
                                    return _addresses[wordAddress];
                                }
                            }
                        }
                        // Since it's instance of UDFB where address contain Public member like 5 as udfb[5]:X1
                        // Value is not added in List until we give complete name like udfb[5]
                        else
                        {
                            // The part before ":X" has no key of its own here, so a recursive
                            // lookup is tried. Custom symbol callers never get a match on this
                            // branch.
                            UserDefineFunctionBlock userDefineFunctionBlock =
                                GetPlcObject(wordAddress) as UserDefineFunctionBlock;
                            if (!isCustomSymbol && (userDefineFunctionBlock != null))
                            {
                                return userDefineFunctionBlock;
                            }
                        }
                    }
                }
            }

            // Null, empty and unresolvable addresses all end here.
            return null;
        }

        #region AddProjectObjects

        /// <summary>
        /// Gets all objects from Dictionary _addresses
        /// Addresses Dictionary should not be exported outside for PlcObjects class, since it may contain duplicate objects with key like array sub elements.
        /// This function will return sanitized objects array from Address Dictionary
        /// </summary>
        /// <returns></returns>
        public BasePlcObject[] AllPlcObjects()
        {
            // One object can be stored under several keys, such as array sub-elements, so the set
            // keeps each instance only once. The order of the returned array is not defined.
            HashSet<BasePlcObject> objectList = new HashSet<BasePlcObject>();
            foreach (BasePlcObject entry in _addresses.Values)
            {
                if (!objectList.Contains(entry))
                {
                    objectList.Add(entry);
                }
            }
            return objectList.ToArray();
        }

        #endregion

        #region Events

        /// <summary>
        /// Dispose the project
        /// </summary>
        public void Dispose()
        {
            // This follows the standard dispose pattern, and no finalizer is shown in this part of
            // the class.
            Dispose(true);

            // Remove this object from the garbage collectors queue
            // since the object has already been disposed of
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the project
        /// </summary>
        /// <param name="disposing">
        /// True indicates explicit call
        /// </param>
        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing, because _disposed is only set after all handlers
            // have been detached.
            if (!_disposed)
            {
                if (disposing)
                {
                    // Remove event handlers
                    _project.NewProjectLoading -= OnProjectOnNewProjectLoading;
                    // The reload events share the handlers of the load events, so both pairs must
                    // be detached.
                    _project.NewProjectLoaded -= OnProjectOnNewProjectLoaded;
                    _project.NewProjectReLoading -= OnProjectOnNewProjectLoading;
                    _project.NewProjectReLoaded -= OnProjectOnNewProjectLoaded;

                    // Every handler attached to project and program objects has to be removed
                    // here. Otherwise those objects keep this instance reachable and keep calling
                    // it after disposal.
                    UnsubscribeProjectEvent();

                    // Motion Task table
                    foreach (MotionTaskTable plcObject in _project.SoftwareConfiguration.MotionTaskTables)
                    {
                        plcObject.PropertyChanged -= OnBaseObjectPropertyChanged;
                    }

                    // User Function Pous
                    foreach (UserFunctionPou item in _project.SoftwareConfiguration.UserFunctionPous)
                    {
                        item.UserFunctionObjects.CollectionChanged -= OnUserFunctionObjectsCollectionChanged;
                    }

                    // User Function Block Pous
                    foreach (UserFunctionBlockPou item in _project.SoftwareConfiguration.UserFunctionBlockPous)
                    {
                        item.PropertyChanged -= OnUserFunctionBlockPouPropertyChanged;
                        // Function block POUs are attached to three different events, and each of
                        // them needs its own removal.
                        item.UserFunctionObjects.CollectionChanged -= OnUserFunctionObjectsCollectionChanged;
                        item.TemplateFunctionBlocks.CollectionChanged -= OnTemplateFunctionBlocksCollectionChanged;
                    }

                    // User Define Function Blocks 
                    foreach (UserDefineFunctionBlock item in _project.SoftwareConfiguration.UserDefineFunctionBlocks)
                    {
                        item.UserFunctionObjects.CollectionChanged -= OnUserFunctionObjectsCollectionChanged;
                        item.InstanceFunctionBlocks.CollectionChanged -= OnInstanceFunctionBlocksCollectionChanged;
                    }

                    //PlcObjects
                    foreach (KeyValuePair<string, BasePlcObject> address in _addresses)
                    {
                        // This detaches once per key rather than once per object. For an object
                        // stored under several keys, any extra removal of a handler that is
                        // already gone does nothing.
                        address.Value.PropertyChanged -= OnBaseObjectPropertyChanged;
                    }

                    // No need to track anymore
                    _disposed = true;
                }
            }
        }
        #endregion
    }
}
