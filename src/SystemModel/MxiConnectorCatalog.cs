using System.ComponentModel.Composition;
using System.Xml.Linq;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel;

/// <summary>
/// CopperG1X1ConnectorCatalogItem
/// </summary>
[ExportItemToCatalog(typeof(CopperG1X1ConnectorCatalogItem), AccessModifier = CatalogAccessModifier.Internal)]
[WithConnectorMetadata(typeof(CopperG1X1ConnectorPortKind))]
public class CopperG1X1ConnectorCatalogItem : ICatalogItemExport<MxiConnectorKind>
{
    /// <summary>
    /// Unique name of connector catalog item.
    /// </summary>
    public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

    /// <summary>
    /// The local name is combined with the MXI namespace to form Name, so changing it changes the
    /// catalog identity that device items use to refer to this connector.
    /// </summary>
    private const string LocalName = "CopperG1X1Def";

    /// <summary>
    /// Build the catalog item.
    /// </summary>
    public void Build(ICatalogItemBuilder builder)
    {
        builder.GetHighLevelHelper<IConnectorHighLevelHelper>().CreateRoot(MxiConnectorKind.Name, CopperG1X1ConnectorPortKind.Name, MxiCableKind.Name, LocalName);
    }
}

/// <summary>
/// CopperG1X4ConnectorCatalogItem
/// </summary>
[ExportItemToCatalog(typeof(CopperG1X4ConnectorCatalogItem), AccessModifier = CatalogAccessModifier.Internal)]
[WithConnectorMetadata(typeof(CopperG1X4ConnectorPortKind))]
public class CopperG1X4ConnectorCatalogItem : ICatalogItemExport<MxiConnectorKind>
{
    /// <summary>
    /// Unique name of connector catalog item.
    /// </summary>
    public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

    /// <summary>
    /// Pcie8371 refers to this connector through Name, so renaming the local name also changes what
    /// that card is built with.
    /// </summary>
    private const string LocalName = "CopperG1X4Def";

    /// <summary>
    /// Build the catalog item.
    /// </summary>
    public void Build(ICatalogItemBuilder builder)
    {
        builder.GetHighLevelHelper<IConnectorHighLevelHelper>().CreateRoot(MxiConnectorKind.Name, CopperG1X4ConnectorPortKind.Name, MxiCableKind.Name, LocalName);
    }
}

/// <summary>
/// CopperG1X8ConnectorCatalogItem
/// </summary>
[ExportItemToCatalog(typeof(CopperG1X8ConnectorCatalogItem), AccessModifier = CatalogAccessModifier.Internal)]
[WithConnectorMetadata(typeof(CopperG1X8ConnectorPortKind))]
public class CopperG1X8ConnectorCatalogItem : ICatalogItemExport<MxiConnectorKind>
{
    /// <summary>
    /// Unique name of connector catalog item.
    /// </summary>
    public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

    /// <summary>
    /// Pcie8381 refers to this connector through Name; keep the local name unique among the MXI
    /// connector definitions.
    /// </summary>
    private const string LocalName = "CopperG1X8Def";

    /// <summary>
    /// Build the catalog item.
    /// </summary>
    public void Build(ICatalogItemBuilder builder)
    {
        builder.GetHighLevelHelper<IConnectorHighLevelHelper>().CreateRoot(MxiConnectorKind.Name, CopperG1X8ConnectorPortKind.Name, MxiCableKind.Name, LocalName);
    }
}

/// <summary>
/// CopperG1X4X8ConnectorCatalogItem
/// </summary>
[ExportItemToCatalog(typeof(CopperG1X4X8ConnectorCatalogItem), AccessModifier = CatalogAccessModifier.Internal)]
[WithConnectorMetadata(typeof(CopperG1X4X8ConnectorPortKind))]
public class CopperG1X4X8ConnectorCatalogItem : ICatalogItemExport<MxiConnectorKind>
{
    /// <summary>
    /// Unique name of connector catalog item.
    /// </summary>
    public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

    /// <summary>
    /// Unlike the other connectors, nothing in these files references this one; it is exported only
    /// through the catalog attribute.
    /// </summary>
    private const string LocalName = "CopperG1X4X8Def";

    /// <summary>
    /// Build the catalog item.
    /// </summary>
    public void Build(ICatalogItemBuilder builder)
    {
        builder.GetHighLevelHelper<IConnectorHighLevelHelper>().CreateRoot(MxiConnectorKind.Name, CopperG1X4X8ConnectorPortKind.Name, MxiCableKind.Name, LocalName);
    }
}

/// <summary>
/// CopperG1X16ConnectorCatalogItem
/// </summary>
[ExportItemToCatalog(typeof(CopperG1X16ConnectorCatalogItem), AccessModifier = CatalogAccessModifier.Internal)]
[WithConnectorMetadata(typeof(CopperG1X16ConnectorPortKind))]
public class CopperG1X16ConnectorCatalogItem : ICatalogItemExport<MxiConnectorKind>
{
    /// <summary>
    /// Unique name of connector catalog item.
    /// </summary>
    public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

    /// <summary>
    /// Pcie8388 refers to this connector through Name, so the local name is part of that card's
    /// definition.
    /// </summary>
    private const string LocalName = "CopperG1X16Def";

    /// <summary>
    /// Build the catalog item.
    /// </summary>
    public void Build(ICatalogItemBuilder builder)
    {
        builder.GetHighLevelHelper<IConnectorHighLevelHelper>().CreateRoot(MxiConnectorKind.Name, CopperG1X16ConnectorPortKind.Name, MxiCableKind.Name, LocalName);
    }
}

