using NationalInstruments.SourceModel;
using System.Collections.Generic;
using NationalInstruments.SystemModel;
using NationalInstruments.Mxi.SystemDesign.Resources;
using NationalInstruments.Core;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// Builder helper dedicated to building mxi connector processes.
    /// </summary>
    public interface IMxiConnectorHighLevelHelper : IHighLevelCatalogBuilderHelper
    {
        /// <summary>
        /// Creates several mxi ports on the given device according to the given configurations.
        /// </summary>
        /// <param name="mxiPortConfigurationData">The configurations of the ports to create.</param>
        ICollection<IProcess> CreateMxiPorts(IEnumerable<MxiConnectorConfigurationData> mxiPortConfigurationData);
    }
}
