using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NationalInstruments.Mxi.SystemDesign.Resources;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// Configures the connectors of one reconfigurable MXI bank. The bank's connectors are read
    /// each time they are asked for, since a configurator is cached per card.
    /// </summary>
    public class MxiBankConfigurator
    {
        /// <summary>
        /// Initializes a new instance of the class for the bank whose first port segment has the
        /// given index on the card.
        /// </summary>
        public MxiBankConfigurator(IProcess bank, int startIndex)
        {
            BankContent = bank;
            StartIndex = startIndex;
        }

        /// <summary>
        /// The bank.
        /// </summary>
        public IProcess BankContent { get; }

        /// <summary>
        /// The index on the card of the bank's first port segment.
        /// </summary>
        public int StartIndex { get; }

        /// <summary>
        /// The bank's name with its port range, such as "1-4 Port Bank".
        /// </summary>
        public string BankDisplayName => string.Format(CultureInfo.CurrentCulture, LocalizedStrings.ReconfigurableMxiBank_DisplayName, FormattableString.Invariant($"{StartIndex + 1}-{StartIndex + Width}"));

        /// <summary>
        /// Each connector the bank can hold: for each direction it supports, each width that is a
        /// power of two up to the bank's width, at each offset that is a multiple of that width.
        /// </summary>
        public IEnumerable<ConnectorConfiguration> CompatibleConnectors
        {
            get
            {
                var directions = new List<ConnectorDirection>();
                if (BankContent.GetValue(MxiSymbols.SupportsUpstreamConfigurations))
                    directions.Add(ConnectorDirection.Upstream);
                if (BankContent.GetValue(MxiSymbols.SupportsDownstreamConfigurations))
                    directions.Add(ConnectorDirection.Downstream);

                foreach (var direction in directions)
                {
                    for (var width = 1; width <= Width; width *= 2)
                    {
                        for (var offset = 0; offset + width <= Width; offset += width)
                        {
                            yield return new ConnectorConfiguration(direction, width, offset, Width, StartIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The configurations of the connectors that the bank holds.
        /// </summary>
        public IEnumerable<ConnectorConfiguration> ExistingConnectors => GetConnectors(BankContent).Select(GetConfiguration).ToList();

        private int Width => BankContent.GetValue(MxiSymbols.AvailableLinkWidth);

        /// <summary>
        /// Whether two connectors share a port segment.
        /// </summary>
        public static bool DoConnectorsOverlap(ConnectorConfiguration a, ConnectorConfiguration b)
        {
            return a.Offset < b.Offset + b.Width && b.Offset < a.Offset + a.Width;
        }

        /// <summary>
        /// Whether the bank can hold the connector at all.
        /// </summary>
        public bool IsConnectorLegal(ConnectorConfiguration configuration) => CompatibleConnectors.Contains(configuration);

        /// <summary>
        /// Whether the bank holds the connector.
        /// </summary>
        public bool HasConnector(ConnectorConfiguration configuration) => ExistingConnectors.Contains(configuration);

        /// <summary>
        /// Whether the connector can be added: it is legal, overlaps no connector of the bank and,
        /// being upstream, finds no other upstream connector there.
        /// </summary>
        public bool CanCreateConnector(ConnectorConfiguration configuration)
        {
            var existing = ExistingConnectors.ToList();
            return IsConnectorLegal(configuration)
                   && !existing.Any(x => DoConnectorsOverlap(configuration, x))
                   && (configuration.Direction != ConnectorDirection.Upstream || existing.All(x => x.Direction != ConnectorDirection.Upstream));
        }

        /// <summary>
        /// Whether any connector can still be added.
        /// </summary>
        public bool CanCreateAnyConnector() => CompatibleConnectors.Any(CanCreateConnector);

        /// <summary>
        /// Adds the connector to the bank, named by its place on the card, and returns it.
        /// </summary>
        public IProcess CreateConnector(ConnectorConfiguration configuration)
        {
            var bankConfiguration = new ConnectorConfiguration(configuration.Direction, configuration.Width, configuration.Offset, Width, StartIndex);
            return ReconfigurableMxiConnectorBuilder.BuildConnector(BankContent.FindSystemModelFacade(), bankConfiguration, BankContent);
        }

        /// <summary>
        /// Removes the connector from the bank, if the bank holds it.
        /// </summary>
        public void RemoveConnector(ConnectorConfiguration configuration)
        {
            var connector = GetMatchingConnector(BankContent, configuration);
            if (connector != null)
            {
                BankContent.FindSystemModelFacade().RemoveContent(connector);
            }
        }

        /// <summary>
        /// Returns the connector of the bank that has the configuration, or null.
        /// </summary>
        public IProcess? GetMatchingConnector(IProcess bank, ConnectorConfiguration configuration)
        {
            return GetConnectors(bank).FirstOrDefault(connector => GetConfiguration(connector).Equals(configuration));
        }

        /// <summary>
        /// Adds here each connector of the other bank that can be added, handing each configuration
        /// and the new connector's port to <paramref name="onCreated"/>.
        /// </summary>
        public void AddConnectorsFromBank(MxiBankConfigurator otherBank, Action<ConnectorConfiguration, IPort> onCreated)
        {
            foreach (var configuration in otherBank.ExistingConnectors.Where(CanCreateConnector))
            {
                onCreated(configuration, CreateConnector(configuration).Ports.First());
            }
        }

        private static IEnumerable<IProcess> GetConnectors(IProcess bank)
        {
            return bank.SelfAndDescendantContent.OfKind<ReconfigurableMxiConnectorKind>().Cast<IProcess>();
        }

        private ConnectorConfiguration GetConfiguration(ISystemModelContent connector)
        {
            return new ConnectorConfiguration(
                connector.GetValue(Symbols.ConnectorDirection),
                connector.GetValue(MxiSymbols.AvailableLinkWidth),
                connector.GetValueOrProvidedSymbolDefault(MxiSymbols.LinkOffset),
                Width,
                StartIndex);
        }
    }
}
