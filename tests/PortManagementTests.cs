/*
 * Exercises the port-management features of reconfigurable MXI cards: the context popup's
 * commands, the bank rules for which connector configurations may exist, connector sorting and
 * icons. It also covers the potential-port endpoints used to cable connectors that do not exist
 * yet. The helpers at the end rebuild the popup with AddCommandContent and index it as one section
 * per bank, then one group per direction, so tests depend on that layout. Commands and endpoint
 * connections create connectors through the bank configurators, and tests read results back
 * through them.
 */
using System.Linq;
using NationalInstruments.Controls.Shell;
using NationalInstruments.Core;
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.SystemModel;
using Xunit;
using static Mxi.SystemDesign.Tests.TestHost;

namespace Mxi.SystemDesign.Tests;

public class PortManagementTests
{
    private readonly SystemModelFacade _model = Host.CreateSystemModel();

    [Fact]
    public void PopupHasASectionPerBankAndACommandPerCompatibleConnector()
    {
        var card = _model.Add(Sff8644MxiModuleCatalogItem.Name);
        var context = new CommandPresentationContext();

        card.Service<PortManagementService>().AddCommandContent(context, card);

        var sections = context.Top.Groups;
        // Section labels give each bank's 1-based port range, from StartIndex 0 and 4 over four
        // ports per bank.
        Assert.Equal(new[] { "1-4 Port Bank", "5-8 Port Bank" }, sections.Select(s => ((ShellRelayCommand)s.Command).LabelTitle));
        Assert.All(sections, s => Assert.Same(ContextPopupSectionHeaderFactory.ForContextPopup, s.Layout));
        var bank1 = sections[0].Groups;
        Assert.Equal(new[] { "Upstream Ports", "Downstream Ports" }, bank1.Select(g => ((ShellRelayCommand)g.Command).LabelTitle));
        // Upstream choices are radio buttons and downstream ones check boxes; running a second
        // upstream command replaces the first.
        Assert.Equal(new[] { ContextPopupGroupBoxFactory.WithRadioButtons, ContextPopupGroupBoxFactory.WithCheckBoxes }, bank1.Select(g => g.Layout));
        // Seven commands per group; the tests treat index n below 4 as width 1 at offset n, and
        // index 4 as width 2 at offset 0.
        Assert.Equal(new[] { 7, 7 }, bank1.Select(g => g.Commands.Count));
        Assert.Equal("radioButton", ((ShellRelayCommand)bank1[0].Commands[0]).UIType);
        // Bank 2 supports no upstream, so its only group is downstream, which is why
        // DownstreamCommands uses group 0 for later banks.
        Assert.Equal("Downstream Ports", ((ShellRelayCommand)Assert.Single(sections[1].Groups).Command).LabelTitle);
    }

    [Fact]
    public void RunningACommandCreatesOrRemovesItsConnectorInATransaction()
    {
        var card = _model.Add(Sff8644MxiModuleCatalogItem.Name);
        var command = DownstreamCommands(card, 0)[4]; // width 2 at offset 0

        // A checked parameter creates the connector and an unchecked one removes it.
        command.Execute(new CommandParameter(true));

        var connector = card.Bank(0).GetMatchingConnector(card.Bank(0).BankContent, Down(2, 0));
        Assert.True(connector.IsKind<ReconfigurableMxiConnectorKind>());
        // The alias counts ports from 1, so width 2 at offset 0 reads 1-2 Ports.
        Assert.Equal(("1-2 Ports", 2, 0), (connector.GetValue(Symbols.AliasName), connector.GetValue(MxiSymbols.AvailableLinkWidth), connector.GetValue(MxiSymbols.LinkOffset)));
        Assert.True(ConnectorHelpers.IsConnectorDownstream(connector.Ports.Single()));
        Assert.Equal(typeof(Sff8644ConnectorPortKind), connector.Ports.Single().Kind.Type);
        // Creation is committed as exactly one transaction with this title.
        Assert.Equal(new[] { "Configure connector." }, _model.TransactionManager.CommittedTransactions);

        command.Execute(new CommandParameter(false));

        Assert.Empty(card.Bank(0).ExistingConnectors);
    }

