// Stand-in for the host framework: a system model of NationalInstruments.SourceModel, with its
// root, its channels and its transactions (recorded, with no undo). It is not the host program.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace NationalInstruments.SourceModel
{
    /// <summary>A system model.</summary>
    public interface IFacade : IPropertyValueSetter, ICatalogItemInstantiator
    {
        /// <summary>The model's transactions.</summary>
        TransactionManager TransactionManager { get; }

        /// <summary>Removes the content; a process goes with the channels on its ports.</summary>
        void RemoveContent(ISystemModelContent content);

        /// <summary>Creates a channel with the cable between the ports.</summary>
        IChannel CreateRootChannel(XName cableName, IEnumerable<IPort> ports);
    }

    /// <summary>Why a transaction is made.</summary>
    public enum TransactionPurpose
    {
        /// <summary>It changes the model and its processes.</summary>
        ModelAndProcess,
    }

    /// <summary>Begins transactions and records those committed.</summary>
    public sealed class TransactionManager
    {
        /// <summary>The names of the committed transactions, in order.</summary>
        public List<string> CommittedTransactions { get; } = new();

        /// <summary>Begins a transaction.</summary>
        public Transaction BeginTransaction(string name, TransactionPurpose purpose) => new(this, name);

        /// <summary>A transaction.</summary>
        public sealed class Transaction : IDisposable
        {
            private readonly TransactionManager _manager;
            private readonly string _name;

            internal Transaction(TransactionManager manager, string name)
            {
                _manager = manager;
                _name = name;
            }

            /// <summary>Commits the transaction.</summary>
            public void Commit() => _manager.CommittedTransactions.Add(_name);

            /// <inheritdoc/>
            public void Dispose()
            {
            }
        }
    }

    /// <summary>A system model: a root that holds its processes and channels.</summary>
    public sealed class SystemModelFacade : IFacade
    {
        internal SystemModelFacade(Curator curator)
        {
            Curator = curator;
            Root = new Process(curator, curator.GetKind<ProcessKind>(), "System") { Facade = this };
        }

        /// <summary>The host.</summary>
        public Curator Curator { get; }

        /// <summary>The root.</summary>
        public Process Root { get; }

        /// <inheritdoc/>
        public TransactionManager TransactionManager { get; } = new();

        /// <summary>Builds the catalog item and attaches it to the parent, or to the root.</summary>
        public IProcess Instantiate(XName catalogItemName, IProcess parent)
        {
            var process = Curator.Build(catalogItemName);
            ((Process)(parent ?? Root)).Add(process);
            return process;
        }

        /// <inheritdoc/>
        public void SetValue<T>(ISystemModelContent content, DynamicPropertySymbol<T> symbol, T value) => ((SystemModelContent)content).SetValue(symbol, value);

        /// <inheritdoc/>
        public void RemoveContent(ISystemModelContent content)
        {
            var removed = (SystemModelContent)content;
            foreach (var channel in removed.SelfAndDescendantContent.OfType<IPort>().Select(port => port.Channel).Where(channel => channel != null).Distinct().ToList())
            {
                RemoveContent(channel);
            }

            foreach (Port endpoint in (removed as IChannel)?.Endpoints ?? Enumerable.Empty<IPort>())
            {
                endpoint.Channel = null;
            }

            removed.Detach();
        }

        /// <inheritdoc/>
        public IChannel CreateRootChannel(XName cableName, IEnumerable<IPort> ports) => CreateChannel(cableName.LocalName, cableName, ports);

        /// <summary>The host's part of a model swap: the customization service's two steps around the swap itself.</summary>
        public IProcess SwapModel(IProcess original, XName newCatalogItemName)
        {
            var service = Curator.GetService<ModelSwapCustomizationService>(original);
            var memento = service?.PreModelSwap(original);
            var replacement = Instantiate(newCatalogItemName, original.Parent);
            RemoveContent(original);
            service?.PostModelSwap(replacement, memento);
            return replacement;
        }

        internal IChannel CreateChannel(string name, XName cableName, IEnumerable<IPort> ports)
        {
            var channel = new Channel(Curator, name, cableName, ports.ToList());
            Root.Add(channel);
            foreach (Port endpoint in channel.Endpoints)
            {
                endpoint.Channel = channel;
            }

            return channel;
        }
    }
}
