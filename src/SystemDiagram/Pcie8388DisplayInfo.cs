using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemDiagram
{
    /// <summary>
    /// Weight .90005 orders this card after the one at .90004; the display name comes from the
    /// resource key.
    /// </summary>
    [ExportDisplayInfo(typeof(Pcie8388DisplayInfo), typeof(Pcie8388ModuleCatalogItem),
        DisplayNameResourceKey = "NIPcie8388",
        PaletteIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/Palette_Mxi_40x40.xml",
        LargeIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/PartsView_Mxi_24x24.xml",
        PartsViewIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/PartsView_Mxi_24x24.xml",
        SmallIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/Table_Mxi_16x16.xml",
        IconViewIconPath = "pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/PartsView_Mxi_24x24.xml",
        Weight = .90005)]
    public class Pcie8388DisplayInfo : DisplayInfoExport<DesktopRemoteControlPaletteCategory>
    {
    }
}