    [Fact]
    public void AskingWhetherACommandCanRunSetsItsCheckedStateAndImage()
    {
        var card = _model.Add(Sff8644MxiModuleCatalogItem.Name);
        card.Bank(1).CreateConnector(Down(1, 1));
        var parameter = new CommandParameter();

        // CanExecute also fills the parameter: IsChecked reports that the connector exists, and
        // the small image carries its connector info.
        Assert.True(DownstreamCommands(card, 1)[1].CanExecute(parameter));

        Assert.True(parameter.IsChecked);
        // FirstPortDisplayNumber 5 is bank 2's first port (StartIndex 4 plus one), while Offset
        // gives the connector's place within the bank.
        Assert.Equal(
            new ReconfigurableConnectorInfo { Width = 1, TotalWidth = 4, Offset = 1, Direction = ConnectorDirection.BiDirectional, FirstPortDisplayNumber = 5, Exists = true },
            parameter.SmallImageSource.Source);
    }

    [Fact]
    public void RulesOfTheBankDecideWhatCanBeCreated()
    {
        var card = _model.Add(Sff8644MxiModuleCatalogItem.Name);
        var bank = card.Bank(0);
        var upstream = UpstreamCommands(card);
        // Running upstream[1] and then upstream[2] leaves only Up(1,2), since the second choice
        // replaces the first.
        upstream[1].Execute(new CommandParameter(true));
        upstream[2].Execute(new CommandParameter(true));
        Assert.Equal(new[] { Up(1, 2) }, bank.ExistingConnectors);

        bank.CreateConnector(Down(1, 0));

        // Down(2,0) covers lanes 0 and 1 and collides with Down(1,0); CanCreateConnector refuses
        // Up(1,3) while Up(1,2) exists, yet lane 3 still takes Down(1,3).
        Assert.False(bank.CanCreateConnector(Down(2, 0)));
        Assert.False(bank.CanCreateConnector(Up(1, 3)));
        Assert.True(bank.CanCreateConnector(Down(1, 3)));
        // Width 2 at odd offset 1 is illegal outright, and bank 2 rejects every upstream
        // configuration.
        Assert.False(bank.IsConnectorLegal(Down(2, 1)));
        Assert.False(card.Bank(1).IsConnectorLegal(Up(1, 0)));
        // The upstream[4] command, Up(2,0), is blocked by Down(1,0), while upstream[3] can run
        // because running replaces the current upstream choice.
        Assert.False(upstream[4].CanExecute(new CommandParameter()));
        Assert.True(upstream[3].CanExecute(new CommandParameter()));
        // Overlap is by lanes: Up(2,2) covers lanes 2 and 3 and shares lane 3 with Down(1,3),
        // while lanes 0-1 and 2-3 are disjoint.
        Assert.True(MxiBankConfigurator.DoConnectorsOverlap(Up(2, 2), Down(1, 3)));
        Assert.False(MxiBankConfigurator.DoConnectorsOverlap(Down(2, 0), Down(2, 2)));
    }

    [Fact]
    public void ManagePortsButtonShowsWhileAnyBankCanTakeAConnector()
    {
        var card = _model.Add(Pcie8398ModuleCatalogItem.Name);
        var service = card.Service<PortManagementService>();
        Assert.True(service.ShouldShowManagePortsButton(card));

        // A width-4 connector fills the PCIe-8398's single four-lane bank, so nothing more fits
        // and the button hides.
        card.Bank(0).CreateConnector(Down(4, 0));

        Assert.False(card.Bank(0).CanCreateAnyConnector());
        Assert.False(service.ShouldShowManagePortsButton(card));
    }

