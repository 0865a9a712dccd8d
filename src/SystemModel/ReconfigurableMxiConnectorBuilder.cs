/*
 * Instantiates a reconfigurable MXI connector under a parent process. The connector's direction
 * picks the downstream or upstream Sff8644 catalog item. Its width, offset and display name are
 * then written onto the new instance, which is returned.
 */
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// Creates connectors for reconfigurable MXI devices
    /// </summary>
    public static class ReconfigurableMxiConnectorBuilder
    {
        /// <summary>
        /// Creates a connector instance
        /// </summary>
        public static IProcess BuildConnector<T>(T helper, ConnectorConfiguration connector, IProcess parent)
            where T : IPropertyValueSetter, ICatalogItemInstantiator
        {
            // Any direction other than Downstream selects the upstream item.
            var name = connector.Direction == ConnectorDirection.Downstream ?
                Sff8644MxiDownstreamConnectorCatalogItem.Name :
                Sff8644MxiUpstreamConnectorCatalogItem.Name;

            var portInstance = helper.Instantiate(name, parent);

            helper.SetValue(portInstance, MxiSymbols.AvailableLinkWidth, connector.Width);
            helper.SetValue(portInstance, MxiSymbols.LinkOffset, connector.Offset);
            helper.SetValue(portInstance, Symbols.AliasName, connector.DisplayName);
            return portInstance;
        }
    }
}
