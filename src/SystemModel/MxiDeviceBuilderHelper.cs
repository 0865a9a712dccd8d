/*
 * Builds a PCI MXI module catalog item. It creates a root module with a read-only hardware alias
 * and a model name, then adds a desktop slot connector. It then adds one connector for each entry
 * of the supplied MXI port configuration data, created by the MXI connector helper and attached in
 * the order returned.
 */
using NationalInstruments.Desktop.SystemModel;
using NationalInstruments.Mxi.SystemDesign.Resources;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;
using System.Collections.Generic;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// Static helper class for generating PCI/PXI device catalog items.
    /// </summary>
    internal static class MxiDeviceBuilderHelper
    {
        /// <summary>
        /// Builds a PCI MXI device with the given MXI ports.
        /// </summary>
        internal static void BuildPciDevice(ICatalogItemBuilder builder, KindName kindName, string catalogItemName, string modelName,
            IEnumerable<MxiConnectorConfigurationData> mxiPortConfigurationData)
        {
            var moduleHighLevelHelper = builder.GetHighLevelHelper<IModuleHighLevelHelper>();
            var module = moduleHighLevelHelper.CreateRoot(kindName, LocalizedStrings.PciMxiAliasName, catalogItemName);
            builder.SetValue(module, DiscoverySymbols.IsHardwareAliasReadOnly, true);
            builder.SetValue(module, Symbols.ModelName, modelName);

            moduleHighLevelHelper.AddModuleConnector(module, new DesktopSlotConnectorInfo());

            var mxiConnectorHighLevelHelper = builder.GetHighLevelHelper<IMxiConnectorHighLevelHelper>();
            // Each configuration entry becomes a connector here; for example, the PCI-8361 passes
            // a single downstream CopperG1X1 entry at index 0.
            var mxiPorts = mxiConnectorHighLevelHelper.CreateMxiPorts(mxiPortConfigurationData);

            foreach (var connector in mxiPorts)
                moduleHighLevelHelper.AddConnector(module, connector);
        }
    }
}