    [Fact]
    public void ConnectorsSortByTheirStartIndexAcrossBanks()
    {
        var card = _model.Add(Sff8644MxiModuleCatalogItem.Name);
        card.Bank(0).CreateConnector(Down(1, 3));
        card.Bank(1).CreateConnector(Down(1, 0));
        card.Bank(0).CreateConnector(Down(1, 1));

        var sorted = card.Service<PortManagementService>().GetSortedConnectors(card);

        // Port number is StartIndex plus offset plus one: bank 1 offsets 1 and 3 give Ports 2 and
        // 4, and bank 2 offset 0 gives Port 5. The order follows that number, not creation order.
        Assert.Equal(new[] { "Port 2", "Port 4", "Port 5" }, sorted.Select(c => c.GetValue(Symbols.AliasName)));
    }

    [Fact]
    public void CardWithoutBanksGetsTheBaseContentAndNoPotentialPorts()
    {
        // A reconfigurable card kind built by hand with no banks, given one fixed copper
        // connector.
        var card = new Process(Host, Host.GetKind<PciReconfigurableMxiModuleKind>(), "NoBanks");
        _model.Root.Add(card);
        _model.Instantiate(CopperG1X1ConnectorCatalogItem.Name, card);
        var service = card.Service<PortManagementService>();
        var context = new CommandPresentationContext();

        service.AddCommandContent(context, card);

        // Without banks the popup falls back to the base content: a single command for the
        // existing connector and no groups.
        Assert.Equal("CopperG1X1Def", ((ShellRelayCommand)Assert.Single(context.Top.Commands)).LabelTitle);
        Assert.Empty(context.Top.Groups);
        // The button still shows, but there are no potential ports, and reconfigurable connectors
        // cannot be adopted.
        Assert.True(service.ShouldShowManagePortsButton(card));
        Assert.Empty(card.Service<PotentialPortsConnectionFacilitatorService>().GetFacilitatorEndpointsForPotentialPorts(card));
        Assert.False(card.Service<IProcessFactoryService>().CanAdopt(card, Sff8644MxiDownstreamConnectorCatalogItem.Name));
    }

    [Fact]
    public void ConnectorIconIsDrawnFromItsPlaceInTheBank()
    {
        var card = _model.Add(Sff8644MxiModuleCatalogItem.Name);
        var connector = card.Bank(1).CreateConnector(Down(1, 1));

        var icon = connector.Service<ConnectorDirectionIconService>().GetPartsViewIcon(connector, new PlatformBrush());
        _model.RemoveContent(card);
        // The icon is fetched again after the card leaves the model, and it must carry the same
        // info.
        var iconOutsideAModel = connector.Service<ConnectorDirectionIconService>().GetPartsViewIcon(connector, new PlatformBrush());

        Assert.Equal(
            new ReconfigurableConnectorInfo { Width = 1, TotalWidth = 4, Offset = 1, Direction = ConnectorDirection.Downstream, FirstPortDisplayNumber = 5, Exists = true },
            icon.Source);
        Assert.Equal(icon.Source, iconOutsideAModel.Source);
    }

    [Fact]
    public void ConnectingTwoPotentialPortsCreatesBothConnectorsAndOneMxiCable()
    {
        var host = _model.Add(Sff8644MxiModuleCatalogItem.Name);
        var device = _model.Add(Pcie8398ModuleCatalogItem.Name);
        var hostEndpoints = Endpoints(host);
        // 21 endpoints on an empty SFF-8644 card: seven upstream and seven downstream in bank 1,
        // plus seven downstream in bank 2.
        Assert.Equal(21, hostEndpoints.Count);
        var downstream = hostEndpoints.Last(e => e.Configuration.Equals(Down(2, 0))); // in Bank2
        var upstream = hostEndpoints.Single(e => e.Configuration.Equals(Up(2, 0)));

        // Both endpoints are on the same card, so Connect returns null and nothing is created.
        var channel = ConnectionFacilitatorEndpoint.Connect(downstream, upstream);
        Assert.Null(channel);
        // The device's Down(2,2) against the host's Up(2,0) creates both connectors and one
        // channel between their ports.
        channel = ConnectionFacilitatorEndpoint.Connect(Endpoints(device).Single(e => e.Configuration.Equals(Down(2, 2))), upstream);

        var ports = channel.Endpoints.ToList();
        Assert.Equal(new[] { "3-4 Ports", "1-2 Ports" }, ports.Select(p => p.Parent.GetValue(Symbols.AliasName)));
        Assert.Equal(new[] { device.Bank(0).BankContent, host.Bank(0).BankContent }, ports.Select(p => p.Parent.Parent));
        Assert.Equal(MxiCableCatalogItem.Name, ((Channel)channel).CableName);
        // Once Up(2,0) exists, the host offers one endpoint fewer.
        Assert.Equal(20, Endpoints(host).Count);
    }

