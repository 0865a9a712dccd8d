using NationalInstruments.Desktop.SystemModel;
using NationalInstruments.MetaDiagram.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_DeviceKind.htm
    /// </summary>
    [ExportKind(typeof(SwitchboxKind))]
    public class SwitchboxKind : DeviceKind
    {
        /// <summary>
        /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_KindName.htm
        /// </summary>
        public static readonly KindName Name = KindName.Get("Mxi.Switchbox", MxiSystemModelNamespaceSchema.ParsableNamespaceName);
    }

    /// <summary>
    /// chmSourceModel.chm::/html/299ca4ca-570e-4490-8b7e-bb63cc4950c8.htm
    /// </summary>
    [ExportKind(typeof(PciMxiModuleKind))]
    public class PciMxiModuleKind : DesktopModuleKind
    {
        /// <summary>
        /// chmSourceModel.chm::/html/a17b1135-89db-4c5a-87f2-f85aa5e5f17f.htm
        /// </summary>
        public static readonly KindName Name = KindName.Get("Mxi.PciMxiModule", MxiSystemModelNamespaceSchema.ParsableNamespaceName);
    }

    /// <summary>
    /// chmSourceModel.chm::/html/299ca4ca-570e-4490-8b7e-bb63cc4950c8.htm
    /// </summary>
    [ExportKind(typeof(PciReconfigurableMxiModuleKind))]
    public class PciReconfigurableMxiModuleKind : PciMxiModuleKind
    {
        /// <summary>
        /// chmSourceModel.chm::/html/a17b1135-89db-4c5a-87f2-f85aa5e5f17f.htm
        /// </summary>
        public static new readonly KindName Name = KindName.Get("Mxi.PciReconfigurableMxiModule", MxiSystemModelNamespaceSchema.ParsableNamespaceName);
    }

    /// <summary>
    /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_PortKind.htm
    /// </summary>
    [ExportKind(typeof(CopperG1X1ConnectorPortKind))]
    public class CopperG1X1ConnectorPortKind : MxiConnectorPortKind
    {
        /// <summary>
        /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_KindName.htm
        /// </summary>
        public static readonly KindName Name = KindName.Get("Mxi.CopperG1X1", MxiSystemModelNamespaceSchema.ParsableNamespaceName);
    }

    /// <summary>
    /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_PortKind.htm
    /// </summary>
    [ExportKind(typeof(CopperG1X4ConnectorPortKind))]
    public class CopperG1X4ConnectorPortKind : MxiConnectorPortKind
    {
        /// <summary>
        /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_KindName.htm
        /// </summary>
        public static readonly KindName Name = KindName.Get("Mxi.CopperG1X4", MxiSystemModelNamespaceSchema.ParsableNamespaceName);
    }

    /// <summary>
    /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_PortKind.htm
    /// </summary>
    [ExportKind(typeof(CopperG1X8ConnectorPortKind))]
    public class CopperG1X8ConnectorPortKind : MxiConnectorPortKind
    {
        /// <summary>
        /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_KindName.htm
        /// </summary>
        public static readonly KindName Name = KindName.Get("Mxi.CopperG1X8", MxiSystemModelNamespaceSchema.ParsableNamespaceName);
    }

    /// <summary>
    /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_PortKind.htm
    /// </summary>
    [ExportKind(typeof(CopperG1X4X8ConnectorPortKind))]
    public class CopperG1X4X8ConnectorPortKind : MxiConnectorPortKind
    {
        /// <summary>
        /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_KindName.htm
        /// </summary>
        public static readonly KindName Name = KindName.Get("Mxi.CopperG1X4X8", MxiSystemModelNamespaceSchema.ParsableNamespaceName);
    }

    /// <summary>
    /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_PortKind.htm
    /// </summary>
    [ExportKind(typeof(CopperG1X16ConnectorPortKind))]
    public class CopperG1X16ConnectorPortKind : MxiConnectorPortKind
    {
        /// <summary>
        /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_KindName.htm
        /// </summary>
        public static readonly KindName Name = KindName.Get("Mxi.CopperG1X16", MxiSystemModelNamespaceSchema.ParsableNamespaceName);
    }

    /// <summary>
    /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_PortKind.htm
    /// </summary>
    [ExportKind(typeof(FiberCX4ConnectorPortKind))]
    public class FiberCX4ConnectorPortKind : MxiConnectorPortKind
    {
        /// <summary>
        /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_KindName.htm
        /// </summary>
        public static readonly KindName Name = KindName.Get("Mxi.FiberCX4", MxiSystemModelNamespaceSchema.ParsableNamespaceName);
    }

    /// <summary>
    /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_PortKind.htm
    /// </summary>
    [ExportKind(typeof(FiberLCDuplexConnectorPortKind))]
    public class FiberLCDuplexConnectorPortKind : MxiConnectorPortKind
    {
        /// <summary>
        /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_KindName.htm
        /// </summary>
        public static readonly KindName Name = KindName.Get("Mxi.FiberLCDuplex", MxiSystemModelNamespaceSchema.ParsableNamespaceName);
    }

    /// <summary>
    /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_PortKind.htm
    /// </summary>
    [ExportKind(typeof(Sff8644ConnectorPortKind))]
    public class Sff8644ConnectorPortKind : ReconfigurableMxiConnectorPortKind
    {
        /// <summary>
        /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_KindName.htm
        /// </summary>
        public static readonly KindName Name = KindName.Get("Mxi.Sff8644", MxiSystemModelNamespaceSchema.ParsableNamespaceName);
    }

    /// <summary>
    /// Mxi.ReconfigurableBankKind
    /// </summary>
    [ExportKind(typeof(ReconfigurableMxiBankKind))]
    public class ReconfigurableMxiBankKind : ProcessKind
    {
        /// <summary>
        /// chmSourceModel.chm::/html/T_NationalInstruments_SourceModel_KindName.htm
        /// </summary>
        public static readonly KindName Name = KindName.Get("Mxi.ReconfigurableBank", MxiSystemModelNamespaceSchema.ParsableNamespaceName);
    }
}
