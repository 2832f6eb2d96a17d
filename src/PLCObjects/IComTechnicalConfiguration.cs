/*
 * Per-device upper limits on communication blocks, one count per kind, filled from a catalog
 * Device through Parse.
 */
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    public interface IComTechnicalConfiguration
    {
        /// <summary>
        /// Each limit is a plain int with both get and set, so a caller can overwrite a parsed
        /// value afterwards.
        /// </summary>
        int ReadVarBasicMax
        {
            get;
            set;
        }

        int WriteVarBasicMax
        {
            get;
            set;
        }

        int WriteReadVarBasicMax
        {
            get;
            set;
        }

        int SendRecvMsgBasicMax
        {
            get;
            set;
        }

        int SendRecvSmsMax
        {
            get;
            set;
        }

        void Parse(Device deviceSource);
    }
}