/// <summary>
/// FiberCX4ConnectorCatalogItem
/// </summary>
[ExportItemToCatalog(typeof(FiberCX4ConnectorCatalogItem), AccessModifier = CatalogAccessModifier.Internal)]
[WithConnectorMetadata(typeof(FiberCX4ConnectorPortKind))]
public class FiberCX4ConnectorCatalogItem : ICatalogItemExport<MxiConnectorKind>
{
    /// <summary>
    /// Unique name of connector catalog item.
    /// </summary>
    public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

    /// <summary>
    /// Pcie8375 refers to this connector through Name, so renaming it changes the connector that
    /// card is built with.
    /// </summary>
    private const string LocalName = "FiberCX4Def";

    /// <summary>
    /// Build the catalog item.
    /// </summary>
    public void Build(ICatalogItemBuilder builder)
    {
        builder.GetHighLevelHelper<IConnectorHighLevelHelper>().CreateRoot(MxiConnectorKind.Name, FiberCX4ConnectorPortKind.Name, MxiCableKind.Name, LocalName);
    }
}

/// <summary>
/// FiberLCDuplexConnectorCatalogItem.
/// </summary>
[ExportItemToCatalog(typeof(FiberLCDuplexConnectorCatalogItem), AccessModifier = CatalogAccessModifier.Internal)]
[WithConnectorMetadata(typeof(FiberLCDuplexConnectorPortKind))]
public class FiberLCDuplexConnectorCatalogItem : ICatalogItemExport<MxiConnectorKind>
{
    /// <summary>
    /// Unique name of connector catalog item.
    /// </summary>
    public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

    /// <summary>
    /// Must stay distinct from the other local names, because each one forms an XName in the same
    /// MXI namespace.
    /// </summary>
    private const string LocalName = "FiberLCDuplexDef";

    /// <summary>
    /// Build the catalog item.
    /// </summary>
    public void Build(ICatalogItemBuilder builder)
    {
        builder.GetHighLevelHelper<IConnectorHighLevelHelper>().CreateRoot(MxiConnectorKind.Name, FiberLCDuplexConnectorPortKind.Name, MxiCableKind.Name, LocalName);
    }
}

/// <summary>
/// Sff8644MxiUpstreamConnectorCatalogItem.
/// </summary>
[ExportItemToCatalog(typeof(Sff8644MxiUpstreamConnectorCatalogItem), AccessModifier = CatalogAccessModifier.Internal)]
[WithConnectorMetadata(typeof(MxiConnectorPortKind))]
public class Sff8644MxiUpstreamConnectorCatalogItem : ICatalogItemExport<ReconfigurableMxiConnectorKind>
{
    /// <summary>
    /// Unique name of connector catalog item.
    /// </summary>
    public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

    /// <summary>
    /// The upstream and downstream SFF-8644 items share the same port kind and connector kind, so
    /// only this name and the direction set in Build tell them apart.
    /// </summary>
    private const string LocalName = "Sff8644MxiUpstreamDef";

    /// <summary>
    /// Build the catalog item.
    /// </summary>
    public void Build(ICatalogItemBuilder builder)
    {
        // The helper is kept in a local because the connector it creates has to be passed back to
        // it to set the direction.
        var connectorHelper = builder.GetHighLevelHelper<IConnectorHighLevelHelper>();
        // Reconfigurable connectors use ReconfigurableMxiConnectorKind rather than
        // MxiConnectorKind, which matches the ICatalogItemExport type this class declares.
        var connector = connectorHelper.CreateRoot(
            ReconfigurableMxiConnectorKind.Name,
            Sff8644ConnectorPortKind.Name,
            MxiCableKind.Name,
            LocalName);

        // The direction is the only thing that separates this item from the downstream variant;
        // leaving this out would make the two items alike apart from their names.
        connectorHelper.SetConnectorDirection(connector, ConnectorDirection.Upstream);
    }
}

/// <summary>
/// Sff8644MxiDownstreamConnectorCatalogItem.
/// </summary>
[ExportItemToCatalog(typeof(Sff8644MxiDownstreamConnectorCatalogItem), AccessModifier = CatalogAccessModifier.Internal)]
[WithConnectorMetadata(typeof(MxiConnectorPortKind))]
public class Sff8644MxiDownstreamConnectorCatalogItem : ICatalogItemExport<ReconfigurableMxiConnectorKind>
{
    /// <summary>
    /// Unique name of connector catalog item.
    /// </summary>
    public static readonly XName Name = XName.Get(LocalName, SystemModelDomain.MxiNamespace);

    /// <summary>
    /// The local name differs from the upstream variant, so each direction gets its own catalog
    /// identity.
    /// </summary>
    private const string LocalName = "Sff8644MxiDownstreamDef";

    /// <summary>
    /// Build the catalog item.
    /// </summary>
    public void Build(ICatalogItemBuilder builder)
    {
        // The connector is kept from CreateRoot so the direction can be set on that same root.
        var connectorHelper = builder.GetHighLevelHelper<IConnectorHighLevelHelper>();
        // CreateRoot takes the same arguments as the upstream item, so the direction set below is
        // what makes this connector different.
        var connector = connectorHelper.CreateRoot(
            ReconfigurableMxiConnectorKind.Name,
            Sff8644ConnectorPortKind.Name,
            MxiCableKind.Name,
            LocalName);

        // This item is marked downstream; ValidateMxiPorts counts only downstream configuration
        // data when it checks port numbering.
        connectorHelper.SetConnectorDirection(connector, ConnectorDirection.Downstream);
    }
}
