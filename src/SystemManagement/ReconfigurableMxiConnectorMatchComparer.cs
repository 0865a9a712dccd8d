using System.Collections.Generic;
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemManagement
{
    /// <summary>
    /// Implementation of <see cref="HardwareMatchComparer"/> for matching Reconfigurable devices.
    /// </summary>
    /// <remarks>
    /// This class is required in order to add the <see cref="MxiSymbols.AvailableLinkWidth"/> and
    /// <see cref="Symbols.AliasName"/> symbols to the match set for ReconfigurableMxiDevice.
    /// </remarks>
    public class ReconfigurableMxiConnectorMatchComparer : HardwareMatchComparer
    {
        /// <summary>
        /// Add the symbols required for match comparison from the <see cref="ISystemModelContent"/>.
        /// </summary>
        protected override void AddBasicMatchingSymbols(ISystemModelContent content, ISet<DynamicPropertySymbol> symbolSet)
        {
            // Connectors match on link width and offset; the alias is compared only as a
            // supplementary symbol.
            base.AddBasicMatchingSymbols(content, symbolSet);
            symbolSet.Add(MxiSymbols.AvailableLinkWidth);
            symbolSet.Add(MxiSymbols.LinkOffset);
        }

        /// <inheritdoc/>
        protected override void AddSupplementaryMatchingSymbols(ISystemModelContent content, ISet<DynamicPropertySymbol> symbolSet)
        {
            // The alias is supplementary rather than basic, so it is kept apart from the link
            // width and offset checks.
            symbolSet.Add(Symbols.AliasName);
        }
    }
}
