/*
 * Holds a table of motion steps for PTO function blocks, with a probe-window flag and first and
 * last position limits kept as strings. The project can copy, compare, track changes on and
 * dispose the table. A new table starts with sixteen default steps numbered 1 to 16. Load and
 * LoadConfiguration replace that list with clones of another table's steps, and Clone builds a
 * separate table the same way plus a deep copy of its usages. Dirty checks and cleaning go from
 * the table down into each step. On dispose, the table finds each step's PTO block in the current
 * project and removes from it the usage text built from this table's Index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    [Serializable]
    public class MotionTaskTable : BasePlcObject, IMonitorableObject2, ICopyableFunctionBlock
    {
        /// <summary>
        /// Number of steps the constructor creates. Load and LoadConfiguration do not enforce it,
        /// so a copied table takes the source's step count.
        /// </summary>
        private const int StepCountMax = 16;
        /// <summary>
        /// The defaults are the string forms of Int32.MinValue and Int32.MaxValue.
        /// IsConfigurationByDefault compares against these exact strings, so the same number
        /// written another way, such as "+2147483647", does not count as default.
        /// </summary>
        private const string FirstPositionDefaultValue = "-2147483648";
        private const string LastPositionDefaultValue = "2147483647";

        #region IsConfigured

        private bool _isConfigured;

        /// <summary>
        /// Raises the IsConfigured change notification only when the value actually changes, so
        /// setting true twice raises it once. CanBeMonitored and IsConsideredAsConstant are both
        /// derived from this flag.
        /// </summary>
        public bool IsConfigured
        {
            get
            {
                return _isConfigured;
            }
            set
            {
                if (_isConfigured != value)
                {
                    _isConfigured = value;
                    RaisePropertyChanged("IsConfigured");
                }
            }
        }

        #endregion

        public List<MotionStep> MotionSteps { get; set; }
        public bool ProbeEventWindowOnly { get; set; }
        public string FirstPosition { get; set; }
        public string LastPosition { get; set; }

        public MotionTaskTable()
        {
            this.FirstPosition = FirstPositionDefaultValue;
            this.LastPosition = LastPositionDefaultValue;

            this.MotionSteps = new List<MotionStep>();
            // Builds steps 1 to 16 (Step = i + 1), each with type None, next Done and delay "0".
            // No Pto is set, so every fresh step passes MotionStep.IsDefault.
            for (int i = 0; i < StepCountMax; i++)
            {
                if (this.MotionSteps.Count <= StepCountMax)
                {
                    this.MotionSteps.Add(new MotionStep()
                    {
                        Step = i + 1,
                        Type = MotionStepTypeEnum.None,
                        Next = MotionStepNextEnum.Done,
                        Delay = "0"
                    });
                }
            }
        }

        /// <summary>
        /// Initial method for Clean.
        /// </summary>
        public override void SetDeepClean()
        {
            this.SetClean();

            // Iterates over a snapshot array of the list rather than the live list itself.
            foreach (MotionStep motionStep in this.MotionSteps.ToArray())
            {
                motionStep.SetDeepClean();
            }
        }

        /// <summary>
        /// Initial method to check dirty property.
        /// </summary>
        public override bool IsDeepDirty()
        {
            // True when the table's own Dirty flag is set or any step reports dirty. With an empty
            // step list, only the table's flag counts.
            return this.Dirty || MotionSteps.Any(a => a.IsDeepDirty());
        }

        public override bool IsLocalDeepDirty()
        {
            return this.LocalDirty || MotionSteps.Any(a => a.IsLocalDeepDirty());
        }

        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();

            foreach (var step in MotionSteps)
            {
                step.SetLocalDeepClean();
            }
        }

        /// <summary>
        /// Goes through SpecificLoad, so both the base data and the step configuration are copied.
        /// A source that is not a MotionTaskTable is ignored and nothing changes.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            this.SpecificLoad(source);
        }

        private void SpecificLoad(BaseEntity source)
        {
            var src = source as MotionTaskTable;
            {
                if (src != null)
                {
                    base.Load(src);
                    LoadConfiguration(src);
                }
            }
        }

        /// <summary>
        /// Initial method to Load.
        /// </summary>
        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            // Copies only the base object data through base.Load. Unlike Load, it leaves the
            // steps, positions, probe flag and IsConfigured as they are.
            base.Load(metadatas);
        }

        public override bool IsConfigurationByDefault()
        {
            // Example: a table straight from the constructor returns true, but setting Pto on step
            // 3 or setting LastPosition to "1000" makes it false. ProbeEventWindowOnly and the
            // steps' Type, Next and Delay are not compared.
            return this.FirstPosition == FirstPositionDefaultValue && this.LastPosition == LastPositionDefaultValue && this.MotionSteps.All(step => step.IsDefault());
        }

        /// <summary>
        /// Reset the runtime values
        /// </summary>
        public void ResetRuntimeValues(string param = null)
        {
        }
        
        #region IMonitorableObject
        public bool CanBeMonitored
        {
            // A configured table cannot be monitored and is then treated as a constant.
            get { return !IsConfigured; }
        }

        public bool IsConsideredAsConstant
        {
            get { return !CanBeMonitored; }
        }

        #endregion

        #region IFunctionBlockConfigurable
        /// <summary>
        /// Replaces the step list rather than merging into it: after copying from a source with 5
        /// steps, this table has 5 steps, not 16. Input that is not a MotionTaskTable is ignored.
        /// </summary>
        public void LoadConfiguration(BasePlcObject functionBlock)
        {
            var motionTableTable2Copy = functionBlock as MotionTaskTable;
            if (motionTableTable2Copy != null)
            {
                //Load configuration
                this.MotionSteps.Clear();
                // The source's steps are cloned, so each table holds its own MotionStep instances.
                this.MotionSteps.AddRange(motionTableTable2Copy.MotionSteps.Select(ms => (MotionStep)ms.Clone()).ToList());
                this.ProbeEventWindowOnly = motionTableTable2Copy.ProbeEventWindowOnly;
                this.FirstPosition = motionTableTable2Copy.FirstPosition;
                this.LastPosition = motionTableTable2Copy.LastPosition;
                // Assigned through the property, so a real change here raises the IsConfigured
                // notification.
                this.IsConfigured = motionTableTable2Copy.IsConfigured;
            }
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// Object Cloner.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public override object Clone()
        {
            // The object initializer runs the constructor first, which adds 16 default steps.
            // Those are cleared below before this table's steps are cloned in, so the clone ends
            // with the same step count as this table.
            var cloned = new MotionTaskTable
            {
                Address = this.Address,
                Comment = this.Comment,
                Symbol = this.Symbol,
                Index = this.Index,
                ProbeEventWindowOnly = this.ProbeEventWindowOnly,
                FirstPosition = this.FirstPosition,
                LastPosition = this.LastPosition,
                IsConfigured = this.IsConfigured
            };
            cloned.MotionSteps.Clear();
            foreach (var ms in this.MotionSteps)
            {
                cloned.MotionSteps.Add((MotionStep)ms.Clone());
            }

            // Usages are deep-copied and added one at a time through AddUsage, so the clone shares
            // no usage objects with this table.
            foreach (var item in DeepCopyHelper.DeepCopy(this.Usages))
            {
                cloned.AddUsage(item);
            }

            // Clears the clone's dirty state after all the copying above, so it starts out clean.
            cloned.SetClean();
            return cloned;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Goes through this table's steps only, and removes from each matched pulse output the
            // usage text built from this table's index.
            {
                foreach (var motionStep in MotionSteps)
                {
                    // Collects the PTO function blocks of the project currently held by
                    // SoMachineBasicContext.Instance.
                    var ptos = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.FunctionBlocks.Where(fb => fb is PtoFunctionBlockBase).Cast<PtoFunctionBlockBase>();
                    {
                        // Uses the first block whose Address equals the step's Pto string. Steps
                        // whose Pto matches no block are skipped.
                        var pto = ptos.FirstOrDefault(fb => fb.Address.Equals(motionStep.Pto));
                        if (pto != null)
                        {
                            pto.RemoveUsage(string.Format(LocalizationResources.MotionTaskStepUsage, Index));
                        }
                    }
                }
            }
            base.Dispose(disposing);
        }
    }
}
