/*
 * Publishes display information for Pcie8371ModuleCatalogItem through the ExportDisplayInfo
 * attribute: the display name resource key and the shared MXI module icons. The class body is
 * empty, so all behavior comes from the base export.
 */
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemDiagram
{
    /// <summary>
    /// Weight .90003 falls between Pcie8375's .90002 and Pcie8381's .90004 among these module
    /// exports.
    /// </summary>
    [ExportDisplayInfo(typeof(Pcie8371DisplayInfo), typeof(Pcie8371ModuleCatalogItem),
        DisplayNameResourceKey = "NIPcie8371",
        PaletteIconPath = MxiDisplayInfoConstants.MxiModulePaletteIcon,
        LargeIconPath = MxiDisplayInfoConstants.MxiModulePartsViewIcon,
        PartsViewIconPath = MxiDisplayInfoConstants.MxiModulePartsViewIcon,
        SmallIconPath = MxiDisplayInfoConstants.MxiModuleTableIcon,
        IconViewIconPath = MxiDisplayInfoConstants.MxiModulePartsViewIcon,
        Weight = .90003)]
    public class Pcie8371DisplayInfo : DisplayInfoExport<DesktopRemoteControlPaletteCategory>
    {
    }
}
