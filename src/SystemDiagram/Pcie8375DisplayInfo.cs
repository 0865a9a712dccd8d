using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemDiagram
{
    /// <summary>
    /// Weight .90002 places this card third in the PCIe group; the icons are shared by every card
    /// in this family.
    /// </summary>
    [ExportDisplayInfo(typeof(Pcie8375DisplayInfo), typeof(Pcie8375ModuleCatalogItem),
        DisplayNameResourceKey = "NIPcie8375",
        PaletteIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/Palette_Mxi_40x40.xml",
        LargeIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/PartsView_Mxi_24x24.xml",
        PartsViewIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/PartsView_Mxi_24x24.xml",
        SmallIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/Table_Mxi_16x16.xml",
        IconViewIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/PartsView_Mxi_24x24.xml",
        Weight = .90002)]
    public class Pcie8375DisplayInfo : DisplayInfoExport<DesktopRemoteControlPaletteCategory>
    {
    }
}
