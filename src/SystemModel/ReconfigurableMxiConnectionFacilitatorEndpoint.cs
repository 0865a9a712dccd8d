using System.Linq;
using NationalInstruments.Core;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// Facilitates a reconfigurable MXI connector to or from another reconfigurable MXI port.
    /// </summary>
    internal class ReconfigurableMxiConnectionFacilitatorEndpoint : ConnectionFacilitatorEndpoint
    {
        /// <summary>
        /// The details about how this connector should be configured.
        /// </summary>
        public ConnectorConfiguration Configuration { get; }

        private MxiBankConfigurator Configurator { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReconfigurableMxiConnectionFacilitatorEndpoint"/> class from an existing port.
        /// </summary>
        public ReconfigurableMxiConnectionFacilitatorEndpoint(IPort connectorPort)
            : base(connectorPort)
        {
            var connector = connectorPort.Parent;
            var bank = connector.Parent;
            // Finds the configurator whose bank is this connector's parent; the port must sit on
            // connector, bank, device in that order.
            Configurator = MxiDeviceConnectorConfigurator.GetFor(bank.Parent).BankConfigurators.FirstOrDefault(configurator => configurator.BankContent == bank);

            Log.Assert(2894202765u, Configurator != null, "Port should be on a bank with a configurator.");

            // Direction, width and offset come from the connector, and the bank width from the bank,
            // in this order of constructor arguments.
            var connectorDirection = connector.GetValue(Symbols.ConnectorDirection);
            var connectorWidth = connector.GetValue(MxiSymbols.AvailableLinkWidth);
            var connectorOffset = connector.GetValue(MxiSymbols.LinkOffset);
            var bankWidth = bank.GetValue(MxiSymbols.AvailableLinkWidth);
            // The index in the overall instance model of the first lane in the bank this connector belongs to
            var bankStartIndex = Configurator.StartIndex;
            // Start index lets lanes be numbered across the whole instance, not just within the
            // bank.
            Configuration = new ConnectorConfiguration(connectorDirection, connectorWidth, connectorOffset, bankWidth, bankStartIndex);
        }

        /// <summary>
        /// Initializes a new instance of the class from a configuration of connector properties.
        /// </summary>
        public ReconfigurableMxiConnectionFacilitatorEndpoint(MxiBankConfigurator configurator, ConnectorConfiguration configuration)
            : base(GetKindInfo(configurator), "MXIe Cable")
        {
            Configuration = configuration;
            Configurator = configurator;
        }

        private static KindInfo GetKindInfo(MxiBankConfigurator configurator)
        {
            // The kind type does not actually impact the configurator since the configurator always
            // uses the static catalog items for items of Mxi.Sff8644Upstream and Mxi.Sff8644Downstream
            return configurator.BankContent.Curator.GetKind<Sff8644ConnectorPortKind>();
        }

        /// <summary>
        /// ConnectionFacilitatorEndpoint.CanConnect(ConnectionFacilitatorEndpoint)
        /// </summary>
        public override bool CanConnect(ConnectionFacilitatorEndpoint other)
        {
            var otherAsMxi = other as ReconfigurableMxiConnectionFacilitatorEndpoint;
            // Refused when not reconfigurable, on the same device, in the same direction, or of
            // differing widths; so only upstream-to-downstream links of equal width are allowed.
            if (otherAsMxi == null || (otherAsMxi.Configurator.BankContent.Parent == Configurator.BankContent.Parent ||
                                       otherAsMxi.Configuration.Direction == Configuration.Direction ||
                                       otherAsMxi.Configuration.Width != Configuration.Width))
            {
                return false;
            }


            // The other side must already have this connector or be able to create it in its bank.
            return otherAsMxi.Configurator.HasConnector(otherAsMxi.Configuration) ||
                   otherAsMxi.Configurator.CanCreateConnector(otherAsMxi.Configuration);
        }

        /// <summary>
        /// ConnectionFacilitatorEndpoint.CreateConnectorPort()
        /// </summary>
        protected override IPort CreateConnectorPort()
        {
            // Returns null if the created connector has no ports.
            return Configurator.CreateConnector(Configuration).Ports.FirstOrDefault();
        }
    }
}
