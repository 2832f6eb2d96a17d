/*
 * Holds the report data for one pulse generator channel, with every setting already formatted as
 * text and its inputs and outputs kept as PtoIo entries in two sets. PtoType selects which
 * settings GetGeneralProperties emits: PLS, PTO, PWM and FREQGEN each get their own fixed list of
 * key/value rows, and any other type gets none. Properties outside the list for the current type
 * are kept but not emitted by that method.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportPulseGeneratorData : TableListData 
    {
        /// <summary>
        /// One input or output line of the generator, with its name, address and type as text.
        /// </summary>
        public class PtoIo : TableListData
        {
            public string Name { get; set; }

            public string Address { get; set; }

            public string Type { get; set; }
        }

        public PtoTypeEnum PtoType { get; set; }

        public string IsConfigured { get; set; }
        
        public string IsUsed { get; set; }

        public string Address { get; set; }

        public string Type { get; set; }

        public string DoubleWord { get; set; }

        public string TimeBase { get; set; }

        public string Preset { get; set; }

        public string Frequence { get; set; }

        public string OutputMode { get; set; }

        public string Output { get; set; }

        public string MaximumVelocity { get; set; }

        public string MaximumAcceleration { get; set; }

        public string StartVelocity { get; set; }

        public string StopVelocity { get; set; }

        public string FastStopDeceleration { get; set; }

        public string MaximumDeceleration { get; set; }

        public string HomingEnable { get; set; }

        public string SoftwareLimit { get; set; }

        public string BacklashCompensation { get; set; }

        /// <summary>
        /// Stored in a HashSet, so a PtoIo that the set judges equal to one already present is kept
        /// only once.
        /// </summary>
        public HashSet<PtoIo> Inputs { get; set; }

        public HashSet<PtoIo> Outputs { get; set; }

        /// <summary>
        /// Both sets start empty so callers can add to them without a null check; the public
        /// setters can still replace them.
        /// </summary>
        public ReportPulseGeneratorData()
        {
            Inputs = new HashSet<PtoIo>();
            Outputs = new HashSet<PtoIo>();
        }

        public IEnumerable<TableListData> GetGeneralProperties()
        {
            switch (PtoType)
            {
                // PLS lists type, output, double word, time base and preset, in that order.
                case PtoTypeEnum.PLS:
                    return new List<TableListData>
                    {
                        new KeyValueData(LocalizationResources.Type, Type),
                        new KeyValueData(LocalizationResources.lblOutput, Output),
                        new KeyValueData(LocalizationResources.lblDoubleWord, DoubleWord),
                        new KeyValueData(LocalizationResources.lblTimeBase, TimeBase),
                        new KeyValueData(LocalizationResources.lblPreset, Preset)
                    };

                // PTO omits Output and Preset and instead lists output mode, backlash compensation
                // and motion limits. The list is built in steps so the software limit row can be
                // left out.
                case PtoTypeEnum.PTO:
                    var result = new List<TableListData>()
                    {
                        new KeyValueData(LocalizationResources.Type, Type),
                        new KeyValueData(LocalizationResources.lblPtoOutputMode, OutputMode),
                        new KeyValueData(LocalizationResources.BacklashCompensationLabel, BacklashCompensation),
                    };

                    // The software limit row appears only when SoftwareLimit has text, placed
                    // between backlash compensation and the velocity rows. For example, a null
                    // value gives nine rows instead of ten.
                    if (!string.IsNullOrEmpty(SoftwareLimit))
                    {
                        result.Add(new KeyValueData(LocalizationResources.PtoSoftwareLimits, SoftwareLimit));
                    }

                    result.AddRange(new[]
                    {
                        new KeyValueData(LocalizationResources.PtoMaxVelocityLabel, MaximumVelocity),
                        new KeyValueData(LocalizationResources.PtoStartVelocityLabel, StartVelocity),
                        new KeyValueData(LocalizationResources.PtoStopVelocityLabel, StopVelocity),
                        new KeyValueData(LocalizationResources.PtoMaxAccelerationToolTip, MaximumAcceleration),
                        new KeyValueData(LocalizationResources.PtoFastStopDecelerationToolTip, FastStopDeceleration),
                        new KeyValueData(LocalizationResources.PtoMaxDecelerationToolTip, MaximumDeceleration),
                    });
                    return result;

                // PWM has the same rows as PLS, minus the double word row.
                case PtoTypeEnum.PWM:
                    return new List<TableListData>
                    {
                        new KeyValueData(LocalizationResources.Type, Type),
                        new KeyValueData(LocalizationResources.lblOutput, Output),
                        new KeyValueData(LocalizationResources.lblTimeBase, TimeBase),
                        new KeyValueData(LocalizationResources.lblPreset, Preset)
                    };

                // FREQGEN reports only type, output and signal frequency.
                case PtoTypeEnum.FREQGEN:
                    return new List<TableListData>
                    {
                        new KeyValueData(LocalizationResources.Type, Type),
                        new KeyValueData(LocalizationResources.lblOutput, Output),
                        new KeyValueData(LocalizationResources.headerSignalFrequency, Frequence)
                    };
                // Any other PtoType returns an empty array, not null, so callers can enumerate the
                // result directly.
                default:
                    return new KeyValueData[0];
            }
        }
    }
}
