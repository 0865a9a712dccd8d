/*
 * Exercises how the plug-in compares MXI hardware through IHardwareMatchComparer at the bank,
 * connector and card level. Cards are instantiated in _model and configured through the TestHost
 * bank helpers. It also covers how a diagram card is reshaped, both to follow a discovered card
 * and when its model is swapped. In the swap cases, cables follow connectors into a bank of the
 * same name and disappear with the connectors that are dropped.
 */
using System.Linq;
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;
using Xunit;
using static Mxi.SystemDesign.Tests.TestHost;

namespace Mxi.SystemDesign.Tests;

public class MatchingTests
{
    private readonly SystemModelFacade _model = Host.CreateSystemModel();

    [Fact]
    public void BanksMismatchOnWidthOrUpstreamSupport()
    {
        var a = _model.Add(Sff8644MxiModuleCatalogItem.Name);
        var b = _model.Add(Sff8644MxiModuleCatalogItem.Name);
        // Widening b's second bank to 8 lanes gives a width difference to compare against.
        _model.SetValue(b.Bank(1).BankContent, MxiSymbols.AvailableLinkWidth, 8);

        Assert.Equal(HardwareMatchType.ExactMatch, Compare(a.Bank(0).BankContent, b.Bank(0).BankContent));
        // The two banks of one card differ in upstream support, so they mismatch even at equal
        // width.
        Assert.Equal(HardwareMatchType.Mismatch, Compare(a.Bank(0).BankContent, a.Bank(1).BankContent));
        Assert.Equal(HardwareMatchType.Mismatch, Compare(a.Bank(1).BankContent, b.Bank(1).BankContent));
    }

    [Fact]
    public void ConnectorsMismatchOnWidthOrOffsetAndDifferingAliasesAreCompatible()
    {
        var bank = _model.Add(Sff8644MxiModuleCatalogItem.Name).Bank(1);
        var port5 = bank.CreateConnector(Down(1, 0));
        var port6 = bank.CreateConnector(Down(1, 1));
        var ports7And8 = bank.CreateConnector(Down(2, 2));
        var renamed = _model.Add(Sff8644MxiModuleCatalogItem.Name).Bank(1).CreateConnector(Down(1, 0));
        _model.SetValue(renamed, Symbols.AliasName, "Renamed");

        // Different offsets or widths mismatch, while a differing alias only lowers an exact match
        // to Compatible.
        Assert.Equal(HardwareMatchType.Mismatch, Compare(port6, ports7And8));
        Assert.Equal(HardwareMatchType.Mismatch, Compare(port5, port6));
        Assert.Equal(HardwareMatchType.Compatible, Compare(port5, renamed));
    }

    [Fact]
    public void CompatibleCardsMismatchWhenABanksConnectorsDiffer()
    {
        var a = _model.Add(Sff8644MxiModuleCatalogItem.Name);
        var b = _model.Add(Sff8644MxiModuleCatalogItem.Name);
        a.Bank(0).CreateConnector(Down(1, 0));
        var renamed = b.Bank(0).CreateConnector(Down(1, 0));
        _model.SetValue(renamed, Symbols.AliasName, "Renamed");

        // Only the aliases differ, so the two cards are Compatible.
        Assert.Equal(HardwareMatchType.Compatible, Compare(a, b));

        // This connector in b's second bank has no counterpart in a. It turns the card result into
        // a mismatch, although the two child results stay Compatible.
        b.Bank(1).CreateConnector(Down(1, 0));

        // The full result is needed here to reach the child results.
        var result = b.Service<IHardwareMatchComparer>().Compare(a, b);
        Assert.Equal(HardwareMatchType.Mismatch, result.MatchType);
        Assert.Equal(new[] { HardwareMatchType.Compatible, HardwareMatchType.Compatible }, result.ChildCompareResults.Select(child => child.MatchType));
    }

