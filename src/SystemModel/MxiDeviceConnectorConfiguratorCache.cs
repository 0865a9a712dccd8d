using System.ComponentModel.Composition;
using NationalInstruments.Core;
using NationalInstruments.SourceModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel;

/// <summary>
/// The cache for created <see cref="MxiDeviceConnectorConfigurator"/>s.
/// </summary>
[Export(typeof(MxiDeviceConnectorConfiguratorCache))]
[PartCreationPolicy(CreationPolicy.Shared)]
internal class MxiDeviceConnectorConfiguratorCache
{
    /// <summary>
    /// Returns the <see cref="MxiDeviceConnectorConfigurator"/> for the given MXI device. Use weak references as machine
    /// might be destroyed at some point.
    /// </summary>
    /// <param name="content">The MXI device.</param>
    /// <returns>A <see cref="MxiDeviceConnectorConfigurator"/>.</returns>
    public MxiDeviceConnectorConfigurator GetConfigurator(ISystemModelContent content)
    {
        // The cache is keyed on the device content. One configurator is reused for each device
        // until that content is collected.
        if (!_cache.TryGetValue(content, out var configurator))
        {
            configurator = new MxiDeviceConnectorConfigurator(content);
            // There is no locking, so concurrent calls for the same device may each build a
            // configurator, and the last one stored wins.
            _cache[content] = configurator;
        }

        return configurator;
    }

    /// <summary>
    /// Weak keys let a destroyed device be collected without this cache keeping it alive.
    /// </summary>
    private WeakKeyDictionary<ISystemModelContent, MxiDeviceConnectorConfigurator> _cache
        = new WeakKeyDictionary<ISystemModelContent, MxiDeviceConnectorConfigurator>();
}
