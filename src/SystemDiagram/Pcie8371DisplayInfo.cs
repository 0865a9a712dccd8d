using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemDiagram
{
    /// <summary>
    /// Weight .90003 keeps this card inside the .90 group, ahead of the PCI cards that start at
    /// .91.
    /// </summary>
    [ExportDisplayInfo(typeof(Pcie8371DisplayInfo), typeof(Pcie8371ModuleCatalogItem),
        DisplayNameResourceKey = "NIPcie8371",
        PaletteIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/Palette_Mxi_40x40.xml",
        LargeIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/PartsView_Mxi_24x24.xml",
        PartsViewIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/PartsView_Mxi_24x24.xml",
        SmallIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/Table_Mxi_16x16.xml",
        IconViewIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/PartsView_Mxi_24x24.xml",
        Weight = .90003)]
    public class Pcie8371DisplayInfo : DisplayInfoExport<DesktopRemoteControlPaletteCategory>
    {
    }
}
