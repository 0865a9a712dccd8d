using NationalInstruments.MetaDiagram.SourceModel;
using NationalInstruments.Mxi.SystemDesign.Resources;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;
using System.ComponentModel.Composition;
using System.Xml.Linq;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// Catalog item with static settings for PCI-8361 module
    /// </summary>
    [ExportItemToCatalog(typeof(Pci8361ModuleCatalogItem))]
    [WithHardwareIdentifierMetadata("National Instruments", MxiDevicesConstants.NiPci8361DiscoveryName)]
    [WithContextHelpMetadata(ContextHelpDomain, "Model")]
    public class Pci8361ModuleCatalogItem : ICatalogItemExport<PciMxiModuleKind>
    {
        /// <summary>The local name of this catalog item</summary>
        private const string LocalName = "Pci8361";

        /// <summary>The context help domain of this catalog item</summary>
        private const string ContextHelpDomain = "PCI-8361";

        /// <summary>The XML namespace qualified name of this catalog item</summary>
        public static readonly XName Name = XName.Get(LocalName, MxiSystemModelNamespaceSchema.ParsableNamespaceName);

        /// <summary>
        /// chmSourceModel.chm::/html/M_NationalInstruments_SourceModel_ICatalogItemExport_Build_1.htm
        /// </summary>
        public void Build(ICatalogItemBuilder builder)
        {
            // One downstream copper connector at port index 0; the card has no upstream MXI port.
            var mxiPortConfigurationData = new[] { new DownstreamMxiConnectorConfigurationData(CopperG1X1ConnectorCatalogItem.Name, 0) };
            // Shares the PCI card layout with the PCI-8366, so the only differences between the
            // two are the connector type and model name.
            MxiDeviceBuilderHelper.BuildPciDevice(builder, PciMxiModuleKind.Name, LocalName, LocalizedStrings.NIPci8361, mxiPortConfigurationData);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Pci8361ModuleCatalogItem"/> class.
        /// </summary>
        public Pci8361ModuleCatalogItem() { }
    }
}
