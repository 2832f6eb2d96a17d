/*
 * Keeps a project's PLC object model indexed by address and symbol, and rebinds it each time the
 * project loads or reloads. The constructor hooks the project's loading and loaded events. Loading
 * clears the per-type allocation record and detaches handlers from the user function, user
 * function block and user-defined block objects. Loaded rebuilds the lists, caps motion-task
 * blocks by the CPU and refills the allocation record. Address lookups return a base object
 * together with its bit-extraction or function-block-extension forms. The two bus coupler
 * converters rewrite in opposite directions between module-relative I/O addresses and network word
 * addresses, and both find word offsets by walking the coupler's modules in slot order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
	/// <summary>
	/// Gerer les objets du PLC, PLC Objects, 
	/// </summary>
	public partial class PlcObjects : IDisposable
	{
		#region Private variables
		/// <summary>
		/// If true, we are performing some setting of the PLC
		/// used to acces variables during a setting, and NOT with the variablemanager tools
		/// </summary>
		private bool _inProcess;
		/// <summary>
		/// Bit widths that bound a valid :X bit index for word, double word and float addresses in
		/// GetPlcObjects; WordBitsCount also rounds digital I/O counts up to whole words in the bus
		/// coupler conversions.
		/// </summary>
		private const int DoubleWordBitsCount = 32;
		private const int FloatBitsCount = 32;
		private const int WordBitsCount = 16;
		/// <summary>
		/// Set to an empty list and a cleared flag in the constructor; the load handlers shown here
		/// leave both untouched.
		/// </summary>
		private List<Action> _delayedUserFunctionBlockActions;
		private bool _useDelayedUserFunctionBlockActions;
		/// <summary>
		/// Per-type record cleared when a project starts loading and refilled after it has loaded,
		/// with the refill told whether the project came from an upload or a read image.
		/// </summary>
		private Dictionary<Type, int> _lastAllocatedBasePlcObjects;
		#endregion

		#region Properties
		private readonly ProjectDescriptor _project;
		/// <summary>
		/// application context of the project
		/// </summary>
		private readonly IApplicationContext _applicationContext;

		/// <summary>
		/// Has this class been disposed?
		/// </summary>
		private bool _disposed;

		/// <summary>
		/// Language model indexed by address, case insensitive.
		/// </summary>
		private readonly IDictionary<string, BasePlcObject> _addresses = new Dictionary<string, BasePlcObject>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Entries indexed by symbol, case insensitive.
		/// </summary>
		private readonly IDictionary<string, List<string>> _symbols = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// All binary inputs, including without addresses.
		/// </summary>
		private readonly IList<string> _binaryInputs = new List<string>();

		/// <summary>
		/// All binary outputs, including without addresses.
		/// </summary>
		private readonly IList<string> _binaryOutputs = new List<string>();

		/// <summary>
		/// All functions blocks without extensions.
		/// </summary>
		private readonly IList<string> _functionBlocks = new List<string>();

		/// <summary>
		/// All functions blocks extensions.
		/// </summary>
		private readonly HashSet<string> _functionBlockExtensions = new HashSet<string>();

		/// <summary>
		/// All memory bits without addresses.
		/// </summary>
		private readonly IList<string> _memoryBits = new List<string>();

		/// <summary>
		/// All grafcet steps
		/// </summary>
		private readonly IList<string> _grafcetSteps = new List<string>();

		private Dictionary<string, Tuple<string, string>> _udfbInstancesSymbolComments = new Dictionary<string, Tuple<string, string>>();
		
		#endregion

		/// <summary>
		/// Occurs when [base entity collection changed].
		/// </summary>
		public event EventHandler<EventArgs> BaseEntityCollectionChanged;
		
		/// <summary>
		/// Constructeur
		/// </summary>
		public PlcObjects(ProjectDescriptor projectDescriptor, IApplicationContext applicationContext = null)
		{
			_project = projectDescriptor;
			_applicationContext = applicationContext;
			_delayedUserFunctionBlockActions = new List<Action>();
			_useDelayedUserFunctionBlockActions = false;
			_lastAllocatedBasePlcObjects = new Dictionary<Type, int>();
			// Lists are built once here and built again on every load or reload.
			ConstructLists();
			// Loading and reloading share one handler pair, so a reload goes through the same
			// detach, rebuild and refill sequence as a first load.
			_project.NewProjectLoading += OnProjectOnNewProjectLoading;
			_project.NewProjectLoaded += OnProjectOnNewProjectLoaded;
			_project.NewProjectReLoading += OnProjectOnNewProjectLoading;
			_project.NewProjectReLoaded += OnProjectOnNewProjectLoaded;
		}

		/// <summary>
		/// Called when [project on new project loaded].
		/// </summary>
		/// <param name="s">The s.</param>
		/// <param name="e">The <see cref="ProjectLoadedEventArgs"/> instance containing the event data.</param>
		private void OnProjectOnNewProjectLoaded(object s, ProjectLoadedEventArgs e)
		{
			// The lists are rebuilt for the loaded project before the motion-task cap and the
			// allocation refill run.
			ConstructLists();
			// The motion-task blocks the collection may still allocate are bounded by the CPU.
			_project.SoftwareConfiguration.FunctionBlocks.MaxMotionPtoMotionTaskObjectsAllocated = _project.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.PtoConfiguration.McMotionTaskPtoMax;
			// True when the project came from an upload or from a read image, false for an
			// ordinary load.
			FillLastAllocatedBasePlcObjects(e.FromUpload || e.FromReadImage);
		}

		/// <summary>
		/// Called when [project on new project loading].
		/// </summary>
		/// <param name="s">The s.</param>
		/// <param name="e">The <see cref="ProjectLoadedEventArgs"/> instance containing the event data.</param>
		private void OnProjectOnNewProjectLoading(object s, ProjectLoadedEventArgs e)
		{
			// Allocation tracking is discarded here and is rebuilt only once the load has
			// completed.
			ClearLastAllocatedBasePlcObjects();
			// Removing a handler that was never attached is a no-op in C#, so every POU can be
			// detached without tracking which ones were subscribed.
			foreach (UserFunctionPou userFunctionPou in _project.SoftwareConfiguration.UserFunctionPous)
			{
				userFunctionPou.UserFunctionObjects.CollectionChanged -= OnUserFunctionObjectsCollectionChanged;
			}
			// User function blocks carry three subscriptions and user-defined blocks two; all are
			// removed so these objects no longer call back into this instance.
			foreach (UserFunctionBlockPou userFunctionBlockPou in _project.SoftwareConfiguration.UserFunctionBlockPous)
			{
				userFunctionBlockPou.PropertyChanged -= OnUserFunctionBlockPouPropertyChanged;
				userFunctionBlockPou.UserFunctionObjects.CollectionChanged -= OnUserFunctionObjectsCollectionChanged;
				userFunctionBlockPou.TemplateFunctionBlocks.CollectionChanged -= OnTemplateFunctionBlocksCollectionChanged;
			}
			foreach (UserDefineFunctionBlock userDefineFunctionBlock in _project.SoftwareConfiguration.UserDefineFunctionBlocks)
			{
				userDefineFunctionBlock.UserFunctionObjects.CollectionChanged -= OnUserFunctionObjectsCollectionChanged;
				userDefineFunctionBlock.InstanceFunctionBlocks.CollectionChanged -= OnInstanceFunctionBlocksCollectionChanged;
			}
			UnsubscribeProjectEvent();
		}

		/// <summary>
		/// Changes the size of the collection.
		/// </summary>
		/// <param name="newSize">New size of the collection</param>
		/// <param name="collection">The collection</param>
		/// <param name="createNewItem">Lambda function for creating new object</param>
		public static void UpdateCollection<T>(int newSize, ObservableCollection<T> collection, Func<int, T> createNewItem)
		{
			// Shrinking drops every item from position newSize onward; growing either fills index
			// gaps for PLC-object collections or appends.
			int currentCount = collection.Count;
			if (currentCount > newSize)
			{
				List<T> itemsForRemoval = new List<T>();
				// Math.Max turns a negative newSize into zero, which clears the whole collection.
				// Items are gathered first so that removals do not shift the positions still being
				// read.
				for (int i = Math.Max(0, newSize); i < currentCount; i++)
				{
					T item = collection[i];
					itemsForRemoval.Add(item);
				}
				foreach (T item in itemsForRemoval)
				{
					// Items implementing IDisposable are disposed before they leave the
					// collection; other items are only removed.
					IDisposable disposable = item as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
					collection.Remove(item);
				}
			}
			else if (currentCount < newSize)
			{
				// IsSubclassOf is false for BasePlcObject itself, so only strictly derived types
				// take the gap-filling path.
				if (typeof(T).IsSubclassOf(typeof(BasePlcObject)))
				{
					// Existing Index values are collected so only missing indexes are created.
					// With Index 0 and 2 present and newSize 4, item 1 is inserted at position 1
					// and item 3 at position 3, giving 0,1,2,3; this relies on the items being
					// held in Index order.
					HashSet<int> set = new HashSet<int>();
					foreach (BasePlcObject item in collection.OfType<BasePlcObject>().ToList())
					{
						set.Add(item.Index);
					}
					for (int i = 0; i < newSize; i++)
					{
						if (!set.Contains(i))
						{
							collection.Insert(i, createNewItem(i));
						}
					}
					// Returning here keeps the plain append loop below from adding further items
					// to a PLC-object collection.
					return;
				}
				// Other types are appended, each created with its position as the argument.
				for (int i = currentCount; i < newSize; i++)
				{
					collection.Add(createNewItem(i));
				}
			}
		}

		#region Addressing methods
		/// <summary>
		/// Retourne la liste des objets respectant l'adresse mise en parametre.
		/// Cela peut etre le base address. Dans ce cas plus trop d'interet. (voir avec l'equipe IDE)
		/// On peut egalement chercher la bitextraction. Dans ce cas le resultat est a deux elements (base address + extraction)
		/// Si l'address prise en parametre est invalide elle retourne une liste vide
		/// </summary>
		/// <param name="baseAddress"></param>
		/// <returns></returns>
		public IList<BasePlcObject> GetPlcObjectAndBitExtractions(string baseAddress)
		{
			List<BasePlcObject> ret = new List<BasePlcObject>();
			// A null or empty address returns an empty list, as does an address for which
			// GetPlcObject finds nothing.
			if (!string.IsNullOrEmpty(baseAddress))
			{
				BasePlcObject basePlcObject = GetPlcObject(baseAddress, false, true);
				if (basePlcObject != null)
				{
					ret.Add(basePlcObject);

					// Keys are matched on the base address followed by ':X', so for base A the
					// entries A:X0, A:X1 and so on qualify; only CustomSymbol entries are added,
					// once each, after the base object.
					foreach (BasePlcObject plcObject in _addresses.Keys.Where(addr => addr.StartsWith(baseAddress + ":X")).Select(addr => _addresses[addr]))
					{
						CustomSymbol customPlcObject = plcObject as CustomSymbol;
						if (customPlcObject != null && !ret.Contains(customPlcObject))
						{
							ret.Add(customPlcObject);
						}
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// Retourne tous les objets correspondant a une addresse donnée, que ce soit en dictionnaire ou en extension
		/// </summary>
		/// <param name="address"></param>
		/// <returns></returns>
		public IList<BasePlcObject> GetPlcObjects(string address)
		{
			List<BasePlcObject> ret = new List<BasePlcObject>();
			if (!string.IsNullOrEmpty(address))
			{
				// The exact entry comes first and an entry for the base object may follow, so the
				// list holds at most two objects.
				if (_addresses.ContainsKey(address))
				{
					ret.Add(_addresses[address]);
				}

				// The extension set is queried with the upper-case form of the address.
				string addrUpper = address.ToUpper(CultureInfo.InvariantCulture);

				if (_functionBlockExtensions.Contains(addrUpper))
				{
					// Only a single dot is accepted: for Base.Ext the object stored under Base is
					// returned alongside any exact match.
					string[] parts = address.Split('.');
				   
					if (parts.Length == 2)
					{
						string basePart = parts[0];
						if (_addresses.ContainsKey(basePart))
						{
							ret.Add(_addresses[basePart]);
						}
					}
				}
				else if (address.Contains(":X"))
				{
					// Splitting on ':X' must give exactly two parts with a numeric bit; MW5:X15
					// gives base MW5 and bit 15.
					string[] parts = address.Split(new[] { ":X" }, StringSplitOptions.None);
					int bitExtractionIndex;
					if (parts.Length == 2 && int.TryParse(parts[1], out bitExtractionIndex))
					{
						string basePart = parts[0];
						if (_addresses.ContainsKey(basePart))
						{
							// The letter test runs on the whole address, and the bit must be below
							// that type's width. MW5:X15 passes because 15 < 16, while MW5:X16
							// fails. A D or F address accepts bits up to 31, and an address with
							// none of the three letters adds nothing.
							if (address.Contains("W") && bitExtractionIndex < WordBitsCount
								|| address.Contains("D") && bitExtractionIndex < DoubleWordBitsCount
								|| address.Contains("F") && bitExtractionIndex < FloatBitsCount)
							{
								ret.Add(_addresses[basePart]);
							}
						}
					}
				}
			}
			return ret;
		}
		#endregion

		#region ConvertBusCouplerInstruction
		/// <summary>
		/// Used to convert BusCoupler Instruction to valid instruction
		/// </summary>
		/// <param name="instruction"></param>
		/// <returns>The valid instruction or the same instruction</returns>
		public string ConvertInstructionFromBusCoupler(string instruction)
		{
			return ConvertInstructionFromBusCoupler(this._project, instruction);
		}
		/// <summary>
		/// Tells whether an I/O of a module of the given devices has an address containing the instruction
		/// </summary>
		/// <param name="devices"></param>
		/// <param name="instruct"></param>
		/// <returns></returns>
		// ReSharper disable once MemberCanBePrivate.Global
		public static bool IsAddressExist(ObservableCollection<SerialLineIoScannerDeviceEntity> devices, string instruct)
		{
			// Matching is by substring, not equality, across the digital, analog and both analog
			// status lists of every module. The first hit returns true, and an empty device or
			// module list returns false.
			foreach (var serialLineIoScannerDeviceEntity in devices)
			{
				foreach (var moduleExtensionObject in serialLineIoScannerDeviceEntity.ModulesExtensionObject)
				{
					foreach (DiscretOutput discretOutput in moduleExtensionObject.DigitalOutputs)
					{
						if (discretOutput.Address.Contains(instruct)) return true;
					}
					foreach (AnalogIO analogIo in moduleExtensionObject.AnalogOutputs)
					{
						if (analogIo.Address.Contains(instruct)) return true;
					}
					foreach (DiscretInput discretInput in moduleExtensionObject.DigitalInputs)
					{
						if (discretInput.Address.Contains(instruct)) return true;
					}
					foreach (AnalogIO analogIo in moduleExtensionObject.AnalogInputs)
					{
						if (analogIo.Address.Contains(instruct)) return true;
					}
					foreach (AnalogIoStatus analogIoStatus in moduleExtensionObject.AnalogOutputsStatus)
					{
						if (analogIoStatus.Address.Contains(instruct)) return true;
					}
					foreach (AnalogIoStatus analogIoStatus in moduleExtensionObject.AnalogInputsStatus)
					{
						if (analogIoStatus.Address.Contains(instruct)) return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Used to convert BusCoupler Instruction to valid instruction
		/// </summary>
		/// <param name="project"></param>
		/// <param name="instruction"></param>
		/// <returns>The valid instruction or the same instruction</returns>
		public static string ConvertInstructionFromBusCoupler(ProjectDescriptor project, string instruction)
		{
			var plc = project.HardwareConfiguration.Plc;
			// Each match is rewritten on its own. Group 1 is the kind (I, Q, IW, QW, IWS or QWS),
			// group 2 the line, group 3 the coupler, group 4 the module and group 5 the index
			// within that module. A match that cannot be resolved is returned unchanged.
			return BusCouplerAddress.Replace(instruction, delegate(Match match)
			{
				ObservableCollection<SerialLineIoScannerDeviceEntity> devices = null;

				if (match.Groups[2].Value == "1")
				{
					if (plc.SerialLineConfiguration.Protocol == Protocol.ProtocolIoScanner && plc.SerialLineConfiguration.IoScannerEntity != null)
					{
						devices = plc.SerialLineConfiguration.IoScannerEntity.Devices;
					}
					else return match.Groups[0].Value;
				}
				else if (match.Groups[2].Value == "2")
				{
					SerialLineEntity sl2 = SerialLineHelper.GetSL2Entity(plc);
					if (sl2 != null && sl2.Protocol == Protocol.ProtocolIoScanner && sl2.IoScannerEntity != null)
					{
						devices = sl2.IoScannerEntity.Devices;
					}
					else return match.Groups[0].Value;
				}
				else if (match.Groups[2].Value == "3")
				{
					if (plc.Cpu.EthernetConfiguration != null && plc.Cpu.EthernetConfiguration.ModbusTcpSlave != null && plc.Cpu.EthernetConfiguration.ModbusTcpSlave.IsIoScanner)
					{
						devices = plc.Cpu.EthernetConfiguration.ModbusTcpSlave.Devices;
					}
					else return match.Groups[0].Value;
				}
				else throw new Exception("INTERNAL ERROR");

				// The match text must occur inside some module address of these devices, otherwise
				// nothing is converted.
				if (!IsAddressExist(devices, match.Groups[0].Value)) return match.Groups[0].Value;

				// Coupler indexes the device list from zero, while module counts from one.
				int coupler = int.Parse(match.Groups[3].Value);
				int module = int.Parse(match.Groups[4].Value);
				int index = int.Parse(match.Groups[5].Value);


				int inputDigitalWordCount = 0;
				int outputDigitalWordCount = 0;
				int inputAnalogWordCount = 0;
				int outputAnalogWordCount = 0;
				int inputAnalogStatusCount = 0;
				int outputAnalogStatusCount = 0;

				// An out-of-range coupler, a device that is not a bus coupler, or a module number
				// past the module list leaves the text unchanged; with three modules, module 4 is
				// rejected.
				if (devices.Count <= coupler) return match.Groups[0].Value;
				if (devices[coupler].DeviceGeneralType != IoScannerDeviceType.IoScannerBusCoupler)
				{
					return match.Groups[0].Value;
				}
				if (devices[coupler].ModulesExtensionObject.Count <= module - 1) return match.Groups[0].Value;
				// Only the modules before the target are summed, giving the words that precede it.
				// Digital counts round up, so 20 inputs take (20+15)/16 = 2 words. An expander's
				// counts are still added, but it raises module by one, so the loop reaches one
				// slot further and the module number skips it.
				for (int i = 0; i < module - 1; ++i)
				{
					if (devices[coupler].ModulesExtensionObject[i].IsExpander)
						module++;  // expansion module is not to be calculated

					inputDigitalWordCount += (devices[coupler].ModulesExtensionObject[i].DigitalInputs.Count + WordBitsCount - 1) / WordBitsCount;
					outputDigitalWordCount += (devices[coupler].ModulesExtensionObject[i].DigitalOutputs.Count + WordBitsCount - 1) / WordBitsCount;
					inputAnalogWordCount += devices[coupler].ModulesExtensionObject[i].AnalogInputs.Count;
					outputAnalogWordCount += devices[coupler].ModulesExtensionObject[i].AnalogOutputs.Count;
					inputAnalogStatusCount += devices[coupler].ModulesExtensionObject[i].AnalogInputsStatus.Count;
					outputAnalogStatusCount += devices[coupler].ModulesExtensionObject[i].AnalogOutputsStatus.Count;
				}

				// Q maps to a bit of an output word: preceding digital output words plus index/16,
				// shifted by preceding analog output words. With module 1 holding 16 digital and 2
				// analog outputs, Q index 18 on module 2 gives words 1 + 1 = 2, offset 2 + 2 = 4
				// and bit 2, ending in .2.4:X2.
				if (match.Groups[1].Value == "Q")
				{
					outputDigitalWordCount += index / WordBitsCount;
					int offset = outputDigitalWordCount + outputAnalogWordCount;
					int bitIndex = index % WordBitsCount;
					// Group 3 is reused as written, so any leading zero in the coupler number is
					// kept.
					return "QWN" + match.Groups[2].Value + match.Groups[3].Value + ".2." + offset + ":X" + bitIndex;
				}
				else if (match.Groups[1].Value == "I")
				{
					inputDigitalWordCount = inputDigitalWordCount + index / WordBitsCount;
					int offset = inputDigitalWordCount + inputAnalogWordCount + inputAnalogStatusCount + outputAnalogStatusCount;
					int bitIndex = index % WordBitsCount;
					return "IWN" + match.Groups[2].Value + match.Groups[3].Value + ".2." + offset + ":X" + bitIndex;
				}
				else if (match.Groups[1].Value == "QW")
				{
					// Analog words are addressed directly: the index adds one word per channel on
					// top of the preceding output words, with no bit extraction.
					outputAnalogWordCount += index;
					int offset = outputDigitalWordCount + outputAnalogWordCount;
					return "QWN" + match.Groups[2].Value + match.Groups[3].Value + ".2." + offset;
				}
				else if (match.Groups[1].Value == "IW")
				{
					inputAnalogWordCount = inputAnalogWordCount + index;
					int offset = inputDigitalWordCount + inputAnalogWordCount + inputAnalogStatusCount + outputAnalogStatusCount;
					return "IWN" + match.Groups[2].Value + match.Groups[3].Value + ".2." + offset;
				}
				else if (match.Groups[1].Value == "QWS")
				{
					// Output status words sit in the input area after the target module's digital
					// input, analog input and analog input status words, so those three counts of
					// slot module - 1 are added before the offset is taken.
					outputAnalogStatusCount += index;
					inputDigitalWordCount = inputDigitalWordCount + (devices[coupler].ModulesExtensionObject[module - 1].DigitalInputs.Count + WordBitsCount - 1) / WordBitsCount;
					inputAnalogWordCount += devices[coupler].ModulesExtensionObject[module - 1].AnalogInputs.Count;
					inputAnalogStatusCount += devices[coupler].ModulesExtensionObject[module - 1].AnalogInputsStatus.Count;
					int offset =
					   inputDigitalWordCount + inputAnalogWordCount + inputAnalogStatusCount + outputAnalogStatusCount;
					return "IWN" + match.Groups[2].Value + match.Groups[3].Value + ".2." + offset;
				}
				else if (match.Groups[1].Value == "IWS")
				{
					// Input status words follow the target module's digital input and analog input
					// words, so only those two counts are added; like QWS, the result is an IWN
					// address.
					inputAnalogStatusCount += index;
					inputDigitalWordCount = inputDigitalWordCount + (devices[coupler].ModulesExtensionObject[module - 1].DigitalInputs.Count + WordBitsCount - 1) / WordBitsCount;
					inputAnalogWordCount += devices[coupler].ModulesExtensionObject[module - 1].AnalogInputs.Count;
					int offset =
					   inputDigitalWordCount + inputAnalogWordCount + inputAnalogStatusCount + outputAnalogStatusCount;
					return "IWN" + match.Groups[2].Value + match.Groups[3].Value + ".2." + offset;
				}
				// Reached only when group 1 holds none of the six kinds handled above.
				throw new Exception("INTERNAL ERROR");
			});
		}

		/// <summary>
		/// Used to convert bus coupler Instruction Back From Bus Coupler
		/// </summary>
		/// <param name="instruction"></param>
		/// <returns>The valid instruction or the same instruction</returns>
		public string ConvertBackInstructionFromBusCoupler(string instruction)
		{
			return ConvertBackInstructionFromBusCoupler(this._project, instruction);
		}



		/// <summary>
		/// Used to convert bus coupler Instruction Back From Bus Coupler
		/// </summary>
		/// <param name="project"></param>
		/// <param name="instruction"></param>
		/// <returns>The valid instruction or the same instruction</returns>
		public static string ConvertBackInstructionFromBusCoupler(ProjectDescriptor project, string instruction)
		{
			var plc = project.HardwareConfiguration.Plc;

			// This rewrite runs opposite to ConvertInstructionFromBusCoupler. Group 1 is IWN or
			// QWN, group 2 the line, group 3 the coupler, group 4 must be 2, group 5 the word
			// offset, and optional group 6 holds a bit number after X. Unlike the forward rewrite,
			// an unknown line leaves the text unchanged instead of throwing.
			return BusCouplerNetworkAddress.Replace(instruction, delegate(Match match)
			{
				bool hasBitExtraction = match.Groups[6].Success;

				int bitIndex = 0;
				int index = 0;
				bool digitalWord;
				if (hasBitExtraction)
				{
					// The bit number is everything after the first X in group 6.
					bitIndex = int.Parse(match.Groups[6].Value.Substring((match.Groups[6].Value.IndexOf('X')) + 1));
				}
				// digitalWord is true for IWN, the input area, and false for QWN, the output area,
				// whether or not a bit is extracted.
				if (match.Groups[1].Value == "IWN" && match.Groups[4].Value == "2")
				{
					digitalWord = true;
				}
				else if (match.Groups[1].Value == "QWN" && match.Groups[4].Value == "2")
				{
					digitalWord = false;
				}
				else return match.Groups[0].Value;

				index = int.Parse(match.Groups[5].Value);


				ObservableCollection<SerialLineIoScannerDeviceEntity> devices = null;

				if (match.Groups[2].Value == "1")
				{
					if (plc.SerialLineConfiguration.Protocol == Protocol.ProtocolIoScanner && plc.SerialLineConfiguration.IoScannerEntity != null)
					{
						devices = plc.SerialLineConfiguration.IoScannerEntity.Devices;
					}
					else return match.Groups[0].Value;
				}
				else if (match.Groups[2].Value == "2")
				{
					SerialLineEntity sl2 = SerialLineHelper.GetSL2Entity(plc);
					if (sl2 != null && sl2.Protocol == Protocol.ProtocolIoScanner && sl2.IoScannerEntity != null)
					{
						devices = sl2.IoScannerEntity.Devices;
					}
					else return match.Groups[0].Value;
				}
				else if (match.Groups[2].Value == "3")
				{
					if (plc.Cpu.EthernetConfiguration != null && plc.Cpu.EthernetConfiguration.ModbusTcpSlave != null && plc.Cpu.EthernetConfiguration.ModbusTcpSlave.IsIoScanner)
					{
						devices = plc.Cpu.EthernetConfiguration.ModbusTcpSlave.Devices;
					}
					else return match.Groups[0].Value;
				}
				else return match.Groups[0].Value;

				int coupler = int.Parse(match.Groups[3].Value);

				int module = 0;
				int indexModule = 0;
				int inputDigitalWordCount = 0;
				int outputDigitalWordCount = 0;
				int inputAnalogWordCount = 0;
				int outputAnalogWordCount = 0;
				int inputAnalogStatusCount = 0;
				int outputAnalogStatusCount = 0;
				// The underscore counters hold totals for all slots before slot i, the plain ones
				// include slot i; their difference places the offset inside slot i.
				int _inputDigitalWordCount = 0;
				int _outputDigitalWordCount = 0;
				int _inputAnalogWordCount = 0;
				int _outputAnalogWordCount = 0;
				int _inputAnalogStatusCount = 0;
				int _outputAnalogStatusCount = 0;
				// Set when an offset without a bit falls in slot i's analog input status or analog
				// output status words.
				bool isInputAnalogStatus = false;
				bool isOutputAnalogStatus = false;

				if (devices.Count <= coupler) return match.Groups[0].Value;
				if (devices[coupler].DeviceGeneralType != IoScannerDeviceType.IoScannerBusCoupler)
				{
					return match.Groups[0].Value;
				}
				// i is declared outside the loops so its final value can be tested after the
				// search.
				int i = 0;
				int indexExt = -1;

				// Only the last expander position is kept, and slots after it are numbered one
				// lower, matching the skip in the forward rewrite. With an expander in slot 1,
				// slot 0 becomes module 1 and slot 3 becomes module 3.
				for (i = 0; i < devices[coupler].ModulesExtensionObject.Count; i++)
				{
					if (devices[coupler].ModulesExtensionObject[i].IsExpander)
						indexExt = i;
				}

				for (i = 0; i < devices[coupler].ModulesExtensionObject.Count; i++)
				{
					if (indexExt >= 0 && i > indexExt)
						module = i;
					else
						module = i + 1;  //no expansion module in serialinescanner device

					inputDigitalWordCount += (devices[coupler].ModulesExtensionObject[i].DigitalInputs.Count + WordBitsCount - 1) / WordBitsCount;
					outputDigitalWordCount += (devices[coupler].ModulesExtensionObject[i].DigitalOutputs.Count + WordBitsCount - 1) / WordBitsCount;
					inputAnalogWordCount += devices[coupler].ModulesExtensionObject[i].AnalogInputs.Count;
					outputAnalogWordCount += devices[coupler].ModulesExtensionObject[i].AnalogOutputs.Count;
					inputAnalogStatusCount += devices[coupler].ModulesExtensionObject[i].AnalogInputsStatus.Count;
					outputAnalogStatusCount += devices[coupler].ModulesExtensionObject[i].AnalogOutputsStatus.Count;

					// For QWN with a bit, the first slot whose cumulative output words exceed the
					// offset holds it, and the module bit is the word inside the slot times 16
					// plus the bit. Slot 0 with 32 digital and 1 analog output has 3 output words,
					// so offset 1 bit 5 gives 1 × 16 + 5 = 21.
					if (hasBitExtraction && !digitalWord)
					{
						if (outputDigitalWordCount + outputAnalogWordCount > index)
						{
							indexModule = (index - (_outputDigitalWordCount + _outputAnalogWordCount)) * WordBitsCount + bitIndex;
							break;
						}
					}
					// IWN with a bit is handled the same way against cumulative input words, which
					// include both status counts.
					if (hasBitExtraction)
					{
						if (digitalWord)
						{
							if (inputDigitalWordCount + inputAnalogWordCount + inputAnalogStatusCount + outputAnalogStatusCount > index)
							{
								indexModule = (index - (_inputDigitalWordCount + _inputAnalogWordCount + _inputAnalogStatusCount + _outputAnalogStatusCount)) * WordBitsCount + bitIndex;
								break;
							}
						}
					}
					// For QWN without a bit, indexModule is the word position counted from the
					// start of the slot's output words.
					if (!hasBitExtraction)
					{
						if (!digitalWord)
						{
							if (outputDigitalWordCount + outputAnalogWordCount > index)
							{
								indexModule = index - (_outputDigitalWordCount + _outputAnalogWordCount);
								break;
							}
						}
					}
					// IWN without a bit is tested in three widening steps: the slot's digital and
					// analog input words, then its analog input status words, then its analog
					// output status words. The first keeps the offset from the slot start; the
					// other two measure from the start of the status block hit and set the
					// matching flag.
					if (!hasBitExtraction)
					{
						if (digitalWord)
						{ 
							if (inputDigitalWordCount + inputAnalogWordCount + _inputAnalogStatusCount + _outputAnalogStatusCount > index)
							{
								indexModule = index - (_inputDigitalWordCount + _inputAnalogWordCount + _inputAnalogStatusCount + _outputAnalogStatusCount);
								break;
							}
							if (inputDigitalWordCount + inputAnalogWordCount + inputAnalogStatusCount + _outputAnalogStatusCount > index)
							{
								indexModule = index - (inputDigitalWordCount + inputAnalogWordCount + _inputAnalogStatusCount + _outputAnalogStatusCount);
								isInputAnalogStatus = true;
								break;
							}
							if (inputDigitalWordCount + inputAnalogWordCount + inputAnalogStatusCount + outputAnalogStatusCount > index)
							{
								indexModule = index - (inputDigitalWordCount + inputAnalogWordCount + inputAnalogStatusCount + _outputAnalogStatusCount);
								isOutputAnalogStatus = true;
								break;
							}
						}
					}
					// Saved after the tests so the next slot sees these totals as its preceding
					// counts.
					_inputDigitalWordCount = inputDigitalWordCount;
					_outputDigitalWordCount = outputDigitalWordCount;
					_inputAnalogWordCount = inputAnalogWordCount;
					_outputAnalogWordCount = outputAnalogWordCount;
					_inputAnalogStatusCount = inputAnalogStatusCount;
					_outputAnalogStatusCount = outputAnalogStatusCount;
				}
				// i reaches the module count only when no break happened, meaning the offset lies
				// beyond every module's words; such an address is left unchanged.
				if (i == devices[coupler].ModulesExtensionObject.Count) return match.Value;
				// A word without a bit in slot i is an analog word only under that module's analog
				// count; otherwise it is a digital word and is left unchanged.
				if (!hasBitExtraction && !digitalWord && devices[coupler].ModulesExtensionObject[i].AnalogOutputs.Count <= indexModule)
					return match.Value;
				if (!hasBitExtraction && digitalWord && !isInputAnalogStatus && !isOutputAnalogStatus && devices[coupler].ModulesExtensionObject[i].AnalogInputs.Count <= indexModule)
					return match.Value;

				// Coupler numbers below 10 are padded to two digits, so 3 becomes 03 while 12
				// stays 12.
				string busCouplerNum = coupler.ToString();
				if (busCouplerNum.Length == 1)
					busCouplerNum = "0" + busCouplerNum;

				if (hasBitExtraction && !digitalWord)
				{
					return
					 "Q" + match.Groups[2].Value + busCouplerNum + "." + module.ToString() + "." + indexModule.ToString();
				}
				if (hasBitExtraction)
				{
					if (digitalWord)
					{
						return
						  "I" + match.Groups[2].Value + busCouplerNum + "." + module.ToString() + "." + indexModule.ToString();
					}
				}
				// Without a bit, output words give QW and input words give IW, IWS or QWS by the
				// block the offset fell in; QWS comes from the input area because the forward
				// rewrite places those words there.
				if (!hasBitExtraction && !digitalWord)
				{
					return
						  "QW" + match.Groups[2].Value + busCouplerNum + "." + module.ToString() + "." + indexModule.ToString();
				}
				if (!hasBitExtraction)
				{
					if (digitalWord)
					{
						if (!isInputAnalogStatus && !isOutputAnalogStatus)
							return
							  "IW" + match.Groups[2].Value + busCouplerNum + "." + module.ToString() + "." + indexModule.ToString();
					}
				}
				if (!hasBitExtraction)
				{
					if (digitalWord)
					{
						if (isInputAnalogStatus)
							return
							  "IWS" + match.Groups[2].Value + busCouplerNum + "." + module.ToString() + "." + indexModule.ToString();
					}
				}if (!hasBitExtraction)
				{
					if (digitalWord)
					{
						if (isOutputAnalogStatus)
							return
							  "QWS" + match.Groups[2].Value + busCouplerNum + "." + module.ToString() + "." + indexModule.ToString();
					}
				}
				// Reached only if none of the cases above returned.
				throw new Exception("INTERNAL ERROR");
			});
		}

		#endregion
	}
}
