/*
 * Represents a call to a display function as a data object: a function id plus an ordered list of
 * parameters that are themselves data objects. Temporary-variable renumbering and position resets
 * are passed down to every parameter, and ToString renders the call as text by function id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class KP_Function : KP_DataObject, IAction
    {
        public FunctionType FunctionId { get; set; }

        /// <summary>
        /// Order matters: ToString reads parameters by index, and the serializer reads them back as
        /// consecutive records in this order.
        /// </summary>
        public ObservableCollection<IDataObject> Parameters { get; set; }
       
        public KP_Function()
        {
            Parameters = new ObservableCollection<IDataObject>();
        }

        public override DataObjectType Type
        {
            get { return DataObjectType.CALL_FUNCTION; }
        }

        /// <summary>
        /// Null parameters are skipped.
        /// </summary>
        public override void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
            foreach (IDataObject iDataObject in Parameters)
            {
                if(iDataObject!=null)
                    iDataObject.UpdateTemporaryVariableId(tempVarIds);
            }
        }

        public override void ResetPositionWithoutEvent()
        {
            foreach (IDataObject iDataObject in Parameters)
            {
                iDataObject.ResetPositionWithoutEvent();
            }
            base.ResetPositionWithoutEvent();
        }

        /// <summary>
        /// UNFORCE and TOGGLE_BIT show parameter 0; SET_VALUE and FORCE show parameters 0 and 1.
        /// INCREMENT and DECREMENT show parameter 0, then increment, minimum and maximum from
        /// parameters 1 to 3, so with labels Increment, Min and Max, INCREMENT over X, 1, 0, 10
        /// gives INCREMENT X [Increment=1, Min=0, Max=10]. Other functions give an empty string.
        /// </summary>
        public override string ToString()
        {
            string textCall = GetFunctionTypeNameFrom(FunctionId);
            switch (FunctionId)
            {
                case Enum.FunctionType.UNFORCE:
                case Enum.FunctionType.TOGGLE_BIT:
                    return string.Format("{0} {1}", textCall, Parameters[0]);

                case Enum.FunctionType.SET_VALUE:
                case Enum.FunctionType.FORCE:
                    return string.Format("{0} {1} {2}", textCall, Parameters[0], Parameters[1]);

                case Enum.FunctionType.INCREMENT:
                case Enum.FunctionType.DECREMENT:
                    string inc = string.Format("{0}={1}", LocalizationResources.Increment, Parameters[1]);
                    string min = string.Format("{0}={1}", LocalizationResources.lblMin, Parameters[2]);
                    string max = string.Format("{0}={1}", LocalizationResources.lblMax, Parameters[3]);
                    return string.Format("{0} {1} [{2}, {3}, {4}]", textCall, Parameters[0], inc, min, max);

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// SET_VALUE and TOGGLE_BIT get fixed names; other ids show the enum name upper-cased with
        /// the invariant culture, so the text does not vary with locale.
        /// </summary>
        private string GetFunctionTypeNameFrom(FunctionType functionId)
        {
            switch (functionId)
            {
                case FunctionType.SET_VALUE:
                    return "WRITE_VALUE";
                case FunctionType.TOGGLE_BIT:
                    return "TOGGLE";
                default:
                    return FunctionId.ToString().ToUpper(CultureInfo.InvariantCulture);
            }
        }
    }
}
