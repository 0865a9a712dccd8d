/*
 * Defines the catalog entries for PCI MXI modules. Each entry's Build lists the module's MXI ports
 * as connector configuration data and passes it to MxiDeviceBuilderHelper.BuildPciDevice, together
 * with the module kind, its local name and a localized display string. Downstream entries refer to
 * a connector definition through the Name of an item in the connector catalog, so that item's
 * Build fixes the connector's port kind. Pcie8398 differs from the rest: it is exported under
 * PciReconfigurableMxiModuleKind and describes one reconfigurable bank instead of fixed
 * connectors.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using NationalInstruments.MetaDiagram.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;
using static NationalInstruments.Mxi.SystemDesign.Resources.LocalizedStrings;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel;

/// <summary>
/// Pcie8361ModuleCatalogItem.
/// </summary>
[ExportItemToCatalog(typeof(Pcie8361ModuleCatalogItem))]
[WithHardwareIdentifierMetadata("National Instruments", MxiDevicesConstants.NiPcie8361DiscoveryName)]
[WithContextHelpMetadata(ContextHelpDomain, "Model")]
public class Pcie8361ModuleCatalogItem : ICatalogItemExport<PciMxiModuleKind>
{
    /// <summary>
    /// Unique name of catalog item.
    /// </summary>
    public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

    /// <summary>
    /// LocalName is used twice: it forms the Name XName in the MXI namespace and it is passed to
    /// BuildPciDevice, so the catalog identity and the build argument cannot drift apart.
    /// </summary>
    private const string LocalName = "Pcie8361";
    /// <summary>
    /// Kept as a const because attribute arguments, such as the one given to
    /// WithContextHelpMetadata, must be compile-time constants.
    /// </summary>
    private const string ContextHelpDomain = "PCIe-8361";

    /// <summary>
    /// Build the catalog item.
    /// </summary>
    public void Build(ICatalogItemBuilder builder)
    {
        // A single downstream connector must have index 0. Under ValidateDownstreamMxiPortIndexes,
        // the list [0] is paired with the range [0], which gives a difference of 0 and passes. An
        // index of 1 would give +1 and fail with the "start at 0" message.
        IEnumerable<DownstreamMxiConnectorConfigurationData> configurationData =
            new DownstreamMxiConnectorConfigurationData(CopperG1X1ConnectorCatalogItem.Name, 0).ToEnumerable();

        // NIPcie8361 is the localized display string. It comes from the static import of
        // LocalizedStrings, as do the matching arguments in the other items.
        MxiDeviceBuilderHelper.BuildPciDevice(builder,
                                              PciMxiModuleKind.Name,
                                              LocalName,
                                              NIPcie8361,
                                              configurationData);
    }
}

/// <summary>
/// Pcie8362ModuleCatalogItem.
/// </summary>
[ExportItemToCatalog(typeof(Pcie8362ModuleCatalogItem))]
[WithHardwareIdentifierMetadata("National Instruments", MxiDevicesConstants.NiPcie8362DiscoveryName)]
[WithContextHelpMetadata(ContextHelpDomain, "Model")]
public class Pcie8362ModuleCatalogItem : ICatalogItemExport<PciMxiModuleKind>
{
    /// <summary>
    /// Unique name of catalog item.
    /// </summary>
    public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

    private const string LocalName = "Pcie8362";
    private const string ContextHelpDomain = "PCIe-8362";

    /// <summary>
    /// Build the catalog item.
    /// </summary>
    public void Build(ICatalogItemBuilder builder)
    {
        // Two downstream connectors of the same copper definition. If these entries are validated
        // as in CreateMxiPorts, their sorted indices must be exactly [0, 1]. For example, [0, 0]
        // yields -1 at position 1 and is reported as not unique, while [1, 2] yields +1 and is
        // reported as not starting at 0.
        IEnumerable<MxiConnectorConfigurationData> configurationData =
            DownstreamMxiConnectorConfigurationData.ConstructMultiple(
                CopperG1X1ConnectorCatalogItem.Name, 2);

        MxiDeviceBuilderHelper.BuildPciDevice(builder,
                                              PciMxiModuleKind.Name,
                                              LocalName,
                                              NIPcie8362,
                                              configurationData);
    }
}

/// <summary>
/// Pcie8371ModuleCatalogItem.
/// </summary>
[ExportItemToCatalog(typeof(Pcie8371ModuleCatalogItem))]
[WithHardwareIdentifierMetadata("National Instruments", MxiDevicesConstants.NiPcie8371DiscoveryName)]
[WithContextHelpMetadata(ContextHelpDomain, "Model")]
public class Pcie8371ModuleCatalogItem : ICatalogItemExport<PciMxiModuleKind>
{
    /// <summary>
    /// Unique name of catalog item.
    /// </summary>
    public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

    private const string LocalName = "Pcie8371";
    private const string ContextHelpDomain = "PCIe-8371";

    /// <summary>
    /// Build the catalog item.
    /// </summary>
    public void Build(ICatalogItemBuilder builder)
    {
        // Only the connector catalog item differs from Pcie8361. It selects which connector port
        // kind CreateRoot receives, here CopperG1X4ConnectorPortKind, while the connector kind
        // stays MxiConnectorKind.
        IEnumerable<DownstreamMxiConnectorConfigurationData> configurationData =
            new DownstreamMxiConnectorConfigurationData(CopperG1X4ConnectorCatalogItem.Name, 0)
                .ToEnumerable();

        MxiDeviceBuilderHelper.BuildPciDevice(builder,
                                              PciMxiModuleKind.Name,
                                              LocalName,
                                              NIPcie8371,
                                              configurationData);
    }
}

/// <summary>
/// Pcie8375ModuleCatalogItem.
/// </summary>
[ExportItemToCatalog(typeof(Pcie8375ModuleCatalogItem))]
[WithHardwareIdentifierMetadata("National Instruments", MxiDevicesConstants.NiPcie8375DiscoveryName)]
[WithContextHelpMetadata(ContextHelpDomain, "Model")]
public class Pcie8375ModuleCatalogItem : ICatalogItemExport<PciMxiModuleKind>
{
    /// <summary>
    /// Unique name of catalog item.
    /// </summary>
    public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

    private const string LocalName = "Pcie8375";
    private const string ContextHelpDomain = "PCIe-8375";

    /// <summary>
    /// Build the catalog item.
    /// </summary>
    public void Build(ICatalogItemBuilder builder)
    {
        // The fiber definition is built through the same CreateRoot call as the copper ones, with
        // MxiConnectorKind and MxiCableKind. Only the port kind changes to
        // FiberCX4ConnectorPortKind.
        IEnumerable<DownstreamMxiConnectorConfigurationData> configurationData =
            new DownstreamMxiConnectorConfigurationData(FiberCX4ConnectorCatalogItem.Name, 0)
                .ToEnumerable();

        MxiDeviceBuilderHelper.BuildPciDevice(builder,
                                              PciMxiModuleKind.Name,
                                              LocalName,
                                              NIPcie8375,
                                              configurationData);
    }
}

/// <summary>
/// Pcie8381ModuleCatalogItem.
/// </summary>
[ExportItemToCatalog(typeof(Pcie8381ModuleCatalogItem))]
[WithHardwareIdentifierMetadata("National Instruments", MxiDevicesConstants.NiPcie8381DiscoveryName)]
[WithContextHelpMetadata(ContextHelpDomain, "Model")]
public class Pcie8381ModuleCatalogItem : ICatalogItemExport<PciMxiModuleKind>
{
    /// <summary>
    /// Unique name of catalog item.
    /// </summary>
    public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

    private const string LocalName = "Pcie8381";
    private const string ContextHelpDomain = "PCIe-8381";

    /// <summary>
    /// Build the catalog item.
    /// </summary>
    public void Build(ICatalogItemBuilder builder)
    {
        // One x8 copper connector at downstream index 0. As in the other single-connector items,
        // no upstream entry is listed.
        IEnumerable<DownstreamMxiConnectorConfigurationData> configurationData =
            new DownstreamMxiConnectorConfigurationData(CopperG1X8ConnectorCatalogItem.Name, 0)
                .ToEnumerable();

        MxiDeviceBuilderHelper.BuildPciDevice(builder,
                                              PciMxiModuleKind.Name,
                                              LocalName,
                                              NIPcie8381,
                                              configurationData);
    }
}

/// <summary>
/// Pcie8388ModuleCatalogItem.
/// </summary>
[ExportItemToCatalog(typeof(Pcie8388ModuleCatalogItem))]
[WithHardwareIdentifierMetadata("National Instruments", MxiDevicesConstants.NiPcie8388DiscoveryName)]
[WithContextHelpMetadata(ContextHelpDomain, "Model")]
public class Pcie8388ModuleCatalogItem : ICatalogItemExport<PciMxiModuleKind>
{
    /// <summary>
    /// Unique name of catalog item.
    /// </summary>
    public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

    private const string LocalName = "Pcie8388";
    private const string ContextHelpDomain = "PCIe-8388";

    /// <summary>
    /// Build the catalog item.
    /// </summary>
    public void Build(ICatalogItemBuilder builder)
    {
        // The x16 copper definition at index 0 completes the fixed-connector items. Each of them
        // differs only in the connector catalog Name, the local name and the display string.
        IEnumerable<DownstreamMxiConnectorConfigurationData> configurationData =
            new DownstreamMxiConnectorConfigurationData(CopperG1X16ConnectorCatalogItem.Name, 0)
                .ToEnumerable();

        MxiDeviceBuilderHelper.BuildPciDevice(builder,
                                              PciMxiModuleKind.Name,
                                              LocalName,
                                              NIPcie8388,
                                              configurationData);
    }
}

/// <summary>
/// Pcie8398ModuleCatalogItem.
/// </summary>
[ExportItemToCatalog(typeof(Pcie8398ModuleCatalogItem))]
[WithHardwareIdentifierMetadata("National Instruments", MxiDevicesConstants.NiPcie8398DiscoveryName, 1, 0x1093, MxiDevicesConstants.NiPcie8398DiscoveryPid)]
[WithContextHelpMetadata(ContextHelpDomain, "Model")]
public class Pcie8398ModuleCatalogItem : ICatalogItemExport<PciReconfigurableMxiModuleKind>
{
    /// <summary>
    /// Unique name of catalog item.
    /// </summary>
    public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

    /// <summary>
    /// This item is exported under PciReconfigurableMxiModuleKind rather than PciMxiModuleKind, so
    /// it groups with the reconfigurable module kind in the catalog.
    /// </summary>
    private const string LocalName = "Pcie8398";
    private const string ContextHelpDomain = "PCIe-8398";

    /// <summary>
    /// Build the catalog item.
    /// </summary>
    public void Build(ICatalogItemBuilder builder)
    {
        // A bank entry carries no downstream index. If it is processed as in CreateMxiPorts, the
        // downstream list is empty, Zip yields nothing, FirstOrDefault returns 0 and validation
        // passes. The bank is then created as a process whose SupportsUpstreamConfigurations value
        // is false. With one bank, MxiDeviceConnectorConfigurator gives it start index 0, so a
        // connector's start index equals its LinkOffset.
        IEnumerable<ReconfigurableMxiBankConfigurationData> configurationData =
            new ReconfigurableMxiBankConfigurationData(0, supportsUpstreamConfiguration: false)
                .ToEnumerable();

        // Unlike the other items, this one's hardware identifier metadata passes extra arguments,
        // including a discovery PID constant, alongside the discovery name.
        MxiDeviceBuilderHelper.BuildPciDevice(builder,
                                              PciReconfigurableMxiModuleKind.Name,
                                              LocalName,
                                              NIPcie8398,
                                              configurationData);
    }
}
