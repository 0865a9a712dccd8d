using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemDiagram
{
    /// <summary>
    /// Weight .90001 sorts this card right after the entry at .90; keep the step small so the PCIe
    /// group is not split.
    /// </summary>
    [ExportDisplayInfo(typeof(Pcie8361DisplayInfo), typeof(Pcie8361ModuleCatalogItem),
        DisplayNameResourceKey = "NIPcie8361",
        PaletteIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/Palette_Mxi_40x40.xml",
        LargeIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/PartsView_Mxi_24x24.xml",
        PartsViewIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/PartsView_Mxi_24x24.xml",
        SmallIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/Table_Mxi_16x16.xml",
        IconViewIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/PartsView_Mxi_24x24.xml",
        Weight = .90001)]
    public class Pcie8361DisplayInfo : DisplayInfoExport<DesktopRemoteControlPaletteCategory>
    {
    }
}
