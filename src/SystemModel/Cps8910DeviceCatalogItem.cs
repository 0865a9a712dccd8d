using System.Linq;
using System.Xml.Linq;
using NationalInstruments.Mxi.SystemDesign.Resources;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// Catalog item with static settings for the CPS-8910 switch box.
    /// </summary>
    [ExportItemToCatalog(typeof(Cps8910DeviceCatalogItem))]
    [WithHardwareIdentifierMetadata("National Instruments", MxiDevicesConstants.NiCps8910DiscoveryName)]
    public class Cps8910DeviceCatalogItem : ICatalogItemExport<SwitchboxKind>
    {
        /// <summary>The local name of this catalog item</summary>
        private const string LocalName = "Cps8910";

        /// <summary>The XML namespace qualified name of this catalog item</summary>
        public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

        /// <summary>
        /// ICatalogItemExport.Build
        /// </summary>
        public void Build(ICatalogItemBuilder builder)
        {
            var moduleHighLevelHelper = builder.GetHighLevelHelper<IModuleHighLevelHelper>();
            var device = moduleHighLevelHelper.CreateRoot(SwitchboxKind.Name, LocalizedStrings.MxiSwitchboxAliasName, LocalName);
            builder.SetValue(device, Symbols.ModelName, LocalizedStrings.NICps8910);

            // One upstream x4 copper port, then six downstream x1 copper ports at indices 0 to 5.
            var mxiPortConfigurationData = new UpstreamMxiConnectorConfigurationData(CopperG1X4ConnectorCatalogItem.Name)
                .ToEnumerable<MxiConnectorConfigurationData>()
                .Concat(DownstreamMxiConnectorConfigurationData.ConstructMultiple(CopperG1X1ConnectorCatalogItem.Name, 6));
            var mxiPorts = builder.GetHighLevelHelper<IMxiConnectorHighLevelHelper>().CreateMxiPorts(mxiPortConfigurationData);
            foreach (var connector in mxiPorts)
                moduleHighLevelHelper.AddConnector(device, connector);
        }
    }
}
