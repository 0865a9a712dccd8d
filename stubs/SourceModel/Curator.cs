// Stand-in for the host framework: the host object. It builds a MEF container over the stand-in and
// the plug-in assemblies, reads their kinds and catalog items, calls each process service builder
// once and hands out the services, the palette and the schemas. It is not the host program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using NationalInstruments.Core;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.SystemDiagram.Design;

namespace NationalInstruments.SourceModel
{
    /// <summary>The host.</summary>
    public sealed class Curator : IProcessServiceBuilderHelper
    {
        private static readonly Regex PackUri = new(@"^pack://application:,,,/(?<assembly>[^;]+);component/(?<path>.+)$");
        private readonly Dictionary<KindName, KindInfo> _kinds;
        private readonly Dictionary<XName, ICatalogItemExport> _catalog;
        private readonly List<(Type Service, KindInfo Kind, object Instance)> _services = new();

        /// <summary>Loads the plug-in assemblies and calls each process service builder once.</summary>
        public Curator(params Assembly[] pluginAssemblies)
        {
            Host = new CompositionHost(pluginAssemblies.Prepend(typeof(Curator).Assembly));
            _kinds = Host.GetExportedValues<Kind>().Select(kind => new KindInfo(kind.GetType())).Where(kind => kind.Name != null).ToDictionary(kind => kind.Name);
            _catalog = Host.GetExportedValues<ICatalogItemExport>().ToDictionary(item => (XName)StaticName(item.GetType()));
            foreach (var builder in Host.GetExportedValues<IProcessServiceBuilder>())
            {
                builder.Build(this);
            }
        }

        /// <summary>The composition host.</summary>
        public CompositionHost Host { get; }

        /// <summary>The catalog items.</summary>
        public IEnumerable<CatalogMetadata> Catalog => _catalog.Keys.Select(GetCatalogMetadata);

        /// <summary>The namespace schemas.</summary>
        public IEnumerable<NamespaceSchema> NamespaceSchemas => Host.GetExportedValues<NamespaceSchema>();

        /// <summary>The symbols of the exported symbol classes.</summary>
        public IEnumerable<DynamicPropertySymbol> Symbols => Host.GetExportedValues<SymbolsExport>()
            .SelectMany(export => export.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
            .Select(member => member.GetValue(null)).OfType<DynamicPropertySymbol>();

        /// <summary>The palette, in weight order, with each display name read from its item's resources.</summary>
        public IReadOnlyList<PaletteEntry> Palette => Host.GetExportedValues<DisplayInfoExport>()
            .Select(info => (Info: info, Attribute: info.GetType().GetCustomAttribute<ExportDisplayInfoAttribute>()))
            .Select(export => new PaletteEntry(
                GetResourceString(export.Info.GetType().Assembly, export.Attribute.DisplayNameResourceKey),
                export.Attribute.Weight,
                (XName)StaticName(export.Attribute.CatalogItem),
                new[] { export.Attribute.PaletteIconPath, export.Attribute.LargeIconPath, export.Attribute.PartsViewIconPath, export.Attribute.SmallIconPath, export.Attribute.IconViewIconPath }))
            .OrderBy(entry => entry.Weight).ToList();

        /// <summary>Opens the resource that a pack URI names, or returns null.</summary>
        public static Stream OpenPackUri(string uri)
        {
            var match = PackUri.Match(uri);
            return match.Success ? Assembly.Load(match.Groups["assembly"].Value).GetManifestResourceStream(match.Groups["path"].Value) : null;
        }

        /// <inheritdoc/>
        public KindInfo GetKind<TKind>()
            where TKind : Kind => new(typeof(TKind));

        /// <summary>Returns the kind of the name.</summary>
        public KindInfo GetKind(KindName name) => _kinds[name];

        /// <summary>Returns what the host knows of the catalog item.</summary>
        public CatalogMetadata GetCatalogMetadata(XName name)
        {
            var kind = _catalog[name].GetType().GetInterfaces().Single(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICatalogItemExport<>)).GetGenericArguments()[0];
            return new CatalogMetadata(name, new KindInfo(kind));
        }

        /// <inheritdoc/>
        public void RegisterService<TService, TKind>(TService service)
            where TKind : Kind => _services.Add((typeof(TService), GetKind<TKind>(), service));

        /// <summary>Returns the service registered for the kind nearest the content's, or null.</summary>
        public TService GetService<TService>(ISystemModelContent content)
            where TService : class
            => _services.Where(service => service.Service == typeof(TService) && service.Kind.Type.IsAssignableFrom(content.Kind.Type))
                        .OrderByDescending(service => Depth(service.Kind.Type))
                        .Select(service => (TService)service.Instance)
                        .FirstOrDefault();

        /// <summary>Creates an empty system model.</summary>
        public SystemModelFacade CreateSystemModel() => new(this);

        /// <summary>Builds the catalog item, attached to nothing.</summary>
        internal Process Build(XName name)
        {
            var builder = new CatalogItemBuilder(this);
            _catalog[name].Build(builder);
            return builder.Root;
        }

        private static object StaticName(Type type) => type.GetField("Name", BindingFlags.Public | BindingFlags.Static).GetValue(null);

        private static int Depth(Type type) => type.BaseType == null ? 0 : 1 + Depth(type.BaseType);

        private static string GetResourceString(Assembly assembly, string key) => assembly.GetManifestResourceNames()
            .Where(name => name.EndsWith(".resources", StringComparison.Ordinal))
            .Select(name => new ResourceManager(name[..^".resources".Length], assembly).GetString(key))
            .FirstOrDefault(text => text != null);
    }
}
