/*
 * Builds the internal catalog item for a reconfigurable PCI MXI module. The item is a root module
 * whose connectors come from two reconfigurable bank configurations. The MXI connector helper
 * creates them, and they are attached in the order returned.
 */
using NationalInstruments.Mxi.SystemDesign.Resources;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;
using System.ComponentModel.Composition;
using System.Xml.Linq;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// Catalog item with static settings for reconfigurable MXI module
    /// </summary>
    [ExportItemToCatalog(typeof(Sff8644MxiModuleCatalogItem), AccessModifier = CatalogAccessModifier.Internal)]
    public class Sff8644MxiModuleCatalogItem : ICatalogItemExport<PciReconfigurableMxiModuleKind>
    {
        /// <summary>The local name of this catalog item</summary>
        private const string LocalName = "Sff8644";

        /// <summary>The XML namespace qualified name of this catalog item</summary>
        public static readonly XName Name = XName.Get(LocalName, MxiSystemModelNamespaceSchema.ParsableNamespaceName);

        /// <summary>
        /// ICatalogItemExport.Build
        /// </summary>
        public void Build(ICatalogItemBuilder builder)
        {
            var moduleHighLevelHelper = builder.GetHighLevelHelper<IModuleHighLevelHelper>();
            // Unlike BuildPciDevice, this sets no slot connector, model name or read-only alias
            // flag.
            var module = moduleHighLevelHelper.CreateRoot(PciReconfigurableMxiModuleKind.Name, LocalizedStrings.PciMxiAliasName, LocalName);

            var mxiConnectorHighLevelHelper = builder.GetHighLevelHelper<IMxiConnectorHighLevelHelper>();
            // This yields Bank1, which supports upstream, and Bank2, which does not; both have the
            // standard link width of 4 and support downstream.
            var mxiPortConfigurationData = ReconfigurableMxiBankConfigurationData.ConstructMultiple(2, true);
            var mxiPorts = mxiConnectorHighLevelHelper.CreateMxiPorts(mxiPortConfigurationData);
            foreach (var connector in mxiPorts)
                moduleHighLevelHelper.AddConnector(module, connector);
        }
    }
}
