/*
 * Adds a stricter check to hardware matching for reconfigurable MXI modules. A result that the
 * base comparer calls Compatible is downgraded to Mismatch unless both modules' connector
 * configurators have the same number of banks. Each pair of banks, taken in order, must also hold
 * the same set of existing connectors.
 */
using NationalInstruments.Core;
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Mxi.SystemDesign.SystemManagement
{
    /// <summary>
    /// Implementation of <see cref="HardwareMatchComparer"/> for matching Reconfigurable
    /// module devices.
    /// </summary>
    /// <remarks>
    /// This class is required in order to compare the module's children based on the MXI bank size and number of connectors
    /// and ignore the mxi-bank equality.
    /// </remarks>
    public class ReconfigurableMxiModuleMatchComparer : HardwareMatchComparer
    {
        public override HardwareCompareResult<ISystemModelContent> Compare(ISystemModelContent a, ISystemModelContent b)
        {
            var result = base.Compare(a, b);
            // Other match types pass through unchanged; only a Compatible result is re-checked.
            if (result.MatchType == HardwareMatchType.Compatible && !ConfiguratorsMatch(a, b))
            {
                // The base child comparison results are kept on the downgraded result.
                return new HardwareCompareResult<ISystemModelContent>(a, b, HardwareMatchType.Mismatch, result.ChildCompareResults);
            }
            return result;
        }

        private bool ConfiguratorsMatch(ISystemModelContent a, ISystemModelContent b)
        {
            var aConfigurator = MxiDeviceConnectorConfigurator.GetFor(a);
            var bConfigurator = MxiDeviceConnectorConfigurator.GetFor(b);

            var aBankConfigurators = aConfigurator.BankConfigurators;
            var bBankConfigurators = bConfigurator.BankConfigurators;
            // Needed because Zip stops at the shorter sequence, so an extra bank on one side would
            // otherwise go unchecked.
            if (aBankConfigurators.Count() != bBankConfigurators.Count())
            {
                return false;
            }
            return aBankConfigurators.Zip(bBankConfigurators).All(BankConfiguratorsMatch);
        }

        private bool BankConfiguratorsMatch((MxiBankConfigurator First, MxiBankConfigurator Second) bankPair)
        {
            // Sets make the comparison ignore order and duplicates, so connectors {X, Y} match {Y,
            // X} but not {X}.
            var aConnectorConfigurations = bankPair.First.ExistingConnectors.ToHashSet();
            var bConnectorConfigurations = bankPair.Second.ExistingConnectors.ToHashSet();
            return aConnectorConfigurations.SetEquals(bConnectorConfigurations);
        }

    }
}
