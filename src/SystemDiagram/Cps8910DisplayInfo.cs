using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using NationalInstruments.Mxi.SystemDesign.Resources;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.SystemModel;
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SourceModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemDiagram
{
    /// <summary>
    /// DisplayInfo for catalog element CPS-8910.
    /// </summary>
    [ExportDisplayInfo(
        typeof(Cps8910DisplayInfo),
        typeof(Cps8910DeviceCatalogItem),
        DisplayNameResourceKey = "NICps8910",
        PaletteIconPath = MxiDisplayInfoConstants.SwitchboxPaletteIcon,
        LargeIconPath = MxiDisplayInfoConstants.SwitchboxPaletteIcon,
        PartsViewIconPath = MxiDisplayInfoConstants.SwitchboxPartsViewIcon,
        SmallIconPath = MxiDisplayInfoConstants.SwitchboxTableIcon,
        IconViewIconPath = MxiDisplayInfoConstants.SwitchboxIconViewIcon,
        Weight = 0.92
        )]
    public class Cps8910DisplayInfo : DisplayInfoExport<DesktopRemoteControlPaletteCategory>
    {
    }
}
