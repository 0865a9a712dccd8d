// Stand-in for the host framework: NationalInstruments.SystemDiagram.SourceModel (port management
// and connection facilitation), NationalInstruments.SystemDiagram.Design (display infos and a
// renderer stand-in whose images hold what they were drawn from) and NationalInstruments.Controls.Shell
// (commands and popup layouts). It is not the host program.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.Controls.Shell;
using NationalInstruments.Core;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemModel;

namespace NationalInstruments.SystemDiagram.SourceModel
{
    /// <summary>The palette category of desktop hardware.</summary>
    public sealed class DesktopRemoteControlPaletteCategory
    {
    }

    /// <summary>One end of a connection the host may make: an existing port, or one that can be made.</summary>
    public abstract class ConnectionFacilitatorEndpoint
    {
        /// <summary>An endpoint at an existing port.</summary>
        protected ConnectionFacilitatorEndpoint(IPort port)
        {
            Port = port;
        }

        /// <summary>An endpoint at a port of the kind that can be made, for the cable.</summary>
        protected ConnectionFacilitatorEndpoint(KindInfo kind, string cableName)
        {
        }

        /// <summary>The existing port, or null.</summary>
        public IPort Port { get; }

        /// <summary>The host's part: where each end can connect to the other, takes each end's port and cables them.</summary>
        public static IChannel Connect(ConnectionFacilitatorEndpoint first, ConnectionFacilitatorEndpoint second)
        {
            if (!first.CanConnect(second) || !second.CanConnect(first))
            {
                return null;
            }

            var ports = new[] { first.Port ?? first.CreateConnectorPort(), second.Port ?? second.CreateConnectorPort() };
            return ports[0].FindSystemModelFacade().CreateRootChannel(CableMetadata.GetAssociatedCableCatalogName(ports[0]), ports);
        }

        /// <summary>Whether this end can connect to the other.</summary>
        public abstract bool CanConnect(ConnectionFacilitatorEndpoint other);

        /// <summary>Makes the port of a potential endpoint.</summary>
        protected abstract IPort CreateConnectorPort();
    }

    /// <summary>Offers the ports that content could have.</summary>
    public class PotentialPortsConnectionFacilitatorService
    {
        /// <summary>The endpoints of the ports that the content could have.</summary>
        public virtual IEnumerable<ConnectionFacilitatorEndpoint> GetFacilitatorEndpointsForPotentialPorts(ISystemModelContent content)
            => Enumerable.Empty<ConnectionFacilitatorEndpoint>();
    }

    /// <summary>Fills the port management popup of a process.</summary>
    public class PortManagementService : PotentialPortsConnectionFacilitatorService
    {
        /// <summary>Adds one command for each connector of the process, in connector order.</summary>
        public virtual void AddCommandContent(ICommandPresentationContext context, IProcess ownerProcess)
        {
            foreach (var connector in GetSortedConnectors(ownerProcess))
            {
                context.Add(new ShellRelayCommand { UniqueId = "Connector" + connector.Name, LabelTitle = connector.GetValue(Symbols.AliasName) ?? connector.Name });
            }
        }

        /// <summary>Whether the process shows the button that opens the popup: it has connectors.</summary>
        public virtual bool ShouldShowManagePortsButton(IProcess ownerProcess) => GetSortedConnectors(ownerProcess).Any();

        /// <summary>The connectors of the process (its processes that hold ports), sorted with <see cref="CompareConnectors"/>.</summary>
        public IReadOnlyList<ISystemModelContent> GetSortedConnectors(IProcess ownerProcess)
            => ownerProcess.SelfAndDescendantContent.OfType<IProcess>().Where(process => process.Ports.Any())
                           .OrderBy(connector => connector, Comparer<ISystemModelContent>.Create(CompareConnectors)).ToList();

        /// <summary>Orders two connectors; the host has no order of its own, so tree order stands.</summary>
        protected virtual int CompareConnectors(ISystemModelContent a, ISystemModelContent b) => 0;
    }

    /// <summary>Port management for processes whose ports can be added and removed.</summary>
    public class FlexiblePortManagementService : PortManagementService
    {
    }
}

namespace NationalInstruments.SystemDiagram.Design
{
    /// <summary>Exports how a catalog item shows in the palette.</summary>
    public sealed class ExportDisplayInfoAttribute : ExportAttribute
    {
        /// <summary>Exports the display info of the catalog item.</summary>
        public ExportDisplayInfoAttribute(Type displayInfo, Type catalogItem)
            : base(typeof(DisplayInfoExport))
        {
            CatalogItem = catalogItem;
        }

        /// <summary>The catalog item.</summary>
        public Type CatalogItem { get; }

