/*
 * Keeps the object registry of PlcObjects in step with user function block POUs, their instances,
 * template and instance function blocks, and the argument and variable objects they carry.
 * Registration adds the objects that already exist, then subscribes to change events, so later
 * additions and removals flow through the handlers. Instances of a POU occupy a fixed-size slot
 * block in UserDefineFunctionBlocks, whose size is the CPU's UdfbInstanceMax. Removing and then
 * recreating a block can carry symbols and comments across by address through
 * _udfbInstancesSymbolComments. Renaming uses DissociateUdfbCustomSymbols and then
 * AssociateUdfbCustomSymbols to move custom symbols to the new addresses. Static regexes at the
 * end classify cartridge, IO-scanner status and bus-coupler addresses.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using UserFunctionBlockPou = JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock.UserFunctionBlockPou;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// This class is an application facade for all project objects.
    /// </summary>
    public partial class PlcObjects : IDisposable
    {
        #region User Function Block methods

        /// <summary>
        /// Registers the POU, then its input and output arguments, variables and template function
        /// blocks; the event handlers are attached only after the existing objects are added, so
        /// they see only later changes.
        /// </summary>
        private void AddUserFunctionBlockPou( UserFunctionBlockPou userFunctionBlockPou )
        {
            _registeredUserFunctionBlockPous.Add( userFunctionBlockPou );

            // Add arguments
            foreach (UserFunctionWordObject argument in userFunctionBlockPou.InputObjects)
            {
                AddUserFunctionObject( argument );
            }

            foreach (UserFunctionWordObject argument in userFunctionBlockPou.OutputObjects)
            {
                AddUserFunctionObject( argument );
            }

            // Add variables
            foreach (UserFunctionObject variable in userFunctionBlockPou.UserFunctionObjects)
            {
                AddUserFunctionObject( variable );
            }

            // Add template function blocks
            foreach (var templateFunctionBlock in userFunctionBlockPou.TemplateFunctionBlocks)
            {
                AddTemplateFunctionBlock( templateFunctionBlock );
            }

            userFunctionBlockPou.UserFunctionObjects.CollectionChanged += OnUserFunctionObjectsCollectionChanged;
            userFunctionBlockPou.TemplateFunctionBlocks.CollectionChanged +=
                OnTemplateFunctionBlocksCollectionChanged;
            userFunctionBlockPou.PropertyChanged += OnUserFunctionBlockPouPropertyChanged;
        }

        /// <summary>
        /// Instances currently registered here, used to find what to remove when a collection Reset
        /// gives no OldItems.
        /// </summary>
        private readonly List<UserDefineFunctionBlock> _registeredUserDefineFunctionBlocks =
            new List<UserDefineFunctionBlock>();

        private readonly List<UserFunctionBlockPou> _registeredUserFunctionBlockPous =
            new List<UserFunctionBlockPou>();

        /// <summary>
        /// Handles changes to a collection of user-defined function block instances; for anything
        /// but Reset, old items are removed before new ones are added, so a Replace unregisters the
        /// outgoing instance before the incoming one is registered.
        /// </summary>
        private void OnUserDefineFunctionBlocksCollectionChanged( object sender,
            NotifyCollectionChangedEventArgs e )
        {
            // When the collection is cleared, all user fb associated to the user function block pou are remove from the collection
            // So we need to remove manually the object from the dictionary
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // ToList takes a copy because RemoveUserDefineFunctionBlock removes entries from
                // the list being walked, which would otherwise break the enumeration.
                foreach (
                    UserDefineFunctionBlock userDefineFunctionBlock in _registeredUserDefineFunctionBlocks.ToList() )
                {
                    RemoveUserDefineFunctionBlock( userDefineFunctionBlock );
                }
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (UserDefineFunctionBlock userDefineFunctionBlock in e.OldItems)
                    {
                        RemoveUserDefineFunctionBlock( userDefineFunctionBlock );
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (UserDefineFunctionBlock userDefineFunctionBlock in e.NewItems)
                    {
                        AddUserDefineFunctionBlock( userDefineFunctionBlock );
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddUserDefineFunctionBlock; an instance whose Index is -1 was never registered
        /// by that method, so it is skipped here too.
        /// </summary>
        private void RemoveUserDefineFunctionBlock( UserDefineFunctionBlock userDefineFunctionBlock )
        {
            if (userDefineFunctionBlock.Index != -1)
            {
                _registeredUserDefineFunctionBlocks.Remove( userDefineFunctionBlock );
                RemoveFunctionBlock( userDefineFunctionBlock );

                // Remove arguments
                foreach (UserFunctionWordObject argument in userDefineFunctionBlock.InputObjects)
                {
                    RemoveUserFunctionObject( argument );
                }

                foreach (UserFunctionWordObject argument in userDefineFunctionBlock.OutputObjects)
                {
                    RemoveUserFunctionObject( argument );
                }

                // Handlers are detached before the variables are unregistered, so nothing further
                // from this instance reaches the registry.
                userDefineFunctionBlock.UserFunctionObjects.CollectionChanged -=
                    OnUserFunctionObjectsCollectionChanged;
                userDefineFunctionBlock.InstanceFunctionBlocks.CollectionChanged -=
                    OnInstanceFunctionBlocksCollectionChanged;

                // Remove variables
                foreach (UserFunctionObject variable in userDefineFunctionBlock.UserFunctionObjects)
                {
                    RemoveUserFunctionObject( variable );
                }

                foreach (InstanceFunctionBlock instanceFunctionBlock in userDefineFunctionBlock.InstanceFunctionBlocks)
                {
                    RemoveInstanceFunctionBlock( instanceFunctionBlock );
                }
            }
        }

        /// <summary>
        /// Registers the instance as a function block, then its arguments, variables and the
        /// indexed objects of its instance function blocks, and finally subscribes to its
        /// collections; an Index of -1 leaves the instance entirely unregistered.
        /// </summary>
        private void AddUserDefineFunctionBlock( UserDefineFunctionBlock userDefineFunctionBlock )
        {
            if (userDefineFunctionBlock.Index != -1)
            {
                _registeredUserDefineFunctionBlocks.Add( userDefineFunctionBlock );
                AddFunctionBlock( userDefineFunctionBlock );

                // Add arguments
                foreach (UserFunctionWordObject argument in userDefineFunctionBlock.InputObjects)
                {
                    AddUserFunctionObject( argument );
                }

                foreach (UserFunctionWordObject argument in userDefineFunctionBlock.OutputObjects)
                {
                    AddUserFunctionObject( argument );
                }

                // Add variables
                foreach (UserFunctionObject variable in userDefineFunctionBlock.UserFunctionObjects)
                {
                    AddUserFunctionObject( variable );
                }

                // Add instance function blocks
                foreach (InstanceFunctionBlock instanceFunctionBlock in userDefineFunctionBlock.InstanceFunctionBlocks)
                {
                    AddInstanceFunctionBlock( instanceFunctionBlock );
                }

                userDefineFunctionBlock.UserFunctionObjects.CollectionChanged += OnUserFunctionObjectsCollectionChanged;
                userDefineFunctionBlock.InstanceFunctionBlocks.CollectionChanged +=
                    OnInstanceFunctionBlocksCollectionChanged;
            }
        }

        /// <summary>
        /// Only forwards to UpdateFunctionBlock; the arguments and variables are not refreshed
        /// here.
        /// </summary>
        private void UpdateUserDefineFunctionBlock(
            UserDefineFunctionBlock userDefineFunctionBlock )
        {
            UpdateFunctionBlock( userDefineFunctionBlock );
        }

        /// <summary>
        /// Inserts UdfbInstanceMax new instances for the POU into its slot block, which starts
        /// after the blocks of every POU with a lower UdfbPouIndex.
        /// </summary>
        private void CreateUserDefineFunctionBlocks( UserFunctionBlockPou userFunctionBlockPou,
            bool keepSymbolAndComment )
        {
            // Counts POUs that come before this one; with UdfbInstanceMax 4 and two earlier POUs,
            // experimentIdentifier is 8 and this POU's slots are 8 to 11.
            int nbUdfbBeforeThisUdfb =
                _project.SoftwareConfiguration.UserFunctionBlockPous.Where(
                    u => u.UdfbPouIndex < userFunctionBlockPou.UdfbPouIndex ).Count();
            // Base for the UDFB index: with 3 user function POUs and 2 user function block POUs it
            // is 6, so slots 8 to 11 get indexes 14 to 17.
            int udfbPouAddress = _project.SoftwareConfiguration.UserFunctionPous.Count +
                                 _project.SoftwareConfiguration.UserFunctionBlockPous.Count + 1;
            int experimentIdentifier = nbUdfbBeforeThisUdfb * _project.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.UdfbInstanceMax;

            // Create instance
            for (int i = experimentIdentifier; i < experimentIdentifier + _project.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.UdfbInstanceMax; i++ )
            {
                // Index and the address suffix restart at 0 for each POU, so slot 8 becomes
                // BaseAddress followed by 0 and slot 11 becomes BaseAddress followed by 3.
                var udfbInstance = new UserDefineFunctionBlock( userFunctionBlockPou, _project.ManagementLevel )
                { Address = string.Format( "{0}{1}", userFunctionBlockPou.BaseAddress, i - experimentIdentifier ), Index = i - experimentIdentifier };
                udfbInstance.UpdateUdfbIndex( udfbPouAddress + i);

                // Inserting at the absolute slot keeps instances grouped by POU order; the earlier
                // blocks must already be present for position i to exist.
                _project.SoftwareConfiguration.UserDefineFunctionBlocks.Insert( i, udfbInstance );

                // Try to keep the symbol if it's managed
                if (keepSymbolAndComment && _udfbInstancesSymbolComments.ContainsKey( udfbInstance.Address ))
                {
                    string symbol = _udfbInstancesSymbolComments[udfbInstance.Address].Item1;
                    string comment = _udfbInstancesSymbolComments[udfbInstance.Address].Item2;
                    Associate( udfbInstance.Address, symbol, comment );
                    _udfbInstancesSymbolComments.Remove( udfbInstance.Address );
                }
            }
        }

        /// <summary>
        /// Removes this POU's UdfbInstanceMax instances from its slot block, computed the same way
        /// as in CreateUserDefineFunctionBlocks.
        /// </summary>
        private void RemoveUserDefineFunctionBlocks( UserFunctionBlockPou userFunctionBlockPou,
            bool keepSymbolAndComment )
        {
            int nbUdfbBeforeThisUdfb =
                _project.SoftwareConfiguration.UserFunctionBlockPous.Where(
                    u => u.UdfbPouIndex < userFunctionBlockPou.UdfbPouIndex ).Count();
            int experimentIdentifier =
                nbUdfbBeforeThisUdfb * _project.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.UdfbInstanceMax;

            // Remove instances of the moved ud fb
            for (int i = experimentIdentifier;
                i < experimentIdentifier + _project.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.UdfbInstanceMax;
                i++ )
            {
                // Always reads and removes at the block's first position, because each RemoveAt
                // shifts the following instances down by one; with slots 8 to 11, four removals at
                // 8 clear the block.
                UserDefineFunctionBlock udfbInstance =
                    _project.SoftwareConfiguration.UserDefineFunctionBlocks.ElementAt( experimentIdentifier );

                // Save symbol/comment to be able to reassociate them
                if (keepSymbolAndComment)
                {
                    // Only instances with a symbol or a comment are saved; Dictionary.Add throws
                    // if the same address is already saved and has not yet been consumed by
                    // CreateUserDefineFunctionBlocks.
                    if (!string.IsNullOrEmpty( udfbInstance.Symbol ) || !string.IsNullOrEmpty( udfbInstance.Comment ))
                    {
                        _udfbInstancesSymbolComments.Add( udfbInstance.Address,
                            new Tuple<string, string>( udfbInstance.Symbol, udfbInstance.Comment ) );
                    }
                }

                _project.SoftwareConfiguration.UserDefineFunctionBlocks.RemoveAt( experimentIdentifier );
            }
        }

        /// <summary>
        /// After a POU rename or move, copies its name to each of its instances and rebuilds each
        /// address from BaseAddress and the instance Index.
        /// </summary>
        private void UpdateSymbolsAndBlocksName( UserFunctionBlockPou userFunctionBlockPou )
        {
            foreach (
                UserDefineFunctionBlock userDefineFunctionBlock in
                    _project.SoftwareConfiguration.UserDefineFunctionBlocks.Where(
                        u => u.UserDefineFunctionPouId == userFunctionBlockPou.Id ) )
            {
                userDefineFunctionBlock.UserDefineFunctionPouName = userFunctionBlockPou.Name;
                userDefineFunctionBlock.Address = string.Format( "{0}{1}", userFunctionBlockPou.BaseAddress,
                    userDefineFunctionBlock.Index);
            }
        }

        /// <summary>
        /// Reattaches symbols returned by DissociateUdfbCustomSymbols; each key is an address,
        /// Item1 the symbol and Item2 the comment.
        /// </summary>
        public void AssociateUdfbCustomSymbols(
            Dictionary<string, Tuple<string, string>> newUdfbSymbols )
        {
            foreach (var newUdfbSymbol in newUdfbSymbols)
            {
                Associate(newUdfbSymbol.Key, newUdfbSymbol.Value.Item1, newUdfbSymbol.Value.Item2 );
            }
        }

        /// <summary>
        /// Collects and detaches the custom symbols on the member objects of this POU's instances,
        /// keyed by the address each member will have under newName.
        /// </summary>
        public Dictionary<string, Tuple<string, string>> DissociateUdfbCustomSymbols(
            UserFunctionBlockPou userFunctionBlockPou, string newName )
        {
            var result = new Dictionary<string, Tuple<string, string>>();

            // Dissociates symbols from plcObjects
            // Each udfb instances are going to get a new name - and we need to save the previous symbols in order to
            // reassociate them after the move
            // Example: 
            //      Symbol "instance1" is associated to udfb instance "%UDPB0"
            //      We need to save that in a dictionary so we can later reassociate the symbols.
            foreach (
                UserDefineFunctionBlock userDefineFunctionBlock in
                    _project.SoftwareConfiguration.UserDefineFunctionBlocks.Where(
                        u => u.UserDefineFunctionPouId == userFunctionBlockPou.Id ) )
            {
                // Despite its name, this holds the address built from newName, for example "%N2"
                // for newName "N" and Index 2.
                string previousAddress = string.Format( "%{0}{1}", newName, userDefineFunctionBlock.Index );

                foreach (UserFunctionObject userFunctionObject in userDefineFunctionBlock.AllUserFunctionObjects)
                {
                    // Drops the first character of the displayed address; a member shown as "%V5"
                    // becomes "V5", looked up at the current instance address plus ".V5".
                    string objectAddress = userFunctionObject.DisplayedAddress.Substring(1);
                    string previousFullAddress = string.Format( "{0}.{1}", userDefineFunctionBlock.Address,
                        objectAddress );

                    CustomSymbol symbol = GetPlcObject( previousFullAddress, true, true ) as CustomSymbol;
                    if (symbol != null)
                    {
		                // The saved key joins the new-name prefix and the member part, so the
		                // example above is stored as "%N2.V5"; Dictionary.Add throws if two
		                // members yield the same key.
		                string newAddress=string.Format( "{0}.{1}", previousAddress,
		                    objectAddress );
                        result.Add( newAddress, new Tuple<string, string>( symbol.Symbol, symbol.Comment ));
                        // The symbol is detached from the old address only after it has been
                        // saved, so AssociateUdfbCustomSymbols can attach it again.
                        Dissociate( previousFullAddress, symbol.Symbol );
                    }
                }
            }
            return result;
        }

        #endregion

        #region Template Function Block methods
        /// <summary>
        /// A template function block is registered both as a function block and through its indexed
        /// user function object.
        /// </summary>
        private void AddTemplateFunctionBlock( TemplateFunctionBlock templateFunctionBlock )
        {
            AddFunctionBlock( templateFunctionBlock );
            AddUserFunctionObject( templateFunctionBlock.IndexedUserFunctionObject );
        }

        /// <summary>
        /// Unregisters in the same order as AddTemplateFunctionBlock.
        /// </summary>
        private void RemoveTemplateFunctionBlock( TemplateFunctionBlock templateFunctionBlock )
        {
           RemoveFunctionBlock( templateFunctionBlock );
           RemoveUserFunctionObject( templateFunctionBlock.IndexedUserFunctionObject );
        }
        #endregion

        #region Instance function blocks

        /// <summary>
        /// Instance function blocks are not registered as function blocks; only their indexed user
        /// function object is added.
        /// </summary>
        private void AddInstanceFunctionBlock( InstanceFunctionBlock instanceFunctionBlock )
        {
            AddUserFunctionObject( instanceFunctionBlock.IndexedUserFunctionObject );
        }

        private void RemoveInstanceFunctionBlock( InstanceFunctionBlock instanceFunctionBlock )
        {
            RemoveUserFunctionObject( instanceFunctionBlock.IndexedUserFunctionObject );
        }

        #endregion

        #region Static properties
        public static readonly Regex Cartridge1AnalogIoRegex = new Regex("^%[I|Q]W0.1[0-9]+[0-9]+$",
            RegexOptions.IgnoreCase
            | RegexOptions.CultureInvariant);

        /// <summary>
        /// Same shape as the analog pattern, with WS in place of W, for status words on the first
        /// cartridge.
        /// </summary>
        public static readonly Regex Cartridge1AnalogIoStatusRegex =
            new Regex("^%[I|Q]WS0.1[0-9]+[0-9]+$", RegexOptions.IgnoreCase |
                RegexOptions.CultureInvariant);

        public static readonly Regex Cartridge1DigitalIoRegex = new Regex("^%[I|Q]0.1[0-9]+[0-9]+$",
            RegexOptions.IgnoreCase |
            RegexOptions.CultureInvariant);

        /// <summary>
        /// Second-cartridge patterns differ from the first only in the 2 that follows the separator
        /// position.
        /// </summary>
        public static readonly Regex Cartridge2AnalogIoRegex = new Regex("^%[I|Q]W0.2[0-9]+[0-9]+$",
            RegexOptions.IgnoreCase
            | RegexOptions.CultureInvariant);

        public static readonly Regex Cartridge2AnalogIoStatusRegex =
            new Regex("^%[I|Q]WS0.2[0-9]+[0-9]+$", RegexOptions.IgnoreCase |
                RegexOptions.CultureInvariant);

        public static readonly Regex Cartridge2DigitalIoRegex = new Regex("^%[I|Q]0.2[0-9]+[0-9]+$",
            RegexOptions.IgnoreCase |
            RegexOptions.CultureInvariant);

        /// <summary>
        /// Matches %IWNS1 followed by at least two digits; the next two patterns use 2 and 3 after
        /// IWNS.
        /// </summary>
        public static readonly Regex IoScanSL1StatusRegex = new Regex("^%IWNS1[0-9]+[0-9]+$",
            RegexOptions.IgnoreCase |
            RegexOptions.CultureInvariant);

        public static readonly Regex IoScanSL2StatusRegex = new Regex("^%IWNS2[0-9]+[0-9]+$",
            RegexOptions.IgnoreCase |
            RegexOptions.CultureInvariant);

        public static readonly Regex IoScanETHStatusRegex = new Regex("^%IWNS3[0-9]+[0-9]+$",
            RegexOptions.IgnoreCase |
            RegexOptions.CultureInvariant);

        public static readonly Regex BusCouplerAddress = new Regex( "(Q|QW|I|IW|IWS|QWS)(1|2|3)([0-9]{2})\\.([0-9]+)\\.([0-9]+)" );

        /// <summary>
        /// The network form a bus-coupler address converts to: the image (IWN or QWN), the network,
        /// the coupler, the channel, the word offset and an optional ":X" bit.
        /// </summary>
        public static readonly Regex BusCouplerNetworkAddress = new Regex( "(IWN|QWN)(1|2|3)([0-9]{2})\\.([0-9]+)\\.([0-9]+)(:X[0-9]+)?" );

        /// <summary>
        /// Static, so a single set is shared by every PlcObjects instance; it starts empty.
        /// </summary>
        private static readonly HashSet<string> _wordBitExtractionMainAddress = new HashSet<string>();

        /// <summary>
        /// Also static and shared across instances, and starts empty.
        /// </summary>
        private static readonly HashSet<string> _functionBlockReadablePropertySuggestions = new HashSet<string>();
        #endregion
    }
}
