/*
 * Drives the context menu, potential-port endpoints and connector ordering for devices whose MXI
 * ports are reconfigured per bank. Each entry point gets the device's
 * MxiDeviceConnectorConfigurator. If that configurator has no banks, the menu and manage-ports
 * decisions fall back to the base flexible service, while the potential-port list comes back
 * empty. Otherwise the menu is built as bank groups, then direction groups, then one command per
 * compatible connector. When the UI queries a command's state, it recomputes the checked state and
 * image from the bank configurator. A click then creates or removes a connector inside one
 * model-and-process transaction.
 */
using NationalInstruments.Controls.Shell;
using NationalInstruments.Core;
using NationalInstruments.Mxi.SystemDesign.Resources;
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemModel;
using System.Linq;
using System.Windows;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemDiagram
{
    /// <summary>
    /// A management service for reconfigurable MxI ports.
    /// </summary>
#pragma warning disable SA1600, CS1591 // Elements should be documented
    public class ReconfigurableMxiPortManagementService : FlexiblePortManagementService
    {
        public override void AddCommandContent(ICommandPresentationContext context, IProcess ownerProcess)
        {
            var mxiConfigurator = MxiDeviceConnectorConfigurator.GetFor(ownerProcess);
            if (!mxiConfigurator.BankConfigurators.Any())
            {
                // If the device has no banks at all, we need to defer to the flexible
                // port management service.
                base.AddCommandContent(context, ownerProcess);
            }
            else
            {
                foreach (var bankConfigurator in mxiConfigurator.BankConfigurators)
                {
                    var bankGroupCommand = new ShellRelayCommand();
                    // The bank display name is appended to keep each bank's group id distinct.
                    bankGroupCommand.UniqueId = "MxiBankConfigurationGroup" + bankConfigurator.BankDisplayName;
                    bankGroupCommand.LabelTitle = bankConfigurator.BankDisplayName;

                    using (context.AddGroup(bankGroupCommand, ContextPopupSectionHeaderFactory.ForContextPopup))
                    {
                        // Grouping by direction gives at most one upstream (Input) group and one
                        // group per other direction value inside each bank.
                        var directionGroups = bankConfigurator.CompatibleConnectors.GroupBy(x => x.Direction);
                        foreach (var directionGroup in directionGroups)
                        {
                            bool upstream = directionGroup.Key == ConnectorDirection.Input;
                            var directionGroupCommand = new ShellRelayCommand();
                            // The id is built from the enum name, so for example the Input group
                            // gets "InputGroup".
                            directionGroupCommand.UniqueId = directionGroup.Key + "Group";
                            directionGroupCommand.LabelTitle = upstream ? LocalizedStrings.ReconfigurableMxiPortManagementGroup_UpstreamPorts : LocalizedStrings.ReconfigurableMxiPortManagementGroup_DownstreamPorts;
                            directionGroupCommand.SmallImageSource = upstream ? SystemDiagramReconfigurableConnectorImages.SmallUpstreamPortImage : SystemDiagramReconfigurableConnectorImages.SmallDownstreamPortImage;

                            var visualLayoutFactory = upstream ? ContextPopupGroupBoxFactory.WithRadioButtons : ContextPopupGroupBoxFactory.WithCheckBoxes;
                            using (context.AddGroup(directionGroupCommand, visualLayoutFactory))
                            {
                                foreach (var connector in directionGroup)
                                {
                                    var connectorCommand = CreateConnectorCommand(bankConfigurator, connector);
                                    context.Add(connectorCommand);
                                }
                            }
                        }
                    }
                }
            }
        }

        private ICommandEx CreateConnectorCommand(MxiBankConfigurator configurator, ConnectorConfiguration connector)
        {
            var command = new ShellSelectionRelayCommand(
                (parameter, s, host, site) => OnConfigureConnector(parameter, configurator, connector),
                (parameter, s, host, site) => CanConfigureConnector(parameter, configurator, connector));

            command.SmallImageSource = GetImageForConfiguration(configurator, connector);

            // We use a radio button for upstream connectors since they must have no overlap with downstream connectors,
            // and therefore may not exist at the same time as any other upstream connector.
            command.UIType = IsUpstream(connector) ? "radioButton" : "checkBox";

            // Every connector command shares this id; they differ only by the configurator and
            // connector captured in their delegates.
            command.UniqueId = "ConfigureMxiConnector";
            return command;
        }

        private static bool IsUpstream(ConnectorConfiguration connector)
        {
            return connector.Direction == ConnectorDirection.Input;
        }

        /// <summary>
        /// Removal of the old upstream connectors and the create or remove step run in one
        /// transaction; Commit is reached only if none of these calls throws.
        /// </summary>
        private void OnConfigureConnector(ICommandParameter parameter, MxiBankConfigurator configurator, ConnectorConfiguration connector)
        {
            using (var transaction = configurator.BankContent.FindSystemModelFacade().TransactionManager.BeginTransaction("Configure connector.", TransactionPurpose.ModelAndProcess))
            {
                if (IsUpstream(connector))
                {
                    // If this is an upstream port, clear out the existing upstream port so that the
                    // new one created is the only upstream port.
                    var existingUpstreamConnectors = configurator.ExistingConnectors.Where(x => IsUpstream(x)).ToList();
                    foreach (var existing in existingUpstreamConnectors)
                    {
                        configurator.RemoveConnector(existing);
                    }
                }

                // The parameter carries the new checked state after the click. A checked state
                // creates the connector and an unchecked one removes it; when no state is present,
                // false is used.
                if (parameter.IsCheckedOrDefault(false))
                {
                    configurator.CreateConnector(connector);
                }
                else
                {
                    configurator.RemoveConnector(connector);
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Besides answering whether the command is enabled, this refreshes the checked state and
        /// image from the model, which keeps the menu in sync with existing connectors.
        /// </summary>
        private bool CanConfigureConnector(ICommandParameter parameter, MxiBankConfigurator configurator, ConnectorConfiguration connector)
        {
            var connectorExists = configurator.HasConnector(connector);
            parameter.SetChecked(connectorExists);

            parameter.SmallImageSource = GetImageForConfiguration(configurator, connector);

            // A downstream connector stays enabled when it already exists, so it can be unchecked,
            // or when the bank can still create it.
            if (!IsUpstream(connector))
            {
                return connectorExists || configurator.CanCreateConnector(connector);
            }
            else
            {
                // An upstream connector is enabled only if it overlaps no existing Output
                // connector in the bank and the configurator rules it legal.
                return !OverlapsWithDownstreamConnectorsInBank(configurator, connector) && configurator.IsConnectorLegal(connector);
            }
        }

        private bool OverlapsWithDownstreamConnectorsInBank(MxiBankConfigurator configurator, ConnectorConfiguration connector)
        {
            return configurator.ExistingConnectors
                .Where(x => x.Direction == ConnectorDirection.Output)
                .Any(x => MxiBankConfigurator.DoConnectorsOverlap(connector, x));
        }

        private PlatformImage GetImageForConfiguration(MxiBankConfigurator configurator, ConnectorConfiguration connector)
        {
            // Direction is always BiDirectional here, whatever the connector's own direction.
            // FirstPortDisplayNumber turns the zero-based bank start into a one-based label, so a
            // start index of 0 is shown as 1. TotalWidth comes from the bank's AvailableLinkWidth
            // value.
            var info = new ReconfigurableConnectorInfo()
            {
                Width = connector.Width,
                TotalWidth = configurator.BankContent.GetValue<int>(MxiSymbols.AvailableLinkWidth),
                Offset = connector.Offset,
                Direction = ConnectorDirection.BiDirectional,
                FirstPortDisplayNumber = configurator.StartIndex + 1,
                Exists = configurator.HasConnector(connector),
            };

            return SystemDiagramReconfigurableConnectorImages.GetReconfigurableConnectorImage(info);
        }

        public override System.Collections.Generic.IEnumerable<ConnectionFacilitatorEndpoint> GetFacilitatorEndpointsForPotentialPorts(ISystemModelContent content)
        {
            // Unlike the other overrides, a device without banks does not defer to the base class
            // but yields no endpoints.
            var mxiConfigurator = MxiDeviceConnectorConfigurator.GetFor(content);
            if (!mxiConfigurator.BankConfigurators.Any())
            {
                return Enumerable.Empty<ConnectionFacilitatorEndpoint>();
            }

            // For each bank, offers an endpoint for every compatible connector that does not
            // already exist.
            return mxiConfigurator.BankConfigurators.SelectMany(bankConfigurator => bankConfigurator.CompatibleConnectors.Except(bankConfigurator.ExistingConnectors).Select(configuration => new ReconfigurableMxiConnectionFacilitatorEndpoint(bankConfigurator, configuration)));
        }

        public override bool ShouldShowManagePortsButton(IProcess ownerProcess)
        {
            // Without banks the base decision applies; otherwise the button shows only if at least
            // one bank can still create a connector.
            var mxiConfigurator = MxiDeviceConnectorConfigurator.GetFor(ownerProcess);
            if (!mxiConfigurator.BankConfigurators.Any())
            {
                return base.ShouldShowManagePortsButton(ownerProcess);
            }

            return mxiConfigurator.BankConfigurators.Any(bank => bank.CanCreateAnyConnector());
        }

        /// <inheritdoc/>
        protected override int CompareConnectors(ISystemModelContent a, ISystemModelContent b)
        {
            // The base ordering wins; start index only breaks ties.
            int result = base.CompareConnectors(a, b);
            if (result != 0)
            {
                return result;
            }

            int aStart = GetConnectorStartIndex(a);
            int bStart = GetConnectorStartIndex(b);

            // Ascending by start index: for example, a start of 4 against 0 gives 4, so a sorts
            // after b.
            return aStart - bStart;
        }

        private int GetConnectorStartIndex(ISystemModelContent connector)
        {
            // Looks up the configurator from the connector itself on each call, so each comparison
            // performs two lookups.
            return MxiDeviceConnectorConfigurator.GetFor(connector).GetConnectorStartIndex(connector);
        }
    }
#pragma warning restore SA1600, CS1591 // Elements should be documented
}
