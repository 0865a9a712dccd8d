/*
 * Shared helpers brought into every test class with using static: one Curator built over the
 * plug-in assembly, plus extension methods for instantiating items, finding banks and services,
 * building connector configurations and locating ports. Host is a single static instance, so all
 * tests share its kinds and services while each builds its own system model.
 */
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;

namespace Mxi.SystemDesign.Tests;

/// <summary>The stand-in host over the plug-in, as the example joins them, and short ways into its models.</summary>
internal static class TestHost
{
    /// <summary>
    /// Built from the assembly that defines MxiSymbols, which is where the plug-in's exports are
    /// loaded from.
    /// </summary>
    public static readonly Curator Host = new(typeof(MxiSymbols).Assembly);

    public static IProcess Add(this SystemModelFacade model, XName catalogItemName) => model.Instantiate(catalogItemName, null);

    /// <summary>
    /// ElementAt walks the configurators in bank order, and an index past the last one throws.
    /// </summary>
    public static MxiBankConfigurator Bank(this IProcess card, int index) => MxiDeviceConnectorConfigurator.GetFor(card).BankConfigurators.ElementAt(index);

    public static T Service<T>(this ISystemModelContent content)
        where T : class => Host.GetService<T>(content);

    /// <summary>
    /// Width and offset count bank segments, as used throughout the tests.
    /// </summary>
    public static ConnectorConfiguration Up(int width, int offset) => new(ConnectorDirection.Upstream, width, offset);

    public static ConnectorConfiguration Down(int width, int offset) => new(ConnectorDirection.Downstream, width, offset);

    /// <summary>A device this plug-in does not define, holding one Thunderbolt port of the direction.</summary>
    public static IProcess ThunderboltDevice(this SystemModelFacade model, string alias, ConnectorDirection direction)
    {
        var device = new Process(Host, Host.GetKind<DeviceKind>(), alias);
        var connector = new Process(Host, Host.GetKind<ProcessKind>(), "Thunderbolt");
        // The port names the Thunderbolt cable kind as the cable to use with it.
        connector.Add(new Port(Host, Host.GetKind<ThunderboltConnectorPortKind>(), "Port", ThunderboltCableKind.Name));
        device.Add(connector);
        model.Root.Add(device);
        model.SetValue(device, Symbols.AliasName, alias);
        model.SetValue(connector, Symbols.ConnectorDirection, direction);
        return device;
    }

    public static IPort PortOf(this ISystemModelContent content, string connectorName)
        => content.SelfAndDescendantContent.OfType<IProcess>().Single(connector => connector.Name == connectorName).Ports.Single();
}
