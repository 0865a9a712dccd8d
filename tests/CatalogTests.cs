/*
 * Checks the catalog items the plug-in registers by instantiating each one into a fresh system
 * model from the shared Host and inspecting the content's kind, symbol values, children and ports.
 * Fixed cards and the CPS-8910 are expected to arrive with their connectors already in place.
 * Reconfigurable cards are expected to arrive with banks and no connectors. The tests also pin the
 * palette's order and icons, and the namespace schema and symbol defaults found through exports.
 */
using System;
using System.Linq;
using NationalInstruments.Mxi.SystemDesign.Resources;
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;
using Xunit;
using static Mxi.SystemDesign.Tests.TestHost;

namespace Mxi.SystemDesign.Tests;

public class CatalogTests
{
    [Fact]
    public void FixedCardHoldsSlotThenIndexedDownstreamConnectors()
    {
        var card = Host.CreateSystemModel().Add(Pcie8362ModuleCatalogItem.Name);

        Assert.True(card.IsKind<PciMxiModuleKind>());
        Assert.Equal("PCI MXI", card.GetValue(Symbols.AliasName));
        Assert.True(card.GetValue(DiscoverySymbols.IsHardwareAliasReadOnly));
        Assert.Equal("PCIe-8362 MXI Device", card.GetValue(Symbols.ModelName));
        // Children is read in order, so the test relies on the slot connector coming first.
        var children = ((SystemModelContent)card).Children;
        Assert.Equal(typeof(NationalInstruments.Desktop.SystemModel.DesktopSlotConnectorKind), children[0].Kind.Type);
        // Everything after the slot is taken as a connector process; the lazy cast throws during
        // ToList if any other content follows.
        var connectors = children.Skip(1).Cast<IProcess>().ToList();
        // Exactly two downstream connectors are expected, indexed 0 then 1 in child order.
        Assert.Equal(new[] { 0, 1 }, connectors.Select(c => c.GetValue(MxiSymbols.DownstreamPortIndex)));
        Assert.All(connectors, c => Assert.Equal(ConnectorDirection.Downstream, c.GetValue(Symbols.ConnectorDirection)));
        Assert.All(connectors, c => Assert.Equal(typeof(CopperG1X1ConnectorPortKind), c.Ports.Single().Kind.Type));
    }

    /// <summary>
    /// Each case breaks one rule: {0, 2} skips index 1 and {0, 0} repeats 0; StartsWith allows
    /// trailing text after the expected sentence.
    /// </summary>
    [Theory]
    [InlineData(new[] { 0, 2 }, "Downstream MXI port indices should start at 0 and increment sequentially.")]
    [InlineData(new[] { 0, 0 }, "Downstream MXI port indices should be unique.")]
    public void CreateMxiPortsRefusesIndicesThatSkipOrRepeat(int[] indices, string message)
    {
        var builder = new CatalogItemBuilder(Host);
        // Select is lazy, so the configuration data is only built when CreateMxiPorts enumerates
        // it inside the Throws lambda.
        var data = indices.Select(index => new DownstreamMxiConnectorConfigurationData(CopperG1X1ConnectorCatalogItem.Name, index));

        var error = Assert.Throws<ArgumentException>(() => builder.GetHighLevelHelper<IMxiConnectorHighLevelHelper>().CreateMxiPorts(data));

        Assert.StartsWith(message, error.Message);
    }

    [Fact]
    public void ConnectorItemsHoldOnePortOfTheirKind()
    {
        var model = Host.CreateSystemModel();
        var fixedConnector = model.Add(FiberCX4ConnectorCatalogItem.Name);
        var reconfigurable = model.Add(Sff8644MxiUpstreamConnectorCatalogItem.Name);

        Assert.Equal(typeof(MxiConnectorKind), fixedConnector.Kind.Type);
        Assert.Equal(typeof(FiberCX4ConnectorPortKind), fixedConnector.Ports.Single().Kind.Type);
        // The fixed connector's port names the MXI cable as the one to use when cabling it.
        Assert.Equal(MxiCableCatalogItem.Name, CableMetadata.GetAssociatedCableCatalogName(fixedConnector.Ports.Single()));
        Assert.Equal(typeof(ReconfigurableMxiConnectorKind), reconfigurable.Kind.Type);
        Assert.Equal(typeof(Sff8644ConnectorPortKind), reconfigurable.Ports.Single().Kind.Type);
        // The reconfigurable upstream item carries its direction as a value on the connector
        // itself.
        Assert.Equal(ConnectorDirection.Upstream, reconfigurable.GetValue(Symbols.ConnectorDirection));
    }

