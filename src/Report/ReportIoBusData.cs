/*
 * Holds the I/O bus power figures for the controller and for an expander, each at 5 V and 24 V,
 * and derives used and available percentages from them. The capacity and consumption values are
 * set from outside, and the percentage properties are recomputed on every read.
 * GetIoBusSummaryConsumption turns the raw numbers into two table rows, consumed and supplied.
 */
using System.Collections.Generic;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportIoBusData : TableListData
    {
        public int Power5VCapacities { get; set; }

        public int Power24VCapacities { get; set; }

        public int Power5VTotalConsumption { get; set; }

        public int Power24VTotalConsumption { get; set; }

        public int ExpanderPower5VCapacities { get; set; }

        public int ExpanderPower24VCapacities { get; set; }

        public int ExpanderPower5VTotalConsumption { get; set; }

        public int ExpanderPower24VTotalConsumption { get; set; }

        /// <summary>
        /// An expander counts as present only when it supplies capacity at 5 V or 24 V; consumption
        /// values alone do not make it available.
        /// </summary>
        public bool IsExpanderAvailable
        {
            get { return ExpanderPower24VCapacities > 0 || ExpanderPower5VCapacities > 0; }
        }

        public int Power5VAvailablePercent
        {
            // Derived from the used percentage, so it goes negative when consumption exceeds
            // capacity; for example, 120 percent used gives -20.
            get { return 100 - Power5VUsedPercent; }
        }

        public int Power5VUsedPercent
        {
            // Integer division truncates: 250 consumed of 700 gives 25000 / 700 = 35, not 35.7. A
            // zero capacity yields 0 instead of dividing by zero.
            get { return Power5VCapacities == 0 ? 0 : (Power5VTotalConsumption * 100 / Power5VCapacities); }
        }

        public int Power24VAvailablePercent
        {
            get { return 100 - Power24VUsedPercent; }
        }

        public int Power24VUsedPercent
        {
            get { return Power24VCapacities == 0 ? 0 : (Power24VTotalConsumption * 100 / Power24VCapacities); }
        }

        public int ExpanderPower5VAvailablePercent
        {
            get { return 100 - ExpanderPower5VUsedPercent; }
        }

        /// <summary>
        /// Same truncating formula and zero-capacity rule as the controller rails, applied to the
        /// expander's 5 V values.
        /// </summary>
        public int ExpanderPower5VUsedPercent
        {
            get { return ExpanderPower5VCapacities == 0 ? 0 : (ExpanderPower5VTotalConsumption * 100 / ExpanderPower5VCapacities); }
        }

        public int ExpanderPower24VAvailablePercent
        {
            get { return  100 - ExpanderPower24VUsedPercent; }
        }

        /// <summary>
        /// Same rule for the expander's 24 V values; for example, 90 consumed of 200 gives 45.
        /// </summary>
        public int ExpanderPower24VUsedPercent
        {
            get { return ExpanderPower24VCapacities == 0 ? 0 : (ExpanderPower24VTotalConsumption * 100 / ExpanderPower24VCapacities); }
        }

        public IEnumerable<IoBusConsumptionItem> GetIoBusSummaryConsumption()
        {
            // Row order is fixed, with consumption first and then capacities. Numbers are
            // formatted with the invariant culture, so the text does not depend on the current
            // culture.
            return new[]
            {
                new IoBusConsumptionItem {
                    Name = LocalizationResources.UsedAmpsHeader,
                    Plc5V = Power5VTotalConsumption.ToString(CultureInfo.InvariantCulture),
                    Plc24V = Power24VTotalConsumption.ToString(CultureInfo.InvariantCulture),
                    Expander5V = ExpanderPower5VTotalConsumption.ToString(CultureInfo.InvariantCulture),
                    Expander24V = ExpanderPower24VTotalConsumption.ToString(CultureInfo.InvariantCulture)
                },
                new IoBusConsumptionItem {
                    Name = LocalizationResources.SuppliedAmpsHeader, 
                    Plc5V = Power5VCapacities.ToString(CultureInfo.InvariantCulture),
                    Plc24V = Power24VCapacities.ToString(CultureInfo.InvariantCulture),
                    Expander5V = ExpanderPower5VCapacities.ToString(CultureInfo.InvariantCulture),
                    Expander24V = ExpanderPower24VCapacities.ToString(CultureInfo.InvariantCulture)
                },
            };
        }

        /// <summary>
        /// One table row: Name labels the row, and the other four columns hold the controller and
        /// expander values at each voltage, already as text.
        /// </summary>
        public class IoBusConsumptionItem : TableListData
        {
            public string Name { get; set; }

            public string Plc5V { get; set; }

            public string Plc24V { get; set; }

            public string Expander5V { get; set; }

            public string Expander24V { get; set; }
        }
    }
}
