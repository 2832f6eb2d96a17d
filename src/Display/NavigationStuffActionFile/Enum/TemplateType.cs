/*
 * Page template kinds, numbered implicitly in declaration order: 43 members from EmptyPage = 0 to
 * CtrlTableMono = 42.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum TemplateType
    {
        EmptyPage,
        EmptyTemplate,
        Menu,
        Monitor,
        CtrlTable,
        BarGraph,
        VuMeter,
        HomePage,
        SetupAppPage,
        CtrlInfosPage,
        DisplaySetupPage,
        MonitorSetupPage,
        CtrlSetupPage,
        CtrlStatePage,
        CtrlStatusPage,
        AlarmMenuPage,
        SerialConfPage,
        EthConfPage,
        InfoPage,
        SelectObjTypePage,
        SelectMemoryAddressPage,
        SelectIOAddressPage,
        AlarmVizuPage,
        AlarmHistoryPage,
        AlarmResetPage,
        ContrastPage,
        StandByPage,
        TransfertInfoPage,
        LanguagePage,
        ConfirmationPage,
        DateTimePage,
        PwdPage,
        EditParamPage,
        EditWordDecPage,
        EditWordHexPage,
        EditDWordDecPage,
        EditDWordHexPage,
        EditIPPage,
        EditStrPage,
        EditIOBitPage,
        EditMemBitPage,
        /// <summary>
        /// DoubleBarGraph (41) and CtrlTableMono (42) come after the edit pages, not beside
        /// BarGraph (5) and CtrlTable (4). Moving them earlier would renumber every member after
        /// the new position.
        /// </summary>
        DoubleBarGraph,
        CtrlTableMono
    }
}
