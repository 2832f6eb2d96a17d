using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;

#pragma warning disable 1591

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportPtoDataCollection : ReportBasePlcObjectCollection
    {
        /// <summary>
        /// Protected: used only by the subclasses below, which report every block through the
        /// shared ReportPtoBase row and need no block-specific row type.
        /// </summary>
        protected ReportPtoDataCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly)
        {
            UsedOnly = usedOnly;

            // A null array leaves the collection empty rather than failing.
            if (collection == null)
                return;

            foreach (var ptoFunctionBlockBase in collection)
                Collection.Add(new ReportPtoBase(ptoFunctionBlockBase));
        }
    }

    #region PTO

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

    public class ReportPtoPowerCollection : ReportPtoDataCollection
    {
        public ReportPtoPowerCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly, collection)
        {
        }
    }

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

    public class ReportPtoResetCollection : ReportPtoDataCollection
    {
        public ReportPtoResetCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly, collection)
        {
        }
    }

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

    public class ReportPtoAbortTriggerCollection : ReportPtoDataCollection
    {
        public ReportPtoAbortTriggerCollection(bool usedOnly, PtoFunctionBlockBase[] collection)
            : base(usedOnly, collection)
        {
        }
    }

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

    public class ReportComSendRecvSmsCollection : ReportBasePlcObjectCollection
    {
        public ReportComSendRecvSmsCollection(bool usedOnly, IComFunctionBlock[] collection)
            : base(usedOnly)
        {
            if (collection == null)
                return;

            // Entries that are not SendRecvSMS reach the row as null.
            foreach (var item in collection)
                Collection.Add(new ReportComSendRecvSms(item as SendRecvSMS));
        }
    }
    #endregion

#region drive

    public class ReportObjectDriveDataCollection : ReportBasePlcObjectCollection
    {
        public ReportObjectDriveDataCollection(bool usedOnly, IEnumerable<Drive> collection)
            : base(usedOnly)
        {
            UsedOnly = usedOnly;

            if (collection == null)
                return;

            // Every drive is added as given; a null item is passed on to ReportDriveData
            // unchanged.
            foreach (var item in collection)
                Collection.Add(new ReportDriveData(item));
        }
    }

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

}
