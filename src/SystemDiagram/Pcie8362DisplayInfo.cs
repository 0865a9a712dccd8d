/*
 * Publishes display information for Pcie8362ModuleCatalogItem through the ExportDisplayInfo
 * attribute: the display name resource key and the shared MXI module icons. The class body is
 * empty, so all behavior comes from the base export.
 */
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemDiagram
{
    /// <summary>
    /// Weight .90 is the smallest value among all these MXI module display-info exports.
    /// </summary>
    [ExportDisplayInfo(typeof(Pcie8362DisplayInfo), typeof(Pcie8362ModuleCatalogItem),
        DisplayNameResourceKey = "NIPcie8362",
        PaletteIconPath = MxiDisplayInfoConstants.MxiModulePaletteIcon,
        LargeIconPath = MxiDisplayInfoConstants.MxiModulePartsViewIcon,
        PartsViewIconPath = MxiDisplayInfoConstants.MxiModulePartsViewIcon,
        SmallIconPath = MxiDisplayInfoConstants.MxiModuleTableIcon,
        IconViewIconPath = MxiDisplayInfoConstants.MxiModulePartsViewIcon,
        Weight = .90)]
    public class Pcie8362DisplayInfo : DisplayInfoExport<DesktopRemoteControlPaletteCategory>
    {
    }
}
