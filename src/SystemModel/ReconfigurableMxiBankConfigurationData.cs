using System;
using System.Collections.Generic;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// Encapsulates properties that make up reconfigurable MXI port, such as the display name, link width, etc.
    /// </summary>
    public class ReconfigurableMxiBankConfigurationData : MxiConnectorConfigurationData
    {
        /// <summary>
        /// The width of the link.
        /// </summary>
        public int AvailableLinkWidth { get; }

        /// <summary>
        /// Whether the connector should support upstream configurations.
        /// </summary>
        public bool SupportsUpstreamConfiguration { get; }

        /// <summary>
        /// Whether the connector should support downstream configurations.
        /// </summary>
        public bool SupportsDownstreamConfiguration { get; }


        /// <summary>
        /// Initializes a new instance of the class with the standard link width for reconfigurable MXI banks.
        /// </summary>
        public ReconfigurableMxiBankConfigurationData(int bankNumber, bool supportsUpstreamConfiguration)
            : this(bankNumber, 4, supportsUpstreamConfiguration, true)
        {
        }


        /// <summary>
        /// Initializes a new instance of the class with a custom width.
        /// </summary>
        public ReconfigurableMxiBankConfigurationData(int bankNumber, int availableLinkWidth, bool supportsUpstreamConfiguration, bool supportsDownstreamConfiguration)
           : this(FormattableString.Invariant($"Bank{bankNumber + 1}"), availableLinkWidth, supportsUpstreamConfiguration, supportsDownstreamConfiguration)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class with a custom width.
        /// </summary>
        public ReconfigurableMxiBankConfigurationData(string name, int availableLinkWidth, bool supportsUpstreamConfiguration, bool supportsDownstreamConfiguration)
            : base(null, name)
        {
            // Width is in lanes; the two-argument constructor always uses 4.
            AvailableLinkWidth = availableLinkWidth;
            SupportsUpstreamConfiguration = supportsUpstreamConfiguration;
            SupportsDownstreamConfiguration = supportsDownstreamConfiguration;
        }

        /// <summary>
        /// Creates as count number of Mxi connector bank configurations.
        /// </summary>
        public static IEnumerable<MxiConnectorConfigurationData> ConstructMultiple(int count, bool firstSupportsUpstream)
        {
            // Bank numbers are zero-based here but named from one, so index 0 becomes "Bank1".
            int i = 0;
            if (firstSupportsUpstream)
            {
                yield return new ReconfigurableMxiBankConfigurationData(i, true);
                i++;
            }
            // Continues from 1 when the first bank was already yielded; e.g. count 2 with upstream
            // gives Bank1 upstream and Bank2 not.
            for (; i < count; i++)
                yield return new ReconfigurableMxiBankConfigurationData(i, false);
        }
    }
}
