// Stand-in for the host framework: the content of NationalInstruments.SourceModel. Processes hold
// their children in order, ports are children of their connector, and a channel links ports. Values
// are kept per symbol. It is not the host program.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.SystemModel;

namespace NationalInstruments.SourceModel
{
    /// <summary>Content of a system model.</summary>
    public interface ISystemModelContent
    {
        /// <summary>The content's name.</summary>
        string Name { get; set; }

        /// <summary>The content's kind.</summary>
        KindInfo Kind { get; }

        /// <summary>The process that holds the content.</summary>
        IProcess Parent { get; }

        /// <summary>The content, then each of its ancestors.</summary>
        IEnumerable<ISystemModelContent> SelfAndAncestorContent { get; }

        /// <summary>The content and its descendants, in tree order.</summary>
        IEnumerable<ISystemModelContent> SelfAndDescendantContent { get; }

        /// <summary>The host that the content belongs to.</summary>
        Curator Curator { get; }

        /// <summary>Returns the set value, or the symbol's default.</summary>
        T GetValue<T>(DynamicPropertySymbol<T> symbol);

        /// <summary>Returns whether a value is set, and that value.</summary>
        bool TryGetValue<T>(DynamicPropertySymbol<T> symbol, out T value);

        /// <summary>Checks the value with the predicate.</summary>
        bool CheckValue<T>(DynamicPropertySymbol<T> symbol, Func<T, bool> check);

        /// <summary>Returns the set value, or the symbol's default.</summary>
        T GetValueOrProvidedSymbolDefault<T>(DynamicPropertySymbol<T> symbol);

        /// <summary>Whether the content's kind is the kind or derives from it.</summary>
        bool IsKind<TKind>()
            where TKind : Kind;
    }

    /// <summary>A process.</summary>
    public interface IProcess : ISystemModelContent
    {
        /// <summary>The process's own ports.</summary>
        IEnumerable<IPort> Ports { get; }
    }

    /// <summary>A port.</summary>
    public interface IPort : ISystemModelContent
    {
        /// <summary>The channel that holds the port, or null.</summary>
        IChannel Channel { get; }
    }

    /// <summary>A channel (a cable) between ports.</summary>
    public interface IChannel : ISystemModelContent
    {
        /// <summary>The ports it links.</summary>
        IEnumerable<IPort> Endpoints { get; }
    }

    /// <summary>The content every kind of content shares.</summary>
    public abstract class SystemModelContent : ISystemModelContent
    {
        private readonly Dictionary<DynamicPropertySymbol, object> _values = new();
        private protected readonly List<SystemModelContent> _children = new();

        private protected SystemModelContent(Curator curator, KindInfo kind, string name)
        {
            Curator = curator;
            Kind = kind;
            Name = name;
        }

        /// <inheritdoc/>
        public string Name { get; set; }

        /// <inheritdoc/>
        public KindInfo Kind { get; }

        /// <inheritdoc/>
        public Curator Curator { get; }

        /// <inheritdoc/>
        public IProcess Parent { get; private set; }

        /// <summary>The children, in order.</summary>
        public IReadOnlyList<SystemModelContent> Children => _children;

        /// <summary>The values that are set.</summary>
        public IReadOnlyDictionary<DynamicPropertySymbol, object> SetValues => _values;

        /// <inheritdoc/>
        public IEnumerable<ISystemModelContent> SelfAndAncestorContent
        {
            get
            {
                for (ISystemModelContent content = this; content != null; content = content.Parent)
                {
                    yield return content;
                }
            }
        }

        /// <summary>A copy taken when asked, so the tree may change while a caller walks it.</summary>
        public IEnumerable<ISystemModelContent> SelfAndDescendantContent
        {
            get
            {
                var all = new List<ISystemModelContent>();
                CollectSelfAndDescendants(all);
                return all;
            }
        }

        /// <summary>Returns the set value, or the symbol's default.</summary>
        public object GetValue(DynamicPropertySymbol symbol) => _values.TryGetValue(symbol, out var value) ? value : symbol.DefaultValue;

