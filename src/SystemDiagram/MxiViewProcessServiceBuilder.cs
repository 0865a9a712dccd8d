/*
 * Registers the PCI reconfigurable MXI module services for the MXI extension namespace only. Build
 * adds a match comparer and a module update customization service for that kind, then the
 * reconfigurable port services.
 */
using System.ComponentModel.Composition;
using NationalInstruments.Mxi.SystemDesign.SystemManagement;
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemManagement;

namespace NationalInstruments.Mxi.SystemDesign.SystemDiagram
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [ProcessServiceBuilder("http://www.ni.com/Mxi.Framework.LabVIEW.Extensions/SystemModel")]
    internal class MxiViewProcessServiceBuilder : IProcessServiceBuilder
    {
        public void Build(IProcessServiceBuilderHelper helper)
        {
            helper.RegisterService<IHardwareMatchComparer, PciReconfigurableMxiModuleKind>(
                new ReconfigurableMxiModuleMatchComparer());
            helper.RegisterService<IModuleUpdateCustomizationService, PciReconfigurableMxiModuleKind>(new ReconfigurableMxiModuleUpdateService());
            
            // The port services come from an extension method on the helper, registered for the
            // same module kind as the two services above.
            helper.RegisterReconfigurableMxiPortServices<PciReconfigurableMxiModuleKind>();
        }
    }
}
