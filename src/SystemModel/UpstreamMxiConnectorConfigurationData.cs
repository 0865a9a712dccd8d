using System.Xml.Linq;
using NationalInstruments.Core;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// Encapsulates properties that make up MXI port, such as the display name, port index, etc.
    /// </summary>
    public class UpstreamMxiConnectorConfigurationData : MxiConnectorConfigurationData
    {
        /// <summary>
        /// Used when no name is given to the single-argument constructor.
        /// </summary>
        private const string DefaultName = "Upstream";

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public UpstreamMxiConnectorConfigurationData(XName connectorName, string name)
            : base(connectorName, name)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public UpstreamMxiConnectorConfigurationData(XName connectorName)
            : this(connectorName, DefaultName)
        {
        }
    }
}
