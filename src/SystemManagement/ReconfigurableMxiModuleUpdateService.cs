/*
 * After the base symbol copy, makes each diagram bank's connectors equal to the discovered bank's
 * connectors. It removes extras and creates missing ones, with banks paired by position.
 */
using NationalInstruments.Core;
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemManagement;
using System.Linq;

namespace NationalInstruments.Mxi.SystemDesign.SystemManagement
{
    /// <summary>
    /// Implementation of <see cref="ModuleUpdateSymbolCopierService"/> for synchronizing module's
    /// bank and connectors 
    /// </summary>
    /// <remarks>
    /// This class is required in order to Synchronize bank and Connectors of the module
    /// </remarks>
    public sealed class ReconfigurableMxiModuleUpdateService : ModuleUpdateSymbolCopierService
    {
        public override void UpdateDiagramProcessToMatchDiscovery(IFacade facade, IProcess discoveryProcess, IProcess diagramProcess)
        {
            base.UpdateDiagramProcessToMatchDiscovery(facade, discoveryProcess, diagramProcess);

            var discoveryConfigurator = MxiDeviceConnectorConfigurator.GetFor(discoveryProcess);
            var diagramConfigurator = MxiDeviceConnectorConfigurator.GetFor(diagramProcess);

            var discoveryBankConfigurators = discoveryConfigurator.BankConfigurators;
            var diagramBankConfigurators = diagramConfigurator.BankConfigurators;

            // Zip stops at the shorter list, so banks beyond the other side's count are left
            // untouched.
            foreach ((var discoveryBankConfigurator, MxiBankConfigurator diagramBankConfigurator) in discoveryBankConfigurators.Zip(diagramBankConfigurators))
            {
                var toAdd = discoveryBankConfigurator.ExistingConnectors.ToHashSet();
                // Iterates a copy, so removing connectors inside the loop does not change the
                // sequence being enumerated.
                foreach (var configuration in diagramBankConfigurator.ExistingConnectors.ToList())
                {
                    // Example: with discovery {A, B} and diagram {B, C}, B is kept and leaves
                    // toAdd, C is removed, and A is created below.
                    if (!toAdd.Remove(configuration))
                    {
                        diagramBankConfigurator.RemoveConnector(configuration);
                    }
                }

                // What remains was discovered but is absent from the diagram bank.
                foreach (var configuration in toAdd)
                {
                    diagramBankConfigurator.CreateConnector(configuration);
                }
            }

        }
    }
}
