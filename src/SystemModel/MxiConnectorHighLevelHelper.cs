using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using NationalInstruments.Core;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel;

/// <summary>
/// A helper for building an MXI connector.
/// </summary>
[Export(typeof(IMxiConnectorHighLevelHelper))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class MxiConnectorHighLevelHelper : HighLevelHelper, IMxiConnectorHighLevelHelper
{
    /// <summary>
    /// Creates, in the given order, a connector for each upstream or downstream entry and a bank
    /// for each reconfigurable bank entry.
    /// </summary>
    /// <param name="mxiPortConfigurationData">The configurations of the ports to create.</param>
    /// <exception cref="ArgumentException">The downstream port indices are not 0, 1, 2 and so on.</exception>
    public ICollection<IProcess> CreateMxiPorts(IEnumerable<MxiConnectorConfigurationData> mxiPortConfigurationData)
    {
        var configurationData = mxiPortConfigurationData.ToList();
        if (!ValidateMxiPorts(configurationData, out var errorMessage))
        {
            throw new ArgumentException(errorMessage, nameof(mxiPortConfigurationData));
        }

        var mxiPorts = new List<IProcess>();
        foreach (var data in configurationData)
        {
            if (data is ReconfigurableMxiBankConfigurationData bankData)
            {
                var bank = Builder.CreateProcess(ReconfigurableMxiBankKind.Name, bankData.Name);
                Builder.SetValue(bank, MxiSymbols.AvailableLinkWidth, bankData.AvailableLinkWidth);
                Builder.SetValue(bank, MxiSymbols.SupportsUpstreamConfigurations, bankData.SupportsUpstreamConfiguration);
                Builder.SetValue(bank, MxiSymbols.SupportsDownstreamConfigurations, bankData.SupportsDownstreamConfiguration);
                mxiPorts.Add(bank);
                continue;
            }

            var connector = Builder.Instantiate(data.ConnectorName, null);
            connector.Name = data.Name;
            var downstreamData = data as DownstreamMxiConnectorConfigurationData;
            Builder.SetValue(connector, Symbols.ConnectorDirection, downstreamData != null ? ConnectorDirection.Downstream : ConnectorDirection.Upstream);
            if (downstreamData != null)
            {
                Builder.SetValue(connector, MxiSymbols.DownstreamPortIndex, downstreamData.DownstreamPortIndex);
            }

            mxiPorts.Add(connector);
        }

        return mxiPorts;
    }

    /// <summary>
    /// Verifies that the downstream MXI indices are sequential starting from 0.
    /// </summary>
    /// <param name="configurationData">The MXI port configuration data.</param>
    /// <param name="errorMessage">If validation fails, a description of the error.</param>
    /// <returns><see langword="true"/> if the downstream MXI indices are valid. Otherwise, <see langword="false"/>.</returns>
    private static bool ValidateMxiPorts(IEnumerable<MxiConnectorConfigurationData> configurationData, out string? errorMessage)
    {
        // Only downstream entries are kept, so upstream and bank configuration data do not affect
        // the index check.
        var downstreamMxiPorts = configurationData.OfType<DownstreamMxiConnectorConfigurationData>()
                                                  .Select(port => port.DownstreamPortIndex)
                                                  .ToList();
        // The sort is required because the validator compares each element with its position and
        // assumes ascending order.
        downstreamMxiPorts.Sort();
        // An empty input passes, because with no downstream ports there is no difference to
        // report.
        return ValidateDownstreamMxiPortIndexes(downstreamMxiPorts, out errorMessage);
    }

    /// <summary>
    /// Verifies that the MXI indices in the given collection are sequential starting from 0.
    /// </summary>
    /// <param name="sortedDownstreamPortIndexes">The MXI indices, sorted in ascending order.</param>
    /// <param name="errorMessage">If validation fails, a description of the error.</param>
    /// <returns><see langword="true"/> if the downstream MXI indices are valid. Otherwise, <see langword="false"/>.</returns>
    internal static bool ValidateDownstreamMxiPortIndexes(IReadOnlyList<int> sortedDownstreamPortIndexes, out string? errorMessage)
    {
        // Each sorted index is paired with its expected position. For example, [0,1,3] gives
        // differences 0,0,1, so the result is 1 (a gap). [0,0,1] gives 0,-1,-1, so the result is
        // -1 (a duplicate).
        var firstInvalidDifference = sortedDownstreamPortIndexes.Zip(Enumerable.Range(0, sortedDownstreamPortIndexes.Count))
                                                    .Select(p => p.First - p.Second)
                                                    .FirstOrDefault(indexDifference => indexDifference != 0);
        // If there is no invalid index, validation has succeeded.
        if (firstInvalidDifference == 0)
        {
            errorMessage = null;
            return true;
        }

        // A positive first difference means an index was skipped or the list did not start at 0. A
        // negative one can only come from a repeated index in a sorted list.
        errorMessage = firstInvalidDifference > 0
            ? FormattableString.Invariant($"Downstream MXI port indices should start at 0 and increment sequentially.")
            : FormattableString.Invariant($"Downstream MXI port indices should be unique.");
        return false;
    }
}
