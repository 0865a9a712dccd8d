// Stand-in for the host framework: the catalog of NationalInstruments.SourceModel. A catalog item is
// found by its export attribute, named by its static Name and built by a builder. It is not the host
// program.
using System;
using System.ComponentModel.Composition;
using System.Xml.Linq;
using NationalInstruments.SystemModel;

namespace NationalInstruments.SourceModel
{
    /// <summary>Who may see a catalog item.</summary>
    public enum CatalogAccessModifier
    {
        /// <summary>Everyone.</summary>
        Public,

        /// <summary>Other catalog items only.</summary>
        Internal,
    }

    /// <summary>Exports a catalog item.</summary>
    public sealed class ExportItemToCatalogAttribute : ExportAttribute
    {
        /// <summary>Exports the catalog item that the attribute sits on.</summary>
        public ExportItemToCatalogAttribute(Type catalogItem)
            : base(typeof(ICatalogItemExport))
        {
        }

        /// <summary>Who may see the item.</summary>
        public CatalogAccessModifier AccessModifier { get; set; }
    }

    /// <summary>A catalog item.</summary>
    public interface ICatalogItemExport
    {
        /// <summary>Builds the item.</summary>
        void Build(ICatalogItemBuilder builder);
    }

    /// <summary>A catalog item whose root is of the kind.</summary>
    public interface ICatalogItemExport<TKind> : ICatalogItemExport
        where TKind : Kind
    {
    }

    /// <summary>What the host knows of a catalog item.</summary>
    public sealed record CatalogMetadata(XName Name, KindInfo Kind);

    /// <summary>Sets values on content.</summary>
    public interface IPropertyValueSetter
    {
        /// <summary>Sets the value.</summary>
        void SetValue<T>(ISystemModelContent content, DynamicPropertySymbol<T> symbol, T value);
    }

    /// <summary>Builds catalog items.</summary>
    public interface ICatalogItemInstantiator
    {
        /// <summary>Builds the catalog item and attaches it to the parent, if any.</summary>
        IProcess Instantiate(XName catalogItemName, IProcess parent);
    }

    /// <summary>Hands out high-level helpers.</summary>
    public interface ICatalogBuilderHelper
    {
        /// <summary>Returns the helper that serves this builder.</summary>
        T GetHighLevelHelper<T>();
    }

    /// <summary>Builds one catalog item.</summary>
    public interface ICatalogItemBuilder : ICatalogBuilderHelper, IPropertyValueSetter, ICatalogItemInstantiator
    {
        /// <summary>Creates a process of the kind that belongs to no parent yet.</summary>
        IProcess CreateProcess(KindName kind, string localName);
    }

    /// <summary>The builder of one catalog item.</summary>
    public sealed class CatalogItemBuilder : ICatalogItemBuilder
    {
        private readonly Curator _curator;

        /// <summary>Creates a builder of the host.</summary>
        public CatalogItemBuilder(Curator curator)
        {
            _curator = curator;
        }

        /// <summary>The item's root.</summary>
        public Process Root { get; private set; }

        /// <inheritdoc/>
        public T GetHighLevelHelper<T>()
        {
            var helper = _curator.Host.GetExportedValue<T>();
            if (helper is HighLevelHelper highLevelHelper)
            {
                highLevelHelper.Builder = this;
            }

            return helper;
        }

        /// <inheritdoc/>
        public void SetValue<T>(ISystemModelContent content, DynamicPropertySymbol<T> symbol, T value) => ((SystemModelContent)content).SetValue(symbol, value);

        /// <inheritdoc/>
        public IProcess Instantiate(XName catalogItemName, IProcess parent)
        {
            var process = _curator.Build(catalogItemName);
            (parent as Process)?.Add(process);
            return process;
        }

        /// <inheritdoc/>
        public IProcess CreateProcess(KindName kind, string localName) => new Process(_curator, _curator.GetKind(kind), localName);

        internal Process CreateRoot(KindName kind, string localName) => Root = (Process)CreateProcess(kind, localName);
    }
}
