/*
 * Static validators for COM function block parameters. Each takes the block, the parameter element
 * and the proposed raw value, and returns true or false with messages in the out list. A wrong
 * argument type or a missing related parameter throws instead, before errors is assigned. Each
 * check returns at the first rule that fails, so a failure leaves exactly one message. Several
 * read the current project through SoMachineBasicContext.Instance, so results depend on the
 * hardware configuration and allocated memory objects at call time. Index and quantity checks read
 * sibling parameters such as ObjType, Quantity or the buffer sizes from the block, so those must
 * already hold their current values.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com.Validation
{
    /// <summary>
    /// Class that contains all validation methods fo COM function block parameters
    /// </summary>
    public static class ComFbParameterValidation
    {
        /// <summary>
        /// Verify if Link parameter of a COM function block is valid
        /// </summary>
        /// <param name="fb"></param>
        /// <param name="fbParameter"></param>
        /// <param name="value"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        public static bool IsValidLink(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, object value, out List<string> errors)
        {
            // Misuse of the API is thrown rather than reported, so a caller gets false plus a
            // message only for a well-typed value that breaks a configuration rule.
            if (!(fb is IComFunctionBlock))
            {
                throw new ArgumentException("fb must be a IComFunctionBlock");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Accepts either a boxed FBComLinkParameterEnums or a raw value that Enum.IsDefined
            // finds in that enumeration; the switch below then casts it to the enum.
            if (!(value is FBComLinkParameterEnums) && !Enum.IsDefined(typeof(FBComLinkParameterEnums), value))
            {
                throw new ArgumentException("value must either be of type \"FBComLinkParameterEnums\" or exist in the related enumeration");
            }

            errors = new List<string>();

            IComFunctionBlock comFb = fb as IComFunctionBlock;
            // The PLC comes from the current project at call time, so the same value can pass or
            // fail depending on the hardware configuration.
            PlcEntity plc = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc;

            // Link values other than the three cases below match no case and are accepted.
            switch ((FBComLinkParameterEnums)value)
            {
                case FBComLinkParameterEnums.SerialLine1:
                    if (plc.SerialLineConfiguration == null)
                    {
                        errors.Add(string.Format(LocalizationResources.InconsistentFbComLink, (FBComLinkParameterEnums)value));
                        return false;
                    }
                    break;
                case FBComLinkParameterEnums.SerialLine2:
                    if (SerialLineHelper.GetSL2Entity(plc) == null)
                    {
                        errors.Add(string.Format(LocalizationResources.InconsistentFbComLink, (FBComLinkParameterEnums)value));
                        return false;
                    }
                    break;
                case FBComLinkParameterEnums.EthernetLink:
                    // SendRecvMsgBasic is refused on Ethernet whatever the CPU offers. Because
                    // this test comes first, that block gets the unauthorized message rather than
                    // the inconsistent one.
                    if (comFb is SendRecvMsgBasic)
                    {
                        errors.Add(string.Format(LocalizationResources.UnauthorizedFbComLink, (FBComLinkParameterEnums)value, comFb.AddressId, null));
                        return false;
                    }
                    if (!plc.Cpu.HasEthernet)
                    {
                        errors.Add(string.Format(LocalizationResources.InconsistentFbComLink, (FBComLinkParameterEnums)value));
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Verify if ComId parameter of a COM function block is valid
        /// </summary>
        /// <param name="fb"></param>
        /// <param name="fbParameter"></param>
        /// <param name="value"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        public static bool IsValidComId(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, object value, out List<string> errors)
        {
            if (!(fb is IComFunctionBlock))
            {
                throw new ArgumentException("fb must be a IComFunctionBlock");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (!(value is int))
            {
                throw new ArgumentException("value must be of type \"int\"");
            }

            errors = new List<string>();

            // Only the Link value is read from the block here. It decides whether the ComId is
            // constrained at all.
            ComFunctionBlockBase comFb = fb as ComFunctionBlockBase;
            EthernetEntity ethernetConfiguration = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.EthernetConfiguration;

            // The ComId is checked only for an Ethernet link; on a serial link any int passes. On
            // Ethernet the valid range is 1 to the number of Modbus TCP devices: with 3 devices,
            // 1, 2 and 3 pass while 0 and 4 fail.
            if (comFb.Link.Value == FBComLinkParameterEnums.EthernetLink)
            {
                // Following this criteria, the maximum ethernet device indices = ModbusTcp.Devices.Count
                if ((int)value <= 0)
                {
                    errors.Add(string.Format(LocalizationResources.NotGreaterParameterValueError, fbParameter.VisibleName, 0, null));
                    return false;
                }

                // With no Ethernet configuration, only the lower bound is enforced.
                if ((ethernetConfiguration != null) && ((int)value > ethernetConfiguration.ModbusTcpSlave.Devices.Count))
                {
                    errors.Add(string.Format(LocalizationResources.NotLessOrEqualParameterValueError, fbParameter.VisibleName, LocalizationResources.lblRemoteServers, "(" + ethernetConfiguration.ModbusTcpSlave.Devices.Count + ")"));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Verify if ObjType parameter of a COM function block is valid
        /// </summary>
        /// <param name="fb"></param>
        /// <param name="fbParameter"></param>
        /// <param name="value"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        public static bool IsValidComObjectType(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, object value, out List<string> errors)
        {
            if (!(fb is IComFunctionBlock))
            {
                throw new ArgumentException("fb must be a IComFunctionBlock");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (!(value is FBComObjTypeParameterEnums) && !Enum.IsDefined(typeof(FBComObjTypeParameterEnums), value))
            {
                throw new ArgumentException("value must either be of type \"FBComObjTypeParameterEnums\" or exist in the related enumeration");
            }

            errors = new List<string>();

            // Rules run in order: first the object types each block kind allows, then the
            // management-level restriction. A type a block never allows therefore gets the general
            // unsupported message.
            var objTypeValue = (FBComObjTypeParameterEnums)value;

            // Verify if value of the parameter ObjType is valid for the related 
            // function block (e.g. %II is only authorized for ReadVar)

            if ((fb is ReadVarBasic) && (objTypeValue != FBComObjTypeParameterEnums.MW)
                    && (objTypeValue != FBComObjTypeParameterEnums.I)
                    && (objTypeValue != FBComObjTypeParameterEnums.Q)
                    && (objTypeValue != FBComObjTypeParameterEnums.IW))
            {
                // Reached for ReadVarBasic with any type other than MW, I, Q or IW.
                errors.Add(string.Format(LocalizationResources.UnsupportedFbParameterValue, (FBComObjTypeParameterEnums)value, fbParameter.VisibleName, fb.BaseAddress));
                return false;
            }

            if ((fb is WriteVarBasic) && (objTypeValue != FBComObjTypeParameterEnums.MW)
                    && (objTypeValue != FBComObjTypeParameterEnums.Q)
                    && (objTypeValue != FBComObjTypeParameterEnums.SINGLE_COIL)
                    && (objTypeValue != FBComObjTypeParameterEnums.SINGLE_REG))
            {
                // Reached for WriteVarBasic with any type other than MW, Q, SINGLE_COIL or
                // SINGLE_REG.
                errors.Add(string.Format(LocalizationResources.UnsupportedFbParameterValue, (FBComObjTypeParameterEnums)value, fbParameter.VisibleName, fb.BaseAddress));
                return false;
            }

            if ((fb is WriteReadVarBasic) && (objTypeValue != FBComObjTypeParameterEnums.MW))
            {
                // WriteReadVarBasic allows MW only.
                errors.Add(string.Format(LocalizationResources.UnsupportedFbParameterValue, (FBComObjTypeParameterEnums)value, fbParameter.VisibleName, fb.BaseAddress));
                return false;
            }

            // The project is taken from the service locator here, while the other validators use
            // SoMachineBasicContext.Instance.
            ProjectDescriptor project = CommonServiceLocator.ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject;

            // SINGLE_COIL and SINGLE_REG pass the list above for WriteVarBasic but are rejected
            // when the project's management level does not support single writes. MW and Q are
            // unaffected.
            if ((fb is WriteVarBasic) && !Common.CommonCore.ManagementLevel.Supports.SupportsWriteVarSingle(project.ManagementLevel))
            {
                if ((objTypeValue == FBComObjTypeParameterEnums.SINGLE_COIL)
                    || (objTypeValue == FBComObjTypeParameterEnums.SINGLE_REG))
                {
                    errors.Add(string.Format(LocalizationResources.UnsupportedFbParameterValueForThisFL, (FBComObjTypeParameterEnums)value, fbParameter.VisibleName, fb.BaseAddress));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Verify if IndexData parameter of a COM function block is valid
        /// </summary>
        /// <param name="fb"></param>
        /// <param name="fbParameter"></param>
        /// <param name="value"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        public static bool IsValidComIndexData(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, object value, out List<string> errors)
        {
            if (!(fb is IComFunctionBlock))
            {
                throw new ArgumentException("fb must be a IComFunctionBlock");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (!(value is int))
            {
                throw new ArgumentException("value must be of type \"int\"");
            }

            // The memory a buffer spans depends on the object type, so a block without ObjType
            // cannot be validated and throws.
            IFunctionBlockParameterElement objType = fb.GetParameterByValuePropertyName("ObjType");

            if (objType == null)
            {
                throw new InvalidOperationException(String.Format("fb does not contain the parameter \"{0}\"", "ObjType"));
            }

            // Determine the quantity parameter corresponding to the current IndexData/IndexDataIn/IndexDataOut parameter
            IFunctionBlockParameterElement quantity = null;

            // Maps each index parameter to its own quantity: IndexData to Quantity, IndexDataIn to
            // ReadQuantity, IndexDataOut to WriteQuantity. Any other ValuePropertyName leaves
            // quantity null and throws below.
            switch (fbParameter.ValuePropertyName)
            {
                case "IndexData":
                    quantity = fb.GetParameterByValuePropertyName("Quantity");
                    break;
                case "IndexDataIn":
                    quantity = fb.GetParameterByValuePropertyName("ReadQuantity");
                    break;
                case "IndexDataOut":
                    quantity = fb.GetParameterByValuePropertyName("WriteQuantity");
                    break;
            }

            if (quantity == null)
            {
                throw new InvalidOperationException(String.Format("fb does not contain the parameter quantity related to \"{0}\"", fbParameter.ValuePropertyName));
            }

            // Compute quantity used on memory
            errors = new List<string>();

            // The index comes from the proposed value, while the object type and quantity are the
            // values currently stored on the block.
            int iIndexData = (int)value;
            FBComObjTypeParameterEnums objTypeValue = (FBComObjTypeParameterEnums)objType.Value;
            int iQuantity = (int)quantity.Value;

            // The quantity in case of a IW is a multiple of 16 and the memory period is 16 bits
            int iSizeUsedOnMemory = (objTypeValue == FBComObjTypeParameterEnums.IW || objTypeValue == FBComObjTypeParameterEnums.MW) ?
                iQuantity :
                (iQuantity + 15) / 16;

            // Memory words are numbered 0 to MemoryWordsMax - 1. For IW and MW the quantity
            // already counts words; for other types it counts bits, rounded up to whole words: 20
            // bits give (20 + 15) / 16 = 2 words, 16 give 1 and 0 give 0.
            int iMaxIndexData = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.MemoryWordsMax;

            // Verify if IndexData + quantity does not overflow the memory
            // the buffer's index is allowed to cover the entire memory space
            if (iIndexData >= iMaxIndexData)
            {
                // The start index itself must lie inside the memory space.
                errors.Add(string.Format(LocalizationResources.NotLessParameterValueError, fbParameter.VisibleName, iMaxIndexData, null));
                return false;
            }
            // The end is exclusive, so the buffer may end exactly at the top. With MemoryWordsMax
            // 1000 and index 990, a size of 10 passes and 11 fails.
            if ((iIndexData + iSizeUsedOnMemory) > iMaxIndexData)
            {
                // The word form of the message is used whenever quantity equals the computed size.
                // This is true for word types, and for a 1-bit quantity, which also rounds to 1
                // word.
                string msgError = iQuantity == iSizeUsedOnMemory ? "{0} ({1}) + {2} ({3})" : "{0} ({1}) + {2} ({3} / 16) (+1))";
                errors.Add(string.Format(LocalizationResources.NotLessParameterValueError,
                    String.Format(msgError, fbParameter.VisibleName, value, quantity.VisibleName, iQuantity), iMaxIndexData, null));
                return false;
            }
            // check that all the memory locations used by incoming buffers have at least marked as "in use"
            string lastAddress = string.Format("%MW{0}", iIndexData + iSizeUsedOnMemory - 1);
            bool containsAddress;
            // Only the last word of the range is looked up. With index 100 and size 5 that is
            // %MW104, and it must exist among the allocated PLC objects.
            SoMachineBasicContext.Instance.PlcObjects.ContainsAddress(lastAddress, out containsAddress);
            if (!containsAddress)
            {
                errors.Add(string.Format(LocalizationResources.LadderOperatorNonAllocatedDescriptor, lastAddress));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Verify if quantity parameter of a COM function block is valid
        /// </summary>
        /// <param name="fb"></param>
        /// <param name="fbParameter"></param>
        /// <param name="value"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        public static bool IsValidQuantity(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, object value, out List<string> errors)
        {
            if (!(fb is IComFunctionBlock))
            {
                throw new ArgumentException("fb must be a IComFunctionBlock");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (!(value is int))
            {
                throw new ArgumentException("value must be of type \"int\"");
            }

            errors = new List<string>();

            // Get the value of ObjType
            IFunctionBlockParameterElement objType = fb.GetParameterByValuePropertyName("ObjType");

            // ObjType decides whether the quantity counts words or bits, which sets the limit
            // below.
            FBComObjTypeParameterEnums objTypeValue = (FBComObjTypeParameterEnums)objType.Value;

            // Depending on ObjType, the symbol max value is divided by 16
            int iMaxValue = objTypeValue == FBComObjTypeParameterEnums.IW || objTypeValue == FBComObjTypeParameterEnums.MW ?
                (int)fbParameter.MaxValue / 16 :
                (int)fbParameter.MaxValue;

            // For IW and MW the limit is MaxValue / 16 with integer division, since the quantity
            // counts words. For example, MaxValue 2000 gives 125 words, and 126 fails. For other
            // types MaxValue applies directly. Only the upper bound is checked.
            if ((int)value > iMaxValue)
            {
                errors.Add(string.Format(LocalizationResources.NotLessOrEqualParameterValueError, string.Format("{0} ({1})", fbParameter.VisibleName, value), iMaxValue, null));
                return false;
            }

            return true;

        }

        /// <summary>
        /// Verify if BufferToRecv and BufferToSend parameters of a SendRecvMsg function block are valid
        /// </summary>
        /// <param name="fb"></param>
        /// <param name="fbParameter"></param>
        /// <param name="value"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        public static bool IsValidBufferIndex(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, object value, out List<string> errors)
        {
            // Unlike the generic COM checks, this one applies only to SendRecvMsgBasic, whose
            // buffers are measured in bytes.
            if (!(fb is SendRecvMsgBasic))
            {
                throw new ArgumentException("fb must be a SendRecvMsgBasic");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (!(value is int))
            {
                throw new ArgumentException("value must be of type \"int\"");
            }

            // The buffer is identified by VisibleName, not ValuePropertyName, so the visible names
            // must match these literals.
            if ((fbParameter.VisibleName != "BufferToRecv") && (fbParameter.VisibleName != "BufferToSend"))
            {
                throw new ArgumentException(String.Format("The parameter \"{0}\" is not expected", fbParameter.VisibleName));
            }

            // Compute quantity used on memory
            errors = new List<string>();

            int iIndexData = (int)value;
            // BufferToRecv pairs with SizeRecvBuffer and BufferToSend with QuantityToSend. The
            // quantity is the block's current value, not the one being validated.
            IFunctionBlockParameterElement quantity = fbParameter.VisibleName == "BufferToRecv" ? ((SendRecvMsgBasic)fb).SizeRecvBuffer : ((SendRecvMsgBasic)fb).QuantityToSend;
            // The size computed next rounds bytes up to words: 5 bytes take 3 words, 4 take 2 and
            // 0 take none.
            int iQuantity = (int)quantity.Value;

            // The quantity is a number of bytes which are signed numbers
            // one word (2 bytes) is used to store 2 bytes
            int iSizeUsedOnMemory = (iQuantity + 1) / 2;

            int iMaxIndexData = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.MemoryWordsMax;

            // the buffer's index is allowed to cover the entire memory space
            if (iIndexData >= iMaxIndexData)
            {
                // The start index must lie inside the memory space, even for an empty buffer.
                errors.Add(string.Format(LocalizationResources.NotLessParameterValueError, fbParameter.VisibleName, iMaxIndexData, null));
                return false;
            }

            // The end is exclusive. With MemoryWordsMax 1000, index 998 holds up to 4 bytes, and 5
            // bytes need 3 words and fail.
            if ((iIndexData + iSizeUsedOnMemory) > iMaxIndexData)
            {
                errors.Add(string.Format(LocalizationResources.NotLessParameterValueError,
                    String.Format("{0} ({1}) + {2} ({3} / 2 ) (+1))", fbParameter.VisibleName, value, quantity.VisibleName, iQuantity), iMaxIndexData, null));
                return false;
            }

            // An empty buffer uses no memory word, so there is no location to check
            if (iSizeUsedOnMemory == 0)
            {
                return true;
            }

            // check that all the memory locations used by incoming buffers have at least marked as "in use"
            var lastAddress = string.Format("%MW{0}", iIndexData + iSizeUsedOnMemory - 1);
            bool containsAddress;

            // Only the last word is looked up. With index 200 and 5 bytes (3 words) that is
            // %MW202, and it must be an allocated object.
            SoMachineBasicContext.Instance.PlcObjects.ContainsAddress(lastAddress, out containsAddress);

            if (!containsAddress)
            {
                errors.Add(string.Format(LocalizationResources.LadderOperatorNonAllocatedDescriptor, lastAddress));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Verify if QuantityToSend and SizeRecvBuffer parameters of a SendRecvMsg function block are valid
        /// </summary>
        /// <param name="fb"></param>
        /// <param name="fbParameter"></param>
        /// <param name="value"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        public static bool IsValidQuantityForSendRecvMsg(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, object value, out List<string> errors)
        {
            if (!(fb is SendRecvMsgBasic))
            {
                throw new ArgumentException("fb must be a SendRecvMsgBasic");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (!(value is int))
            {
                throw new ArgumentException("value must be of type \"int\"");
            }

            if ((fbParameter.VisibleName != "QuantityToSend") && (fbParameter.VisibleName != "SizeRecvBuffer"))
            {
                throw new ArgumentException(String.Format("The parameter \"{0}\" is not expected", fbParameter.VisibleName));
            }

            errors = new List<string>();
            var sendRecvMsg = fb as SendRecvMsgBasic;

            // The proposed value is only type-checked. The rule reads both sizes as currently
            // stored on the block and rejects the pair only when both are zero, so either may be
            // zero on its own.
            if ((sendRecvMsg.SizeRecvBuffer.Value == 0) && (sendRecvMsg.QuantityToSend.Value == 0))
            {
                // Names the parameter being validated first and the other size second.
                errors.Add(string.Format("\"{0}\" and \"{1}\" can not be both set to 0",
                    fbParameter.VisibleName,
                    (fbParameter.VisibleName == sendRecvMsg.QuantityToSend.VisibleName) ?
                        sendRecvMsg.SizeRecvBuffer.VisibleName :
                        sendRecvMsg.QuantityToSend.VisibleName));
                return false;
            }

            return true;
        }
    }
}
