/*
 * Per-device maximum counts for pulse-train-output motion blocks, one settable int per block kind.
 * They are filled from a catalog Device through Parse, in the same shape as
 * IComTechnicalConfiguration.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

    public interface IPtoTechnicalConfiguration
    {
        int McPowerPtoMax { get; set; }

        int McMoveVelPtoMax { get; set; }

        int McMoveRelPtoMax { get; set; }

        int McMoveAbsPtoMax { get; set; }

        int McHomePtoMax { get; set; }

        int McSetPosPtoMax { get; set; }

        int McStopPtoMax { get; set; }

        int McHaltPtoMax { get; set; }

        int McReadActVelPtoMax { get; set; }

        int McReadActPosPtoMax { get; set; }

        int McReadStsPtoMax { get; set; }

        int McReadMotionStatePtoMax { get; set; }

        int McReadAxisErrorPtoMax { get; set; }

        int McResetPtoMax { get; set; }

        int McTouchProbePtoMax { get; set; }

        int McAbortTriggerPtoMax { get; set; }

        int McReadParPtoMax { get; set; }

        int McWriteParPtoMax { get; set; }

        int MotionTaskTableMax { get; set; }

        int McMotionTaskPtoMax { get; set; }

        /// <summary>
        /// Parse is the only method; all twenty limits are plain get/set ints, so their values can
        /// still be changed after parsing.
        /// </summary>
        void Parse(Device deviceSource);
    }
}
