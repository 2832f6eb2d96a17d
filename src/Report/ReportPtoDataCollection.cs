/*
 * Turns PLC function blocks and display settings into objects for a report. Every collection class
 * passes usedOnly to its base constructor and returns early on a null input. Otherwise it adds one
 * report wrapper per element to the inherited Collection, in input order. The typed variants
 * downcast each element with as, while ReportPtoDataCollection and its subclasses wrap every
 * element in ReportPtoBase without a cast. The display classes hold alarms, labels and pages and
 * hand them out as TableListData or KeyValueData rows. ReportDisplayAlarmsData and
 * ReportDisplayPagesData set their lists to null in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;

#pragma warning disable 1591

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Shared base for PTO collections whose wrapper is the generic ReportPtoBase; the derived
    /// Power, read, reset and abort-trigger collections add no logic and only expose a public
    /// constructor.
    /// </summary>
    public class ReportPtoDataCollection : ReportBasePlcObjectCollection
    {
        /// <summary>
        /// Protected, so it is only reached through a derived collection; a null element inside the
        /// array is still passed on to ReportPtoBase.
        /// </summary>
        protected ReportPtoDataCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly)
        {
            // Sets the inherited UsedOnly to the flag passed in, before any element is added.
            UsedOnly = usedOnly;

            // A null array adds nothing to Collection.
            if (collection == null)
                return;

            // No cast is applied, so a block of any PtoFunctionBlockBase subtype is accepted here.
            foreach (var ptoFunctionBlockBase in collection)
                Collection.Add(new ReportPtoBase(ptoFunctionBlockBase));
        }
    }

    #region PTO

    /// <summary>
    /// Each element is downcast to McMotionTaskPto; an element of another PTO type, or a null
    /// element, reaches the ReportPtoMotionTaskPto constructor as null.
    /// </summary>
    public class ReportPtoMotionTaskPtoCollection : ReportBasePlcObjectCollection
    {
        public ReportPtoMotionTaskPtoCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var ptoFunctionBlockBase in collection)
                Collection.Add(new ReportPtoMotionTaskPto(ptoFunctionBlockBase as McMotionTaskPto));
        }
    }

    /// <summary>
    /// Goes through the untyped ReportPtoDataCollection path, so its elements need no particular
    /// PTO subtype.
    /// </summary>
    public class ReportPtoPowerCollection : ReportPtoDataCollection
    {
        public ReportPtoPowerCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly, collection)
        {
        }
    }

    /// <summary>
    /// Same null check and as-cast pattern as the motion-task collection, with McMoveVelocityPto as
    /// the target type.
    /// </summary>
    public class ReportPtoMoveVelocityCollection : ReportBasePlcObjectCollection
    {
        public ReportPtoMoveVelocityCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var ptoFunctionBlockBase in collection)
                Collection.Add(new ReportPtoMoveVelocity(ptoFunctionBlockBase as McMoveVelocityPto));
        }
    }

    /// <summary>
    /// The target type of the as-cast is McMoveRelativePto; other types become a null argument.
    /// </summary>
    public class ReportPtoMoveRelativeCollection : ReportBasePlcObjectCollection
    {
        public ReportPtoMoveRelativeCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var ptoFunctionBlockBase in collection)
                Collection.Add(new ReportPtoMoveRelative(ptoFunctionBlockBase as McMoveRelativePto));
        }
    }

    /// <summary>
    /// The target type of the as-cast is McMoveAbsolutePto; other types become a null argument.
    /// </summary>
    public class ReportPtoMoveAbsoluteCollection : ReportBasePlcObjectCollection
    {
        public ReportPtoMoveAbsoluteCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var ptoFunctionBlockBase in collection)
                Collection.Add(new ReportPtoMoveAbsolute(ptoFunctionBlockBase as McMoveAbsolutePto));
        }
    }

    /// <summary>
    /// Each block is cast to McHomePto before it is wrapped.
    /// </summary>
    public class ReportPtoHomeCollection : ReportBasePlcObjectCollection
    {
        public ReportPtoHomeCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var ptoFunctionBlockBase in collection)
                Collection.Add(new ReportPtoHome(ptoFunctionBlockBase as McHomePto));
        }
    }

    /// <summary>
    /// Each block is cast to McSetPositionPto before it is wrapped.
    /// </summary>
    public class ReportPtoSetPositionCollection : ReportBasePlcObjectCollection
    {
        public ReportPtoSetPositionCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var ptoFunctionBlockBase in collection)
                Collection.Add(new ReportPtoSetPosition(ptoFunctionBlockBase as McSetPositionPto));
        }
    }

    /// <summary>
    /// Each block is cast to McStopPto before it is wrapped.
    /// </summary>
    public class ReportPtoStopCollection : ReportBasePlcObjectCollection
    {
        public ReportPtoStopCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var ptoFunctionBlockBase in collection)
                Collection.Add(new ReportPtoStop(ptoFunctionBlockBase as McStopPto));
        }
    }

    /// <summary>
    /// Each block is cast to McHaltPto before it is wrapped.
    /// </summary>
    public class ReportPtoHaltCollection : ReportBasePlcObjectCollection
    {
        public ReportPtoHaltCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var ptoFunctionBlockBase in collection)
                Collection.Add(new ReportPtoHalt(ptoFunctionBlockBase as McHaltPto));
        }
    }

    /// <summary>
    /// Inherits the ReportPtoBase wrapping, like the other read collections below.
    /// </summary>
    public class ReportPtoReadActualVelocityCollection : ReportPtoDataCollection
    {
        public ReportPtoReadActualVelocityCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly, collection)
        {
        }
    }

    public class ReportPtoReadActualPositionCollection : ReportPtoDataCollection
    {
        public ReportPtoReadActualPositionCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly, collection)
        {
        }
    }

    public class ReportPtoReadStsCollection : ReportPtoDataCollection
    {
        public ReportPtoReadStsCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly, collection)
        {
        }
    }

    public class ReportPtoReadMotionStateCollection : ReportPtoDataCollection
    {
        public ReportPtoReadMotionStateCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly, collection)
        {
        }
    }

    public class ReportPtoReadAxisErrorCollection : ReportPtoDataCollection
    {
        public ReportPtoReadAxisErrorCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly, collection)
        {
        }
    }

    /// <summary>
    /// Inherits the ReportPtoBase wrapping; nothing is cast.
    /// </summary>
    public class ReportPtoResetCollection : ReportPtoDataCollection
    {
        public ReportPtoResetCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly, collection)
        {
        }
    }

    /// <summary>
    /// The target type of the as-cast is McTouchProbePto; a block of another type becomes a null
    /// argument to ReportPtoTouchProbe.
    /// </summary>
    public class ReportPtoTouchProbeCollection : ReportBasePlcObjectCollection
    {
        public ReportPtoTouchProbeCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var ptoFunctionBlockBase in collection)
                Collection.Add(new ReportPtoTouchProbe(ptoFunctionBlockBase as McTouchProbePto));
        }
    }

    /// <summary>
    /// Inherits the ReportPtoBase wrapping; nothing is cast.
    /// </summary>
    public class ReportPtoAbortTriggerCollection : ReportPtoDataCollection
    {
        public ReportPtoAbortTriggerCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly, collection)
        {
        }
    }

    /// <summary>
    /// Each block is cast to McReadParameterPto, so the array needs to hold read-parameter blocks
    /// for the wrapper to receive a non-null value.
    /// </summary>
    public class ReportPtoReadParameterCollection : ReportBasePlcObjectCollection
    {
        public ReportPtoReadParameterCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var ptoReadParameter in collection)
                Collection.Add(new ReportPtoReadParameter(ptoReadParameter as McReadParameterPto));
        }
    }

    /// <summary>
    /// Each block is cast to McWriteParameterPto before it is wrapped.
    /// </summary>
    public class ReportPtoWriteParameterCollection : ReportBasePlcObjectCollection
    {
        public ReportPtoWriteParameterCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var ptoWriteParameter in collection)
                Collection.Add(new ReportPtoWriteParameter(ptoWriteParameter as McWriteParameterPto));
        }
    }
    #endregion

    #region COM

    /// <summary>
    /// Takes the IComFunctionBlock interface array. Each item is cast to ReadVarBasic with as, so
    /// an implementation of another COM block type becomes a null argument to
    /// ReportComReadVarBasic.
    /// </summary>
    public class ReportComReadVarBasicCollection : ReportBasePlcObjectCollection
    {
        public ReportComReadVarBasicCollection(bool usedOnly, IComFunctionBlock[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var item in collection)
                Collection.Add(new ReportComReadVarBasic(item as ReadVarBasic));
        }
    }

    /// <summary>
    /// Each item is cast to WriteVarBasic.
    /// </summary>
    public class ReportComWriteVarBasicCollection : ReportBasePlcObjectCollection
    {
        public ReportComWriteVarBasicCollection(bool usedOnly, IComFunctionBlock[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var item in collection)
                Collection.Add(new ReportComWriteVarBasic(item as WriteVarBasic));
        }
    }

    /// <summary>
    /// Each item is cast to WriteReadVarBasic.
    /// </summary>
    public class ReportComWriteReadVarBasicCollection : ReportBasePlcObjectCollection
    {
        public ReportComWriteReadVarBasicCollection(bool usedOnly, IComFunctionBlock[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var item in collection)
                Collection.Add(new ReportComWriteReadVarBasic(item as WriteReadVarBasic));
        }
    }

    /// <summary>
    /// Each item is cast to SendRecvMsgBasic.
    /// </summary>
    public class ReportComSendRecvMsgBasicCollection : ReportBasePlcObjectCollection
    {
        public ReportComSendRecvMsgBasicCollection(bool usedOnly, IComFunctionBlock[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var item in collection)
                Collection.Add(new ReportComSendRecvMsgBasic(item as SendRecvMsgBasic));
        }
    }

    /// <summary>
    /// Each item is cast to SendRecvSMS before it is wrapped in ReportComSendRecvSms.
    /// </summary>
    public class ReportComSendRecvSmsCollection : ReportBasePlcObjectCollection
    {
        public ReportComSendRecvSmsCollection(bool usedOnly, IComFunctionBlock[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var item in collection)
                Collection.Add(new ReportComSendRecvSms(item as SendRecvSMS));
        }
    }
    #endregion

#region drive

    /// <summary>
    /// Wraps Drive objects rather than function blocks. The sequence is enumerated once, in this
    /// constructor, and each item goes to ReportDriveData without a cast.
    /// </summary>
    public class ReportObjectDriveDataCollection : ReportBasePlcObjectCollection
    {
        public ReportObjectDriveDataCollection(bool usedOnly, IEnumerable<Drive> collection)
            : base(usedOnly)
        {
            UsedOnly = usedOnly;

            if (collection == null)
                return;

            foreach (var item in collection)
                Collection.Add(new ReportDriveData(item));
        }
    }

    /// <summary>
    /// Generic drive collection: every DriveFunctionBlockBase is wrapped in ReportDriveBase. The
    /// ATV collections below downcast to a specific block type instead.
    /// </summary>
    public class ReportDriveDataCollection : ReportBasePlcObjectCollection
    {
        public ReportDriveDataCollection(bool usedOnly, IEnumerable<DriveFunctionBlockBase> collection)
            : base(usedOnly)
        {
            UsedOnly = usedOnly;

            if (collection == null)
                return;

            foreach (var bloc in collection)
                Collection.Add(new ReportDriveBase(bloc));
        }
    }

    /// <summary>
    /// Each drive block is cast to McMoveVelocityAtv; other block types pass through as null.
    /// </summary>
    public class ReportMoveVelocityAtvCollection : ReportBasePlcObjectCollection
    {
        public ReportMoveVelocityAtvCollection(bool usedOnly, IEnumerable<DriveFunctionBlockBase> collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var driveFunctionBlockBase in collection)
                Collection.Add(new ReportMoveVelocityAtv(driveFunctionBlockBase as McMoveVelocityAtv));
        }
    }

    /// <summary>
    /// Each drive block is cast to McJogAtv; other block types pass through as null.
    /// </summary>
    public class ReportJogAtvCollection : ReportBasePlcObjectCollection
    {
        public ReportJogAtvCollection(bool usedOnly, IEnumerable<DriveFunctionBlockBase> collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            foreach (var driveFunctionBlockBase in collection)
                Collection.Add(new ReportJogAtv(driveFunctionBlockBase as McJogAtv));
        }
    }
#endregion

#region Display

    /// <summary>
    /// Pairs a page wrapper built from the given KP_Page with the list of alarm rows added through
    /// Add.
    /// </summary>
    public class ReportDisplayAlarmsData : IDisposable
    {
        public ReportDisplayPageAlarmsData Page { get; private set; }
        public List<ReportDisplayAlarmData> Alarms { get; private set; }

        public ReportDisplayAlarmsData(KP_Page alarmVizuPage)
        {
            // Page has a private setter and is assigned only here.
            Page = new ReportDisplayPageAlarmsData(alarmVizuPage);
            Alarms = new List<ReportDisplayAlarmData>();
        }

        /// <summary>
        /// Null rows are ignored. Add does not recreate the list, so it has to run before Dispose,
        /// which sets Alarms to null.
        /// </summary>
        public void Add(ReportDisplayAlarmData alarmData)
        {
            if (alarmData == null)
                return;
            Alarms.Add(alarmData);
        }

        /// <summary>
        /// Compares address with each alarm's Variable using string ==, which is ordinal and
        /// case-sensitive, so "A1" does not match "a1". Returns false for an empty list and after
        /// Dispose.
        /// </summary>
        public bool Contains(string address)
        {
            if (this.Alarms == null || this.Alarms.Count == 0)
                return false;
            return Alarms.Any(alarm => alarm.Variable == address);
        }

        /// <summary>
        /// Returns a snapshot array, so later Add calls do not change the returned sequence;
        /// returns null after Dispose. The array converts to IEnumerable&lt;TableListData&gt;
        /// because each alarm row derives from TableListData.
        /// </summary>
        public IEnumerable<TableListData> ToValues()
        {
            return Alarms == null ? null : Alarms.ToArray();
        }
        
        /// <summary>
        /// Once the list is cleared and nulled, Contains returns false and ToValues returns null; a
        /// second Dispose returns early.
        /// </summary>
        public void Dispose()
        {
            if (Alarms == null)
                return;

            Alarms.Clear();
            Alarms = null;
        }
    }

    /// <summary>
    /// One alarm row; the EAlarmInfo mask given at construction decides which of its fields
    /// ToValues emits.
    /// </summary>
    public class ReportDisplayAlarmData : TableListData
    {
        /// <summary>
        /// None and Variable share the value 0, so no mask removes the Variable row. All is 0x07,
        /// the union of the three one-bit flags.
        /// </summary>
        [System.Flags]

        public enum EAlarmInfo
        {
            None = 0x00,
            Variable = 0x00,
            Symbol = 0x01,
            AlarmText = 0x02,
            Comment = 0x04,
            All = Symbol | AlarmText | Comment
        }

        /// <summary>
        /// Fixed at construction; defaults to All.
        /// </summary>
        private readonly EAlarmInfo _infos;

        /// <summary>
        /// When alarm is null, Variable and AlarmText stay null, while Symbol and Comment still
        /// become empty strings for null input.
        /// </summary>
        public ReportDisplayAlarmData(KP_Alarm alarm,string symbol, string comment, EAlarmInfo alarmInfo = EAlarmInfo.All)
        {
            if (alarm != null)
            {
                Variable = alarm.Bit.ToString();
                AlarmText = alarm.Message.ToString();
            }
            // Maps null to string.Empty and keeps a non-empty value as given.
            Symbol = !string.IsNullOrEmpty(symbol) ? symbol : string.Empty;
            Comment = !string.IsNullOrEmpty(comment) ?  comment : string.Empty;
            _infos = alarmInfo;
        }

        public string Variable { get; private set; }

        public string Symbol { get; private set; }

        public string AlarmText { get; private set; }

        public string Comment { get; private set; }

        /// <summary>
        /// Emits key/value rows in a fixed order: Variable, Symbol, AlarmText, Comment. With _infos
        /// = Symbol | Comment (0x05), the None check passes (0x05 &amp; 0 == 0), Symbol passes
        /// (0x05 &amp; 0x01 == 0x01), AlarmText fails (0x05 &amp; 0x02 == 0) and Comment passes,
        /// giving three rows.
        /// </summary>
        public IEnumerable<TableListData> ToValues()
        {
            List<TableListData> list = new List<TableListData>();
            // Testing None always passes, so every mask yields the Variable row.
            if(AddAlarmInfoFlag(EAlarmInfo.None))
                list.Add(new KeyValueData(LocalizationResources.Variable, Variable));
            if(AddAlarmInfoFlag(EAlarmInfo.Symbol))
                list.Add(new KeyValueData(LocalizationResources.Symbol, Symbol));
            if(AddAlarmInfoFlag(EAlarmInfo.AlarmText))
                list.Add(new KeyValueData(LocalizationResources.AlarmText, AlarmText));
            if(AddAlarmInfoFlag(EAlarmInfo.Comment))
                list.Add(new KeyValueData(LocalizationResources.Comment, Comment));
            return list.ToArray();
        }

        /// <summary>
        /// True when every bit of alarmInfoFlag is set in _infos; a zero flag always matches.
        /// </summary>
        private bool AddAlarmInfoFlag(EAlarmInfo alarmInfoFlag)
        {
            return (_infos & alarmInfoFlag) == alarmInfoFlag;
        }
    }

    /// <summary>
    /// Flattens user label translations into one row per mnemonic and language, and keeps a display
    /// name for each activated language.
    /// </summary>
    public class ReportDisplayLabelsData
    {
        private readonly List<LabelData> _labels;
        /// <summary>
        /// Keyed by each activated language's Code.ToString(); each value reads "Name (x)", where x
        /// is the code's GetStringValue().
        /// </summary>
        public Dictionary<string, string> ActivatedLanguages { get; set; }


        /// <summary>
        /// labelsConfiguration must not be null. Dictionary.Add throws ArgumentException if two
        /// activated languages produce the same code text.
        /// </summary>
        public ReportDisplayLabelsData(DisplayUserLabelsConfiguration labelsConfiguration)
        {
            ActivatedLanguages = new Dictionary<string, string>();
            _labels = new List<LabelData>();
            foreach (var activatedLanguage in labelsConfiguration.ActivatedLanguages)
                ActivatedLanguages.Add(activatedLanguage.Code.ToString(), string.Format("{0} ({1})", activatedLanguage.Name, activatedLanguage.Code.GetStringValue() ));

            // A mnemonic translated into three languages yields three LabelData rows sharing the
            // same Key.
            foreach (UserLabelTranslation userLabelTranslation in labelsConfiguration.Translations)
                foreach (KeyValuePair<UserLabelLanguageCode, string> labelTranslation in userLabelTranslation.TranslationValues)
                    _labels.Add(new LabelData {Key = userLabelTranslation.Mnemonic.Value, Value = labelTranslation.Value, LanguageCode = labelTranslation.Key.ToString()});
        }

        /// <summary>
        /// Filters with ordinal string equality against the stored LanguageCode, then sorts by Key
        /// with the default string comparer. The result is copied into a list; an unknown code
        /// gives an empty list.
        /// </summary>
        public IEnumerable<KeyValueData> GetLabelByCodeLanguage(string languageCode)
        {
            return _labels.Where(l => l.LanguageCode == languageCode).OrderBy(l =>l.Key).Select(label => new KeyValueData(label.Key, label.Value)).ToList();
        }
        /// <summary>
        /// Returns all languages together, sorted by Key only. Rows of the same mnemonic keep their
        /// insertion order because OrderBy is stable, and the returned rows do not carry
        /// LanguageCode.
        /// </summary>
        public IEnumerable<KeyValueData> GetLabels()
        {
            return _labels.OrderBy(l => l.Key).Select(label => new KeyValueData(label.Key, label.Value)).ToList();
        }

        /// <summary>
        /// Private row holder, filled in the constructor and read back only through the two
        /// getters.
        /// </summary>
        private class LabelData: TableListData
        {
            public string LanguageCode { get; set; }
            public string Key { get; set; }
            public string Value { get; set; }
        }
    }

    /// <summary>
    /// Holds page rows and disposes them in Dispose.
    /// </summary>
    public class ReportDisplayPagesData : IDisposable
    {
        public ReportDisplayPagesData() { Pages = new List<ReportDisplayPageData>(); }

        public List<ReportDisplayPageData> Pages { get; private set; }

        /// <summary>
        /// Unlike ReportDisplayAlarmsData.Add, this recreates the list when it is null, so pages
        /// can be added again after Dispose.
        /// </summary>
        public void Add(ReportDisplayPageData pageData)
        {
            if (pageData == null)
                return;
            if (Pages == null)
                Pages = new List<ReportDisplayPageData>();
            Pages.Add(pageData);
        }

        /// <summary>
        /// Disposes each non-null page before clearing the list; a second call returns early.
        /// </summary>
        public void Dispose()
        {
            if (Pages == null)
                return;
            foreach (var page in Pages)
            {
                if (page == null)
                    continue;
                page.Dispose();
            }
            Pages.Clear();
            Pages = null;
        }
    }

    /// <summary>
    /// Base for page item rows. Each subclass defines IsDefault as all fields still at their
    /// constructor values, with a null string counting as empty.
    /// </summary>
    public abstract class PageItemData : TableListData
    {
        internal abstract bool IsDefault { get;}
    }

    public class CtrlTableItemData : PageItemData
    {
        /// <summary>
        /// Internal, so only code in this assembly creates these items.
        /// </summary>
        internal CtrlTableItemData()
        {
            Variable = string.Empty;
            HasWriteAccess = false;
            TextOn = string.Empty;
            TextOff = string.Empty;
        }

        public string Variable { get; set; }

        public bool HasWriteAccess { get; set; }

        /// <summary>
        /// Yes/No text of HasWriteAccess, taken from LocalizationResources.
        /// </summary>
        public string WriteAccess
        {
            get { return HasWriteAccess ? LocalizationResources.Yes : LocalizationResources.No; }
        }

        public string TextOn { get; set; }

        public string TextOff { get; set; }

        internal override bool IsDefault
        {
            get
            {
                // Example: setting Variable to "X" makes the item non-default even with empty
                // texts and no write access.
                return string.IsNullOrEmpty(Variable) && string.IsNullOrEmpty(TextOn) && string.IsNullOrEmpty(TextOff) && !HasWriteAccess;
            }
        }
    }

    public class MenuItemData : PageItemData
    {
        /// <summary>
        /// Unlike the other item types, this constructor is public.
        /// </summary>
        public MenuItemData()
        {
            Text = string.Empty;
            Destination = string.Empty;
        }

        public string Text { get; set; }

        public string Destination { get; set; }

        internal override bool IsDefault
        {
            get
            {
                // Only Text and Destination count toward IsDefault.
                return string.IsNullOrEmpty(Text) && string.IsNullOrEmpty(Destination);
            }
        }
    }

    public class MonitorItemData:PageItemData
    {
        internal MonitorItemData()
        {
            Text = string.Empty;
            Variable = string.Empty;
            HasWriteAccess = false;
            IsHexFlagSelected = false;
        }

        public string Text { get; set; }

        public string Variable { get; set; }

        public bool HasWriteAccess { get; set; }

        public bool IsHexFlagSelected { get; set; }

        /// <summary>
        /// Yes/No text of IsHexFlagSelected, taken from LocalizationResources.
        /// </summary>
        public string HexFlag
        {
            get { return IsHexFlagSelected ? LocalizationResources.Yes : LocalizationResources.No; }
        }

        public string WriteAccess
        {
            get { return HasWriteAccess ? LocalizationResources.Yes : LocalizationResources.No; }
        }

        internal override bool IsDefault
        {
            get
            {
                // All four fields are checked, so selecting the hex flag alone makes the item
                // non-default.
                return string.IsNullOrEmpty(Text) && string.IsNullOrEmpty(Variable) && !IsHexFlagSelected && !HasWriteAccess;
            }
        }
    }

    /// <summary>
    /// Minimum and Maximum are kept as strings, so IsDefault tests them for emptiness rather than
    /// for zero; "0" counts as set.
    /// </summary>
    public class BarGraphItemData : PageItemData
    {
        internal BarGraphItemData()
        {
            Variable = string.Empty;
            Unit = string.Empty;
            Minimum = string.Empty;
            Maximum = string.Empty;
            HasWriteAccess = false;
        }

        public string Variable { get; set; }

        public string Unit { get; set; }
        
        public string Minimum { get; set; }
        
        public string Maximum { get; set; }

        public bool HasWriteAccess { get; set; }

        public string WriteAccess
        {
            get { return HasWriteAccess ? LocalizationResources.Yes : LocalizationResources.No; }
        }

        internal override bool IsDefault
        {
            get
            {
                // Every one of the five fields has to be empty or false for the bar graph to count
                // as default.
                return string.IsNullOrEmpty(Variable) && string.IsNullOrEmpty(Unit) && string.IsNullOrEmpty(Minimum) && string.IsNullOrEmpty(Maximum) && !HasWriteAccess;
            }
        }
    }
#endregion

}
