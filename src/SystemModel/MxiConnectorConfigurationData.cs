using System.Xml.Linq;
using NationalInstruments.Core;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel;

/// <summary>
/// Defines the common configuration data for an MXI connector.
/// </summary>
public abstract class MxiConnectorConfigurationData
{
    /// <summary>
    /// Returns the connector name.
    /// </summary>
    public XName ConnectorName { get; }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Constructs a new <see cref="MxiConnectorConfigurationData"/>.
    /// </summary>
    /// <param name="connectorName">The connector name.</param>
    /// <param name="name">The name.</param>
    protected MxiConnectorConfigurationData(XName connectorName, string name)
    {
        // Both values are stored unchanged and never validated, so a null name is passed on to
        // whoever reads it.
        ConnectorName = connectorName;
        Name = name;
    }
}