    [Fact]
    public void EndpointsConnectAcrossCardsInOppositeDirectionsOfEqualWidth()
    {
        var host = _model.Add(Sff8644MxiModuleCatalogItem.Name);
        var device = _model.Add(Sff8644MxiModuleCatalogItem.Name);
        var hostUp = Endpoints(host).Single(e => e.Configuration.Equals(Up(1, 0)));
        var deviceDown = Endpoints(device).Where(e => e.Configuration.Equals(Down(1, 0))).ToList();
        var deviceUp2 = Endpoints(device).Single(e => e.Configuration.Equals(Up(2, 0)));

        // deviceDown[0] is bank 1's Down(1,0); a same-card port, another upstream port and an
        // endpoint of unequal width all refuse to connect.
        Assert.True(hostUp.CanConnect(deviceDown[0]));
        Assert.False(hostUp.CanConnect(Endpoints(host).First(e => e.Configuration.Equals(Down(1, 1)))));
        Assert.False(hostUp.CanConnect(Endpoints(device).Single(e => e.Configuration.Equals(Up(1, 0)))));
        Assert.False(Endpoints(host).Last(e => e.Configuration.Equals(Down(1, 0))).CanConnect(deviceUp2));
        // Down(2,0) on the device takes lanes 0 and 1 of bank 1, so that endpoint stops accepting
        // while bank 2's Down(1,0) still accepts.
        device.Bank(0).CreateConnector(Down(2, 0));
        Assert.False(hostUp.CanConnect(deviceDown[0]));
        Assert.True(hostUp.CanConnect(deviceDown[1]));
    }

    [Fact]
    public void CardAdoptsReconfigurableConnectorsWhileItHoldsABank()
    {
        var card = _model.Add(Pcie8398ModuleCatalogItem.Name);
        var factory = card.Service<IProcessFactoryService>();

        Assert.True(factory.CanAdopt(card, Sff8644MxiDownstreamConnectorCatalogItem.Name));
        // A fixed copper connector is refused even though the card holds a bank.
        Assert.False(factory.CanAdopt(card, CopperG1X1ConnectorCatalogItem.Name));
    }

    /// <summary>
    /// Group 0 of bank 1 holds the upstream commands.
    /// </summary>
    private static ShellSelectionRelayCommand[] UpstreamCommands(IProcess card) => Commands(card, 0, 0);

    private static ShellSelectionRelayCommand[] DownstreamCommands(IProcess card, int bank) => Commands(card, bank, bank == 0 ? 1 : 0);

    /// <summary>
    /// The popup is rebuilt on each call, so the commands reflect the card's state at that moment.
    /// </summary>
    private static ShellSelectionRelayCommand[] Commands(IProcess card, int bank, int group)
    {
        var context = new CommandPresentationContext();
        card.Service<PortManagementService>().AddCommandContent(context, card);
        return context.Top.Groups[bank].Groups[group].Commands.Cast<ShellSelectionRelayCommand>().ToArray();
    }

    /// <summary>
    /// Every endpoint is cast to the reconfigurable type, so the cast throws if a card offers any
    /// other endpoint type.
    /// </summary>
    private static System.Collections.Generic.List<ReconfigurableMxiConnectionFacilitatorEndpoint> Endpoints(IProcess card)
        => card.Service<PotentialPortsConnectionFacilitatorService>().GetFacilitatorEndpointsForPotentialPorts(card).Cast<ReconfigurableMxiConnectionFacilitatorEndpoint>().ToList();
}
