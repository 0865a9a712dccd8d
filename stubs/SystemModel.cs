// Stand-in for the host framework: NationalInstruments.SystemModel (MXI kinds, cables, catalog
// metadata, high-level builder helpers, connector helpers), NationalInstruments.Desktop.SystemModel
// and NationalInstruments.MetaDiagram.SourceModel. It is not the host program.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.Desktop.SystemModel;
using NationalInstruments.SourceModel;

namespace NationalInstruments.SystemModel
{
    /// <summary>The host's namespaces.</summary>
    public static class SystemModelDomain
    {
        /// <summary>The namespace of the host's MXI items.</summary>
        public const string MxiNamespace = "http://www.ni.com/HostStandIn/SystemModel/Mxi";
    }

    /// <summary>The kind of MXI connectors.</summary>
    [ExportKind(typeof(MxiConnectorKind))]
    public class MxiConnectorKind : ProcessKind
    {
        /// <summary>The kind's name.</summary>
        public static readonly KindName Name = KindName.Get("MxiConnector", SystemModelDomain.MxiNamespace);
    }

    /// <summary>The kind of reconfigurable MXI connectors.</summary>
    [ExportKind(typeof(ReconfigurableMxiConnectorKind))]
    public class ReconfigurableMxiConnectorKind : MxiConnectorKind
    {
        /// <summary>The kind's name.</summary>
        public static new readonly KindName Name = KindName.Get("ReconfigurableMxiConnector", SystemModelDomain.MxiNamespace);
    }

    /// <summary>The kind of MXI ports.</summary>
    public class MxiConnectorPortKind : PortKind
    {
    }

    /// <summary>The kind of reconfigurable MXI ports.</summary>
    public class ReconfigurableMxiConnectorPortKind : MxiConnectorPortKind
    {
    }

    /// <summary>The kind of Thunderbolt ports.</summary>
    public class ThunderboltConnectorPortKind : PortKind
    {
    }

    /// <summary>The kind of cables.</summary>
    public abstract class CableKind : Kind
    {
    }

    /// <summary>The kind of MXI cables.</summary>
    [ExportKind(typeof(MxiCableKind))]
    public class MxiCableKind : CableKind
    {
        /// <summary>The kind's name.</summary>
        public static readonly KindName Name = KindName.Get("MxiCable", SystemModelDomain.MxiNamespace);
    }

    /// <summary>The kind of Thunderbolt cables.</summary>
    [ExportKind(typeof(ThunderboltCableKind))]
    public class ThunderboltCableKind : CableKind
    {
        /// <summary>The kind's name.</summary>
        public static readonly KindName Name = KindName.Get("ThunderboltCable", SystemModelDomain.MxiNamespace);
    }

    /// <summary>The MXI cable.</summary>
    public static class MxiCableCatalogItem
    {
        /// <summary>The cable's catalog name.</summary>
        public static readonly XName Name = XName.Get("MxiCable", SystemModelDomain.MxiNamespace);
    }

    /// <summary>The Thunderbolt cable.</summary>
    public static class ThunderboltCableCatalogItem
    {
        /// <summary>The cable's catalog name.</summary>
        public static readonly XName Name = XName.Get("ThunderboltCable", SystemModelDomain.MxiNamespace);
    }

    /// <summary>Which cables go with which ports.</summary>
    public static class CableMetadata
    {
        private static readonly Dictionary<KindName, XName> CatalogNames = new()
        {
            [MxiCableKind.Name] = MxiCableCatalogItem.Name,
            [ThunderboltCableKind.Name] = ThunderboltCableCatalogItem.Name,
        };

        /// <summary>The catalog name of the cable that the port takes.</summary>
        public static XName GetAssociatedCableCatalogName(IPort port) => CatalogNames[((Port)port).CableKind];

        internal static KindName GetCableKind(XName cableCatalogName) => CatalogNames.Single(pair => pair.Value == cableCatalogName).Key;
    }

    /// <summary>Names the port kind of a connector catalog item.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WithConnectorMetadataAttribute : Attribute
    {
        /// <summary>Names the port kind.</summary>
        public WithConnectorMetadataAttribute(Type portKind)
        {
        }
    }

    /// <summary>Names the hardware that a catalog item stands for.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WithHardwareIdentifierMetadataAttribute : Attribute
    {
        /// <summary>Names the vendor and model.</summary>
        public WithHardwareIdentifierMetadataAttribute(string vendor, string model)
        {
        }

        /// <summary>Names the vendor, model and the ids the hardware reports.</summary>
        public WithHardwareIdentifierMetadataAttribute(string vendor, string model, int version, int vendorId, int productId)
            : this(vendor, model)
        {
        }
    }

    /// <summary>A helper for building catalog items.</summary>
    public interface IHighLevelCatalogBuilderHelper
    {
    }

