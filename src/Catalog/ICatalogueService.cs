namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    /// <summary>
    /// The device catalogue, handed in by the host through the service locator.
    /// </summary>
    public interface ICatalogueService
    {
        /// <summary>
        /// The catalogue entry of an I/O scanner device type, or null when the catalogue has
        /// none. The entry is read dynamically by name (DelayBetweenInitReq,
        /// NbRetriesOnExcepInitReq, as text).
        /// </summary>
        object GetIoScannerDeviceFromDeviceTypeId(int deviceTypeId);
    }
}
