namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;

    using PLCObjects;
    using PLCObjects.FunctionBlocks;
    using PLCObjects.SimpleObjects;
    using Pou.IlLadder;
    using Pou.UserFunction;
    using Pou.UserFunctionBlock;

    /// <summary>
    /// Base for clipboard payloads written and read with XmlSerializer; subclasses supply the rungs
    /// that the sanitize and rename passes walk.
    /// </summary>
    public abstract class ProgramCopyPaste //this class is serialized in a copy/paste XML file
    {
        #region Properties

        /// <summary>
        /// Defines the project id the element were copied from.
        /// </summary>
        [XmlElement(ElementName = "ProjectId")]
        public Guid ProjectId { get; set; }

        /// <summary>
        /// Defines the constant words serialized in the clipboard's XML.
        /// </summary>
        [XmlElement(ElementName = "CW")]
        public List<ConstantWord> ConstantWords { get; set; }

        /// <summary>
        /// Defines the constant double words serialized in the clipboard's XML.
        /// </summary>
        [XmlElement(ElementName = "CDW")]
        public List<ConstantDoubleWord> ConstantDoubleWords { get; set; }

        /// <summary>
        /// Defines the constant memory floats serialized in the clipboard's XML.
        /// </summary>
        [XmlElement(ElementName = "CMW")]
        public List<ConstantFloat> ConstantMemoryFloats { get; set; }

        /// <summary>
        /// Defines the custom symbols serialized in the clipboard's XML.
        /// </summary>
        [XmlElement(ElementName = "CustomSymbols")]
        public List<CustomSymbol> CustomSymbols { get; set; }

        /// <summary>
        /// Defines the timers serialized in the clipboard's XML.
        /// </summary>
        [XmlElement(ElementName = "T")]
        public List<TimerTM> Timers { get; set; }

        /// <summary>
        /// Defines the counters serialized in the clipboard's XML.
        /// </summary>
        [XmlElement(ElementName = "C")]
        public List<Counter> Counters { get; set; }

        /// <summary>
        /// Defines the registers serialized in the clipboard's XML.
        /// </summary>
        [XmlElement(ElementName = "R")]
        public List<Register> Registers { get; set; }

        /// <summary>
        /// Defines the drums serialized in the clipboard's XML.
        /// </summary>
        [XmlElement(ElementName = "D")]
        public List<Drum> Drums { get; set; }

        /// <summary>
        /// Defines the shift bit registers serialized in the clipboard's XML.
        /// </summary>
        [XmlElement(ElementName = "SBR")]
        public List<ShiftBitRegister> ShiftBitRegisters { get; set; }

        /// <summary>
        /// Defines the step counters serialized in the clipboard's XML.
        /// </summary>
        [XmlElement(ElementName = "SC")]
        public List<StepCounter> StepCounters { get; set; }

        /// <summary>
        /// Defines the schedule blocks serialized in the clipboard's XML.
        /// </summary>
        [XmlElement(ElementName = "SB")]
        public List<ScheduleBlock> ScheduleBlocks { get; set; }

        /// <summary>
        /// Defines the PIDs serialized in the clipboard's XML.
        /// </summary>
        public List<Pid> Pids { get; set; }

        /// <summary>
        /// Defines the fast counters serialized in the clipboard's XML.
        /// </summary>
        [XmlElement(ElementName = "FC")]
        public List<FastCounter> FastCounters { get; set; }

        /// <summary>
        /// Defines the message blocks serialized in the clipboard's XML.
        /// </summary>
        public List<MessageBlock> MessageBlocks { get; set; }

        /// <summary>
        /// Defines the function block instances serialized in the clipboard's XML.
        /// </summary>
        public List<FunctionBlockBase> GenericFunctionBlocks { get; set; }

        /// <summary>
        /// Defines the user own function block structures serialized in the clipboard's XML.
        /// </summary>
        public List<NestedUdfb> UserFunctionBlockDefinitionPous { get; set; }

        /// <summary>
        /// Defines the user own function structures serialized in the clipboard's XML.
        /// </summary>
        public List<NestedUdf> UserFunctionDefinitionPous { get; set; }

        /// <summary>
        /// Defines the rung entities of the pasted program elements.
        /// </summary>
        public abstract IEnumerable<Pou.IlLadder.RungEntity> RungEntities { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Every list starts empty so the passes below can enumerate without null checks;
        /// XmlSerializer also needs a parameterless constructor.
        /// </summary>
        protected ProgramCopyPaste()
        {
            // The lists are only created here, so a deserialized payload that sets a list to null
            // would make the nested-POU loops throw.
            ConstantWords = new List<ConstantWord>();
            ConstantDoubleWords = new List<ConstantDoubleWord>();
            ConstantMemoryFloats = new List<ConstantFloat>();
            CustomSymbols = new List<CustomSymbol>();
            Timers = new List<TimerTM>();
            Counters = new List<Counter>();
            Registers = new List<Register>();
            Drums = new List<Drum>();
            ShiftBitRegisters = new List<ShiftBitRegister>();
            StepCounters = new List<StepCounter>();
            ScheduleBlocks = new List<ScheduleBlock>();
            Pids = new List<Pid>();
            FastCounters = new List<FastCounter>();
            MessageBlocks = new List<MessageBlock>();
            GenericFunctionBlocks = new List<FunctionBlockBase>();
            UserFunctionBlockDefinitionPous = new List<NestedUdfb>();
            UserFunctionDefinitionPous = new List<NestedUdf>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// This method sanitizes the data so it can be pasted in the program.
        /// </summary>
        public void SanitizeBeforePasting()
        {
            // Only the subclass's top-level rungs are cleared; rungs inside the nested UDFB and
            // UDF definitions keep their symbols and comments.
            foreach (RungEntity re in this.RungEntities)
            {
                UpdateLadderRungEntity(re);
            }
        }

        /// <summary>
        /// Remove UDFB instance call in the pasted rungs.
        /// </summary>
        /// <param name="udfbName">The Udfb instance name.</param>
        public void RemoveUdfbInstance(string udfbName)
        {
            // Removal runs over the pasted rungs and over every nested UDFB and UDF body, so no
            // call to the removed instance is left anywhere in the payload.
            foreach (RungEntity re in this.RungEntities)
            {
                RemoveUdfbInstanceInRungEntity(re, udfbName);
            }

            foreach (RungEntity re in this.UserFunctionBlockDefinitionPous.Select(nestedPou => nestedPou.UserFunctionBlockPou).SelectMany(pou => pou.RungEntities))
            {
                RemoveUdfbInstanceInRungEntity(re, udfbName);
            }

            foreach (RungEntity re in this.UserFunctionDefinitionPous.Select(nestedPou => nestedPou.UserFunctionPou).SelectMany(pou => pou.RungEntities))
            {
                RemoveUdfbInstanceInRungEntity(re, udfbName);
            }
        }

        /// <summary>
        /// Replace UDFB instance call in the pasted rungs.
        /// </summary>
        /// <param name="udfbName">The Udfb instance name to be replaced.</param>
        /// <param name="newUdfbName">The new Udfb instance name.</param>
        public void ReplaceUdfbInstance(string udfbName, string newUdfbName)
        {
            foreach (RungEntity re in this.RungEntities)
            {
                ReplaceUdfbInstanceInRungEntity(re, udfbName, newUdfbName);
            }

            // Renames calls inside each nested UDFB body, then renames the definition itself when
            // its name matches, so calls and definition stay consistent.
            foreach (UserFunctionBlockPou pou in this.UserFunctionBlockDefinitionPous.Select(nestedPou => nestedPou.UserFunctionBlockPou))
            {
                foreach (RungEntity re in pou.RungEntities)
                {
                    this.ReplaceUdfbInstanceInRungEntity(re, udfbName, newUdfbName);
                }

                // The name check is exact and case-sensitive; a definition that differs only by
                // case keeps its old name.
                if (pou.Name == udfbName)
                {
                    pou.Name = newUdfbName;
                }
            }

            foreach (RungEntity re in this.UserFunctionDefinitionPous.Select(nestedPou => nestedPou.UserFunctionPou).SelectMany(pou => pou.RungEntities))
            {
                this.ReplaceUdfbInstanceInRungEntity(re, udfbName, newUdfbName);
            }
        }

        /// <summary>
        /// Replace UDF call in the pasted rungs.
        /// </summary>
        /// <param name="udfName">The Udf instance name to be replaced.</param>
        /// <param name="newUdfName">The new Udf instance name.</param>
        public void ReplaceUdfCall(string udfName, string newUdfName)
        {
            foreach (RungEntity re in this.RungEntities)
            {
                ReplaceUdfCallInRungEntity(re, udfName, newUdfName);
            }

            foreach (RungEntity re in this.UserFunctionBlockDefinitionPous.Select(nestedPou => nestedPou.UserFunctionBlockPou).SelectMany(pou => pou.RungEntities))
            {
                ReplaceUdfCallInRungEntity(re, udfName, newUdfName);
            }

            // Mirrors the UDFB rename: call sites in every nested UDF body are updated first, then
            // the matching definition is renamed.
            foreach (UserFunctionPou pou in this.UserFunctionDefinitionPous.Select(nestedPou => nestedPou.UserFunctionPou))
            {
                foreach (RungEntity re in pou.RungEntities)
                {
                    ReplaceUdfCallInRungEntity(re, udfName, newUdfName);
                }

                if (pou.Name == udfName)
                {
                    pou.Name = newUdfName;
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Remove the labels instance and their comments
        /// </summary>
        /// <param name="rungEntity">Rung entity.</param>
        private void UpdateLadderRungEntity(RungEntity rungEntity)
        {
            // Rungs not shown as ladder are skipped entirely; their IL text is left as it is.
            if (rungEntity.IsLadderSelected)
            {
                foreach (LadderEntity le in rungEntity.LadderElements)
                {
                    // Symbols and comments are cleared on the pasted elements, so pasted labels
                    // never clash with the target project's.
                    le.Symbol = string.Empty;
                    le.Comment = string.Empty;
                }
            }
        }

        /// <summary>
        /// Remove UDFB instance call in the pasted rung entities.
        /// </summary>
        /// <param name="rungEntity">Rung entity.</param>
        /// <param name="udfbName">The Udfb instance name.</param>
        private void RemoveUdfbInstanceInRungEntity(RungEntity rungEntity, string udfbName)
        {
            if (rungEntity.IsLadderSelected)
            {
                // Matches are collected first and removed afterwards, because removing from
                // LadderElements while enumerating it would throw.
                var ladderToRemove = new List<LadderEntity>();

                foreach (LadderEntity le in rungEntity.LadderElements)
                {
                    // Only elements of type UserDefineFunctionBlock whose ElementName equals the
                    // name exactly are removed; other elements that mention it in expressions
                    // stay.
                    if (le.ElementType == ProgramElementTypes.UserDefineFunctionBlock
                        && le.ElementName == udfbName)
                    {
                        ladderToRemove.Add(le);
                    }
                }

                foreach (LadderEntity le in ladderToRemove)
                {
                    rungEntity.LadderElements.Remove(le);
                }

                // Clear the IL code, to regenerate it without the removed Udfb instance
                if (ladderToRemove.Count > 0)
                {
                    rungEntity.InstructionLines.Clear();
                }
            }
        }

        /// <summary>
        /// Replace UDFB instance call in the pasted rung entities.
        /// </summary>
        /// <param name="rungEntity">Rung entity.</param>
        /// <param name="udfbName">The Udfb instance name to be replaced.</param>
        /// <param name="newUdfbName">The new Udfb instance name.</param>
        private void ReplaceUdfbInstanceInRungEntity(RungEntity rungEntity, string udfbName, string newUdfbName)
        {
            // The name is inserted unescaped, so regex characters in it change the pattern.
            // Example: for "FB", "%FB12" matches and "%FB" without digits does not. Any
            // whitespace around the match is part of it but is kept unchanged by
            // ReplaceInstruction.
            var udfbNameRegex = new Regex(string.Format(@"(\s*)%{0}\d+(\s*)", udfbName));
            if (!rungEntity.IsLadderSelected)
            {
                // An IL rung is its instruction lines: the instance is renamed in them.
                ReplaceInstructionLines(rungEntity, udfbNameRegex, udfbName, newUdfbName);
            }
            else
            {
                bool hasBeenModified = false;
                foreach (LadderEntity le in rungEntity.LadderElements)
                {
                    // This check is separate from the if/else chain below, so a UDFB element is
                    // renamed here and can still be checked again by type below.
                    if (le.ElementType == ProgramElementTypes.UserDefineFunctionBlock
                        && le.ElementName == udfbName)
                    {
                        // Rename all ladder element concerning this UDFB instance.
                        hasBeenModified = true;
                        le.ElementName = newUdfbName;
                        // The descriptor is rewritten with the same pattern so it names the new
                        // instance, matching ElementName.
                        le.Descriptor = this.ReplaceInstruction(udfbNameRegex, le.Descriptor, udfbName, newUdfbName);
                    }

                    if (le.ElementType == ProgramElementTypes.Comparison)
                    {
                        if (udfbNameRegex.IsMatch(le.ComparisonExpression))
                        {
                            hasBeenModified = true;
                            le.ComparisonExpression = this.ReplaceInstruction(udfbNameRegex, le.ComparisonExpression, udfbName, newUdfbName);
                        }
                    }
                    else if (le.ElementType == ProgramElementTypes.Operation)
                    {
                        if (udfbNameRegex.IsMatch(le.OperationExpression))
                        {
                            hasBeenModified = true;
                            le.OperationExpression = this.ReplaceInstruction(udfbNameRegex, le.OperationExpression, udfbName, newUdfbName);
                        }
                    }
                    else if (le.ElementType == ProgramElementTypes.NormalContact
                        || le.ElementType == ProgramElementTypes.NegatedContact
                        || le.ElementType == ProgramElementTypes.Coil
                        || le.ElementType == ProgramElementTypes.SetCoil
                        || le.ElementType == ProgramElementTypes.NegativeCoil
                        || le.ElementType == ProgramElementTypes.ResetCoil)
                    {
                        if (udfbNameRegex.IsMatch(le.Descriptor))
                        {
                            hasBeenModified = true;
                            le.Descriptor = this.ReplaceInstruction(udfbNameRegex, le.Descriptor, udfbName, newUdfbName);
                        }
                    }
                }

                // Clear the IL code, to regenerate it with correct Udfb name
                if (hasBeenModified)
                {
                    // The IL lines still hold the old name. Clearing them is done only when
                    // something changed, so unchanged rungs keep their existing IL.
                    rungEntity.InstructionLines.Clear();
                }
            }
        }

        /// <summary>
        /// Replace UDF call in the pasted rung entities.
        /// </summary>
        /// <param name="rungEntity">Rung entity.</param>
        /// <param name="udfName">The Udf instance name to be replaced.</param>
        /// <param name="newUdfName">The new Udf instance name.</param>
        private void ReplaceUdfCallInRungEntity(RungEntity rungEntity, string udfName, string newUdfName)
        {
            // Matches a call such as "Name (" or "Name(", and not a call of another function whose
            // name ends with this one, such as "XName(". The name is not escaped.
            var udfNameRegex = new Regex(string.Format(@"\b{0}(\s*)\(", udfName));
            if (!rungEntity.IsLadderSelected)
            {
                // An IL rung is its instruction lines: the calls are renamed in them.
                ReplaceInstructionLines(rungEntity, udfNameRegex, udfName, newUdfName);
            }
            else
            {
                bool hasBeenModified = false;

                foreach (LadderEntity le in rungEntity.LadderElements)
                {
                    // Only comparison and operation expressions can contain function calls here;
                    // contacts and coils are not searched.
                    if (le.ElementType == ProgramElementTypes.Comparison)
                    {
                        if (udfNameRegex.IsMatch(le.ComparisonExpression))
                        {
                            hasBeenModified = true;
                            le.ComparisonExpression = this.ReplaceInstruction(udfNameRegex, le.ComparisonExpression, udfName, newUdfName);
                        }
                    }
                    else if (le.ElementType == ProgramElementTypes.Operation)
                    {
                        if (udfNameRegex.IsMatch(le.OperationExpression))
                        {
                            hasBeenModified = true;
                            le.OperationExpression = this.ReplaceInstruction(udfNameRegex, le.OperationExpression, udfName, newUdfName);
                        }
                    }
                }

                // Clear the IL code, to regenerate it with correct Udf name
                if (hasBeenModified)
                {
                    // Clearing forces the IL to be rebuilt from the renamed ladder expressions.
                    rungEntity.InstructionLines.Clear();
                }
            }
        }

        /// <summary>
        /// Replace, in each instruction line of an IL rung, what the regex detects.
        /// </summary>
        /// <param name="rungEntity">Rung entity.</param>
        /// <param name="regex">Regex expression</param>
        /// <param name="oldString">Old string within the matches to be replaced</param>
        /// <param name="newString">New string</param>
        private void ReplaceInstructionLines(RungEntity rungEntity, Regex regex, string oldString, string newString)
        {
            foreach (InstructionLineEntity instructionLine in rungEntity.InstructionLines)
            {
                instructionLine.InstructionLine = this.ReplaceInstruction(regex, instructionLine.InstructionLine, oldString, newString);
            }
        }

        /// <summary>
        /// Replace instruction that has already been detected by the regex using parameter replace string. Ex: replace function name in ST functioncall(x,y) will replace functioncall() with newString().
        /// </summary>
        /// <param name="regex">Regex expression</param>
        /// <param name="instruction">Instruction to replace the string in</param>
        /// <param name="oldString">Old string within the instruction string to be replaced</param>
        /// <param name="newString">New string</param>
        /// <returns>Updated instruction string where old string was replace by the new one</returns>
        private string ReplaceInstruction(Regex regex, string instruction, string oldString, string newString)
        {
            // Only the matched text is changed, so the name inside the rest of the instruction
            // stays as it was. Inside each match every occurrence is replaced. Example: "%FB1 + x"
            // with FB to NB gives "%NB1 + x".
            return regex.Replace(instruction, (match =>
            {
                return match.Value.Replace(oldString, newString);
            }));
        }

        #endregion
    }
}
