/*
 * Builds reconfigurable MXI connector content beneath a discovered resource's banks, using the
 * link-width attributes in the resource's property bag. It computes the connectors the hardware
 * should have. An optional upstream connector comes first, then downstream ports laid out bank by
 * bank at running segment offsets. If the existing connectors already match by direction, width
 * and offset, nothing changes. Otherwise every existing reconfigurable connector is removed and
 * the full expected set is rebuilt.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Core;
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemApi;
using NationalInstruments.SystemApi.SystemManagement;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemManagement
{
    public sealed class ReconfigurableMxiSecondaryCreationService : SecondaryCreationService<ISystemApiBackEnd>
    {
        public override void CreateContentForResource(ISystemApiBackEnd backEnd, IDiscoveryResource resource, IDiscoverySecondaryCreationContext context)
        {
            IReadOnlyPropertyBag bag = backEnd.GetBagForResource(resource);

            // A missing or zero segment width means no connectors are created. Returning here also
            // keeps every later division by linkWidthPerSegment from dividing by zero.
            var linkWidthPerSegment = bag.GetPropertyOrDefault(MxiAttributeTag.LinkWidthPerSegment, 0);
            if (linkWidthPerSegment == 0)
            {
                return;
            }

            ISystemModelContent content = context.GetAssociatedContentForResource(resource);

            // ToList runs the lazy generator once, so the same list drives both the comparison and
            // the rebuild.
            var expectedConnectorMetadata = GenerateExpectedConnectorMetadata(content, bag, linkWidthPerSegment).ToList();

            if (ExistingConnectorsMatchExpected(content, expectedConnectorMetadata))
            {
                return;
            }

            // Rebuilding is all-or-nothing. Any mismatch discards every existing connector rather
            // than patching individual ones.
            ClearExistingReconfigurablePorts(context, content);

            var itemNameBase = bag.GetDiscoveryAddressItemUniqueName();
            foreach (var connectorMetadata in expectedConnectorMetadata)
            {
                CreateReconfigurablePort(context, resource, connectorMetadata.Bank, connectorMetadata.Config,connectorMetadata.PortIndex, itemNameBase);
            }
        }

        private static void ClearExistingReconfigurablePorts(IDiscoverySecondaryCreationContext context, ISystemModelContent content)
        {
            foreach (var connector in content.SelfAndDescendantContent.OfKind<ReconfigurableMxiConnectorKind>())
            {
                context.RemoveSecondaryContent(connector);
            }
        }

        private IEnumerable<(IProcess Bank, ConnectorConfiguration Config, int PortIndex)> GenerateExpectedConnectorMetadata(ISystemModelContent content, IReadOnlyPropertyBag bag, int linkWidthPerSegment)
        {
            // Banks keep their content order. Downstream ports fill them in that order, and the
            // upstream connector goes to the first bank that supports upstream configurations.
            var banks = content.SelfAndDescendantContent.OfKind<ReconfigurableMxiBankKind>().Cast<IProcess>().ToList();
            var offset = 0;

            // The upstream connector is produced only when the actual upstream width is positive.
            // Producing it advances offset past the upstream region, so downstream ports start
            // after it.
            if (bag.GetPropertyOrDefault(MxiAttributeTag.UpstreamPortLinkWidthActual, 0) > 0)
            {
                yield return CreateUpstreamPortConfiguration(banks, bag, linkWidthPerSegment, ref offset);
            }
            
            // If no upstream connector was produced, offset is still 0. The check then asserts
            // that no bank supports upstream configurations.
            AssertValidOffset(banks, offset);

            foreach (var result in CreateDownstreamPortConfigurations(banks, bag, linkWidthPerSegment, offset))
            {
                yield return result;
            }
        }

        private static void AssertValidOffset(IEnumerable<IProcess> banks, int offset)
        {
            if (offset == 0)
            {
                var hasUpstreamPortBank = banks.Any(bank => bank.GetValue<bool>(MxiSymbols.SupportsUpstreamConfigurations));
                Log.Assert(4141721772, !hasUpstreamPortBank, "MXI hardware supporting upstream configurations should not create downstream ports at offset 0.");
            }
        }

        private static (IProcess Bank, ConnectorConfiguration Config, int PortIndex) CreateUpstreamPortConfiguration(IEnumerable<IProcess> banks, IReadOnlyPropertyBag bag, int linkWidthPerSegment, ref int offset)
        {
            var upstreamBank = banks.FirstOrDefault(bank => bank.GetValue<bool>(MxiSymbols.SupportsUpstreamConfigurations));
            Log.Assert(347620896,  upstreamBank != null, "Reconfigurable MXI hardware specifying " +
             nameof(HardwareAttributeTag.ConnectsToMxiLinkName) + " should support upstream configurations.");
            var upstreamConfiguration = CreateUpstreamConfiguration(bag, linkWidthPerSegment, ref offset);
            // PortIndex -1 marks the upstream entry. CreateReconfigurablePort does not store an
            // index for upstream connectors.
            return (upstreamBank, upstreamConfiguration, -1);
        }

        private static ConnectorConfiguration CreateUpstreamConfiguration(IReadOnlyPropertyBag bag, int linkWidthPerSegment, ref int offset)
        {
            var upstreamLinkWidthActual = bag.GetPropertyOrDefault(MxiAttributeTag.UpstreamPortLinkWidthActual, 0);
            // Widths are stored as link widths but configured as segment counts, using integer
            // division. For example, with 4 per segment, an actual width of 8 gives 2 segments.
            var upstreamSegments = upstreamLinkWidthActual / linkWidthPerSegment;
            var upstreamConfiguration = new ConnectorConfiguration(ConnectorDirection.Upstream, upstreamSegments, offset);
            var upstreamLinkWidthMax = bag.GetPropertyOrDefault(MxiAttributeTag.UpstreamPortLinkWidthMax, upstreamLinkWidthActual);
            // The offset advances by the maximum width, which defaults to the actual width, so
            // unused capacity still reserves space. For example, actual 8 and max 16 at 4 per
            // segment give a width of 2 at offset 0, and offset then becomes 4.
            offset += upstreamLinkWidthMax / linkWidthPerSegment;
            return upstreamConfiguration;
        }

        private static IEnumerable<(IProcess Bank, ConnectorConfiguration Config, int PortIndex)> CreateDownstreamPortConfigurations(IReadOnlyCollection<IProcess> banks, IReadOnlyPropertyBag bag, int linkWidthPerSegment, int offset)
        {
            // portIndex runs across all banks, not per bank, so it matches the per-port attribute
            // tags and the connector names.
            var portIndex = 0;
            var portCount = bag.GetPropertyOrDefault(MxiAttributeTag.ProvidesPortCount, 0);
            
            foreach (var currentBank in banks)
            {
                var totalLinkWidth = currentBank.GetValue<int>(MxiSymbols.AvailableLinkWidth);

                while (offset < totalLinkWidth && portIndex < portCount)
                {
                    var downstreamConfiguration = CreateDownstreamConfiguration(bag, portIndex, linkWidthPerSegment, ref offset);
                    // A port with zero actual width yields no connector, but it still advances
                    // offset by its maximum width and still consumes a port index.
                    if (downstreamConfiguration.Width > 0)
                    {
                        yield return (currentBank, downstreamConfiguration, portIndex);
                    }

                    portIndex++;
                }
                // After the first bank, offsets restart at 0, so the upstream region only shifts
                // ports within the first bank.
                offset = 0;
            }
        }

        private static ConnectorConfiguration CreateDownstreamConfiguration(IReadOnlyPropertyBag bag, int tagOffset, int linkWidthPerSegment, ref int offset)
        {
            // The tag for port n is found by adding n to the port-0 enum value. This relies on the
            // per-port tags being consecutive enum members.
            var downstreamLinkWidthActual = bag.GetPropertyOrDefault(MxiAttributeTag.ProvidesMxiLWidthActual0 + tagOffset, 0);
            var downstreamSegments = downstreamLinkWidthActual / linkWidthPerSegment;
            var downstreamConfiguration = new ConnectorConfiguration(ConnectorDirection.Downstream, downstreamSegments, offset);

            var downStreamLinkWidthMax = bag.GetPropertyOrDefault(MxiAttributeTag.ProvidesMxiLWidthMax0 + tagOffset, downstreamLinkWidthActual);
            offset += downStreamLinkWidthMax / linkWidthPerSegment;
            return downstreamConfiguration;
        }

        private static bool ExistingConnectorsMatchExpected(ISystemModelContent content, IReadOnlyList<(IProcess, ConnectorConfiguration, int)> expectedConnectors)
        {
            var existingConnectors = content.SelfAndDescendantContent.OfKind<ReconfigurableMxiConnectorKind>().ToList();
            // A count mismatch is decided first because Zip stops at the shorter sequence.
            if (existingConnectors.Count != expectedConnectors.Count)
            {
                return false;
            }

            var expectedConnectorConfigurations = expectedConnectors.Select(x => x.Item2);
            // Connectors are compared pairwise in content order against the expected order. The
            // same connectors in a different order count as a mismatch. Bank and port index are
            // not compared.
            return existingConnectors.Zip(expectedConnectorConfigurations).All(x => ExistingConnectorMatchesExpected(x.First, x.Second));
        }

        private static bool ExistingConnectorMatchesExpected(ISystemModelContent existingConnector, ConnectorConfiguration expectedConnector)
        {
            return ConnectorHelpers.IsConnectorDirectionEqualTo(existingConnector, expectedConnector.Direction)
                   && existingConnector.CheckValue<int>(MxiSymbols.AvailableLinkWidth, x => x == expectedConnector.Width)
                   && existingConnector.CheckValue<int>(MxiSymbols.LinkOffset, x => x == expectedConnector.Offset);
        }

        private static void CreateReconfigurablePort(IDiscoveryCreationContext context, IDiscoveryResource resource, IProcess bank, ConnectorConfiguration configuration, int portIndex, string itemNameBase)
        {
            var port = ReconfigurableMxiConnectorBuilder.BuildConnector(context, configuration, bank);

            string connectorName;
            if (configuration.Direction == ConnectorDirection.Downstream)
            {
                // Only downstream connectors record their port index, and they are named by it,
                // for example DownstreamConnector2.
                context.SetValue(port, MxiSymbols.DownstreamPortIndex, portIndex);
                connectorName = $"DownstreamConnector{portIndex}";
            }
            else
            {
                connectorName = "UpstreamConnector";
            }

            // The association name combines the resource's unique discovery name with the
            // connector name, for example "{base}-UpstreamConnector".
            context.AssociateResourceWithExistingContent(resource, port, $"{itemNameBase}-{connectorName}");
        }
    }
}
