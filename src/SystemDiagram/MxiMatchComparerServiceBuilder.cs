/*
 * Registers MXI process services for the three system-model namespaces listed in the
 * ProcessServiceBuilder attribute. Build pairs each service interface with a model kind. Banks and
 * connectors each get a match comparer, connectors also get a direction icon service, and one
 * discovery connection service is registered for devices.
 */
using System.ComponentModel.Composition;
using NationalInstruments.Mxi.SystemDesign.SystemManagement;
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemApi.SystemManagement;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemDiagram
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [ProcessServiceBuilder("http://www.ni.com/Mxi.Framework.LabVIEW.Extensions/SystemModel", "http://www.ni.com/SystemDesigner/Common/SystemModel", "http://www.ni.com/SystemDesigner/SystemModel")]
    internal class MxiMatchComparerServiceBuilder : IProcessServiceBuilder
    {
        public void Build(IProcessServiceBuilderHelper helper)
        {
            helper.RegisterService<IHardwareMatchComparer, ReconfigurableMxiBankKind>(new ReconfigurableMxiBankMatchComparer());
            helper.RegisterService<IHardwareMatchComparer, ReconfigurableMxiConnectorKind>(new ReconfigurableMxiConnectorMatchComparer());
            // This service is keyed to the general DeviceKind rather than an MXI-specific kind, so
            // it is registered for any device kind in these namespaces.
            helper.RegisterService<IDiscoveryConnectionProcessService<ISystemApiBackEnd>, DeviceKind>(new MxiDiscoveryConnectionService());
            helper.RegisterService<ConnectorDirectionIconService, ReconfigurableMxiConnectorKind>(new ReconfigurableMxiConnectorIconService());
        }
    }
}
