// Stand-in for the host framework: the process services of NationalInstruments.SourceModel. The host
// calls each builder once; a service registered for a kind serves that kind and the kinds derived
// from it. It is not the host program.
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Xml.Linq;

namespace NationalInstruments.SourceModel
{
    /// <summary>Exports a builder of process services for the namespaces.</summary>
    public sealed class ProcessServiceBuilderAttribute : ExportAttribute
    {
        /// <summary>Exports the builder that the attribute sits on.</summary>
        public ProcessServiceBuilderAttribute(params string[] namespaces)
            : base(typeof(IProcessServiceBuilder))
        {
        }
    }

    /// <summary>Registers process services.</summary>
    public interface IProcessServiceBuilder
    {
        /// <summary>Registers the services with the helper.</summary>
        void Build(IProcessServiceBuilderHelper helper);
    }

    /// <summary>What a builder registers services with.</summary>
    public interface IProcessServiceBuilderHelper
    {
        /// <summary>Registers the service for the kind and the kinds derived from it.</summary>
        void RegisterService<TService, TKind>(TService service)
            where TKind : Kind;

        /// <summary>Returns the kind.</summary>
        KindInfo GetKind<TKind>()
            where TKind : Kind;
    }

    /// <summary>Tells whether a process adopts a child.</summary>
    public interface IProcessFactoryService
    {
        /// <summary>Whether the parent adopts a child built from the catalog item.</summary>
        bool CanAdopt(IProcess parent, XName childCatalogItemName);
    }

    /// <summary>Refuses children that a factory would otherwise adopt.</summary>
    public interface IProcessFactoryFilter
    {
        /// <summary>Whether the parent refuses the child.</summary>
        bool ShouldNotAdopt(IProcess parentProcess, XName childCatalogItemName, CatalogMetadata childMetadata);
    }

    /// <summary>Adopts children of its kinds that its filter does not refuse.</summary>
    public class ProcessFactoryService : IProcessFactoryService
    {
        private readonly IProcessFactoryFilter _filter;
        private readonly IReadOnlyList<KindInfo> _kinds;

        /// <summary>Creates the service for children of the kinds.</summary>
        public ProcessFactoryService(IProcessFactoryFilter filter, IEnumerable<KindInfo> kinds)
        {
            _filter = filter;
            _kinds = kinds.ToList();
        }

        /// <inheritdoc/>
        public bool CanAdopt(IProcess parent, XName childCatalogItemName)
        {
            var metadata = parent.Curator.GetCatalogMetadata(childCatalogItemName);
            return _kinds.Any(kind => kind.Type.IsAssignableFrom(metadata.Kind.Type))
                   && !_filter.ShouldNotAdopt(parent, childCatalogItemName, metadata);
        }
    }

    /// <summary>Customizes the swap of a process for another model.</summary>
    public class ModelSwapCustomizationService
    {
        /// <summary>Runs before the swap and returns what the second step needs.</summary>
        public virtual object PreModelSwap(IProcess originalProcess) => null;

        /// <summary>Runs after the swap.</summary>
        public virtual void PostModelSwap(IProcess newProcess, object memento)
        {
        }
    }
}
