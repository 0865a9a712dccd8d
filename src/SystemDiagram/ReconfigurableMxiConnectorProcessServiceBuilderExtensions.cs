/*
 * Adds one extension that registers the services reconfigurable MXI-Express connectors need
 * against a given kind: port management, potential-port connection facilitation, process creation,
 * model-swap customization and secondary creation. Port management and potential-port facilitation
 * share one ReconfigurableMxiPortManagementService object.
 */
using System.Linq;
using NationalInstruments.SourceModel;
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.Mxi.SystemDesign.SystemManagement;
using NationalInstruments.SystemModel;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemApi.SystemManagement;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemDiagram
{
    /// <summary>
    /// Extension methods for <see cref="IProcessServiceBuilderHelper"/>.
    /// </summary>
    public static class ReconfigurableMxiConnectorProcessServiceBuilderExtensions
    {
        /// <summary>
        /// Registers all of the services required for working with Reconfigurable MXI - Express connectors.
        /// </summary>
        /// <typeparam name="TKind">The kind name.</typeparam>
        /// <param name="helper">The helper.</param>
        public static void RegisterReconfigurableMxiPortServices<TKind>(this IProcessServiceBuilderHelper helper)
            where TKind : Kind
        {
            var flexibleService = new ReconfigurableMxiPortManagementService();
            // The same instance is registered under both service types, so any state it holds is
            // shared by both roles.
            helper.RegisterService<PortManagementService, TKind>(flexibleService);
            helper.RegisterService<PotentialPortsConnectionFacilitatorService, TKind>(flexibleService);
            // The process factory is limited to the ReconfigurableMxiConnectorKind and uses the
            // nested filter to decide whether a parent can adopt a new connector.
            helper.RegisterService<IProcessFactoryService, TKind>(new ProcessFactoryService(new MxiProcessFactoryFilter(), helper.GetKind<ReconfigurableMxiConnectorKind>().ToEnumerable()));

            helper.RegisterService<ModelSwapCustomizationService, TKind>(new MxiModelSwapCustomizationService());

            helper.RegisterService<SecondaryCreationService<ISystemApiBackEnd>, TKind>(new ReconfigurableMxiSecondaryCreationService());
        }

        private class MxiProcessFactoryFilter : IProcessFactoryFilter
        {
            public bool ShouldNotAdopt(IProcess parentProcess, System.Xml.Linq.XName childCatalogItemName, CatalogMetadata childMetadata)
            {
                // Returns true, refusing adoption, when neither the parent process nor any of its
                // descendants contains ReconfigurableMxiBankKind content.
                return !parentProcess.SelfAndDescendantContent.OfKind<ReconfigurableMxiBankKind>().Any();
            }
        }
    }
}
