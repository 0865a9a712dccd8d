/*
 * Holds pack URI strings for the icon resources that display-info exports, such as the CPS-8910
 * one, use for MXI modules and switchboxes; each points to an XAML image inside the plugin
 * assembly.
 */
namespace NationalInstruments.Mxi.SystemDesign.SystemDiagram
{
    /// <summary>
    /// A static class that houses constants for different MXi devices and Mxi devices
    /// like software and drivers.
    /// </summary>
    internal static class MxiDisplayInfoConstants
    {
        public const string MxiModulePaletteIcon = @"pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/Palette_Mxi_40x40.xml";
        public const string MxiModulePartsViewIcon = @"pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/PartsView_Mxi_24x24.xml";
        public const string MxiModuleTableIcon = @"pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/Table_Mxi_16x16.xml";

        /// <summary>
        /// The switchbox parts-view and palette entries resolve to the same 40x40 resource, so both
        /// views show one image; the table and icon-view entries use separate files.
        /// </summary>
        public const string SwitchboxPartsViewIcon = @"pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/Palette_PartsView_Switchbox_40x40.xml";
        public const string SwitchboxPaletteIcon = @"pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/Palette_PartsView_Switchbox_40x40.xml";
        public const string SwitchboxTableIcon = @"pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/Table_Switchbox_16x16.xml";
        public const string SwitchboxIconViewIcon = @"pack://application:,,,/NationalInstruments.Mxi.SystemDesign.Plugin;component/SystemDiagram/Images/IconView_Switchbox.xml";
    }
}
