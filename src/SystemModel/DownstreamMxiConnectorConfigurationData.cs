using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// Encapsulates properties that make up a downstream MXI port, such as the display name, port index, etc.
    /// </summary>
    public class DownstreamMxiConnectorConfigurationData : MxiConnectorConfigurationData
    {
        /// <summary>
        /// Initializes a new instance of the class, named by its index in the pattern of the banks:
        /// index 0 is "Downstream1".
        /// </summary>
        public DownstreamMxiConnectorConfigurationData(XName connectorName, int downstreamPortIndex)
            : base(connectorName, FormattableString.Invariant($"Downstream{downstreamPortIndex + 1}"))
        {
            DownstreamPortIndex = downstreamPortIndex;
        }

        /// <summary>
        /// The index of the port among the device's downstream ports.
        /// </summary>
        public int DownstreamPortIndex { get; }

        /// <summary>
        /// Creates count downstream configurations of the connector, with indices 0 to count - 1.
        /// </summary>
        public static IEnumerable<MxiConnectorConfigurationData> ConstructMultiple(XName connectorName, int count)
        {
            return Enumerable.Range(0, count).Select(index => new DownstreamMxiConnectorConfigurationData(connectorName, index));
        }
    }
}
