// Stand-in for the host framework: NationalInstruments.SystemManagement, with hardware matching,
// the module update symbol copier and the discovery contexts over a system model. It is not the
// host program.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemApi;

namespace NationalInstruments.SystemManagement
{
    /// <summary>The symbols of discovery.</summary>
    public static class DiscoverySymbols
    {
        /// <summary>Whether the hardware alias may not be edited.</summary>
        public static readonly DynamicPropertySymbol<bool> IsHardwareAliasReadOnly = DynamicPropertySymbol.CreateBuilder<bool>("IsHardwareAliasReadOnly", "http://www.ni.com/HostStandIn/SystemManagement").ToSymbol();
    }

    /// <summary>Reads discovery bags.</summary>
    public static class PropertyBagExtensions
    {
        /// <summary>The unique name of the resource's address item.</summary>
        public static string GetDiscoveryAddressItemUniqueName(this IReadOnlyPropertyBag bag) => bag.UniqueName;
    }

    /// <summary>Reads discovered content.</summary>
    public static class DiagramDiscoveryUtilities
    {
        /// <summary>The hardware alias of the content.</summary>
        public static string GetDiscoveryContentHardwareAlias(ISystemModelContent content) => content.GetValue(Symbols.AliasName);
    }

    /// <summary>How well two pieces of hardware match.</summary>
    public enum HardwareMatchType
    {
        /// <summary>They are the same.</summary>
        ExactMatch,

        /// <summary>They differ in what can be brought in line.</summary>
        Compatible,

        /// <summary>They are not the same hardware.</summary>
        Mismatch,
    }

    /// <summary>The result of comparing two contents and their children.</summary>
    public sealed class HardwareCompareResult<T>
    {
        /// <summary>Creates the result.</summary>
        public HardwareCompareResult(T a, T b, HardwareMatchType matchType, IReadOnlyList<HardwareCompareResult<T>> childCompareResults)
        {
            MatchType = matchType;
            ChildCompareResults = childCompareResults;
        }

        /// <summary>How well they match.</summary>
        public HardwareMatchType MatchType { get; }

        /// <summary>The results of the children, paired in order.</summary>
        public IReadOnlyList<HardwareCompareResult<T>> ChildCompareResults { get; }
    }

    /// <summary>Compares hardware.</summary>
    public interface IHardwareMatchComparer
    {
        /// <summary>Compares the two contents.</summary>
        HardwareCompareResult<ISystemModelContent> Compare(ISystemModelContent a, ISystemModelContent b);
    }

    /// <summary>Compares hardware by kind, basic and supplementary symbols and children.</summary>
    public class HardwareMatchComparer : IHardwareMatchComparer
    {
        /// <summary>
        /// Mismatch when the kinds or a basic symbol's values differ; else Compatible when a
        /// supplementary value or the child count differs or a child pair is no exact match; else an
        /// exact match. Children are compared with the comparer registered for their kind.
        /// </summary>
        public virtual HardwareCompareResult<ISystemModelContent> Compare(ISystemModelContent a, ISystemModelContent b)
        {
            var first = (SystemModelContent)a;
            var second = (SystemModelContent)b;
            var children = first.Children.Zip(second.Children, (x, y) => (a.Curator.GetService<IHardwareMatchComparer>(x) ?? new HardwareMatchComparer()).Compare(x, y)).ToList();
            var matchType = a.Kind != b.Kind || Differ(AddBasicMatchingSymbols) ? HardwareMatchType.Mismatch
                : Differ(AddSupplementaryMatchingSymbols) || first.Children.Count != second.Children.Count || children.Any(child => child.MatchType != HardwareMatchType.ExactMatch) ? HardwareMatchType.Compatible
                : HardwareMatchType.ExactMatch;
            return new HardwareCompareResult<ISystemModelContent>(a, b, matchType, children);

            bool Differ(Action<ISystemModelContent, ISet<DynamicPropertySymbol>> addSymbols)
            {
                var symbols = new HashSet<DynamicPropertySymbol>();
                addSymbols(a, symbols);
                addSymbols(b, symbols);
                return symbols.Any(symbol => !Equals(first.GetValue(symbol), second.GetValue(symbol)));
            }
        }

        /// <summary>Adds the symbols whose difference is a mismatch.</summary>
        protected virtual void AddBasicMatchingSymbols(ISystemModelContent content, ISet<DynamicPropertySymbol> symbolSet)
        {
        }

        /// <summary>Adds the symbols whose difference leaves a compatible match.</summary>
        protected virtual void AddSupplementaryMatchingSymbols(ISystemModelContent content, ISet<DynamicPropertySymbol> symbolSet)
        {
        }
    }

