/*
 * Holds the discovery names of the supported MXI devices and one discovery product id. Internal
 * code can match detected hardware against these names.
 */
namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    internal static class MxiDevicesConstants
    {
        internal const string NiCps8910DiscoveryName = "NI CPS-8910";
        internal const string NiPcie8361DiscoveryName = "NI PCIe-8361";
        internal const string NiPcie8362DiscoveryName = "NI PCIe-8362";
        internal const string NiPcie8371DiscoveryName = "NI PCIe-8371";
        internal const string NiPcie8375DiscoveryName = "NI PCIe-8375";
        internal const string NiPcie8381DiscoveryName = "NI PCIe-8381";
        internal const string NiPcie8388DiscoveryName = "NI PCIe-8388";
        internal const string NiPcie8398DiscoveryName = "NI PCIe-8398";
        /// <summary>
        /// This product id is the only numeric entry and belongs to the PCIe-8398.
        /// </summary>
        internal const int NiPcie8398DiscoveryPid = 0x7831;
        internal const string NiPci8361DiscoveryName = "NI PCI-8361";
        internal const string NiPci8366DiscoveryName = "NI PCI-8366";
    }
}