    /// <summary>A helper that serves one builder.</summary>
    public abstract class HighLevelHelper : IHighLevelCatalogBuilderHelper
    {
        /// <summary>The builder the helper serves.</summary>
        public ICatalogItemBuilder Builder { get; internal set; }

        /// <summary>The builder, for the host's own helpers.</summary>
        private protected CatalogItemBuilder HostBuilder => (CatalogItemBuilder)Builder;
    }

    /// <summary>Builds connectors.</summary>
    public interface IConnectorHighLevelHelper : IHighLevelCatalogBuilderHelper
    {
        /// <summary>Makes the root: a connector that holds one port of the port kind, taking cables of the cable kind.</summary>
        IProcess CreateRoot(KindName connectorKind, KindName portKind, KindName cableKind, string localName);

        /// <summary>Sets the connector's direction.</summary>
        void SetConnectorDirection(IProcess connector, ConnectorDirection direction);
    }

    /// <summary>Builds connectors.</summary>
    [Export(typeof(IConnectorHighLevelHelper))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public sealed class ConnectorHighLevelHelper : HighLevelHelper, IConnectorHighLevelHelper
    {
        /// <inheritdoc/>
        public IProcess CreateRoot(KindName connectorKind, KindName portKind, KindName cableKind, string localName)
        {
            var connector = HostBuilder.CreateRoot(connectorKind, localName);
            connector.Add(new Port(connector.Curator, connector.Curator.GetKind(portKind), "Port", cableKind));
            return connector;
        }

        /// <inheritdoc/>
        public void SetConnectorDirection(IProcess connector, ConnectorDirection direction) => Builder.SetValue(connector, Symbols.ConnectorDirection, direction);
    }

    /// <summary>Builds modules and devices.</summary>
    public interface IModuleHighLevelHelper : IHighLevelCatalogBuilderHelper
    {
        /// <summary>Makes the root with the alias and name.</summary>
        IProcess CreateRoot(KindName kind, string aliasName, string localName);

        /// <summary>Adds the slot connector that seats the module.</summary>
        void AddModuleConnector(IProcess module, DesktopSlotConnectorInfo connectorInfo);

        /// <summary>Adds a connector to the module.</summary>
        void AddConnector(IProcess module, IProcess connector);
    }

    /// <summary>Builds modules and devices.</summary>
    [Export(typeof(IModuleHighLevelHelper))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public sealed class ModuleHighLevelHelper : HighLevelHelper, IModuleHighLevelHelper
    {
        /// <inheritdoc/>
        public IProcess CreateRoot(KindName kind, string aliasName, string localName)
        {
            var module = HostBuilder.CreateRoot(kind, localName);
            Builder.SetValue(module, Symbols.AliasName, aliasName);
            return module;
        }

        /// <inheritdoc/>
        public void AddModuleConnector(IProcess module, DesktopSlotConnectorInfo connectorInfo)
            => ((Process)module).Add(new Process(module.Curator, module.Curator.GetKind<DesktopSlotConnectorKind>(), connectorInfo.Name));

        /// <inheritdoc/>
        public void AddConnector(IProcess module, IProcess connector) => ((Process)module).Add((Process)connector);
    }

    /// <summary>Reads the direction of a connector, or of a port's connector.</summary>
    public static class ConnectorHelpers
    {
        /// <summary>Whether the port's connector is upstream.</summary>
        public static bool IsConnectorUpstream(IPort port) => IsConnectorDirectionEqualTo(port, ConnectorDirection.Upstream);

        /// <summary>Whether the port's connector is downstream.</summary>
        public static bool IsConnectorDownstream(IPort port) => IsConnectorDirectionEqualTo(port, ConnectorDirection.Downstream);

        /// <summary>Whether the connector, or the port's connector, has the direction.</summary>
        public static bool IsConnectorDirectionEqualTo(ISystemModelContent content, ConnectorDirection direction)
            => (content is IPort ? content.Parent : content).GetValue(Symbols.ConnectorDirection) == direction;
    }
}

namespace NationalInstruments.Desktop.SystemModel
{
    /// <summary>The kind of desktop modules: a PCI or PCIe card is a device.</summary>
    public class DesktopModuleKind : DeviceKind
    {
    }

    /// <summary>The kind of the slot connector that seats a desktop module.</summary>
    public class DesktopSlotConnectorKind : ProcessKind
    {
    }

    /// <summary>Describes a desktop slot connector.</summary>
    public sealed class DesktopSlotConnectorInfo
    {
        /// <summary>The connector's name.</summary>
        public string Name { get; init; } = "DesktopSlot";
    }
}

namespace NationalInstruments.MetaDiagram.SourceModel
{
    /// <summary>Names the help topic of a catalog item.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WithContextHelpMetadataAttribute : Attribute
    {
        /// <summary>Names the domain and topic.</summary>
        public WithContextHelpMetadataAttribute(string domain, string topic)
        {
        }
    }
}