    [Fact]
    public void ModuleUpdateBringsTheDiagramBanksInLineWithDiscovery()
    {
        var discovery = Host.CreateSystemModel().Add(Sff8644MxiModuleCatalogItem.Name);
        var diagram = _model.Add(Sff8644MxiModuleCatalogItem.Name);
        // The discovered card lives in its own model, with its own facade.
        discovery.FindSystemModelFacade().SetValue(discovery, Symbols.AliasName, "Discovered");
        discovery.Bank(0).CreateConnector(Up(1, 0));
        discovery.Bank(0).CreateConnector(Down(1, 1));
        discovery.Bank(1).CreateConnector(Down(4, 0));
        var kept = diagram.Bank(0).CreateConnector(Up(1, 0));
        diagram.Bank(0).CreateConnector(Down(2, 2));

        // The diagram should take the discovered alias and keep its identical Up(1,0) instance.
        // Down(2,2) should give way to Down(1,1), and bank 2 should gain Down(4,0).
        diagram.Service<IModuleUpdateCustomizationService>().UpdateDiagramProcessToMatchDiscovery(_model, discovery, diagram);

        Assert.Equal("Discovered", diagram.GetValue(Symbols.AliasName));
        Assert.Equal(new[] { Up(1, 0), Down(1, 1) }, diagram.Bank(0).ExistingConnectors);
        Assert.Same(kept, diagram.Bank(0).GetMatchingConnector(diagram.Bank(0).BankContent, Up(1, 0)));
        Assert.Equal(new[] { Down(4, 0) }, diagram.Bank(1).ExistingConnectors);
    }

    [Fact]
    public void ModelSwapMovesConnectorsToTheSameNamedBankAndRecablesThem()
    {
        var card = _model.Add(Pcie8398ModuleCatalogItem.Name);
        var cabled = card.Bank(0).CreateConnector(Down(1, 1)).Ports.Single();
        card.Bank(0).CreateConnector(Down(2, 2));
        var far = _model.Add(Cps8910DeviceCatalogItem.Name).PortOf("Upstream");
        _model.CreateRootChannel(MxiCableCatalogItem.Name, new[] { cabled, far });

        // Both cards have a bank named Bank1, so its connectors move over with the same
        // configurations.
        var swapped = _model.SwapModel(card, Sff8644MxiModuleCatalogItem.Name);

        Assert.Null(card.Parent);
        Assert.Equal(new[] { Down(1, 1), Down(2, 2) }, swapped.Bank(0).ExistingConnectors);
        var channel = (Channel)Assert.Single(_model.Root.Children.OfType<Channel>());
        Assert.Equal(MxiCableCatalogItem.Name, channel.CableName);
        // The recreated connector's port replaces the old one as an endpoint, after the far port.
        Assert.Equal(new[] { far, swapped.Bank(0).GetMatchingConnector(swapped.Bank(0).BankContent, Down(1, 1)).Ports.Single() }, channel.Endpoints);
        Assert.Same(channel, far.Channel);
    }

    [Fact]
    public void ModelSwapDropsConnectorsWhoseBankHasNoNamesake()
    {
        var card = _model.Add(Sff8644MxiModuleCatalogItem.Name);
        var cabled = card.Bank(1).CreateConnector(Down(1, 0)).Ports.Single();
        var far = _model.Add(Cps8910DeviceCatalogItem.Name).PortOf("Upstream");
        _model.CreateRootChannel(MxiCableCatalogItem.Name, new[] { cabled, far });

        // The PCIe-8398 has only Bank1, so the Bank2 connector is dropped along with its channel,
        // which leaves the far port unconnected.
        var swapped = _model.SwapModel(card, Pcie8398ModuleCatalogItem.Name);

        Assert.Empty(swapped.Bank(0).ExistingConnectors);
        Assert.Empty(_model.Root.Children.OfType<Channel>());
        Assert.Null(far.Channel);
    }

    /// <summary>
    /// Compares through the comparer service found for a and keeps only the match type.
    /// </summary>
    private static HardwareMatchType Compare(ISystemModelContent a, ISystemModelContent b) => a.Service<IHardwareMatchComparer>().Compare(a, b).MatchType;
}
