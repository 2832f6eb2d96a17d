namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    using CommonServiceLocator;

    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;

    /// <summary>
    /// Address parser class
    /// </summary>
    public static class AddressParser
    {
        /// <summary>
        /// Gets or sets function block regex
        /// </summary>
        private static Regex _functionBlockRegex = null;

        /// <summary>
        /// Gets function block regex
        /// </summary>
        public static Regex FunctionBlockRegex
        {
            // Built once on first use and cached; base addresses added to the factory after that
            // are never picked up. The lazy check is not locked, so two threads may each build it,
            // which only repeats the work.
            get
            {
                if (_functionBlockRegex == null)
                {
                    StringBuilder regexStringBuilder = new StringBuilder();
                    regexStringBuilder.Append("(");
                    // If the factory lists no base addresses, the Remove below deletes the "("
                    // itself and the pattern becomes "^%)[0-9]+…", which Regex rejects with an
                    // exception.
                    foreach (string baseAddress in FunctionBlockFactoryManager.Instance.FunctionBlockBaseAddresses)
                    {
                        // The '%' is stripped from each base address because the final pattern
                        // already puts one '%' in front of the group; other regex metacharacters
                        // in a base address are not escaped.
                        regexStringBuilder.AppendFormat("{0}|", baseAddress.Replace("%", string.Empty));
                    }

                    // Drops the trailing '|' left by the last AppendFormat, e.g. "(TM|C|" becomes
                    // "(TM|C".
                    regexStringBuilder.Remove(regexStringBuilder.Length - 1, 1);
                    regexStringBuilder.Append(")");

                    // Function block regex
                    _functionBlockRegex = new Regex(string.Format(@"^%{0}[0-9]+(\.[A-Z0-9]+)?$", regexStringBuilder));
                }

                // The cached pattern is built without IgnoreCase, so it only matches upper-case
                // input; ItsOperandMask upper-cases before calling it.
                return _functionBlockRegex;
            }
        }

        /// <summary>
        /// Gets the UD function block used regular expression
        /// </summary>
        public static Regex UserDefineFunctionBlockRegex
        {
            get
            {
                // Returns null when the project has no user function block POUs, so every caller
                // must null-check before using the pattern.
                if (ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.SoftwareConfiguration.UserFunctionBlockPous.Any())
                {
                // Function block name regex
                StringBuilder regexOrExpression = new StringBuilder();

                // Add the open par
                regexOrExpression.Append("(");

                // POU names are inserted as regex text without escaping; the pattern ignores case,
                // as ItsOperandMask passes upper-cased text while names keep their case.
                foreach (UserFunctionBlockPou udFb in ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.SoftwareConfiguration.UserFunctionBlockPous)
                {
                    // Each name is followed by '|'; the last one is removed below, so at least one
                    // POU is required, which the Any() check above guarantees.
                    regexOrExpression.AppendFormat("{0}|", udFb.Name);
                }

                // Remove last char
                regexOrExpression.Remove(regexOrExpression.Length - 1, 1);

                // Close the par
                regexOrExpression.Append(")");

                // return the user define fb regex
                    return new Regex(string.Format(@"^%{0}[0-9]+(\.[\p{{L}}]{{1}}[\p{{L}}0-9_]*)?$", regexOrExpression), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                }

                // Null here means no user function blocks exist in the current project.
                return null;
            }
        }

        /// <summary>
        /// Gets the UD function block used regular expression
        /// </summary>
        public static Regex LocalFunctionBlockRegex
        {
            get
            {
                // Only projects that contain user function block POUs can have template instances,
                // so an empty list short-circuits to null.
                if (ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.SoftwareConfiguration.UserFunctionBlockPous.Any())
                {
                    // Are we in a localization sequence?
                    var udFbs = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.SoftwareConfiguration.UserFunctionBlockPous;
                    // A pattern is built only when at least one POU has template instances;
                    // otherwise the alternation would be empty.
                    if (udFbs.Any(fb => fb.TemplateFunctionBlocks.Any()))
                    {
                        // Function block name regex
                        StringBuilder regexOrExpression = new StringBuilder();

                        // Add the open par
                        regexOrExpression.Append("(");

                        // Every template of every POU goes into one alternation, so the pattern
                        // matches any template address regardless of its POU.
                        foreach (UserFunctionBlockPou udFb in ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.SoftwareConfiguration.UserFunctionBlockPous)
                        {
                            // POUs with no templates add nothing, so the trailing '|' is still
                            // present exactly once because the outer check ensured at least one
                            // template exists.
                            foreach (TemplateFunctionBlock udFbTemplate in udFb.TemplateFunctionBlocks)
                            {
                                // Remove(0, 1) drops the first character of the address, expected
                                // to be '%', since the pattern adds its own; an empty address
                                // would throw here.
                                regexOrExpression.AppendFormat("{0}|", udFbTemplate.Address.Remove(0, 1));
                            }
                        }

                        // Remove last char
                        regexOrExpression.Remove(regexOrExpression.Length - 1, 1);

                        // Close the par
                        regexOrExpression.Append(")");

                        // return the user define fb regex
                        return new Regex(string.Format(@"^%{0}(\.[\p{{L}}]{{1}}[\p{{L}}0-9_]*)?$", regexOrExpression));
                    }
                }

                // Null when there are no POUs or none has templates.
                return null;
            }
        }


        /// <summary>
        /// Gets the UD function block used regular expression
        /// </summary>
        public static Regex UserDefineFunctionBlockParamBitExtractionRegex
        {
            get
            {
                // Builds two parallel alternations: one of POU names and one holding, per POU, the
                // group of its word parameters.
                if (ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.SoftwareConfiguration.UserFunctionBlockPous.Any())
                {
                    // Function block name regex
                    StringBuilder regexOrExpression1 = new StringBuilder();

                    // Add the open par
                    regexOrExpression1.Append("(");

                    // This second builder collects one "(p1|p2)" group per POU; a POU without word
                    // parameters contributes "()", which matches an empty string.
                    StringBuilder regexOrExpression = new StringBuilder();
                    
                    // Add the open par
                    regexOrExpression.Append("(");

                    // Both builders get one entry per POU in the same loop, so each ends with
                    // exactly one '|' to remove.
                    foreach (UserFunctionBlockPou udFb in ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.SoftwareConfiguration.UserFunctionBlockPous)
                    {
                        regexOrExpression1.AppendFormat("{0}|", udFb.Name);
                        // Only parameters compiled as Word are bit-addressable; Substring(1) drops
                        // the leading character of the displayed address, expected to be '%'.
                        string paramsRegex = string.Format(@"({0})", string.Join("|", udFb.Parameters.Where(param => param.CompiledType == UserFunctionObjectCompiledType.Word)
                                                            .Select(param => param.DisplayedAddress.Substring(1))));
                        // The per-POU group is appended with '|', so the outer alternation lets
                        // any POU's parameters follow any POU name.
                        regexOrExpression.AppendFormat("{0}|", paramsRegex);
                    }

                    // Remove last chars
                    regexOrExpression.Remove(regexOrExpression.Length - 1, 1);

                    // Close the par
                    regexOrExpression.Append(")");

                    // Remove last char
                    regexOrExpression1.Remove(regexOrExpression1.Length - 1, 1);

                    // Close the par
                    regexOrExpression1.Append(")");

                    // return the user define fb regex
                    return new Regex(string.Format(@"^%{0}\d+.{1}:X\d+$", regexOrExpression1, regexOrExpression));
                }

                // Null when the project has no user function block POUs.
                return null;
            }
        }

        #region GlobalRegexes
        /// <summary>
        /// Gets the grafcet step regex
        /// </summary>
        public static readonly Regex GrafcetStep = new Regex(@"^%X[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets discret input regex
        /// </summary>
        public static readonly Regex DiscretInput = new Regex(@"^%I[0-9]+(\.[0-9]+)?\.[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets discret output regex
        /// </summary>
        public static readonly Regex DiscretOutput = new Regex(@"^%Q[0-9]+(?:\.[0-9]+)?\.[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets analog input regex
        /// </summary>
        public static readonly Regex AnalogInput = new Regex(@"^%IW[0-9]+(?:\.[0-9]+)?\.[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets analog output regex
        /// </summary>
        public static readonly Regex AnalogOutput = new Regex(@"^%QW[0-9]+(?:\.[0-9]+)?\.[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets analog IO status regex
        /// </summary>
        public static readonly Regex AnalogIoStatus = new Regex(@"^%[Q|I]WS(?:[0-9]+\.)?([0-9]+\.)?[0-9]+\.[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets analog input status regex
        /// </summary>
        public static readonly Regex AnalogInputStatus = new Regex(@"^%IWS(?:[0-9]+\.)?[0-9]+\.[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets analog output status regex
        /// </summary>
        public static readonly Regex AnalogOutputStatus = new Regex(@"^%QWS(?:[0-9]+\.)?[0-9]+\.[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets memory bit regex
        /// </summary>
        public static readonly Regex MemoryBit = new Regex(@"^%M[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets memory word regex
        /// </summary>
        public static readonly Regex MemoryWord = new Regex(@"^%MW[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets memory double word regex
        /// </summary>
        public static readonly Regex MemoryDoubleWord = new Regex(@"^%MD[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets memory float word regex
        /// </summary>
        public static readonly Regex MemoryFloatWord = new Regex(@"^%MF[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets input assembly regex
        /// </summary>
        public static readonly Regex InputAssembly = new Regex(@"^%IWE[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        
        /// <summary>
        /// Gets output assembly regex
        /// </summary>
        public static readonly Regex OutputAssembly = new Regex(@"^%QWE[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets input register regex
        /// </summary>
        public static readonly Regex InputRegister = new Regex(@"^%QWM[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets holding register regex
        /// </summary>
        public static readonly Regex HoldingRegister = new Regex(@"^%IWM[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets digital input IO scanner regex
        /// </summary>
        public static readonly Regex DigitalInputIoScanner = new Regex(@"^%IN[0-9]+\.[0-9]+\.[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets digital output IO scanner regex
        /// </summary>
        public static readonly Regex DigitalOutpuIoScanner = new Regex(@"^%QN[0-9]+\.[0-9]+\.[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets register input IO scanner regex
        /// </summary>
        public static readonly Regex RegisterInputIoScanner = new Regex(@"^%IWN[0-9]+\.[0-9]+\.[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets register output IO scanner regex
        /// </summary>
        public static readonly Regex RegisterOutputIoScanner = new Regex(@"^%QWN[0-9]+\.[0-9]+\.[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets register input IO scanner status regex
        /// </summary>
        public static readonly Regex RegisterInputIoScannerStatus = new Regex(@"^%IWNS[0-9]+\.[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets register device IO scanner status regex
        /// </summary>
        public static readonly Regex RegisterDeviceIoScannerStatus = new Regex(@"^%IWNS[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the user function parameter or variable Bit regex
        /// </summary>
        public static readonly Regex BusinessUdfObject = new Regex(@"%UDF\d+.(PARAM|VAR|RET)(W|D|F)\d+", RegexOptions.IgnoreCase);

        /// <summary>
        /// Gets the user function parameter Word regex
        /// </summary>
        public static readonly Regex UserFunctionParamWord = new Regex(@"^%UDF\d+\.PARAMW\d+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the user function variable Word regex
        /// </summary>
        public static readonly Regex UserFunctionVarWord = new Regex(@"^%UDF\d+\.VARW\d+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the user function Return Word regex
        /// </summary>
        public static readonly Regex UserFunctionRetWord = new Regex(@"^%UDF\d+\.RETW\d+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the user function parameter Double Word regex
        /// </summary>
        public static readonly Regex UserFunctionParamDoubleWord = new Regex(@"^%UDF\d+\.PARAMD\d+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the user function variable Double Word regex
        /// </summary>
        public static readonly Regex UserFunctionVarDoubleWord = new Regex(@"^%UDF\d+\.VARD\d+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the user function Return Double Word regex
        /// </summary>
        public static readonly Regex UserFunctionRetDoubleWord = new Regex(@"^%UDF\d+\.RETD\d+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the user function parameter Float regex
        /// </summary>
        public static readonly Regex UserFunctionParamFloat = new Regex(@"^%UDF\d+\.PARAMF\d+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the user function variable Float regex
        /// </summary>
        public static readonly Regex UserFunctionVarFloat = new Regex(@"^%UDF\d+\.VARF\d+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the user function Return Float regex
        /// </summary>
        public static readonly Regex UserFunctionRetFloat = new Regex(@"^%UDF\d+\.RETF\d+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the user function parameter Word regex
        /// </summary>
        public static readonly Regex UserFunctionParamWordExtraction = new Regex(@"^%UDF\d+\.PARAMW\d+:X\d+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the user function variable Word regex
        /// </summary>
        public static readonly Regex UserFunctionVarWordExtraction = new Regex(@"^%UDF\d+\.VARW\d+:X\d+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        
        /// <summary>
        /// Gets the user function Return Word regex
        /// </summary>
        public static readonly Regex UserFunctionRetWordExtraction = new Regex(@"^%UDF\d+\.RETW\d+:X\d+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets integer regex
        /// </summary>
        public static readonly Regex Integer = new Regex(@"^(\-)?[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets float regex
        /// </summary>
        public static readonly Regex Float = new Regex(@"^(\-)?\d+((\.|,)?\d+)?(E[\-\+]?\d+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets hexadecimal regex
        /// </summary>
        public static readonly Regex Hexadecimal = new Regex(@"^(16)?#[A-F0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets two chars regex
        /// </summary>
        public static readonly Regex TwoChars = new Regex("^\"[\0-\u007F]{2}\"$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets string regex
        /// </summary>
        public static readonly Regex Strings = new Regex("^\"([\0-!]|[#-\u007F]){3,510}\"$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        
        /// <summary>
        /// Gets the constant word regex
        /// </summary>
        public static readonly Regex ConstantWord = new Regex(@"^%KW[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        
        /// <summary>
        /// Gets the constant double word regex
        /// </summary>
        public static readonly Regex ConstantDoubleWord = new Regex(@"^%KD[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the constant float word regex
        /// </summary>
        public static readonly Regex ConstantFloatWord = new Regex(@"^%KF[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        
        /// <summary>
        /// Gets the system bit regex
        /// </summary>
        public static readonly Regex SystemBit = new Regex(@"^%S[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the system word regex
        /// </summary>
        public static readonly Regex SystemWord = new Regex(@"^%SW[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        
        /// <summary>
        /// Gets the function, dfb or sfb regex
        /// </summary>
        public static readonly Regex Symbol = new Regex(@"^[\p{L}]{1}([\p{L}0-9_]*)?([\.:][\p{L}0-9_]+|[\[](%MW[0-9]+|%UDF[0-9]+\.PARAMW[0-9]+|[\p{L}0-9_]+)[\]])?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        #endregion

        #region FunctionBlockRegexes

        /// <summary>
        /// Gets the timer function block regex
        /// </summary>
        public static readonly Regex TimerFunctionBlock = new Regex(@"^%TM[0-9]+(\.[A-Z0-9]+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
         
        /// <summary>
        /// Gets the variable to variable function block regex
        /// </summary>
        public static readonly Regex WriteVarFunctionBlock = new Regex(@"^%WRITE_VAR[0-9]+(\.[A-Z0-9]+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the schedule function block regex
        /// </summary>
        public static readonly Regex ScheduleFunctionBlock = new Regex(@"^%SCH[0-9]+(\.[A-Z0-9]+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        
        /// <summary>
        /// Gets the counter function block regex
        /// </summary>
        public static readonly Regex CounterFunctionBlock = new Regex(@"^%C[0-9]+(\.[A-Z0-9]+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the counter function block regex
        /// </summary>
        public static readonly Regex LifoFifoRegisterFunctionBlock = new Regex(@"^%R[0-9]+(\.[A-Z0-9]+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the drum counter function block regex
        /// </summary>
        public static readonly Regex DrumControllerFunctionBlock = new Regex(@"^%DR[0-9](\.[A-Z0-9]+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the shift bit register function block regex
        /// </summary>
        public static readonly Regex ShiftBitRegisterFunctionBlock = new Regex(@"^%SBR[0-9]+(\.[A-Z0-9]+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the step counter function block regex
        /// </summary>
        public static readonly Regex StepCounterFunctionBlock = new Regex(@"^%SC[0-9]+(\.[A-Z0-9]+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the fast counter function block regex
        /// </summary>
        public static readonly Regex FastCounterFunctionBlock = new Regex(@"^%FC[0-9]+(\.[A-Z0-9]+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the high speed function block regex
        /// </summary>
        public static readonly Regex HighSpeedCounterFunctionBlock = new Regex(@"^%HSC[0-9]+(\.[A-Z0-9]+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the pulse function block regex
        /// </summary>
        public static readonly Regex PulseFunctionBlock = new Regex(@"^%PLS[0-9]+(\.[A-Z0-9]+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the pulse width modulation function block regex
        /// </summary>
        public static readonly Regex PulseWidthModulationFunctionBlock = new Regex(@"^%PWM[0-9]+(\.[A-Z0-9]+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the frequency generator function block regex
        /// </summary>
        public static readonly Regex FrequencyGeneratorFunctionBlock = new Regex(@"^%FREQGEN[0-9]+(\.[A-Z0-9]+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the message function block regex
        /// </summary>
        public static readonly Regex MessageFunctionBlock = new Regex(@"^%MSG[0-9]+(\.[A-Z0-9]+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the pto axis reference object regex
        /// </summary>
        public static readonly Regex PtoAxisRef = new Regex(@"^%PTO[0-9]$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the pto Motion Task (MT) reference object regex
        /// </summary>
        public static readonly Regex PtoMtRef = new Regex(@"^%MT[0-9]$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        
        /// <summary>
        /// Gets the drive axis reference object regex
        /// </summary>
        public static readonly Regex DriveAxisRef = new Regex(@"^%DRV[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        #endregion

        #region RangeIoRegexes

        /// <summary>
        /// Gets discret input range regex
        /// </summary>
        public static readonly Regex DiscretInputRange = new Regex(@"^%I[0-9]+\.[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets discret output range regex
        /// </summary>
        public static readonly Regex DiscretOutputRange = new Regex(@"^%Q[0-9]+\.[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets memory bit range regex
        /// </summary>
        public static readonly Regex MemoryBitRange = new Regex(@"^%M[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets system bit range regex
        /// </summary>
        public static readonly Regex SystemBitRange = new Regex(@"^%S[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets the grafcet step range regex
        /// </summary>
        public static readonly Regex GraphcetRange = new Regex(@"^%X[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets analog IO range regex
        /// </summary>
        public static readonly Regex AnalogIoRange = new Regex(@"^%[I|Q]W(?:[0-9]+\.)?[0-9]+\.[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets analog IO status range regex
        /// </summary>
        public static readonly Regex AnalogIoStatusRange = new Regex(@"^%[I|Q]WS(?:[0-9]+\.)?[0-9]+\.[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets analog input range regex
        /// </summary>
        public static readonly Regex AnalogInputRange = new Regex(@"^%IW(?:[0-9]+\.)?[0-9]+\.[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets analog output range regex
        /// </summary>
        public static readonly Regex AnalogOutputRange = new Regex(@"^%QW(?:[0-9]+\.)?[0-9]+\.[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets analog input status range regex
        /// </summary>
        public static readonly Regex AnalogInputStatusRange = new Regex(@"^%IWS(?:[0-9]+\.)?[0-9]+\.[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets analog Output status range regex
        /// </summary>
        public static readonly Regex AnalogOutputStatusRange = new Regex(@"^%QWS(?:[0-9]+\.)?[0-9]+\.[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets memory word range caption
        /// </summary>
        public static string MemoryWordRangeStartRangeName = "start";

        /// <summary>
        /// Gets memory word range regex
        /// </summary>
        public static readonly Regex MemoryWordRange = new Regex(@"^%MW[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        
        /// <summary>
        /// Gets memory word Incomplete range regex
        /// </summary>
        public static readonly Regex MemoryWordIncompleteRange = new Regex(string.Format(@"^%MW(?<{0}>([0-9]+)):(\?)$", MemoryWordRangeStartRangeName), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets memory double word range regex
        /// </summary>
        public static readonly Regex MemoryDoubleWordRange = new Regex(@"^%MD[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        
        /// <summary>
        /// Gets memory float word range regex
        /// </summary>
        public static readonly Regex MemoryFloatWordRange = new Regex(@"^%MF[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets system word range regex
        /// </summary>
        public static readonly Regex SystemWordRange = new Regex(@"^%SW[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets constant word range regex
        /// </summary>
        public static readonly Regex ConstantWordRange = new Regex(@"^%KW[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        
        /// <summary>
        /// Gets constant double word range regex
        /// </summary>
        public static readonly Regex ConstantDoubleWordRange = new Regex(@"^%KD[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        
        /// <summary>
        /// Gets the constant float word range regex
        /// </summary>
        public static readonly Regex ConstantFloatWordRange = new Regex(@"^%KF[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets input assembly range regex
        /// </summary>
        public static readonly Regex InputAssemblyRange = new Regex(@"^%IWE[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        
        /// <summary>
        /// Gets output assembly range regex
        /// </summary>
        public static readonly Regex OutputAssemblyRange = new Regex(@"^%QWE[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets input register range regex
        /// </summary>
        public static readonly Regex InputRegisterRange = new Regex(@"^%QWM[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        
        /// <summary>
        /// Gets holding register range regex
        /// </summary>
        public static readonly Regex HoldingRegisterRange = new Regex(@"^%IWM[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets digital input IO scanner range regex
        /// </summary>
        public static readonly Regex DigitalInputIoScannerRange = new Regex(@"^%IN[0-9]+\.[0-9]+\.[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        
        /// <summary>
        /// Gets digital output IO scanner range regex
        /// </summary>
        public static readonly Regex DigitalOutpuIoScannerRange = new Regex(@"^%QN[0-9]+\.[0-9]+\.[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets register input IO scanner range regex
        /// </summary>
        public static readonly Regex RegisterInputIoScannerRange = new Regex(@"^%IWN[0-9]+\.[0-9]+\.[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets register output IO scanner range regex
        /// </summary>
        public static readonly Regex RegisterOutputIoScannerRange = new Regex(@"^%QWN[0-9]+\.[0-9]+\.[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets register input IO scanner range status regex
        /// </summary>
        public static readonly Regex RegisterInputIoScannerStatusRange = new Regex(@"^%IWNS[0-9]+\.[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets register device IO scanner range status regex
        /// </summary>
        public static readonly Regex RegisterDeviceIoScannerStatusRange = new Regex(@"^%IWNS[0-9]+:[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        #endregion

        #region RangeIndexRegexes

        /// <summary>
        /// Gets memory bit index regex
        /// </summary>
        public static readonly Regex MemoryBitIndex = new Regex(@"^%M[0-9]+\[(%MW[0-9]+|[\p{L}]{1}([\p{L}0-9_]*)?)\]$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets memory word index regex
        /// </summary>
        public static readonly Regex MemoryWordIndex = new Regex(@"^%MW[0-9]+\[(%MW[0-9]+|%UDF[0-9]+\.PARAMW[0-9]+|[\p{L}]{1}([\p{L}0-9_]*)?)\]$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets memory double word index regex
        /// </summary>
        public static readonly Regex MemoryDoubleWordIndex = new Regex(@"^%MD[0-9]+\[(%MW[0-9]+|[\p{L}]{1}([\p{L}0-9_]*)?)\]$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets memory float word index regex
        /// </summary>
        public static readonly Regex MemoryFloatWordIndex = new Regex(@"^%MF[0-9]+\[(%MW[0-9]+|[\p{L}]{1}([\p{L}0-9_]*)?)\]$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets constant word index regex
        /// </summary>
        public static readonly Regex ConstantWordIndex = new Regex(@"^%KW[0-9]+\[(%MW[0-9]+|[\p{L}]{1}([\p{L}0-9_]*)?)\]$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets constant double word index regex
        /// </summary>
        public static readonly Regex ConstantDoubleWordIndex = new Regex(@"^%KD[0-9]+\[(%MW[0-9]+|[\p{L}]{1}([\p{L}0-9_]*)?)\]$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets constant float word index regex
        /// </summary>
        public static readonly Regex ConstantFloatWordIndex = new Regex(@"^%KF[0-9]+\[(%MW[0-9]+|[\p{L}]{1}([\p{L}0-9_]*)?)\]$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets memory word extraction regex
        /// </summary>
        public static readonly Regex MemoryWordExtraction = new Regex(@"^%MW[0-9]+:X[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets memory double word index regex
        /// </summary>
        public static readonly Regex MemoryDoubleWordExtraction = new Regex(@"^%MD[0-9]+:X[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets memory float word index regex
        /// </summary>
        public static readonly Regex MemoryFloatWordExtraction = new Regex(@"^%MF[0-9]+:X[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets constant word index regex
        /// </summary>
        public static readonly Regex ConstantWordExtraction = new Regex(@"^%KW[0-9]+:X[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets system word index regex
        /// </summary>
        public static readonly Regex SystemWordExtraction = new Regex(@"^%SW[0-9]+:X[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        
        /// <summary>
        /// Gets analog input index regex
        /// </summary>
        public static readonly Regex AnalogInputExtraction = new Regex(@"^%IW[0-9]+\.[0-9]+:X[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets analog output index regex
        /// </summary>
        public static readonly Regex AnalogOutputExtraction = new Regex(@"^%QW[0-9]+\.[0-9]+:X[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets analog input status index regex
        /// </summary>
        public static readonly Regex AnalogInputStatusExtraction = new Regex(@"^%IWS[0-9]+\.[0-9]+:X[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets analog output status index regex
        /// </summary>
        public static readonly Regex AnalogOutputStatusExtraction = new Regex(@"^%QWS[0-9]+\.[0-9]+:X[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets input assembly index regex
        /// </summary>
        public static readonly Regex InputAssemblyExtraction = new Regex(@"^%IWE[0-9]+:X[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets output assembly index regex
        /// </summary>
        public static readonly Regex OutputAssemblyExtraction = new Regex(@"^%QWE[0-9]+:X[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets input register index regex
        /// </summary>
        public static readonly Regex InputRegisterExtraction = new Regex(@"^%QWM[0-9]+:X[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets holding register index regex
        /// </summary>
        public static readonly Regex HoldingRegisterExtraction = new Regex(@"^%IWM[0-9]+:X[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets register input IO scanner index regex
        /// </summary>
        public static readonly Regex RegisterInputIoScannerExtraction = new Regex(@"^%IWN[0-9]+\.[0-9]+\.[0-9]+:X[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets register output IO scanner index regex
        /// </summary>
        public static readonly Regex RegisterOutputIoScannerExtraction = new Regex(@"^%QWN[0-9]+\.[0-9]+\.[0-9]+:X[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        #endregion

        #region GenericObjectRegexes
        public static readonly Regex Pid = new Regex(@"^PID [0-9]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Gets generic function block regex
        /// </summary>
        public static readonly Regex GenericFb = new Regex(@"^(%[A-Z_]+)[0-9]+(\.[A-Z0-9]+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        #endregion

        /// <summary>
        /// Input mask of pid
        /// </summary>
        public const string PidInputMask = " PID";

        /// <summary>
        /// Gets the input mask of an operand
        /// </summary>
        /// <param name="operand">Operand name</param>
        /// <returns>The input mask name</returns>
        public static string ItsOperandMask(string operand)
        {
            // Upper-cases and trims first so every pattern below sees one canonical form; the
            // patterns ignore case anyway, but the returned prefix length must match the text the
            // caller strips, so callers must pass text whose prefix has the same length after
            // trimming.
            operand = operand.ToUpperInvariant().Trim();

            // The checks run in a fixed order and the first match wins, so a narrower pattern must
            // stay ahead of any broader one that could also accept the same text.
            if (GrafcetStep.IsMatch(operand))
            {
                return PlcObjectNameConstants.GrafcetStepNameConstant;
            }

            // DiscretInput needs a literal dot right after the digits, so "%IW0.1" cannot reach
            // this branch; the letter W breaks the [0-9]+ run.
            if (DiscretInput.IsMatch(operand))
            {
                return "%I";
            }

            if (DiscretOutput.IsMatch(operand))
            {
                return "%Q";
            }

            if (AnalogInput.IsMatch(operand) || AnalogInputExtraction.IsMatch(operand))
            {
                return "%IW";
            }

            if (AnalogOutput.IsMatch(operand) || AnalogOutputExtraction.IsMatch(operand))
            {
                return "%QW";
            }

            if (AnalogInputStatus.IsMatch(operand) || AnalogInputStatusExtraction.IsMatch(operand))
            {
                return "%IWS";
            }

            if (AnalogOutputStatus.IsMatch(operand) || AnalogOutputStatusExtraction.IsMatch(operand))
            {
                return "%QWS";
            }

            // MemoryBit only accepts digits after %M, so "%MW3" or "%MD3" fall through to their
            // own checks instead of being taken as a bit.
            if (MemoryBit.IsMatch(operand))
            {
                return "%M";
            }

            if (MemoryWord.IsMatch(operand) || MemoryWordExtraction.IsMatch(operand))
            {
                return "%MW";
            }

            if (MemoryDoubleWord.IsMatch(operand) || MemoryDoubleWordExtraction.IsMatch(operand))
            {
                return "%MD";
            }

            if (MemoryFloatWord.IsMatch(operand) || MemoryFloatWordExtraction.IsMatch(operand))
            {
                return "%MF";
            }

            if (ConstantWord.IsMatch(operand) || ConstantWordExtraction.IsMatch(operand))
            {
                return "%KW";
            }

            if (ConstantDoubleWord.IsMatch(operand))
            {
                return "%KD";
            }

            if (ConstantFloatWord.IsMatch(operand))
            {
                return "%KF";
            }

            // SystemBit needs digits right after %S, so "%SW5", "%SBR1" and "%SCH2" are not caught
            // here and reach their own checks.
            if (SystemBit.IsMatch(operand))
            {
                return "%S";
            }

            if (SystemWord.IsMatch(operand) || SystemWordExtraction.IsMatch(operand))
            {
                return PlcObjectNameConstants.SystemWordNameConstant;
            }

            if (InputAssembly.IsMatch(operand))
            {
                return "%IWE";
            }

            if (OutputAssembly.IsMatch(operand))
            {
                return "%QWE";
            }

            if (InputRegister.IsMatch(operand))
            {
                return "%QWM";
            }

            if (HoldingRegister.IsMatch(operand))
            {
                return "%IWM";
            }

            if (TimerFunctionBlock.IsMatch(operand))
            {
                return "%TM";
            }

            // LifoFifoRegisterFunctionBlock is checked before the drum and other blocks; %R needs
            // digits next, so it never takes "%DR1" because that starts with %D.
            if (LifoFifoRegisterFunctionBlock.IsMatch(operand))
            {
                return "%R";
            }

            // CounterFunctionBlock requires digits after %C, so it never swallows other %C-free
            // names; placing it earlier than step counter is harmless since %SC starts with S.
            if (CounterFunctionBlock.IsMatch(operand))
            {
                return "%C";
            }

            // DrumControllerFunctionBlock allows a single digit only, so "%DR12" is not classified
            // here and reaches the generic function block check at the end.
            if (DrumControllerFunctionBlock.IsMatch(operand))
            {
                return "%DR";
            }

            // %SBR and %SC are both tried after %S; SystemBit already refused them because a
            // letter follows %S.
            if (ShiftBitRegisterFunctionBlock.IsMatch(operand))
            {
                return "%SBR";
            }

            if (StepCounterFunctionBlock.IsMatch(operand))
            {
                return "%SC";
            }

            if (FastCounterFunctionBlock.IsMatch(operand))
            {
                return "%FC";
            }

            if (HighSpeedCounterFunctionBlock.IsMatch(operand))
            {
                return "%HSC";
            }

            if (PulseFunctionBlock.IsMatch(operand))
            {
                return "%PLS";
            }

            if (PulseWidthModulationFunctionBlock.IsMatch(operand))
            {
                return "%PWM";
            }

            if (MessageFunctionBlock.IsMatch(operand))
            {
                return "%MSG";
            }

            // %SCH is checked after %SC, which is safe because StepCounterFunctionBlock needs a
            // digit right after %SC and so rejects "%SCH1".
            if (ScheduleFunctionBlock.IsMatch(operand))
            {
                return "%SCH";
            }

            if (FrequencyGeneratorFunctionBlock.IsMatch(operand))
            {
                return "%FREQGEN";
            }

            // PtoAxisRef and PtoMtRef accept one digit only; "%PTO10" or "%MT10" are not
            // classified by these branches.
            if (PtoAxisRef.IsMatch(operand))
            {
                return "%PTO";
            }

            if (PtoMtRef.IsMatch(operand))
            {
                return PlcObjectNameConstants.MotionTaskTableNameConstant;
            }

            if (DriveAxisRef.IsMatch(operand))
            {
                return "%DRV";
            }

            // Range forms are tested after all plain forms; the plain patterns end with $ after
            // digits, so the ':' of a range keeps them from matching first.
            if (DiscretInputRange.IsMatch(operand))
            {
                return "%I";
            }

            if (DiscretOutputRange.IsMatch(operand))
            {
                return "%Q";
            }

            if (MemoryBitRange.IsMatch(operand))
            {
                return "%M";
            }

            if (SystemBitRange.IsMatch(operand))
            {
                return "%S";
            }

            if (GraphcetRange.IsMatch(operand))
            {
                return PlcObjectNameConstants.GrafcetStepNameConstant;
            }

            if (MemoryWordRange.IsMatch(operand))
            {
                return "%MW";
            }

            if (MemoryDoubleWordRange.IsMatch(operand))
            {
                return "%MD";
            }

            if (MemoryFloatWordRange.IsMatch(operand))
            {
                return "%MF";
            }

            if (SystemWordRange.IsMatch(operand))
            {
                return PlcObjectNameConstants.SystemWordNameConstant;
            }

            if (ConstantWordRange.IsMatch(operand))
            {
                return "%KW";
            }

            if (ConstantDoubleWordRange.IsMatch(operand))
            {
                return "%KD";
            }

            if (ConstantFloatWordRange.IsMatch(operand))
            {
                return "%KF";
            }

            if (AnalogInputRange.IsMatch(operand))
            {
                return "%IW";
            }

            if (AnalogInputStatusRange.IsMatch(operand))
            {
                return "%IWS";
            }

            if (AnalogOutputRange.IsMatch(operand))
            {
                return "%QW";
            }

            if (AnalogOutputStatusRange.IsMatch(operand))
            {
                return "%QWS";
            }

            if (OutputAssemblyRange.IsMatch(operand))
            {
                return "%QWE";
            }

            if (InputAssemblyRange.IsMatch(operand))
            {
                return "%IWE";
            }

            if (HoldingRegisterRange.IsMatch(operand))
            {
                return "%IWM";
            }

            if (InputRegisterRange.IsMatch(operand))
            {
                return "%QWM";
            }

            if (DigitalInputIoScannerRange.IsMatch(operand))
            {
                return "%IN";
            }

            if (DigitalOutpuIoScannerRange.IsMatch(operand))
            {
                return "%QN";
            }

            if (RegisterInputIoScannerRange.IsMatch(operand))
            {
                return "%IWN";
            }

            if (RegisterOutputIoScannerRange.IsMatch(operand))
            {
                return "%QWN";
            }

            // Indexed forms such as "%MW10[%MW2]" are tested after ranges and plain words, which
            // reject the bracket; the prefix returned is the base object, not the index object.
            if (MemoryBitIndex.IsMatch(operand))
            {
                return "%M";
            }

            if (MemoryWordIndex.IsMatch(operand))
            {
                return "%MW";
            }

            if (MemoryDoubleWordIndex.IsMatch(operand))
            {
                return "%MD";
            }

            if (MemoryFloatWordIndex.IsMatch(operand))
            {
                return "%MF";
            }

            if (ConstantWordIndex.IsMatch(operand))
            {
                return "%KW";
            }

            if (ConstantDoubleWordIndex.IsMatch(operand))
            {
                return "%KD";
            }

            if (ConstantFloatWordIndex.IsMatch(operand))
            {
                return "%KF";
            }

            // IO scanner plain forms come after their range forms; either order works because the
            // range needs ':' and the plain form forbids it.
            if (DigitalInputIoScanner.IsMatch(operand))
            {
                return "%IN";
            }

            if (DigitalOutpuIoScanner.IsMatch(operand))
            {
                return "%QN";
            }

            if (RegisterInputIoScanner.IsMatch(operand) || RegisterInputIoScannerExtraction.IsMatch(operand))
            {
                return "%IWN";
            }

            if (RegisterOutputIoScanner.IsMatch(operand) || RegisterOutputIoScannerExtraction.IsMatch(operand))
            {
                return "%QWN";
            }

            // Both status patterns and the status range map to "%IWNS"; the channel form needs one
            // dot and the device form none, so they never overlap.
            if (RegisterInputIoScannerStatus.IsMatch(operand))
            {
                return "%IWNS";
            }

            if (RegisterDeviceIoScannerStatus.IsMatch(operand))
            {
                return "%IWNS";
            }

            if (RegisterDeviceIoScannerStatusRange.IsMatch(operand))
            {
                return "%IWNS";
            }

            // The operand was upper-cased, so "pid 3" also matches; the returned "PID" carries no
            // leading space, unlike PidInputMask.
            if (Pid.IsMatch(operand))
            {
                return "PID";
            }
            
            // The standard block pattern is built from the factory's base addresses; when it
            // matches, GenericFb captures "%" plus the letters, e.g. "%TM4.Q" gives "%TM", so the
            // prefix may end before a digit even when a base address itself contains digits.
            if (FunctionBlockRegex.IsMatch(operand))
            {
                // GenericFb demands only letters and underscores in the prefix, so a base address
                // containing a digit would match FunctionBlockRegex yet fail here and return
                // empty.
                Match match = GenericFb.Match(operand);
                if (match.Success)
                {
                    return match.Groups[1].Value;
                }
            }
            else if (UserDefineFunctionBlockRegex != null && UserDefineFunctionBlockRegex.IsMatch(operand))
            {
                // UserDefineFunctionBlockRegex is rebuilt on each access, so this branch compiles
                // it up to three times; group 1 is the alternation of POU names without the '%'.
                Match match = UserDefineFunctionBlockRegex.Match(operand);
                if (match.Success)
                {
                    // Like the standard block branch, the prefix keeps its '%', e.g. "%MYFB2.OUT"
                    // gives "%MYFB", so callers stripping this length keep only "2.OUT".
                    return "%" + match.Groups[1].Value;
                }
            }

            // An empty result means no pattern matched; callers that strip the prefix then keep
            // the whole operand.
            return string.Empty;
        }

        /// <summary>
        /// Gets the indexes number in an operand
        /// </summary>
        /// <param name="operand">Operand name</param>
        /// <param name="result">Result</param>
        /// <returns>True if indexes number were found</returns>
        public static bool ExtractIndexFromVariable(string operand, out int result)
        {
            // Index 0 is the first numeric part after the prefix, e.g. "%IW1.3" yields 1.
            return ExtractIndexFromVariable(operand, 0, out result);
        }

        /// <summary>
        /// Gets the last indexes number in an operand
        /// </summary>
        /// <param name="operand">Operand name</param>
        /// <param name="result">Result</param>
        /// <returns>True if indexes number were found</returns>
        public static bool ExtractLastIndexFromVariable(string operand, out int result)
        {
            // Index 1 is the second part, e.g. "%MW10:20" yields 20 and "%IW1.3" yields 3.
            return ExtractIndexFromVariable(operand, 1, out result);
        }

        /// <summary>
        /// Gets the last 2 indexes number in an operand
        /// </summary>
        /// <param name="operand">Operand name</param>
        /// <param name="result">Result</param>
        /// <returns>True if indexes number were found</returns>
        public static bool ExtractLastLastIndexFromVariable(string operand, out int result)
        {
            // Index 2 is the third part, e.g. "%IN1.2.3" yields 3.
            return ExtractIndexFromVariable(operand, 2, out result);
        }

        /// <summary>
         /// Gets the indexes number in an operand
         /// </summary>
         /// <param name="operand">Operand name</param>
         /// <param name="indexNumber">Index number searched</param>
         /// <param name="result">Result</param>
         /// <returns>True if indexes number were found</returns>
        public static bool ExtractIndexFromVariable(string operand, int indexNumber, out int result)
        {
            // Null or empty input gives false with result 0.
            if (!string.IsNullOrEmpty(operand))
            {
                // First locate object
                string operandMasque = ItsOperandMask(operand);

                // Remove found mask from editable text
                string reflectedDisplayElement = operand.Remove(0, operandMasque.Length);

                // Split the text
                string[] result2 = reflectedDisplayElement.Split(new[] { ":", "[", "]", "." }, StringSplitOptions.RemoveEmptyEntries);

                // need index
                if (result2.Length > indexNumber
                    && int.TryParse(result2[indexNumber], out result))
                {
                    // Parts are split on ':', '[', ']' and '.' with empty entries dropped; e.g.
                    // "%MW10[%MW2]" after removing "%MW" gives "10" and "%MW2", so index 1 fails
                    // to parse and returns false.
                    return true;
                }
            }

            // Reached when the part is missing or not an integer; result is reset to 0 because
            // TryParse may have written to it.
            result = 0;
            return false;
        }

        /// <summary>
        /// Gets the indexes numberS in an operand
        /// </summary>
        /// <param name="operand">Operand name</param>
        /// <param name="indexesNumbers">Indexes numbers to search</param>
        /// <param name="result">Result</param>
        /// <returns>True if indexes numbers were found</returns>
        public static bool ExtractIndexesFromVariable(string operand, int[] indexesNumbers, out int[] result)
        {
            // The result has one slot per requested position and starts as zeros; a null
            // indexesNumbers throws here.
            result = new int[indexesNumbers.Length];
            if (!string.IsNullOrEmpty(operand))
            {
                // First locate object
                string operandMasque = ItsOperandMask(operand);

                // Remove found mask from editable text
                string reflectedDisplayElement = operand.Remove(0, operandMasque.Length);

                // Split the text
                string[] indexValues = reflectedDisplayElement.Split(new[] { ":", "[", "]", "." }, StringSplitOptions.RemoveEmptyEntries);

                // A requested position past the end of the parts is skipped without clearing
                // allFound, so its slot stays 0 while the method can still return true.
                bool allFound = true;
                for (int i = 0; i < indexesNumbers.Length; i++)
                {
                    if (indexValues.Length > indexesNumbers[i])
                    {
                        int temp;
                        // Parsing is done into a temporary so a failed parse leaves the slot at 0.
                        if (int.TryParse(indexValues[indexesNumbers[i]], out temp))
                        {
                            result[i] = temp;
                        }
                        else
                        {
                            allFound = false;
                        }
                    }
                }

                // True unless some existing part failed to parse; e.g. "%MW5:8" with positions
                // {0,1} gives {5,8} and true.
                return allFound;
            }

            // Empty or null operand returns false with an all-zero result array.
            return false;
        }

        /// <summary>
        /// Indicate whether the address belong to a full categorie of input/output
        /// </summary>
        /// <param name="address">Input/output address</param>
        /// <returns>True if the address belong to a full categorie</returns>
        public static bool IsTheAddressAnIo(string address)
        {
            // Exact, case-sensitive comparison against prefixes, so it expects the output of
            // ItsOperandMask, not a full address; null input throws.
            return address.Equals("%IW") || address.Equals("%QW") || address.Equals("%I") || address.Equals("%Q") || address.Equals("%IWS") || address.Equals("%QWS");
        }

        /// <summary>
        /// Indicate whether the address belong to a full categorie of input/output
        /// </summary>
        /// <param name="address">Input/output address</param>
        /// <returns>True if the address belong to a full categorie</returns>
        public static bool IsTheAddressIoScanner(string address)
        {
            // Compares prefixes only; "%IWNS" counts as IO scanner alongside the four data
            // prefixes. Null input throws.
            return address.Equals("%IN") || address.Equals("%QN") || address.Equals("%IWNS") || address.Equals("%IWN") || address.Equals("%QWN");
        }

        /// <summary>
        /// Indicate whether the address belong to a full categorie of input/output
        /// </summary>
        /// <param name="address">Input/output address</param>
        /// <returns>True if the address belong to a full categorie</returns>
        public static bool IsTheAddressDouble(string address)
        {
            // True for the 32-bit prefixes: double words and floats, memory and constant. Null
            // input throws.
            return address.Equals("%MD") || address.Equals("%MF") || address.Equals("%KD") || address.Equals("%KF");
        }

        /// <summary>
        /// Indicate the limitation following the address
        /// </summary>
        /// <param name="address">Input/output address</param>
        /// <returns>The limitation following the address</returns>
        public static int GetLimitationFollowingAddress(string address)
        {
            // Returns the highest valid index, one below the count constant; MemoryBit is checked
            // before MemoryWord although their patterns never overlap.
            if (MemoryBit.IsMatch(address))
            {
                return PlcObjectLimitationConstants.MemoryBitLimitation - 1;
            }

            if (MemoryDoubleWord.IsMatch(address))
            {
                return PlcObjectLimitationConstants.MemoryDoubleWordLimitation - 1;
            }

            if (MemoryFloatWord.IsMatch(address))
            {
                return PlcObjectLimitationConstants.MemoryFloatLimitation - 1;
            }

            if (MemoryWord.IsMatch(address))
            {
                return PlcObjectLimitationConstants.MemoryWordLimitation - 1;
            }

            if (ConstantDoubleWord.IsMatch(address))
            {
                return PlcObjectLimitationConstants.ConstantDoubleWordLimitation - 1;
            }

            if (ConstantFloatWord.IsMatch(address))
            {
                return PlcObjectLimitationConstants.ConstantFloatLimitation - 1;
            }

            if (ConstantWord.IsMatch(address))
            {
                return PlcObjectLimitationConstants.ConstantWordLimitation - 1;
            }

            if (MessageFunctionBlock.IsMatch(address))
            {
                return PlcObjectLimitationConstants.MessageBlockLimitation - 1;
            }

            // Shift bit register and step counter limits are literal highest indexes, so they are
            // not reduced by one.
            if (ShiftBitRegisterFunctionBlock.IsMatch(address))
            {
                return 15;
            }

            if (StepCounterFunctionBlock.IsMatch(address))
            {
                return 255;
            }

            // The address must be a plain address such as "%S12"; a range or indexed form matches
            // none of these checks.
            if (SystemBit.IsMatch(address))
            {
                return PlcObjectLimitationConstants.SystemBitLimitation - 1;
            }

            if (SystemWord.IsMatch(address))
            {
                return PlcObjectLimitationConstants.SystemWordLimitation - 1;
            }

            // Zero for any unlisted type, which callers cannot tell apart from a real limit of
            // zero.
            return 0;
        }
    }
}
