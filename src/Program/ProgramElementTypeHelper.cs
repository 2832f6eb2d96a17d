/*
 * Classifies ladder/IL program element types: which ones are actions, start elements or function
 * blocks, which may sit in a branch, which are refused while online, and how many grid cells wide
 * and tall each one is. Membership comes from fixed hash sets and switch statements. The function
 * block checks also ask FunctionBlockFactoryManager.Instance, which is consulted before the fixed
 * lists. The class holds no mutable state; every method is a pure lookup except GetHeight, which
 * builds a block instance to measure it.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
    using System;
    using System.Collections.Generic;

    public static class ProgramElementTypeHelper
    {
        /// <summary>
        /// Elements that open a structure: If, Else and For.
        /// </summary>
        private static readonly HashSet<ProgramElementTypes> _startItems = new HashSet<ProgramElementTypes> { ProgramElementTypes.If, ProgramElementTypes.Else, ProgramElementTypes.For };
        /// <summary>
        /// Elements that end a rung's logic, such as coils, jumps, End variants and the closing
        /// Then/EndIf/EndFor markers.
        /// </summary>
        private static readonly HashSet<ProgramElementTypes> _actionItems = new HashSet<ProgramElementTypes> { 
            ProgramElementTypes.Coil, ProgramElementTypes.NegativeCoil, ProgramElementTypes.ResetCoil, ProgramElementTypes.SetCoil, ProgramElementTypes.GrafcetStepActivationCoil, ProgramElementTypes.GrafcetStepDeactivationCoil, ProgramElementTypes.End, ProgramElementTypes.EndCn, ProgramElementTypes.Jump, ProgramElementTypes.JumpCn, 
            ProgramElementTypes.Operation, ProgramElementTypes.EndT, ProgramElementTypes.Then, ProgramElementTypes.EndIf, ProgramElementTypes.EndFor, ProgramElementTypes.InitIndexedUdfbInstance
         };
        /// <summary>
        /// Elements that GetWidth sizes at 2 cells; this set is checked before GetWidth's switch.
        /// </summary>
        private static readonly HashSet<ProgramElementTypes> _wideItems = new HashSet<ProgramElementTypes> { 
            ProgramElementTypes.For, ProgramElementTypes.Comparison, ProgramElementTypes.Operation, ProgramElementTypes.Register, ProgramElementTypes.ShiftBitRegister, ProgramElementTypes.Counter, ProgramElementTypes.FastCounter, ProgramElementTypes.StepCounter, ProgramElementTypes.HighSpeedCounter, ProgramElementTypes.Timer, ProgramElementTypes.Drum, 
            ProgramElementTypes.Pulse, ProgramElementTypes.ModulationPulse, ProgramElementTypes.Message
         };
        /// <summary>
        /// Built-in function block types counted by IsFunctionBlock even when the factory does not
        /// report them.
        /// </summary>
        private static readonly HashSet<ProgramElementTypes> _functionBlockItems = new HashSet<ProgramElementTypes> { 
            ProgramElementTypes.ModulationPulse, ProgramElementTypes.Timer, ProgramElementTypes.Drum, ProgramElementTypes.Pulse, ProgramElementTypes.Message, ProgramElementTypes.FastCounter, ProgramElementTypes.Register, ProgramElementTypes.ShiftBitRegister, ProgramElementTypes.StepCounter, ProgramElementTypes.Counter, 
            ProgramElementTypes.HighSpeedCounter, ProgramElementTypes.FrequencyGenerator, ProgramElementTypes.UserDefineFunctionBlock
         };

        public static bool IsAction(ProgramElementTypes elementType)
        {
            return _actionItems.Contains(elementType);
        }

        /// <summary>
        /// Example: a factory-known block with 3 inputs and 2 outputs is 3 cells tall; a Counter
        /// the factory does not know is 4; a plain coil is 1.
        /// </summary>
        public static int GetHeight(LadderEntity ladderEntity)
        {
            // Factory-known blocks are measured from a freshly created instance, so their own pin
            // counts take precedence over the fixed heights below.
            if (FunctionBlockFactoryManager.Instance.IsFunctionBlock(ladderEntity.ElementType))
            {
                IFunctionBlock block = FunctionBlockFactoryManager.Instance.CreateSingle(ladderEntity.ElementType);
                return Math.Max(block.Inputs.Length, block.Outputs.Length);
            }
            switch (ladderEntity.ElementType)
            {
                case ProgramElementTypes.ModulationPulse:
                case ProgramElementTypes.Timer:
                case ProgramElementTypes.Drum:
                case ProgramElementTypes.Pulse:
                case ProgramElementTypes.Message:
                case ProgramElementTypes.FastCounter:
                    return 2;

                case ProgramElementTypes.Register:
                case ProgramElementTypes.ShiftBitRegister:
                case ProgramElementTypes.StepCounter:
                case ProgramElementTypes.FrequencyGenerator:
                    return 3;

                case ProgramElementTypes.Counter:
                case ProgramElementTypes.HighSpeedCounter:
                    return 4;
            }
            return 1;
        }

        /// <summary>
        /// Example: Timer is in the wide set and gets 2; McPowerPto is not, so it reaches the
        /// switch and gets 4; Coil matches neither and gets 1.
        /// </summary>
        public static int GetWidth(ProgramElementTypes elementType)
        {
            // Checked first, so a type in both this set and the switch below would get 2.
            // FrequencyGenerator and UserDefineFunctionBlock are not in the set, so they get 4.
            if (_wideItems.Contains(elementType))
            {
                return 2;
            }
            switch (elementType)
            {
                case ProgramElementTypes.McPowerPto:
                case ProgramElementTypes.McMotionTaskPto:
                case ProgramElementTypes.McMoveVelocityPto:
                case ProgramElementTypes.McMoveRelativePto:
                case ProgramElementTypes.McMoveAbsolutePto:
                case ProgramElementTypes.McHomePto:
                case ProgramElementTypes.McSetPositionPto:
                case ProgramElementTypes.McStopPto:
                case ProgramElementTypes.McHaltPto:
                case ProgramElementTypes.McReadActualVelocityPto:
                case ProgramElementTypes.McReadActualPositionPto:
                case ProgramElementTypes.McReadStsPto:
                case ProgramElementTypes.McReadMotionStatePto:
                case ProgramElementTypes.McReadAxisErrorPto:
                case ProgramElementTypes.McResetPto:
                case ProgramElementTypes.McTouchProbePto:
                case ProgramElementTypes.McAbortTriggerPto:
                case ProgramElementTypes.McReadParameterPto:
                case ProgramElementTypes.McWriteParameterPto:
                case ProgramElementTypes.ReadVarBasic:
                case ProgramElementTypes.WriteVarBasic:
                case ProgramElementTypes.WriteReadVarBasic:
                case ProgramElementTypes.SendRecvMsgBasic:
                case ProgramElementTypes.SendRecvSMS:
                case ProgramElementTypes.FrequencyGenerator:
                case ProgramElementTypes.RtcFunctionBlock:
                case ProgramElementTypes.McPowerAtv:
                case ProgramElementTypes.McResetAtv:
                case ProgramElementTypes.McJogAtv:
                case ProgramElementTypes.McMoveVelAtv:
                case ProgramElementTypes.McStopAtv:
                case ProgramElementTypes.McReadStatusAtv:
                case ProgramElementTypes.McReadMotionStateAtv:
                case ProgramElementTypes.UserDefineFunctionBlock:
                case ProgramElementTypes.DataLoggingBlock:
                    return 4;
            }
            return 1;
        }

        /// <summary>
        /// Function blocks and the line-drawing or erasing tools, including None, are rejected;
        /// every other type is accepted.
        /// </summary>
        public static bool IsBranchCompatible(ProgramElementTypes elementType)
        {
            // Relies on IsFunctionBlock, so a type counts as a block here if either the factory or
            // the fixed set reports it.
            if (IsFunctionBlock(elementType))
            {
                return false;
            }
            switch (elementType)
            {
                case ProgramElementTypes.None:
                case ProgramElementTypes.Line:
                case ProgramElementTypes.VerticalLine:
                case ProgramElementTypes.Eraser:
                case ProgramElementTypes.HorizontalLine:
                case ProgramElementTypes.DeleteHorizontalLine:
                case ProgramElementTypes.DeleteVerticalLine:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Only End, EndCn and the two Grafcet step coils are reported as forbidden online.
        /// </summary>
        public static bool IsForbiddenOnline(ProgramElementTypes elementType)
        {
            switch (elementType)
            {
                case ProgramElementTypes.End:
                case ProgramElementTypes.EndCn:
                case ProgramElementTypes.GrafcetStepActivationCoil:
                case ProgramElementTypes.GrafcetStepDeactivationCoil:
                    return true;
            }
            return false;
        }

        public static bool IsFunctionBlock(ProgramElementTypes elementType)
        {
            // The factory is asked first; the fixed set is consulted only when the factory does
            // not report the type.
            return (FunctionBlockFactoryManager.Instance.IsFunctionBlock(elementType) || _functionBlockItems.Contains(elementType));
        }

        public static bool IsStartElement(ProgramElementTypes elementType)
        {
            return _startItems.Contains(elementType);
        }
    }
}
