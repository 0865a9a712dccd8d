using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemDiagram
{
    /// <summary>
    /// Weight sets palette order; the PCIe cards use .90 plus small steps so they stay grouped and
    /// sort ahead of the PCI cards at .91.
    /// </summary>
    [ExportDisplayInfo(typeof(Pcie8362DisplayInfo), typeof(Pcie8362ModuleCatalogItem),
        DisplayNameResourceKey = "NIPcie8362",
        PaletteIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/Palette_Mxi_40x40.xml",
        LargeIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/PartsView_Mxi_24x24.xml",
        PartsViewIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/PartsView_Mxi_24x24.xml",
        SmallIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/Table_Mxi_16x16.xml",
        IconViewIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/PartsView_Mxi_24x24.xml",
        Weight = .90)]
    public class Pcie8362DisplayInfo : DisplayInfoExport<DesktopRemoteControlPaletteCategory>
    {
    }
}
