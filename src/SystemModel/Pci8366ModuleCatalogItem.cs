using NationalInstruments.MetaDiagram.SourceModel;
using NationalInstruments.Mxi.SystemDesign.Resources;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;
using System.ComponentModel.Composition;
using System.Xml.Linq;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// Catalog item with static settings for PCI-8366 module
    /// </summary>
    [ExportItemToCatalog(typeof(Pci8366ModuleCatalogItem))]
    [WithHardwareIdentifierMetadata("National Instruments", MxiDevicesConstants.NiPci8366DiscoveryName)]
    [WithContextHelpMetadata(ContextHelpDomain, "Model")]
    public class Pci8366ModuleCatalogItem : ICatalogItemExport<PciMxiModuleKind>
    {
        /// <summary>The local name of this catalog item</summary>
        private const string LocalName = "Pci8366";

        /// <summary>The context help domain of this catalog item</summary>
        private const string ContextHelpDomain = "PCI-8366";

        /// <summary>The XML namespace qualified name of this catalog item</summary>
        public static readonly XName Name = XName.Get(LocalName, MxiSystemModelNamespaceSchema.ParsableNamespaceName);

        /// <summary>
        /// chmSourceModel.chm::/html/M_NationalInstruments_SourceModel_ICatalogItemExport_Build_1.htm
        /// </summary>
        public void Build(ICatalogItemBuilder builder)
        {
            // Same layout as the PCI-8361 but with a fiber LC duplex connector at downstream port
            // index 0.
            var mxiPortConfigurationData = new[] { new DownstreamMxiConnectorConfigurationData(FiberLCDuplexConnectorCatalogItem.Name, 0) };
            // The localized model name passed here is stored on the module and is read-only as a
            // hardware alias in the helper.
            MxiDeviceBuilderHelper.BuildPciDevice(builder, PciMxiModuleKind.Name, LocalName, LocalizedStrings.NIPci8366, mxiPortConfigurationData);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Pci8366ModuleCatalogItem"/> class.
        /// </summary>
        public Pci8366ModuleCatalogItem() { }
    }
}
