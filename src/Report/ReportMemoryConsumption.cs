/*
 * Plain set of memory usage figures for the report: program lines, fast data memory, program and
 * object data sizes, display size and metadata sizes. It has no logic of its own. MetadataExceeds
 * is stored rather than derived, so it does not follow MetadataUsed and MetadataAvailable by
 * itself.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportMemoryConsumption : TableListData
    {
        public int ProgramLinesUsed { get; set; }
        public int ProgramLinesAvailable { get; set; }

        public int FastProgramData { get; set; }
        public int FastConfigurationSystemData { get; set; }
        public int FastDataMemoryAvailable { get; set; }
        
        public uint ProgramData { get; set; }

        public long ObjectsConfiguration { get; set; }

        public uint SimpleObjects { get; set; }

        public uint Display { get; set; }

        public uint MetadataMandatory { get; set; }

        public uint MetadataAvailable { get; set; }

        public bool MetadataExceeds { get; set; }

        public uint MetadataUsed { get; set; }

        public uint DataMemoryAvailable { get; set; }
    }
}
