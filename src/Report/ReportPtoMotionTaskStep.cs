/*
 * Builds one row of a motion task table. It copies the step's number, type, next-step choice,
 * event, delay and PTO identifier, with localized type and next texts. It then looks up the PTO
 * block named by the step through the service locator, and copies motion values from it according
 * to the block's concrete type. Numbers are formatted with the invariant culture, and any value
 * the matched block type lacks stays null.
 */
using System.Globalization;
using CommonServiceLocator;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Motion Step
    /// </summary>
    public class ReportPtoMotionTaskStep : TableListData
    {
        /// <summary>
        /// The step number.
        /// </summary>
        public int Step { get; set; }

        /// <summary>
        /// The type.
        /// </summary>
        public MotionStepTypeEnum Type { get; set; }

        /// <summary>
        /// The position.
        /// </summary>
        public string Position { get; set; }

        /// <summary>
        /// The distance.
        /// </summary>
        public string Distance { get; set; }

        /// <summary>
        /// The velocity.
        /// </summary>
        public string Velocity { get; set; }

        /// <summary>
        /// The acceleration.
        /// </summary>
        public string Acceleration { get; set; }

        /// <summary>
        /// The deceleration.
        /// </summary>
        public string Deceleration { get; set; }

        /// <summary>
        /// The jerk ratio.
        /// </summary>
        public string JerkRatio { get; set; }

        /// <summary>
        /// The next.
        /// </summary>
        public string NextStep { get; set; }

        /// <summary>
        /// The event.
        /// </summary>
        public string Event { get; set; }

        /// <summary>
        /// The delay.
        /// </summary>
        public string Delay { get; set; }

        /// <summary>
        /// The symbol.
        /// </summary>
        public string Symbol { get; set; }

        /// <summary>
        /// The localized type.
        /// </summary>
        public string LocalizedType { get; set; }

        /// <summary>
        /// The next.
        /// </summary>
        public MotionStepNextEnum Next { get; set; }

        /// <summary>
        /// The localized next.
        /// </summary>
        public string LocalizedNext { get; set; }

        /// <summary>
        /// Holds the identifier that is also used below to look up the PTO block.
        /// </summary>
        public string Pto { get; set; }

        /// <summary>
        /// The step is dereferenced directly, so it must not be null.
        /// </summary>
        public ReportPtoMotionTaskStep(MotionStep step)
        {
            Step = step.Step;
            Type = step.Type;
            // The raw enum is kept in Type, and its text from SearchInResources is kept in
            // LocalizedType for display.
            LocalizedType = Type.SearchInResources();
            Next = step.Next;
            LocalizedNext = Next.SearchInResources();
            Event = step.Event;
            Delay = step.Delay;
            Pto = step.Pto;

            // The direct cast lets a null lookup result through, but it throws
            // InvalidCastException if the found object is not a PtoFunctionBlockBase.
            var pto = (PtoFunctionBlockBase)ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().PlcObjects.GetPlcObject(step.Pto, false, true);
            // With no matching block, Symbol and all the motion values stay null, and the row
            // shows only the step's own fields.
            if (pto != null)
            {
                Symbol = pto.Symbol;
                // The chain of "as" tests takes the first type that matches, so a block that fits
                // none of the five types gets only its Symbol.
                var velocityPto = pto as McMoveVelocityPto;
                if (velocityPto != null)
                {
                    // Any direction other than McPositiveDirection negates the velocity: a
                    // velocity of 200 with a negative direction is shown as "-200".
                    Velocity = velocityPto.Direction.Value == Direction.McPositiveDirection ? velocityPto.Velocity.Value.ToString(CultureInfo.InvariantCulture)
                        : (velocityPto.Velocity.Value * -1).ToString(CultureInfo.InvariantCulture);
                    Acceleration = velocityPto.Acceleration.Value.ToString(CultureInfo.InvariantCulture);
                    Deceleration = velocityPto.Deceleration.Value.ToString(CultureInfo.InvariantCulture);
                    JerkRatio = velocityPto.JerkRatio.Value.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    var absolutePto = pto as McMoveAbsolutePto;
                    if (absolutePto != null)
                    {
                        // An absolute move fills Position and leaves Distance null.
                        Position = absolutePto.Position.Value.ToString(CultureInfo.InvariantCulture);
                        Velocity = absolutePto.Velocity.Value.ToString(CultureInfo.InvariantCulture);
                        Acceleration =
                            absolutePto.Acceleration.Value.ToString(CultureInfo.InvariantCulture);
                        Deceleration =
                            absolutePto.Deceleration.Value.ToString(CultureInfo.InvariantCulture);
                        JerkRatio = absolutePto.JerkRatio.Value.ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        var relativePto = pto as McMoveRelativePto;
                        if (relativePto != null)
                        {
                            // A relative move fills Distance and leaves Position null.
                            Distance = relativePto.Distance.Value.ToString(CultureInfo.InvariantCulture);
                            Velocity = relativePto.Velocity.Value.ToString(CultureInfo.InvariantCulture);
                            Acceleration = relativePto.Acceleration.Value.ToString(CultureInfo.InvariantCulture);
                            Deceleration = relativePto.Deceleration.Value.ToString(CultureInfo.InvariantCulture);
                            JerkRatio = relativePto.JerkRatio.Value.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            var haltPto = pto as McHaltPto;
                            if (haltPto != null)
                            {
                                // A halt fills only the deceleration and jerk ratio; its velocity
                                // stays null.
                                Deceleration = haltPto.Deceleration.Value.ToString(CultureInfo.InvariantCulture);
                                JerkRatio = haltPto.JerkRatio.Value.ToString(CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                var setPositionPto = pto as McSetPositionPto;
                                if (setPositionPto != null)
                                {
                                    // A set-position block fills only Position.
                                    Position = setPositionPto.Position.Value.ToString(CultureInfo.InvariantCulture);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