        /// <summary>The resource that holds the display name.</summary>
        public string DisplayNameResourceKey { get; set; }

        /// <summary>The palette icon.</summary>
        public string PaletteIconPath { get; set; }

        /// <summary>The large icon.</summary>
        public string LargeIconPath { get; set; }

        /// <summary>The parts view icon.</summary>
        public string PartsViewIconPath { get; set; }

        /// <summary>The small icon.</summary>
        public string SmallIconPath { get; set; }

        /// <summary>The icon view icon.</summary>
        public string IconViewIconPath { get; set; }

        /// <summary>The place in the palette: lower comes first.</summary>
        public double Weight { get; set; }
    }

    /// <summary>A display info.</summary>
    public abstract class DisplayInfoExport
    {
    }

    /// <summary>A display info in the palette category.</summary>
    public abstract class DisplayInfoExport<TCategory> : DisplayInfoExport
    {
    }

    /// <summary>An entry of the palette.</summary>
    public sealed record PaletteEntry(string DisplayName, double Weight, XName CatalogItemName, IReadOnlyList<string> IconPaths);

    /// <summary>Gives the icons of connectors.</summary>
    public abstract class ConnectorDirectionIconService
    {
        /// <summary>The icon of the connector in the parts view.</summary>
        public abstract PlatformImage GetPartsViewIcon(ISystemModelContent content, PlatformBrush preferredMaskBrush);
    }

    /// <summary>What an image of a reconfigurable connector is drawn from.</summary>
    public sealed record ReconfigurableConnectorInfo
    {
        /// <summary>The connector's width in port segments.</summary>
        public int Width { get; init; }

        /// <summary>The bank's width.</summary>
        public int TotalWidth { get; init; }

        /// <summary>The connector's offset in the bank.</summary>
        public int Offset { get; init; }

        /// <summary>The direction.</summary>
        public ConnectorDirection Direction { get; init; }

        /// <summary>The number shown for the bank's first port.</summary>
        public int FirstPortDisplayNumber { get; init; }

        /// <summary>Whether the connector exists.</summary>
        public bool Exists { get; init; }
    }

    /// <summary>A renderer stand-in: each image holds what it was drawn from.</summary>
    public static class SystemDiagramReconfigurableConnectorImages
    {
        /// <summary>The small image of upstream ports.</summary>
        public static readonly PlatformImage SmallUpstreamPortImage = new("SmallUpstreamPort");

        /// <summary>The small image of downstream ports.</summary>
        public static readonly PlatformImage SmallDownstreamPortImage = new("SmallDownstreamPort");

        /// <summary>Draws a reconfigurable connector.</summary>
        public static PlatformImage GetReconfigurableConnectorImage(ReconfigurableConnectorInfo info) => new(info);
    }
}

namespace NationalInstruments.Controls.Shell
{
    /// <summary>How a popup lays out a group.</summary>
    public sealed class LayoutFactory
    {
        internal LayoutFactory()
        {
        }
    }

    /// <summary>Lays out the sections of a popup.</summary>
    public static class ContextPopupSectionHeaderFactory
    {
        /// <summary>A section under a header.</summary>
        public static readonly LayoutFactory ForContextPopup = new();
    }

    /// <summary>Lays out group boxes.</summary>
    public static class ContextPopupGroupBoxFactory
    {
        /// <summary>A group box of radio buttons.</summary>
        public static readonly LayoutFactory WithRadioButtons = new();

        /// <summary>A group box of check boxes.</summary>
        public static readonly LayoutFactory WithCheckBoxes = new();
    }

    /// <summary>A command of the shell.</summary>
    public class ShellRelayCommand : ICommandEx
    {
        /// <summary>The command's id.</summary>
        public string UniqueId { get; set; }

        /// <summary>The command's label.</summary>
        public string LabelTitle { get; set; }

        /// <summary>The control that shows the command.</summary>
        public string UIType { get; set; }

        /// <summary>The small image.</summary>
        public PlatformImage SmallImageSource { get; set; }
    }

    /// <summary>A command that runs on the selection.</summary>
    public sealed class ShellSelectionRelayCommand : ShellRelayCommand
    {
        private readonly Action<ICommandParameter, object, object, object> _execute;
        private readonly Func<ICommandParameter, object, object, object, bool> _canExecute;

        /// <summary>Creates the command from what it runs and what says whether it can.</summary>
        public ShellSelectionRelayCommand(Action<ICommandParameter, object, object, object> execute, Func<ICommandParameter, object, object, object, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>Runs the command.</summary>
        public void Execute(ICommandParameter parameter) => _execute(parameter, null, null, null);

        /// <summary>Whether the command can run.</summary>
        public bool CanExecute(ICommandParameter parameter) => _canExecute(parameter, null, null, null);
    }
}
