using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Core;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel;

/// <summary>
/// MxiDeviceConnectorConfigurator is used to determine the index of MXI connectors
/// based on their placement in an MXI bank, where the starting index of an MXI bank
/// is determined by the device maximum supported MXI bank width and the width of
/// MXI banks that are to the left of the target bank,
/// and the connector offset is determined based on the MXI bank width and the parent
/// device MXI maximum supported width.
/// </summary>
public class MxiDeviceConnectorConfigurator
{
    /// <summary>
    /// An empty configurator.
    /// </summary>
    public static readonly MxiDeviceConnectorConfigurator Empty = new MxiDeviceConnectorConfigurator();

    /// <summary>
    /// Returns a <see cref="MxiDeviceConnectorConfigurator"/> for the given <see cref="ISystemModelContent"/>.
    /// </summary>
    /// <param name="content">The content.</param>
    /// <returns>
    /// A <see cref="MxiDeviceConnectorConfigurator"/>. If the device has no reconfigurable MXI banks then
    /// <see cref="MxiDeviceConnectorConfigurator.Empty"/> configurator is returned.
    /// </returns>
    public static MxiDeviceConnectorConfigurator GetFor(ISystemModelContent content)
    {
        // Only the nearest hardware item, either this content itself or an ancestor, is treated as
        // the device.
        var reconfigurableMxiDevice = content.SelfAndAncestorContent
                                             .OfKind<HardwareKind>()
                                             .FirstOrDefault();

        // Determine if the MXI device has reconfigurable bank. If yes, the created configurator will
        // have access to the reconfigurable banks.
        IEnumerable<ISystemModelContent> reconfigurableMxiBanks =
            reconfigurableMxiDevice?.SelfAndDescendantContent.OfKind<ReconfigurableMxiBankKind>() ??
                                                                    new List<ISystemModelContent>();
        // Devices with no reconfigurable banks share the single Empty instance, so every lookup on
        // them returns 0.
        if (!reconfigurableMxiBanks.Any())
        {
            return Empty;
        }

        // With no facade there is no shared cache to use, so a new uncached configurator is built
        // on every call.
        var systemModelFacade = content.FindSystemModelFacade();
        if (systemModelFacade == null)
        {
            // This configurator is built from the device, so it sees all of the device's banks.
            return new MxiDeviceConnectorConfigurator(reconfigurableMxiDevice!);
        }

        // Actual target machine. Connectors are being encountered while building the device i.e.
        // while building the MXI banks underneath the device. Creating constraints at this point
        // will result in deadlock so we will be dealing with cached configurators.
        return content.Curator.Host.GetSharedExportedValue<MxiDeviceConnectorConfiguratorCache>().GetConfigurator(reconfigurableMxiDevice!);
    }

    /// <summary>
    /// Returns the MXI connector index from the MXI port index.
    /// </summary>
    /// <param name="connector">The MXI connector for which the index is requested.</param>
    /// <returns>
    /// The MXI connector index determined based on the connector placement in MXI bank and
    /// MXI banks to its left in the device. Return 0 if undetermined.
    /// </returns>
    public int GetConnectorStartIndex(ISystemModelContent connector)
    {
        // The result is the sum of the bank start and the link offset within the bank. For
        // example, if the bank starts at 4 and the offset is 2, the connector index is 6.
        return GetBankStartIndex(connector) + connector.GetValueOrProvidedSymbolDefault(MxiSymbols.LinkOffset);
    }

    /// <summary>
    /// Returns the MXI bank start index.
    /// </summary>
    /// <param name="connector">The MXI connector for which the MXI bank index is requested.</param>
    /// <returns>
    /// The bank start index based on the reconfigurable lanes in MXI banks to its left in the device.
    /// Return 0 if undetermined.
    /// </returns>
    public int GetBankStartIndex(ISystemModelContent connector)
    {
        // A connector is matched to its bank by its direct parent, so a connector nested any
        // deeper falls back to 0.
        return BankConfigurators.FirstOrDefault(x => x.BankContent == connector.Parent)?.StartIndex ?? 0;
    }

    /// <summary>
    /// Returns the maximum MXI link width supported by the bank.
    /// </summary>
    /// <param name="connector">The MXI connector for which the bank link width is requested.</param>
    /// <returns>The MXI link width supported by the bank.</returns>
    public int GetBankMaxWidth(ISystemModelContent connector)
    {
        // If no bank matches, 0 is returned here as well, the same as for a connector outside any
        // bank.
        MxiBankConfigurator? bankConfigurator = BankConfigurators.FirstOrDefault(x => x.BankContent == connector.Parent);
        if (bankConfigurator == null)
        {
            return 0;
        }

        return bankConfigurator.BankContent.GetValueOrProvidedSymbolDefault(MxiSymbols.AvailableLinkWidth);
    }

    /// <summary>
    /// Enumerates all the MXI bank configurators.
    /// </summary>
    public IEnumerable<MxiBankConfigurator> BankConfigurators { get; }

    /// <summary>
    /// Constructs an empty <see cref="MxiDeviceConnectorConfigurator"/>.
    /// </summary>
    private MxiDeviceConnectorConfigurator()
    {
        // The empty configurator leaves _content unset, so GetBankConfigurators must never run on
        // it.
        BankConfigurators = Enumerable.Empty<MxiBankConfigurator>();
    }

    /// <summary>
    /// Constructs a <see cref="MxiDeviceConnectorConfigurator"/>.
    /// </summary>
    /// <param name="content">The content.</param>
    internal MxiDeviceConnectorConfigurator(ISystemModelContent content)
    {
        _content = content;
        // The list is built once, here in the constructor, so later changes to bank widths are not
        // reflected and a cached configurator keeps the old offsets.
        BankConfigurators = GetBankConfigurators().ToList();
    }

    /// <summary>
    /// Enumerates the <see cref="BankConfigurators"/>.
    /// </summary>
    private IEnumerable<MxiBankConfigurator> GetBankConfigurators()
    {
        // Banks are taken in tree order, and that order decides which bank counts as being to the
        // left of another.
        var mxiBanks = _content.SelfAndDescendantContent.OfKind<ReconfigurableMxiBankKind>()
                               .Cast<IProcess>();

        // Each bank starts at the sum of the widths of the banks before it. For example, widths 4
        // and 8 give start indices 0 and 4, and a third bank would start at 12.
        var startIndex = 0;

        foreach (var bank in mxiBanks)
        {
            // The bank is yielded before its own width is added, so the first bank always starts
            // at 0.
            yield return new MxiBankConfigurator(bank, startIndex);
            startIndex += bank.GetValue<int>(MxiSymbols.AvailableLinkWidth);
        }
    }

    private readonly ISystemModelContent _content;
}
