/*
 * Defines the fixed attribute tags, each with an id and a value type, under which MXI properties
 * are read from discovery property bags. The discovery connection service finds devices on the
 * upstream side by ConnectsToMxiLinkName and controllers by ProvidesPortCount. It then cables
 * together ports whose link names agree.
 */
using NationalInstruments.SourceModel;
using NationalInstruments.SystemApi;

namespace NationalInstruments.Mxi.SystemDesign.SystemManagement
{
    /// <summary>
    /// Each tag's declared property type is the type the reading code casts its value to, for
    /// example the int cast applied to ProvidesPortCount.
    /// </summary>
    internal static class MxiAttributeTag
    {
        /// <summary>
        /// Read as the number of downstream ports a controller offers; ports 0 up to count minus 1
        /// are then looked up one by one.
        /// </summary>
        public static readonly AttributeTag ProvidesPortCount = new AttributeTag(0x1D000000,
    PropertyType.Int32);
        public static readonly AttributeTag ConnectsToMxiLinkName = new AttributeTag(0x1D001000,
            PropertyType.String);
        /// <summary>
        /// Per-port base tag: the port index is added to it to read the link name of each
        /// downstream port in turn.
        /// </summary>
        public static readonly AttributeTag ProvidesMxiLinkName0 = new AttributeTag(0x1D002000,
            PropertyType.String);
        public static readonly AttributeTag ConnectsToPortId = new AttributeTag(0x1D003000,
            PropertyType.String);
        public static readonly AttributeTag ProvidesPortId0 = new AttributeTag(0x1D004000,
            PropertyType.String);
        public static readonly AttributeTag TerminalDeviceName = new AttributeTag(0x1D005000,
            PropertyType.String);
        public static readonly AttributeTag TerminalPortId = new AttributeTag(0x1D006000,
            PropertyType.String);
        public static readonly AttributeTag HopsToTermination = new AttributeTag(0x1D007000,
            PropertyType.Int32);
        public static readonly AttributeTag DeviceCategory = new AttributeTag(0x1D008000,
            PropertyType.Uint32);
        public static readonly AttributeTag CableLocation = new AttributeTag(0x1D009000,
            PropertyType.String);
        public static readonly AttributeTag LinkWidthPerSegment = new AttributeTag(0x1D00A000,
            PropertyType.Int32);
        public static readonly AttributeTag UpstreamPortLinkWidthMax = new AttributeTag(0x1D00B000,
            PropertyType.Int32);
        public static readonly AttributeTag UpstreamPortLinkWidthActual = new AttributeTag(0x1D00C000,
            PropertyType.Int32);
        public static readonly AttributeTag ProvidesMxiLWidthMax0 = new AttributeTag(0x1D00D000,
            PropertyType.Int32);
        public static readonly AttributeTag ProvidesMxiLWidthActual0 = new AttributeTag(0x1D00E000,
            PropertyType.Int32);
    }
}
