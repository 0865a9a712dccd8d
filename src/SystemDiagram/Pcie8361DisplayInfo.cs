/*
 * Publishes display information for Pcie8361ModuleCatalogItem through the ExportDisplayInfo
 * attribute: the display name resource key and the shared MXI module icons. The class body is
 * empty, so all behavior comes from the base export.
 */
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemDiagram
{
    /// <summary>
    /// Weight .90001 falls between Pcie8362's .90 and Pcie8375's .90002 among these module exports.
    /// </summary>
    [ExportDisplayInfo(typeof(Pcie8361DisplayInfo), typeof(Pcie8361ModuleCatalogItem),
        DisplayNameResourceKey = "NIPcie8361",
        PaletteIconPath = MxiDisplayInfoConstants.MxiModulePaletteIcon,
        LargeIconPath = MxiDisplayInfoConstants.MxiModulePartsViewIcon,
        PartsViewIconPath = MxiDisplayInfoConstants.MxiModulePartsViewIcon,
        SmallIconPath = MxiDisplayInfoConstants.MxiModuleTableIcon,
        IconViewIconPath = MxiDisplayInfoConstants.MxiModulePartsViewIcon,
        Weight = .90001)]
    public class Pcie8361DisplayInfo : DisplayInfoExport<DesktopRemoteControlPaletteCategory>
    {
    }
}
