/*
 * Keeps MXI cable connections across a model swap of a process. PreModelSwap records the other
 * endpoints of the channel on each existing bank connector's first port, and packs them with the
 * old banks into a memento. PostModelSwap pairs old and new banks by name and recreates the old
 * connectors in the new bank. For each connector that had a channel, it rebuilds the channel from
 * the recorded endpoints and the new port.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using NationalInstruments.SourceModel;
using NationalInstruments.Core;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    internal class MxiModelSwapCustomizationService : ModelSwapCustomizationService
    {
        /// <inheritdoc/>
        public override object PreModelSwap(IProcess originalProcess)
        {
            IEnumerable<MxiBankConfigurator> banks = MxiDeviceConnectorConfigurator.GetFor(originalProcess).BankConfigurators;
            var channelEndpoints = new Dictionary<ConnectorConfiguration, IReadOnlyList<IPort>>();
            foreach (var bank in banks)
            {
                foreach (var existingConnector in bank.ExistingConnectors)
                {
                    var preSwapPort = GetMatchingPort(bank, existingConnector);
                    var channel = preSwapPort.Channel;
                    // Unconnected connectors get no dictionary entry, so they come back
                    // unconnected after the swap.
                    if (channel is null)
                        continue;
                    // The port itself is left out, so only the far ends are stored; the recreated
                    // port takes its place in Reconnect.
                    var otherEndpoints = channel.Endpoints.Where(x => x != preSwapPort).ToList();
                    channelEndpoints[existingConnector] = otherEndpoints;
                }
            }
            return new MxiMemento(banks, channelEndpoints);
        }

        private IPort GetMatchingPort(MxiBankConfigurator configurator, ConnectorConfiguration configuration)
        {
            return configurator.GetMatchingConnector(configurator.BankContent, configuration).Ports.First();
        }

        /// <inheritdoc/>
        public override void PostModelSwap(IProcess newProcess, object memento)
        {
            var mxiMemento = (MxiMemento)memento;
            IEnumerable<MxiBankConfigurator> newBankConfigurators = MxiDeviceConnectorConfigurator.GetFor(newProcess).BankConfigurators;

            foreach (var preSwapBank in mxiMemento.PreSwapBanks)
            {
                // An old bank with no same-named bank in the new process is skipped, and its
                // connectors are not recreated.
                var newBankConfigurator = newBankConfigurators.FirstOrDefault(b => b.BankContent.Name.Equals(preSwapBank.BankContent.Name));
                if (newBankConfigurator != null)
                {
                    newBankConfigurator.AddConnectorsFromBank(preSwapBank, (configuration, port) =>
                    {
                        // The callback receives each recreated connector's configuration, which is
                        // the same key recorded in PreModelSwap.
                        if (mxiMemento.PreSwapChannelEndpoints.TryGetValue(configuration, out var otherPreSwapEndpoints) && otherPreSwapEndpoints.Any())
                            Reconnect(otherPreSwapEndpoints, port);
                    });
                }


            }
        }

        private void Reconnect(IEnumerable<IPort> otherPreSwapEndpoints, IPort newEndpoint)
        {
            var otherEndpoint = otherPreSwapEndpoints.FirstOrDefault();
            IChannel existingChannel = otherEndpoint?.Channel;
            var facade = newEndpoint.FindSystemModelFacade();

            if(existingChannel != null)
            {
                // The old channel, reached through the first recorded far endpoint, is removed
                // before a new channel is created over those endpoints.
                facade.RemoveContent(existingChannel);
            }

            // An upstream new port goes first and any other goes last; for example, an upstream
            // port with far endpoint E gives [new, E].
            IEnumerable<IPort> newEndpoints = ConnectorHelpers.IsConnectorUpstream(newEndpoint)
                ? otherPreSwapEndpoints.Prepend(newEndpoint)
                : otherPreSwapEndpoints.Append(newEndpoint);

            // The new channel reuses the cable catalog name associated with the first far
            // endpoint.
            var cableName = CableMetadata.GetAssociatedCableCatalogName(otherEndpoint);
            facade.CreateRootChannel(cableName, newEndpoints);
        }

        private class MxiMemento
        {
            public IReadOnlyList<MxiBankConfigurator> PreSwapBanks { get; }
            public IReadOnlyDictionary<ConnectorConfiguration, IReadOnlyList<IPort>> PreSwapChannelEndpoints { get; private set; }
            public MxiMemento(IEnumerable<MxiBankConfigurator> preSwapBanks, IReadOnlyDictionary<ConnectorConfiguration, IReadOnlyList<IPort>> preSwapChannelEndpoints)
            {
                PreSwapBanks = preSwapBanks.ToList();
                PreSwapChannelEndpoints = preSwapChannelEndpoints;
            }
        }
    }
}
