/*
 * Draws the parts-view icon for a reconfigurable MXI connector. It uses the connector's own width,
 * offset and direction, plus the total width and start index of its bank, which come from the
 * device's connector configurator.
 */
using NationalInstruments.Core;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// Returns icons for reconfigurable MXI connectors
    /// </summary>
    internal class ReconfigurableMxiConnectorIconService : ConnectorDirectionIconService
    {
        /// <inheritdoc/>
        public override PlatformImage GetPartsViewIcon(ISystemModelContent content, PlatformBrush preferredMaskBrush)
        {
            var configurator = MxiDeviceConnectorConfigurator.GetFor(content);
            // The start index is zero-based, so a bank starting at 4 shows its first port as 5; an
            // unset LinkOffset falls back to the symbol default of 0.
            return SystemDiagramReconfigurableConnectorImages.GetReconfigurableConnectorImage(new ReconfigurableConnectorInfo
            {
                Width = content.GetValue(MxiSymbols.AvailableLinkWidth),
                TotalWidth = configurator.GetBankMaxWidth(content),
                Offset = content.GetValueOrProvidedSymbolDefault(MxiSymbols.LinkOffset),
                Direction = content.GetValue(Symbols.ConnectorDirection),
                FirstPortDisplayNumber = configurator.GetBankStartIndex(content) + 1,
                Exists = true
            });
        }
    }
}
