/*
 * Publishes display information for Pcie8388ModuleCatalogItem through the ExportDisplayInfo
 * attribute: the display name resource key and the shared MXI module icons. The class body is
 * empty, so all behavior comes from the base export.
 */
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemDiagram
{
    /// <summary>
    /// Weight .90005 falls between Pcie8381's .90004 and Pcie8398's .90006 among these module
    /// exports.
    /// </summary>
    [ExportDisplayInfo(typeof(Pcie8388DisplayInfo), typeof(Pcie8388ModuleCatalogItem),
        DisplayNameResourceKey = "NIPcie8388",
        PaletteIconPath = MxiDisplayInfoConstants.MxiModulePaletteIcon,
        LargeIconPath = MxiDisplayInfoConstants.MxiModulePartsViewIcon,
        PartsViewIconPath = MxiDisplayInfoConstants.MxiModulePartsViewIcon,
        SmallIconPath = MxiDisplayInfoConstants.MxiModuleTableIcon,
        IconViewIconPath = MxiDisplayInfoConstants.MxiModulePartsViewIcon,
        Weight = .90005)]
    public class Pcie8388DisplayInfo : DisplayInfoExport<DesktopRemoteControlPaletteCategory>
    {
    }
}
