/*
 * Publishes display information for Pcie8375ModuleCatalogItem through the ExportDisplayInfo
 * attribute: the display name resource key and the shared MXI module icons. The class body is
 * empty, so all behavior comes from the base export.
 */
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemDiagram
{
    /// <summary>
    /// Weight .90002 falls between Pcie8361's .90001 and Pcie8371's .90003 among these module
    /// exports.
    /// </summary>
    [ExportDisplayInfo(typeof(Pcie8375DisplayInfo), typeof(Pcie8375ModuleCatalogItem),
        DisplayNameResourceKey = "NIPcie8375",
        PaletteIconPath = MxiDisplayInfoConstants.MxiModulePaletteIcon,
        LargeIconPath = MxiDisplayInfoConstants.MxiModulePartsViewIcon,
        PartsViewIconPath = MxiDisplayInfoConstants.MxiModulePartsViewIcon,
        SmallIconPath = MxiDisplayInfoConstants.MxiModuleTableIcon,
        IconViewIconPath = MxiDisplayInfoConstants.MxiModulePartsViewIcon,
        Weight = .90002)]
    public class Pcie8375DisplayInfo : DisplayInfoExport<DesktopRemoteControlPaletteCategory>
    {
    }
}