    /// <summary>Brings a diagram process in line with the discovered one.</summary>
    public interface IModuleUpdateCustomizationService
    {
        /// <summary>Updates the diagram process to match the discovered one.</summary>
        void UpdateDiagramProcessToMatchDiscovery(IFacade facade, IProcess discoveryProcess, IProcess diagramProcess);
    }

    /// <summary>Copies the discovered process's set values onto the diagram process.</summary>
    public class ModuleUpdateSymbolCopierService : IModuleUpdateCustomizationService
    {
        /// <inheritdoc/>
        public virtual void UpdateDiagramProcessToMatchDiscovery(IFacade facade, IProcess discoveryProcess, IProcess diagramProcess)
        {
            foreach (var (symbol, value) in ((SystemModelContent)discoveryProcess).SetValues)
            {
                ((SystemModelContent)diagramProcess).SetValue(symbol, value);
            }
        }
    }

    /// <summary>The context of discovery's connection step.</summary>
    public interface IDiscoveryConnectionContext
    {
        /// <summary>The content of the resource, or null.</summary>
        ISystemModelContent GetAssociatedContentForResource(IDiscoveryResource resource);

        /// <summary>Makes the named channel with the cable between the ports.</summary>
        void ConnectPorts(string name, XName cableName, IPort first, IPort second);
    }

    /// <summary>The context of discovery's creation step.</summary>
    public interface IDiscoveryCreationContext : IPropertyValueSetter, ICatalogItemInstantiator
    {
        /// <summary>The content of the resource, or null.</summary>
        ISystemModelContent GetAssociatedContentForResource(IDiscoveryResource resource);

        /// <summary>Records that the content stands for the resource, under the name.</summary>
        void AssociateResourceWithExistingContent(IDiscoveryResource resource, ISystemModelContent content, string name);
    }

    /// <summary>The context of discovery's secondary creation step.</summary>
    public interface IDiscoverySecondaryCreationContext : IDiscoveryCreationContext
    {
        /// <summary>Removes content made for a resource.</summary>
        void RemoveSecondaryContent(ISystemModelContent content);
    }

    /// <summary>The discovery contexts over a system model, with a resource-to-content map.</summary>
    public sealed class DiscoveryContext : IDiscoveryConnectionContext, IDiscoverySecondaryCreationContext
    {
        private readonly SystemModelFacade _model;
        private readonly Dictionary<IDiscoveryResource, ISystemModelContent> _contents = new();

        /// <summary>Creates the contexts over the model.</summary>
        public DiscoveryContext(SystemModelFacade model)
        {
            _model = model;
        }

        /// <summary>The recorded associations, in order.</summary>
        public List<(IDiscoveryResource Resource, ISystemModelContent Content, string Name)> Associations { get; } = new();

        /// <summary>Maps the resource to its content.</summary>
        public void Associate(IDiscoveryResource resource, ISystemModelContent content) => _contents[resource] = content;

        /// <inheritdoc/>
        public ISystemModelContent GetAssociatedContentForResource(IDiscoveryResource resource) => _contents.GetValueOrDefault(resource);

        /// <inheritdoc/>
        public void ConnectPorts(string name, XName cableName, IPort first, IPort second) => _model.CreateChannel(name, cableName, new[] { first, second });

        /// <inheritdoc/>
        public void AssociateResourceWithExistingContent(IDiscoveryResource resource, ISystemModelContent content, string name) => Associations.Add((resource, content, name));

        /// <inheritdoc/>
        public void RemoveSecondaryContent(ISystemModelContent content)
        {
            _model.RemoveContent(content);
            Associations.RemoveAll(association => association.Content == content);
        }

        /// <inheritdoc/>
        public void SetValue<T>(ISystemModelContent content, DynamicPropertySymbol<T> symbol, T value) => _model.SetValue(content, symbol, value);

        /// <inheritdoc/>
        public IProcess Instantiate(XName catalogItemName, IProcess parent) => _model.Instantiate(catalogItemName, parent);
    }

    /// <summary>Connects discovered content.</summary>
    public interface IDiscoveryConnectionProcessService<TBackEnd>
    {
        /// <summary>Connects the content through the back end and context.</summary>
        void ConnectContent(ISystemModelContent content, TBackEnd backEnd, IDiscoveryConnectionContext context);
    }

    /// <summary>Makes the content that a discovered resource needs beyond its own.</summary>
    public abstract class SecondaryCreationService<TBackEnd>
    {
        /// <summary>Makes the content for the resource.</summary>
        public abstract void CreateContentForResource(TBackEnd backEnd, IDiscoveryResource resource, IDiscoverySecondaryCreationContext context);
    }
}
