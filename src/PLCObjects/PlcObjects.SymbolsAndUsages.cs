/*
 * Keeps PLC addresses and their symbols in step through two maps: _addresses maps an address to
 * its PLC object, which holds Symbol, Comment and Used, and _symbols maps a symbol to the list of
 * addresses that carry it. GetSymbol, GetComment and IsAddressUsed handle composite addresses by
 * splitting them and looking up the base. Such addresses include function block members, bit
 * extracts ("base:X3"), selectors ("base:part"), indexed forms ("base[index]") and dotted %SBR/%SC
 * bits. GetAddress runs the same splits in reverse on symbols. Associate and Dissociate change an
 * object's symbol and, through UpdateSymbol, the _symbols map, adding or removing CustomSymbol
 * entries in the project for addresses that ContainsAddress accepts but _addresses lacks. The
 * usage methods add or remove usage names on objects, and the last queries check function block
 * matches and list addresses without symbols for contacts, coils and function blocks.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using JaldeMex.Automation.SoMachineBasic.Entities.Program;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
    
    /// <summary>
    /// Manage all PLC address provides by catalog.
    /// </summary>
    public partial class PlcObjects : System.IDisposable
    {
        /// <summary>
        /// Get a symbol association by address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns>The symbol.</returns>
        public string GetSymbol(string address)
        {
            // Null or empty input, and any address that no branch below can resolve, give an empty
            // string instead of a symbol.
            if (!string.IsNullOrEmpty(address))
            {
                // An exact key wins over every derived form, so a composite address that is
                // registered in its own right returns its own symbol, even an empty one, instead
                // of one built from its base.
                if (_addresses.ContainsKey(address))
                {
                    return _addresses[address].Symbol;
                }

                // The extension set is matched against the invariant upper-cased address, while
                // the split and the base lookup below use the address exactly as given.
                var lowerAddress = address.ToUpper(CultureInfo.InvariantCulture);
                if (_functionBlockExtensions.Contains(lowerAddress))
                {
                    // A function block extension is expected as base and member, for instance
                    // "%TM0.Q" splitting into base "%TM0" and member "Q"; with more than one dot
                    // the length check fails and the result is empty.
                    var fbTab = address.Split(new[] { "." }, System.StringSplitOptions.None);
                    if (fbTab.Length == 2)
                    {
                        var fbAddress = fbTab[0];
                        var extension = fbTab[1];
                        if (_addresses.ContainsKey(fbAddress) && !string.IsNullOrEmpty(_addresses[fbAddress].Symbol))
                        {
                            // Only the base is replaced and the member keeps its original
                            // spelling, so a base symbol "Delay" gives "Delay.Q".
                            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", _addresses[fbAddress].Symbol, extension);
                        }
                    }
                }
                else if (address.Contains(":X"))
                {
                    // This branch is tested before the plain colon branch because ":X" also
                    // contains ":"; a single occurrence of the two-character separator splits into
                    // exactly base and bit number.
                    var detailsTable = address.Split(new[] { ":X" }, System.StringSplitOptions.None);
                    int index;
                    // The bit part must parse as an int, so something like "%MW10:Xa" fails here
                    // and falls through to the empty result.
                    if (detailsTable.Length == 2 && int.TryParse(detailsTable[1], out index))
                    {
                        var detailsAddress = detailsTable[0];
                        if (string.IsNullOrEmpty(detailsAddress))
                        {
                            return string.Empty;
                        }

                        if (_addresses.ContainsKey(detailsAddress) && !string.IsNullOrEmpty(_addresses[detailsAddress].Symbol))
                        {
                            // The bit number is written back from the parsed value, not the
                            // original text, so "%MW10:X03" with base symbol "Speed" becomes
                            // "Speed:X3".
                            return string.Format(CultureInfo.InvariantCulture, "{0}:X{1}", _addresses[detailsAddress].Symbol, index);
                        }

                        // When the base has no direct symbol but is a user defined function block,
                        // the base is resolved again through GetSymbol; it holds no further ":X",
                        // so the recursive call goes through the other branches and cannot come
                        // back into this one.
                        var userFbBase = GetPlcObject(detailsAddress) as UserDefineFunctionBlock;
                        if (userFbBase != null)
                        {
                            var fbSymbol = GetSymbol(detailsAddress);
                            if (!string.IsNullOrEmpty(fbSymbol))
                            {
                                return string.Format(CultureInfo.InvariantCulture, "{0}:X{1}", fbSymbol, index);
                            }
                        }
                    }
                }
                else if (address.Contains(":"))
                {
                    // Reached only when there is no ":X"; empty entries are dropped, so "base:" or
                    // ":sel" leave one part and give an empty result, and a second colon also
                    // fails the length check.
                    var detailsTable = address.Split(new[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                    if (detailsTable.Length == 2)
                    {
                        var detailsAddress = detailsTable[0];
                        if (string.IsNullOrEmpty(detailsAddress))
                        {
                            return string.Empty;
                        }

                        if (_addresses.ContainsKey(detailsAddress) && !string.IsNullOrEmpty(_addresses[detailsAddress].Symbol))
                        {
                            // The selector after the colon is copied unchanged, so a base symbol
                            // "Sensor" with "base:2" gives "Sensor:2".
                            return string.Format(CultureInfo.InvariantCulture, "{0}:{1}", _addresses[detailsAddress].Symbol, detailsTable[1]);
                        }
                    }
                }
                else if (address.Contains("[") && address.Contains("]"))
                {
                    // Splitting on both brackets turns "%MW10[%MW5]" into "%MW10" and "%MW5"; any
                    // text after the closing bracket adds a third part and the form is rejected.
                    var detailsTable = address.Split(new[] { "[", "]" }, StringSplitOptions.RemoveEmptyEntries);
                    if (detailsTable.Length == 2)
                    {
                        var detailsAddress0 = detailsTable[0];
                        if (string.IsNullOrEmpty(detailsAddress0))
                        {
                            return string.Empty;
                        }

                        var detailsAddress1 = detailsTable[1];
                        if (string.IsNullOrEmpty(detailsAddress1))
                        {
                            return string.Empty;
                        }

                        // Both the table base and the index must be registered addresses, even
                        // though only one of them needs a symbol.
                        if (_addresses.ContainsKey(detailsAddress0) && _addresses.ContainsKey(detailsAddress1))
                        {
                            var address0Symbol = _addresses[detailsAddress0].Symbol;
                            var address1Symbol = _addresses[detailsAddress1].Symbol;
                            
                            if (!string.IsNullOrEmpty(address0Symbol) || !string.IsNullOrEmpty(address1Symbol))
                            {
                                // A part without a symbol keeps its raw address, so base symbol
                                // "Table" with an index %MW5 that has no symbol gives
                                // "Table[%MW5]"; when neither part has a symbol the result is
                                // empty.
                                return string.Format(CultureInfo.InvariantCulture, "{0}[{1}]", string.IsNullOrEmpty(address0Symbol) ? detailsAddress0 : address0Symbol, string.IsNullOrEmpty(address1Symbol) ? detailsAddress1 : address1Symbol);
                            }
                        }
                    }
                }
                else if (address.Contains("."))
                {
                    // Dotted forms are resolved here only for %SBR and %SC bases, with the prefix
                    // compared case-insensitively; any other dotted address that is not a
                    // registered key or function block extension returns empty.
                    if (address.StartsWith("%SBR", System.StringComparison.OrdinalIgnoreCase) ||
                        address.StartsWith("%SC", System.StringComparison.OrdinalIgnoreCase))
                    {
                        var detailsTable = address.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                        if (detailsTable.Length == 2)
                        {
                            var detailsAddress = detailsTable[0];
                            var detailsIndex = detailsTable[1];
                            int index;
                            if (address.StartsWith("%SBR", System.StringComparison.OrdinalIgnoreCase))
                            {
                                // %SBR bit numbers must parse and be below WordBitsCount; a number
                                // that fails returns empty at once instead of falling through.
                                if (int.TryParse(detailsIndex, out index) && index < WordBitsCount)
                                {
                                    if (_addresses.ContainsKey(detailsAddress) && !string.IsNullOrEmpty(_addresses[detailsAddress].Symbol))
                                    {
                                        // Unlike the ":X" branch, the index is echoed as typed, so
                                        // "%SBR1.05" with base symbol "Flags" gives "Flags.05".
                                        return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", _addresses[detailsAddress].Symbol, detailsIndex);
                                    }
                                }
                                else
                                {
                                    return string.Empty;
                                }
                            }
                            else if (address.StartsWith("%SC", System.StringComparison.OrdinalIgnoreCase))
                            {
                                // Same scheme as %SBR, but with a fixed limit of 256 instead of
                                // WordBitsCount.
                                if (int.TryParse(detailsIndex, out index) && index < 256)
                                {
                                    if (_addresses.ContainsKey(detailsAddress) && !string.IsNullOrEmpty(_addresses[detailsAddress].Symbol))
                                    {
                                        return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", _addresses[detailsAddress].Symbol, detailsIndex);
                                    }
                                }
                                else
                                {
                                    return string.Empty;
                                }
                            }
                        }
                    }
                }
            }
            
            // Every shape that matched no branch ends here, including a registered base whose
            // symbol is empty.
            return string.Empty;
        }

        /// <summary>
        /// Get a comment association by address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns>The comment.</returns>
        public string GetComment(string address)
        {
            // Works like GetSymbol but handles only exact keys, function block extensions and bit
            // extracts; selector, indexed and dotted %SBR/%SC forms give an empty comment unless
            // they are registered as keys.
            if (!string.IsNullOrEmpty(address))
            {
                if (_addresses.ContainsKey(address))
                {
                    return _addresses[address].Comment;
                }

                var lowerAddress = address.ToUpper(CultureInfo.InvariantCulture);
                if (_functionBlockExtensions.Contains(lowerAddress))
                {
                    var fbTab = address.Split(new[] { "." }, System.StringSplitOptions.None);
                    if (fbTab.Length == 2)
                    {
                        var fbAddress = fbTab[0];
                        if (_addresses.ContainsKey(fbAddress) && !string.IsNullOrEmpty(_addresses[fbAddress].Comment))
                        {
                            // The base comment is returned as is, with no member suffix, so a
                            // member shares its function block's comment.
                            return _addresses[fbAddress].Comment;
                        }
                    }
                }
                else if (address.Contains(":X"))
                {
                    var detailsTable = address.Split(new[] { ":X" }, System.StringSplitOptions.None);
                    int index;
                    if (detailsTable.Length == 2 && int.TryParse(detailsTable[1], out index))
                    {
                        var detailsAddress = detailsTable[0];
                        if (string.IsNullOrEmpty(detailsAddress))
                        {
                            return string.Empty;
                        }

                        if (_addresses.ContainsKey(detailsAddress) && !string.IsNullOrEmpty(_addresses[detailsAddress].Comment))
                        {
                            // A bit extract likewise takes its word's comment unchanged.
                            return _addresses[detailsAddress].Comment;
                        }

                        var userFbBase = GetPlcObject(detailsAddress) as UserDefineFunctionBlock;
                        if (userFbBase != null)
                        {
                            // Resolves the base recursively as GetSymbol does; the base has no
                            // ":X" left, so this call ends in the exact-key or extension check.
                            var fbComment = GetComment(detailsAddress);
                            if (!string.IsNullOrEmpty(fbComment))
                            {
                                return fbComment;
                            }
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Determines whether the specified address is used or not.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns>Returns <c>true</c> if the specified address is used; otherwise, <c>false</c>.</returns>
        public bool IsAddressUsed(string address)
        {
            // A registered key whose object is not used does not end the search, so its composite
            // interpretations are still tried; the method returns true only when some matching
            // object has Used set.
            if (_addresses.ContainsKey(address) && _addresses[address].Used)
            {
                return _addresses[address].Used;
            }

            // There is no indexed "[...]" branch here, unlike in GetSymbol, so such addresses
            // count as unused unless they are registered directly.
            if (_functionBlockExtensions.Contains(address.ToUpper(CultureInfo.InvariantCulture)))
            {
                var fbTab = address.Split(new[] { "." }, System.StringSplitOptions.None);
                if (fbTab.Length == 2)
                {
                    var fbAddress = fbTab[0];
                    if (_addresses.ContainsKey(fbAddress) && _addresses[fbAddress].Used)
                    {
                        return _addresses[fbAddress].Used;
                    }
                }
            }
            else if (address.Contains(":X"))
            {
                // A bit extract counts as used when its word is used, so "%MW10:X3" follows %MW10.
                var detailsTable = address.Split(new[] { ":X" }, System.StringSplitOptions.None);
                int index;
                if (detailsTable.Length == 2 && int.TryParse(detailsTable[1], out index))
                {
                    var detailsAddress = detailsTable[0];
                    if (_addresses.ContainsKey(detailsAddress) && _addresses[detailsAddress].Used)
                    {
                        return _addresses[detailsAddress].Used;
                    }
                }
            }
            else if (address.Contains(":"))
            {
                var detailsTable = address.Split(new[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                if (detailsTable.Length == 2)
                {
                    var detailsAddress = detailsTable[0];
                    if (_addresses.ContainsKey(detailsAddress) && _addresses[detailsAddress].Used)
                    {
                        return _addresses[detailsAddress].Used;
                    }
                }
            }
            else if (address.Contains("."))
            {
                if (address.StartsWith("%SBR", System.StringComparison.OrdinalIgnoreCase) ||
                    address.StartsWith("%SC", System.StringComparison.OrdinalIgnoreCase))
                {
                    var detailsTable = address.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                    if (detailsTable.Length == 2)
                    {
                        var detailsAddress = detailsTable[0];
                        var detailsIndex = detailsTable[1];
                        int index;
                        if (address.StartsWith("%SBR", System.StringComparison.OrdinalIgnoreCase))
                        {
                            // Unparsed or out-of-range bit numbers return false at once, with the
                            // same limits GetSymbol applies.
                            if (int.TryParse(detailsIndex, out index) && index < WordBitsCount)
                            {
                                if (_addresses.ContainsKey(detailsAddress) && _addresses[detailsAddress].Used)
                                {
                                    return _addresses[detailsAddress].Used;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else if (address.StartsWith("%SC", System.StringComparison.OrdinalIgnoreCase))
                        {
                            if (int.TryParse(detailsIndex, out index) && index < 256)
                            {
                                if (_addresses.ContainsKey(detailsAddress) && _addresses[detailsAddress].Used)
                                {
                                    return _addresses[detailsAddress].Used;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Get a address association by symbol.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        /// <returns>The address.</returns>
        public string GetAddress(string symbol)
        {
            // Composite symbols are split, each part is resolved through a recursive call, and the
            // separator is put back around the resolved address.
            if (!string.IsNullOrEmpty(symbol))
            {
                // Separators are tested in a fixed order: ":X", then ".", then ":", then brackets.
                // A symbol that contains both a dot and brackets is therefore handled by the dot
                // branch.
                if (symbol.Contains(":X"))
                {
                    var detailsTable = symbol.Split(new[] { ":X" }, System.StringSplitOptions.None);
                    if (detailsTable.Length == 2)
                    {
                        var detailsSymbol = detailsTable[0];
                        var index = detailsTable[1];
                        var detailsAddress = GetAddress(detailsSymbol);
                        if (!string.IsNullOrEmpty(detailsAddress))
                        {
                            // The bit text is copied without parsing, so "Speed:X3" with Speed
                            // mapped to %MW10 gives "%MW10:X3"; an unknown base symbol gives an
                            // empty result.
                            return string.Format(CultureInfo.InvariantCulture, "{0}:X{1}", detailsAddress, index);
                        }
                    }
                }
                else if (symbol.Contains("."))
                {
                    // Empty entries are kept, so a symbol with more than one dot fails the length
                    // check and yields empty.
                    var detailsTable = symbol.Split(new[] { "." }, System.StringSplitOptions.None);
                    if (detailsTable.Length == 2)
                    {
                        var detailsSymbol = detailsTable[0];
                        var detailsIndex = detailsTable[1];
                        var detailsAddress = GetAddress(detailsSymbol);
                        if (!string.IsNullOrEmpty(detailsAddress))
                        {
                            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", detailsAddress, detailsIndex);
                        }
                    }
                }
                else if (symbol.Contains(":"))
                {
                    var detailsTable = symbol.Split(new[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                    if (detailsTable.Length == 2)
                    {
                        var detailsSymbol = detailsTable[0];
                        var detailsSelection = detailsTable[1];
                        var detailsAddress = GetAddress(detailsSymbol);
                        if (!string.IsNullOrEmpty(detailsAddress))
                        {
                            return string.Format(CultureInfo.InvariantCulture, "{0}:{1}", detailsAddress, detailsSelection);
                        }
                    }
                }
                else if (symbol.Contains("[") && symbol.Contains("]"))
                {
                    var detailsTable = symbol.Split(new[] { "[", "]"}, StringSplitOptions.RemoveEmptyEntries);
                    if (detailsTable.Length == 2)
                    {
                        var detailsSymbol0 = detailsTable[0];
                        var detailsSymbol1 = detailsTable[1];
                        // Each side is resolved on its own, and a side that is not a known symbol
                        // is kept as written, so "Table[%MW5]" becomes "%MW10[%MW5]" when Table
                        // maps to %MW10.
                        var detailsAddress0 = GetAddress(detailsSymbol0);
                        var detailsAddress1 = GetAddress(detailsSymbol1);
                        if (!string.IsNullOrEmpty(detailsAddress0))
                        {
                            detailsSymbol0 = detailsAddress0;
                        }
                        if (!string.IsNullOrEmpty(detailsAddress1))
                        {
                            detailsSymbol1 = detailsAddress1;
                        }

                        if (!string.IsNullOrEmpty(detailsSymbol0) && !string.IsNullOrEmpty(detailsSymbol1))
                        {
                            return string.Format(CultureInfo.InvariantCulture, "{0}[{1}]", detailsSymbol0, detailsSymbol1);
                        }
                    }
                }
                else if (_symbols.ContainsKey(symbol))
                {
                    // When several addresses share a symbol, the one added last to its list is
                    // returned.
                    return _symbols[symbol].LastOrDefault();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Associates the specified address, symbol and comment.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="symbol">The symbol.</param>
        /// <param name="comment">The comment.</param>
        /// <returns>Returns <c>true</c> if the specified address, symbol and comment have been associated; otherwise, <c>false</c>.</returns>
        public bool Associate(string address, string symbol, string comment)
        {
            // There are two paths. An address already in _addresses just has its symbol and
            // comment replaced. An address missing there but accepted by ContainsAddress gets a
            // new CustomSymbol. Anything else returns false and changes nothing.
            if (!string.IsNullOrEmpty(address))
            {
                if (_addresses.ContainsKey(address))
                {
                    // UpdateSymbol finds the previous symbol by scanning _symbols for the address,
                    // not by reading the object's Symbol, and an empty new symbol only removes the
                    // address from its old list.
                    UpdateSymbol(address, symbol);                    
                    var plcObject = _addresses[address];
                    plcObject.Symbol = symbol;
                    plcObject.Comment = comment;
                    return true;
                }

                bool isInputFront;
                // A custom symbol is created only when no custom symbol in the project
                // configuration already has this address.
                if (ContainsAddress(address, out isInputFront) && _project.SoftwareConfiguration.CustomSymbols.All(e => e.Address != address))
                {
                    // Index is set to the list count before the add, so it equals the new entry's
                    // position; Dissociate renumbers the list to keep this true after removals.
                    var symbolObj = new CustomSymbol { Address = address, Comment = comment, Index = _project.SoftwareConfiguration.CustomSymbols.Count };
                    _project.SoftwareConfiguration.CustomSymbols.Add(symbolObj);
                    // The handler is attached before Symbol is set below, so any PropertyChanged
                    // raised by that assignment already reaches OnBaseObjectPropertyChanged.
                    symbolObj.PropertyChanged += OnBaseObjectPropertyChanged;
                    AddPlcObject(address, symbolObj);
                    UpdateSymbol(address, symbol);
                    symbolObj.Symbol = symbol;

                    // The notification is raised on the object GetPlcObject now returns for the
                    // address, not directly on symbolObj.
                    var plcObj = GetPlcObject(address);
                    plcObj.RaiseCustomSymbolChanged();

                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Define dissociation between address and symbol.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="symbol">The symbol.</param>
        /// <returns>Returns <c>true</c> if it's dissociated; otherwise, <c>false</c>.</returns>
        public bool Dissociate(string address, string symbol)
        {
            // Only a known, non-empty symbol is required. The address is optional, so a symbol is
            // dropped from _symbols and true is returned even when the address is empty or
            // unregistered.
            if (!string.IsNullOrEmpty(symbol) && ContainsSymbol(symbol))
            {
                if (!string.IsNullOrEmpty(address) && _addresses.ContainsKey(address))
                {
                    var plcObject = _addresses[address];
                    plcObject.Symbol = string.Empty;
                    var customSymbol = plcObject as CustomSymbol;
                    if (customSymbol != null)
                    {
                        _project.SoftwareConfiguration.CustomSymbols.Remove(customSymbol);
                        // Renumbers the remaining custom symbols from zero so each Index again
                        // matches its position; removing the entry at 1 of three moves the old
                        // index 2 to 1.
                        for (int i = 0; i < _project.SoftwareConfiguration.CustomSymbols.Count; i++)
                        {
                            var currentCustomSymbol = _project.SoftwareConfiguration.CustomSymbols[i];
                            currentCustomSymbol.Index = i;    
                        }

                        // The handler is detached before the object is removed, so later changes
                        // on the removed CustomSymbol no longer reach this class.
                        customSymbol.PropertyChanged -= OnBaseObjectPropertyChanged;
                        RemovePlcObjectByAddress(address);

                        // After removal the address is looked up again, so the notification comes
                        // from whatever object GetPlcObject now returns for it.
                        var plcObject2 = GetPlcObject(address);
                        plcObject2.RaiseCustomSymbolChanged();
                    }
                }

                // Removes the symbol key with its whole address list, not only the entry for this
                // address.
                _symbols.Remove(symbol);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Dissociate symbol from comment.
        /// </summary>
        /// <param name="address">The address.</param>
        public void DissociateSymbolAndComment(string address)
        {
            // GetSymbol may return a derived symbol such as "Speed:X3"; when it returns empty,
            // Dissociate rejects it and nothing changes. Dissociate clears only the symbol, except
            // that a CustomSymbol is removed together with its comment.
            var symbol = GetSymbol(address);
            Dissociate(address, symbol);
        }

        /// <summary>
        /// Dissociate symbol from comment.
        /// </summary>
        /// <param name="address">The address.</param>
        public void DissociateAllSymbolAndComment(string address)
        {
            // The object's own Address is dissociated, not the text passed in, while the prefix
            // search below uses the text passed in.
            var plcObjectBase = GetPlcObject(address, true);
            if (plcObjectBase != null)
            {
                DissociateSymbolAndComment(plcObjectBase.Address);
                // For a CustomSymbol only its own symbol is removed; for other objects every
                // symbol address starting with the given address plus "." or ":X" is also
                // dissociated, such as "%MW10.2" and "%MW10:X3" for %MW10.
                if (!(plcObjectBase is CustomSymbol))
                {
                    var symbolAddresses = new List<string>();

                    // Need to compile list of keys first, because the actual dictionary can be modified in the method call below.
                    foreach (KeyValuePair<string, List<string>> pair in _symbols)
                    {
                        symbolAddresses.AddRange(pair.Value.Where(symbolAddress => symbolAddress.StartsWith(address + ".") || symbolAddress.StartsWith(address + ":X")));
                    }

                    foreach (var symbolAddress in symbolAddresses)
                    {
                        // Each collected address goes through GetSymbol again, so it is
                        // dissociated only if a non-empty symbol still resolves for it at this
                        // point.
                        DissociateSymbolAndComment(symbolAddress);
                    }
                }
            }
        }

        /// <summary>
        /// Update symbols from PLCObject when symbol is change.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="newSymbol">The new symbol.</param>
        private void UpdateSymbol(string address, string newSymbol)
        {
            // Find the old symbol
            var oldSymbol = string.Empty;
            // Only the first symbol whose list holds the address is treated as its old symbol.
            foreach (KeyValuePair<string, List<string>> symbol in _symbols)
            {
                if (symbol.Value != null && symbol.Value.Contains(address))
                {
                    oldSymbol = symbol.Key;
                    break;
                }
            }

            // Equal old and new symbols leave the map untouched, which also keeps the address from
            // being added twice to the same list.
            if (oldSymbol != newSymbol)
            {
                if (!string.IsNullOrEmpty(oldSymbol))
                {
                    _symbols[oldSymbol].Remove(address);
                    // An emptied list is removed, so this update does not leave a symbol key with
                    // no addresses behind.
                    if (_symbols[oldSymbol].Count == 0)
                    {
                        _symbols.Remove(oldSymbol);
                    }
                }

                if (!string.IsNullOrEmpty(newSymbol))
                {
                    // A symbol may carry several addresses and new ones are appended; with "Pump"
                    // set on %Q0.0 and then on %Q0.1, the list becomes [%Q0.0, %Q0.1] and
                    // GetAddress("Pump") returns %Q0.1.
                    if (_symbols.ContainsKey(newSymbol))
                    {
                        _symbols[newSymbol].Add(address);
                    }
                    else
                    {
                        _symbols.Add(newSymbol, new List<string> { address });
                    }
                }
            }
        }

        /// <summary>
        /// Get all plc objects.
        /// </summary>
        /// <returns>
        /// All addresses that contains PLC objects.
        /// </returns>
        public IList<BasePlcObject> GetObjectsWithSymbols()
        {
            IList<BasePlcObject> plcObjects = new List<BasePlcObject>();
            foreach (var s in _symbols)
            {
                // One object per symbol key, taken from the first address in its list, so further
                // addresses sharing that symbol are not listed; addresses GetPlcObject cannot find
                // are skipped.
                var first = s.Value.FirstOrDefault();
                var plcObject = GetPlcObject(first, true);
                if (plcObject != null)
                {
                    plcObjects.Add(plcObject);
                }
            }

            return plcObjects;
        }

        /// <summary>
        /// Use an address with a custom description for a custom usage.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="usage">The usage that describes the association.</param>
        /// <param name="isUsed">A value indicating whether the associated address should be enabled or disable.</param>
        public void UseDescriptor(string address, string usage, bool isUsed)
        {
            // GetPlcObjects can return several objects for one address, whereas the helpers used
            // by UpdateUsageOfUsedObjects take only the single object from GetPlcObject.
            if (isUsed)
            {
                // Adding and removing a usage both cover every object that GetPlcObjects returns.
                foreach (var plcObject in GetPlcObjects(address))
                {
                    plcObject.AddUsage(usage);
                }
            }
            else
            {
                foreach (var plcObject in GetPlcObjects(address))
                {
                    plcObject.RemoveUsage(usage);
                }
            }
        }

        /// <summary>
        /// Update the usage for the newUsages, oldUsages and a specified usageName
        /// </summary>
        /// <param name="newUsages">New usages.</param>
        /// <param name="oldUsages">Old usages.</param>
        /// <param name="usageName">Usage name.</param>
        public void UpdateUsageOfUsedObjects(IEnumerable<string> newUsages, IEnumerable<string> oldUsages, string usageName)
        {
            // Both differences are turned into lists with ToList, so each is computed once from
            // the inputs as passed. Old {%I0.1, %I0.2} and new {%I0.2, %I0.3} give added {%I0.3}
            // and removed {%I0.1}, and %I0.2 keeps its usage.
            IEnumerable<string> inputRemoved = oldUsages.Where(oldOutput => !newUsages.Contains(oldOutput)).ToList();
            IEnumerable<string> inputAdded = newUsages.Where(newOutput => !oldUsages.Contains(newOutput)).ToList();

            // The added and removed lists are disjoint, so running additions first does not change
            // the result; an address listed twice in newUsages but absent from oldUsages gets
            // AddUsage twice.
            AddUsagesForAddresses(inputAdded, usageName);
            RemoveUsagesForAddresses(inputRemoved, usageName);
        }
        
        /// <summary>
        /// Add the usage name for all specified addresses.
        /// </summary>
        /// <param name="addressesToAdd">The addresses for which the usage should be added.</param>
        /// <param name="usageName">The name of the usage.</param>
        private void AddUsagesForAddresses(IEnumerable<string> addressesToAdd, string usageName)
        {
            if (addressesToAdd == null)
            {
                return;
            }

            foreach (var address in addressesToAdd)
            {
                // Addresses that have no object are skipped without error, as in the removal
                // helper below.
                var plcObject = GetPlcObject(address);
                if (plcObject != null)
                {
                    plcObject.AddUsage(usageName);
                }
            }
        }

        /// <summary>
        /// Remove the usage name for all specified addresses.
        /// </summary>
        /// <param name="addressesToRemove">The addresses for which the usage should be removed.</param>
        /// <param name="usageName">The name of the usage.</param>
        private void RemoveUsagesForAddresses(IEnumerable<string> addressesToRemove, string usageName)
        {
            if (addressesToRemove == null)
            {
                return;
            }

            foreach (var address in addressesToRemove)
            {
                var plcObject = GetPlcObject(address);
                if (plcObject != null)
                {
                    plcObject.RemoveUsage(usageName);
                }
            }
        }
        
        /// <summary>
        /// Determines whether [is function block valid] [the specified fb address].
        /// </summary>
        /// <param name="address">The fb address.</param>
        /// <param name="ladderProgramElement">The ladder program element.</param>
        /// <returns>
        /// <c>true</c> if [is function block valid] [the specified fb address]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsValidForFunctionBlock(string address, ILadderProgramElement ladderProgramElement)
        {
            // Only addresses registered in _functionBlocks qualify; the object found there is then
            // matched against the ladder element's type.
            if (!string.IsNullOrEmpty(address) && _functionBlocks.Contains(address))
            {
                // An IFunctionBlock carries its own element type and is compared with ElementType
                // directly.
                var fbBase = _addresses[address] as IFunctionBlock;
                if (fbBase != null)
                {
                    return fbBase.ProgramElementType == ladderProgramElement.ElementType;
                }
                else
                {
                    // A TemplateFunctionBlock is compared through its Type in the same way.
                    var fbUser = _addresses[address] as TemplateFunctionBlock;
                    if (fbUser != null)
                    {
                        return fbUser.Type == ladderProgramElement.ElementType;
                    }

                    // Other objects are matched by their CLR type for each element type;
                    // Comparison, Operation and Line break out and end as false, and so does any
                    // element type with no case.
                    switch (ladderProgramElement.ElementType)
                    {
                        case ProgramElementTypes.Comparison:
                        case ProgramElementTypes.Operation:
                        case ProgramElementTypes.Line:
                            break;
                        case ProgramElementTypes.Timer:
                            return _addresses[address] is TimerTM;
                        case ProgramElementTypes.Register:
                            return _addresses[address] is Register;
                        case ProgramElementTypes.ShiftBitRegister:
                            return _addresses[address] is ShiftBitRegister;
                        case ProgramElementTypes.Counter:
                            // FastCounter objects are excluded here, so even one that also is a
                            // Counter matches only the FastCounter element type.
                            return _addresses[address] is Counter && !(_addresses[address] is FastCounter);
                        case ProgramElementTypes.StepCounter:
                            return _addresses[address] is StepCounter;
                        case ProgramElementTypes.FastCounter:
                            var fc = _addresses[address] as FastCounter;
                            return fc != null;
                        case ProgramElementTypes.HighSpeedCounter:
                            var hsc = _addresses[address] as HighSpeedCounter;
                            return hsc != null;
                        case ProgramElementTypes.Pulse:
                        case ProgramElementTypes.ModulationPulse:
                        case ProgramElementTypes.FrequencyGenerator:
                            var pto = _addresses[address] as PulseTrainOutput;
                            // A pulse output must be configured for exactly the requested element:
                            // PWM matches ModulationPulse, PLS matches Pulse and FREQGEN matches
                            // FrequencyGenerator. NotConfigured, any other type and any object
                            // that is not a PulseTrainOutput give false.
                            if (pto != null)
                            {
                                switch (pto.Type)
                                {
                                    case PtoTypeEnum.PWM:
                                        return ladderProgramElement.ElementType == ProgramElementTypes.ModulationPulse;
                                    case PtoTypeEnum.PLS:
                                        return ladderProgramElement.ElementType == ProgramElementTypes.Pulse;
                                    case PtoTypeEnum.FREQGEN:
                                        return ladderProgramElement.ElementType == ProgramElementTypes.FrequencyGenerator;
                                    case PtoTypeEnum.NotConfigured:
                                        return false;
                                }
                            }

                            return false;
                        case ProgramElementTypes.Drum:
                            return _addresses[address] is Drum;
                        case ProgramElementTypes.Message:
                            return _addresses[address] is MessageBlock;
                        case ProgramElementTypes.UserDefineFunctionBlock:
                            // The address must contain the element's name as a substring and must
                            // also hold a UserDefineFunctionBlock.
                            return address.Contains(ladderProgramElement.ElementName) && _addresses[address] is UserDefineFunctionBlock;
                    }
                }
            }

            return false;
        }
        
        /// <summary>
        /// Get the list of the contact available addresses.
        /// </summary>
        /// <param name="isEdge">Indicates whether the edge is rising/falling.</param>
        /// <returns>The list of all available addresses for contacts.</returns>
        public IEnumerable<string> GetContactAvailableAddresses(bool isEdge)
        {
            var result = new List<string>();
            // Only addresses whose object has no symbol are offered, in the order binary inputs,
            // memory bits, grafcet steps and then outputs.
            result.AddRange(_binaryInputs.Where(i => string.IsNullOrEmpty(_addresses[i].Symbol)));
            result.AddRange(_memoryBits.Where(mb => string.IsNullOrEmpty(_addresses[mb].Symbol)));
            result.AddRange(_grafcetSteps.Where(gs => string.IsNullOrEmpty(_addresses[gs].Symbol)));

            // Outputs are left out for edge contacts, so a rising or falling edge contact can only
            // test inputs, memory bits and steps.
            if (!isEdge)
            {
                result.AddRange(_binaryOutputs.Where(o => string.IsNullOrEmpty(_addresses[o].Symbol)));
            }

            return result;
        }

        /// <summary>
        /// Get the list of the coil available addresses.
        /// </summary>
        /// <param name="isSet">Indicates whether the Set/Reset is enabled.</param>
        /// <returns>The list of all available addresses for coils.</returns>
        public IEnumerable<string> GetCoilAvailableAddresses(bool isSet)
        {
            var result = new List<string>();
            result.AddRange(_binaryOutputs.Where(o => string.IsNullOrEmpty(_addresses[o].Symbol)));
            result.AddRange(_memoryBits.Where(mb => string.IsNullOrEmpty(_addresses[mb].Symbol)));

            // Grafcet steps are offered as coil targets only when Set/Reset is enabled.
            if (isSet)
            {
                result.AddRange(_grafcetSteps.Where(gs => string.IsNullOrEmpty(_addresses[gs].Symbol)));
            }

            return result;
        }

        /// <summary>
        /// Get the list of the function block available addresses.
        /// </summary>
        /// <param name="fbParentPou">The parent POU of the FBPOU.</param>
        /// <param name="functionBlockType">Type of the function block.</param>
        /// <param name="functionBlockName">Name of the function block.</param>
        /// <returns>The list of all available addresses for function blocks.</returns>
        public IEnumerable<string> GetFunctionBlockAvailableAddresses(UserFunctionBlockPou fbParentPou, ProgramElementTypes functionBlockType, string functionBlockName)
        {
            // Suggestions are requested with the prefix "%" for this block type, name and parent
            // POU, and are then filtered below.
            var availableAddresses = GetFunctionBlockAddressSuggestions("%", fbParentPou, functionBlockType, functionBlockName);
            
            // As an iterator this runs only when enumerated, and the symbol check sees the state
            // at that time, so enumerating twice can give different results if symbols changed in
            // between.
            foreach (var availableAddress in availableAddresses)
            {
                // A suggestion is yielded only if it is a registered key with a non-null object
                // that has no symbol.
                if (_addresses.ContainsKey(availableAddress) && _addresses[availableAddress] != null && string.IsNullOrEmpty(_addresses[availableAddress].Symbol))
                {    
                    yield return availableAddress;
                }
            }
        }
    }
}