    [Fact]
    public void ReconfigurableCardsHoldBanksAndNoConnectors()
    {
        var model = Host.CreateSystemModel();
        var pcie8398 = model.Add(Pcie8398ModuleCatalogItem.Name);
        var sff8644 = model.Add(Sff8644MxiModuleCatalogItem.Name);

        var bank = pcie8398.Bank(0).BankContent;
        Assert.True(pcie8398.IsKind<PciReconfigurableMxiModuleKind>());
        // One tuple compares four bank values at once: the PCIe-8398's only bank is named Bank1,
        // is four lanes wide and supports downstream but not upstream configurations.
        Assert.Equal(("Bank1", 4, false, true), (bank.Name, bank.GetValue(MxiSymbols.AvailableLinkWidth), bank.GetValue(MxiSymbols.SupportsUpstreamConfigurations), bank.GetValue(MxiSymbols.SupportsDownstreamConfigurations)));
        Assert.Empty(pcie8398.SelfAndDescendantContent.OfKind<MxiConnectorKind>());
        // The SFF-8644 card has two banks, and only the first supports upstream; the second's
        // StartIndex of 4 places its ports after the first bank's four.
        var banks = MxiDeviceConnectorConfigurator.GetFor(sff8644).BankConfigurators.ToList();
        Assert.Equal(new[] { "Bank1", "Bank2" }, banks.Select(b => b.BankContent.Name));
        Assert.Equal(new[] { true, false }, banks.Select(b => b.BankContent.GetValue(MxiSymbols.SupportsUpstreamConfigurations)));
        Assert.Equal(new[] { 0, 4 }, banks.Select(b => b.StartIndex));
        Assert.Equal(2, ((SystemModelContent)sff8644).Children.Count);
        // A card without banks gets the shared Empty configurator, not null, as Assert.Same
        // confirms.
        Assert.Same(MxiDeviceConnectorConfigurator.Empty, MxiDeviceConnectorConfigurator.GetFor(model.Add(Pcie8371ModuleCatalogItem.Name)));
    }

    [Fact]
    public void Cps8910HoldsOneUpstreamAndSixDownstreamCopperPorts()
    {
        var device = Host.CreateSystemModel().Add(Cps8910DeviceCatalogItem.Name);

        Assert.True(device.IsKind<SwitchboxKind>());
        Assert.Equal(("NI MXI-Express", "NI CPS-8910"), (device.GetValue(Symbols.AliasName), device.GetValue(Symbols.ModelName)));
        // Children are taken as connectors in order: the first is the x4 upstream one, and the six
        // after it are downstream x1 ones.
        var connectors = ((SystemModelContent)device).Children.Cast<IProcess>().ToList();
        Assert.Equal(ConnectorDirection.Upstream, connectors[0].GetValue(Symbols.ConnectorDirection));
        Assert.Equal(typeof(CopperG1X4ConnectorPortKind), connectors[0].Ports.Single().Kind.Type);
        // TryGetValue returning false shows that the upstream connector holds no downstream index
        // at all, rather than one of 0.
        Assert.False(connectors[0].TryGetValue(MxiSymbols.DownstreamPortIndex, out _));
        Assert.Equal(Enumerable.Range(0, 6), connectors.Skip(1).Select(c => c.GetValue(MxiSymbols.DownstreamPortIndex)));
        Assert.All(connectors.Skip(1), c => Assert.Equal(typeof(CopperG1X1ConnectorPortKind), c.Ports.Single().Kind.Type));
        // ConnectorHelpers reads downstream-ness from the port, and it must agree with the
        // connector's direction.
        Assert.All(connectors.Skip(1), c => Assert.True(ConnectorHelpers.IsConnectorDownstream(c.Ports.Single())));
    }

    [Fact]
    public void PaletteListsTenEntriesInWeightOrderWithEmbeddedIcons()
    {
        var palette = Host.Palette;

        // Ten display names in weight order: six PCIe MXI cards, then the PCIe-8398, then the two
        // PCI cards, with the CPS-8910 last.
        Assert.Equal(
            new[] { "PCIe-8362 MXI Device", "PCIe-8361 MXI Device", "PCIe-8375 MXI Device", "PCIe-8371 MXI Device", "PCIe-8381 MXI Device", "PCIe-8388 MXI Device", "PCIe-8398", "PCI-8366 MXI Device", "PCI-8361 MXI Device", "NI CPS-8910" },
            palette.Select(entry => entry.DisplayName));
        // palette[^1] is the last entry, and its catalog name must lead back to the CPS-8910 item.
        Assert.Equal(Cps8910DeviceCatalogItem.Name, palette[^1].CatalogItemName);
        // Every icon path of every entry must open through Curator as a pack URI, so a missing
        // embedded icon fails here.
        Assert.All(palette.SelectMany(entry => entry.IconPaths), path => Assert.NotNull(Curator.OpenPackUri(path)));
    }

    [Fact]
    public void SchemaAndSymbolsAreFoundThroughTheirExports()
    {
        // Assert.Single also proves that exactly one namespace schema is exported.
        var schema = Assert.Single(Host.NamespaceSchemas);
        // Symbols are keyed by local name; ToDictionary throws if two of them share one.
        var symbols = Host.Symbols.ToDictionary(symbol => symbol.Name.LocalName);

        Assert.Equal(MxiSystemModelNamespaceSchema.ParsableNamespaceName, schema.NamespaceName);
        Assert.Equal(("8.1.0f0", "8.1.0f0"), (schema.Version.ToString(), schema.OldestCompatibleVersion.ToString()));
        Assert.Equal(LocalizedStrings.NamespaceFeatureSetName, schema.FeatureSetName);
        // Also pins the localized text itself, not only the resource lookup.
        Assert.Equal("Needs Upgrade", schema.FeatureSetName);
        Assert.Equal((0, 0), (symbols["DownstreamPortIndex"].DefaultValue, symbols["LinkOffset"].DefaultValue));
        // SupportsUpstreamConfigurations defaults to false and is sealed, while
        // SupportsDownstreamConfigurations defaults to true.
        Assert.Equal((false, true), (symbols["SupportsUpstreamConfigurations"].DefaultValue, symbols["SupportsUpstreamConfigurations"].IsSealed));
        Assert.Equal(true, symbols["SupportsDownstreamConfigurations"].DefaultValue);
    }
}