        /// <inheritdoc/>
        public T GetValue<T>(DynamicPropertySymbol<T> symbol) => (T)GetValue((DynamicPropertySymbol)symbol);

        /// <inheritdoc/>
        public T GetValueOrProvidedSymbolDefault<T>(DynamicPropertySymbol<T> symbol) => GetValue(symbol);

        /// <inheritdoc/>
        public bool TryGetValue<T>(DynamicPropertySymbol<T> symbol, out T value)
        {
            var found = _values.TryGetValue(symbol, out var setValue);
            value = found ? (T)setValue : default;
            return found;
        }

        /// <inheritdoc/>
        public bool CheckValue<T>(DynamicPropertySymbol<T> symbol, Func<T, bool> check) => check(GetValue(symbol));

        /// <inheritdoc/>
        public bool IsKind<TKind>()
            where TKind : Kind => typeof(TKind).IsAssignableFrom(Kind.Type);

        /// <inheritdoc/>
        public override string ToString() => $"{Kind} {Name}";

        internal void SetValue(DynamicPropertySymbol symbol, object value) => _values[symbol] = value;

        internal void Attach(Process parent)
        {
            Parent = parent;
            parent._children.Add(this);
        }

        internal void Detach()
        {
            ((SystemModelContent)Parent)?._children.Remove(this);
            Parent = null;
        }

        private void CollectSelfAndDescendants(List<ISystemModelContent> all)
        {
            all.Add(this);
            foreach (var child in _children)
            {
                child.CollectSelfAndDescendants(all);
            }
        }
    }

    /// <summary>A process: a card, a bank, a connector or a model's root.</summary>
    public sealed class Process : SystemModelContent, IProcess
    {
        /// <summary>Creates a process of the kind.</summary>
        public Process(Curator curator, KindInfo kind, string name)
            : base(curator, kind, name)
        {
        }

        /// <inheritdoc/>
        public IEnumerable<IPort> Ports => Children.OfType<IPort>();

        /// <summary>The system model whose root this is, or null.</summary>
        public SystemModelFacade Facade { get; internal set; }

        /// <summary>Adds a child at the end.</summary>
        public void Add(SystemModelContent child) => child.Attach(this);
    }

    /// <summary>A port, with the kind of cable it takes.</summary>
    public sealed class Port : SystemModelContent, IPort
    {
        /// <summary>Creates a port of the kind that takes cables of the cable kind.</summary>
        public Port(Curator curator, KindInfo kind, string name, KindName cableKind)
            : base(curator, kind, name)
        {
            CableKind = cableKind;
        }

        /// <summary>The kind of cable the port takes.</summary>
        public KindName CableKind { get; }

        /// <inheritdoc/>
        public IChannel Channel { get; internal set; }
    }

    /// <summary>A channel between ports, made with a cable.</summary>
    public sealed class Channel : SystemModelContent, IChannel
    {
        internal Channel(Curator curator, string name, XName cableName, IReadOnlyList<IPort> endpoints)
            : base(curator, curator.GetKind(CableMetadata.GetCableKind(cableName)), name)
        {
            CableName = cableName;
            Endpoints = endpoints;
        }

        /// <summary>The cable's catalog name.</summary>
        public XName CableName { get; }

        /// <inheritdoc/>
        public IEnumerable<IPort> Endpoints { get; }
    }

    /// <summary>Queries over content.</summary>
    public static class SystemModelContentExtensions
    {
        /// <summary>The contents whose kind is the kind or derives from it.</summary>
        public static IEnumerable<ISystemModelContent> OfKind<TKind>(this IEnumerable<ISystemModelContent> contents)
            where TKind : Kind => contents.Where(content => content.IsKind<TKind>());

        /// <summary>The system model that the content is in, or null for content outside one.</summary>
        public static IFacade FindSystemModelFacade(this ISystemModelContent content)
            => (content.SelfAndAncestorContent.Last() as Process)?.Facade;
    }
}
