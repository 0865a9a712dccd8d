/*
 * Drives the plug-in's discovery services against an in-memory back end. Each test adds resources
 * to _backEnd, instantiates content in _model and associates the two in _context. It then invokes
 * the connection service or the secondary-creation service. Resource property bags carry the
 * attributes the services read, such as link names, port counts and link widths. Results are read
 * back through the channels at the model root and through the context's associations. xUnit builds
 * a new instance per test, so all three start empty each time.
 */
using System.Linq;
using NationalInstruments.Mxi.SystemDesign.SystemManagement;
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemApi;
using NationalInstruments.SystemApi.SystemManagement;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;
using Xunit;
using static Mxi.SystemDesign.Tests.TestHost;

namespace Mxi.SystemDesign.Tests;

public class DiscoveryTests
{
    private readonly SystemModelFacade _model = Host.CreateSystemModel();
    private readonly SystemApiBackEnd _backEnd = new();
    private readonly DiscoveryContext _context;

    public DiscoveryTests()
    {
        // Field initializers cannot refer to _model, so the context is created here.
        _context = new DiscoveryContext(_model);
    }

    [Fact]
    public void LinksSeenFromBothEndsAreCabledWithMxiCables()
    {
        var controller = Discover(Pcie8371ModuleCatalogItem.Name, "PCIe-8371", out var controllerBag);
        var switchbox = Discover(Cps8910DeviceCatalogItem.Name, "CPS-8910", out var switchboxBag);
        var device = Discover(Cps8910DeviceCatalogItem.Name, "Far CPS-8910", out var deviceBag);
        // The controller provides one link named L, and the switchbox connects to L and provides
        // six links, S0 to S5.
        controllerBag.Set(MxiAttributeTag.ProvidesPortCount, 1).Set(MxiAttributeTag.ProvidesMxiLinkName0, "L");
        switchboxBag.Set(MxiAttributeTag.ConnectsToMxiLinkName, "L").Set(MxiAttributeTag.ProvidesPortCount, 6);
        for (var i = 0; i < 6; i++)
        {
            // Relies on the per-link tags being consecutive values, so ProvidesMxiLinkName0 + i is
            // the tag for link i.
            switchboxBag.Set(MxiAttributeTag.ProvidesMxiLinkName0 + i, $"S{i}");
        }

        deviceBag.Set(MxiAttributeTag.ConnectsToMxiLinkName, "S2");

        // Only the controller is passed in, yet two channels are expected, so the service follows
        // the links on past the switchbox.
        ConnectContent(controller);

        var channels = _model.Root.Children.OfType<Channel>().ToList();
        // Channel names are MXI plus the link name; link S2 lands on Downstream3 because port
        // names count from 1 while link indices count from 0.
        Assert.Equal(new[] { "MXIL", "MXIS2" }, channels.Select(c => c.Name));
        Assert.All(channels, c => Assert.Equal(MxiCableCatalogItem.Name, c.CableName));
        Assert.Equal(new[] { controller.PortOf("Downstream1"), switchbox.PortOf("Upstream") }, channels[0].Endpoints);
        Assert.Equal(new[] { switchbox.PortOf("Downstream3"), device.PortOf("Upstream") }, channels[1].Endpoints);
    }

    [Fact]
    public void OrphanThunderboltControllersAreCabledToTheHostUnlessVisaAccessible()
    {
        // The host holds a downstream Thunderbolt port and is tied to the back end's system
        // resource.
        var host = _model.ThunderboltDevice("Host", ConnectorDirection.Downstream);
        var system = _backEnd.AddResource("System");
        _backEnd.SystemResource = system;
        _context.Associate(system, host);
        var (orphan, _) = Orphan("TB1");
        // TB2 advertises VISA access, so it is expected to stay uncabled while TB1 gets a channel.
        Orphan("TB2").Bag.AddService(ServiceType.VisaAccessible);

        ConnectContent(host);

        var channel = Assert.Single(_model.Root.Children.OfType<Channel>());
        // The channel is named after the orphan's alias and uses the Thunderbolt cable, not the
        // MXI cable.
        Assert.Equal(("MXITB1", ThunderboltCableCatalogItem.Name), (channel.Name, channel.CableName));
        Assert.Equal(new[] { host.PortOf("Thunderbolt"), orphan.PortOf("Thunderbolt") }, channel.Endpoints);
    }

