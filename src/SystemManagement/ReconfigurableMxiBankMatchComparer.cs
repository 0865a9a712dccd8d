using System.Collections.Generic;
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemManagement;

namespace NationalInstruments.Mxi.SystemDesign.SystemManagement
{
    /// <summary>
    /// Implementation of <see cref="HardwareMatchComparer"/> for matching Reconfigurable
    /// devices.
    /// </summary>
    /// <remarks>
    /// This class is required in order to add the <see cref="MxiSymbols.AvailableLinkWidth"/> and
    /// <see cref="MxiSymbols.SupportsUpstreamConfigurations"/> symbols to the match set for Reconfigurable bank.
    /// </remarks>
    public class ReconfigurableMxiBankMatchComparer : HardwareMatchComparer
    {
        /// <summary>
        /// Add the symbols required for match comparison from the <see cref="ISystemModelContent"/>.
        /// </summary>
        protected override void AddBasicMatchingSymbols(ISystemModelContent content, ISet<DynamicPropertySymbol> symbolSet)
        {
            // Link width and upstream configuration support are compared for banks on top of the
            // base symbols.
            base.AddBasicMatchingSymbols(content, symbolSet);
            symbolSet.Add(MxiSymbols.AvailableLinkWidth);
            symbolSet.Add(MxiSymbols.SupportsUpstreamConfigurations);
        }
    }
}