    [Fact]
    public void ReconfigurablePortsAreCreatedFromTheReportedWidths()
    {
        var card = Discover(Sff8644MxiModuleCatalogItem.Name, "sff", out var bag);
        Report(bag, 8);

        CreateContent(card);

        // Widths 4, 8, 4, 4 at four lanes a segment give 1, 2, 1, 1 segments after the x4 upstream
        // one. Bank 1 fills as Up(1,0), Down(1,1), Down(2,2), and the last two ports spill into
        // bank 2 at offsets 0 and 1.
        Assert.Equal(new[] { Up(1, 0), Down(1, 1), Down(2, 2) }, card.Bank(0).ExistingConnectors);
        Assert.Equal(new[] { Down(1, 0), Down(1, 1) }, card.Bank(1).ExistingConnectors);
        var connectors = card.SelfAndDescendantContent.OfKind<ReconfigurableMxiConnectorKind>().ToList();
        Assert.Equal(new[] { false, true, true, true, true }, connectors.Select(c => c.TryGetValue(MxiSymbols.DownstreamPortIndex, out _)));
        // The upstream connector has no index, so GetValue yields the symbol's default of 0, and
        // the downstream ones count 0 to 3.
        Assert.Equal(new[] { 0, 0, 1, 2, 3 }, connectors.Select(c => c.GetValue(MxiSymbols.DownstreamPortIndex)));
        // Each connector is associated under the resource name plus a role suffix, in connector
        // order.
        Assert.Equal(
            new[] { "sff-UpstreamConnector", "sff-DownstreamConnector0", "sff-DownstreamConnector1", "sff-DownstreamConnector2", "sff-DownstreamConnector3" },
            _context.Associations.Select(a => a.Name));
        Assert.Equal(connectors, _context.Associations.Select(a => a.Content));
    }

    [Fact]
    public void AnUnchangedLayoutIsLeftAsItIsAndAChangedOneIsRebuilt()
    {
        var card = Discover(Sff8644MxiModuleCatalogItem.Name, "sff", out var bag);
        Report(bag, 8);
        CreateContent(card);
        var first = card.SelfAndDescendantContent.OfKind<ReconfigurableMxiConnectorKind>().ToList();

        // A second run with the same report must keep the very same connector instances.
        CreateContent(card);
        Assert.Equal(first, card.SelfAndDescendantContent.OfKind<ReconfigurableMxiConnectorKind>());

        // With every port at width 4, the layout becomes up plus three downstream in bank 1 and
        // one in bank 2, and no earlier instance survives.
        Report(bag, 4);
        CreateContent(card);
        var rebuilt = card.SelfAndDescendantContent.OfKind<ReconfigurableMxiConnectorKind>().ToList();
        Assert.Empty(rebuilt.Intersect(first));
        Assert.Equal(new[] { Up(1, 0), Down(1, 1), Down(1, 2), Down(1, 3) }, card.Bank(0).ExistingConnectors);
        Assert.Equal(new[] { Down(1, 0) }, card.Bank(1).ExistingConnectors);
        // Associations follow the rebuilt connectors, not the discarded ones.
        Assert.Equal(rebuilt, _context.Associations.Select(a => a.Content));
    }

    [Fact]
    public void NoWidthPerSegmentCreatesNothing()
    {
        var card = Discover(Pcie8398ModuleCatalogItem.Name, "pcie", out var bag);
        Report(bag, 8);
        // Zeroing the lanes per segment after the report must leave nothing created and nothing
        // associated.
        bag.Set(MxiAttributeTag.LinkWidthPerSegment, 0);

        CreateContent(card);

        Assert.Empty(card.SelfAndDescendantContent.OfKind<ReconfigurableMxiConnectorKind>());
        Assert.Empty(_context.Associations);
    }

    /// <summary>An upstream x4 port and four downstream ports, the second of the given width, at four lanes a segment.</summary>
    private static void Report(PropertyBag bag, int secondPortWidth)
    {
        // Clear comes first so that a second report replaces the earlier attributes instead of
        // merging with them.
        bag.Clear().Set(MxiAttributeTag.LinkWidthPerSegment, 4).Set(MxiAttributeTag.UpstreamPortLinkWidthActual, 4).Set(MxiAttributeTag.ProvidesPortCount, 4);
        for (var i = 0; i < 4; i++)
        {
            bag.Set(MxiAttributeTag.ProvidesMxiLWidthActual0 + i, i == 1 ? secondPortWidth : 4);
        }
    }

    /// <summary>
    /// Pairs a new back-end resource with freshly instantiated content and hands out the resource's
    /// bag, so the caller can fill in attributes afterwards.
    /// </summary>
    private IProcess Discover(System.Xml.Linq.XName catalogItemName, string resourceName, out PropertyBag bag)
    {
        var resource = _backEnd.AddResource(resourceName);
        var content = _model.Add(catalogItemName);
        _context.Associate(resource, content);
        bag = resource.Bag;
        return content;
    }

    private (IProcess Device, PropertyBag Bag) Orphan(string alias)
    {
        var resource = _backEnd.AddResource(alias);
        var device = _model.ThunderboltDevice(alias, ConnectorDirection.Upstream);
        _context.Associate(resource, device);
        // Returns the bag with one port and slot number 1 already set, so callers can chain more,
        // such as a service.
        return (device, resource.Bag.Set(MxiAttributeTag.ProvidesPortCount, 1).Set(AttributeTag.SlotNumber, 1));
    }

    private void ConnectContent(ISystemModelContent content)
        => content.Service<IDiscoveryConnectionProcessService<ISystemApiBackEnd>>().ConnectContent(content, _backEnd, _context);

    private void CreateContent(IProcess card)
    {
        // Scans every resource for the one associated with the card; Single throws unless exactly
        // one matches.
        var resource = _backEnd.GetResourcesWhere(bag => true).Single(r => _context.GetAssociatedContentForResource(r) == card);
        card.Service<SecondaryCreationService<ISystemApiBackEnd>>().CreateContentForResource(_backEnd, resource, _context);
    }
}
