// Stand-in for the host framework: NationalInstruments.Core, the composition host, logging and the
// command surface that the plug-in's port management popup fills. It is not the host program.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using NationalInstruments.Controls.Shell;

namespace NationalInstruments.Core
{
    /// <summary>The host's log.</summary>
    public static class Log
    {
        /// <summary>Writes a failed assertion to standard error and goes on.</summary>
        public static void Assert(uint id, bool condition, string message)
        {
            if (!condition)
            {
                Console.Error.WriteLine(FormattableString.Invariant($"Assertion {id} failed: {message}"));
            }
        }
    }

    /// <summary>A dictionary whose keys are held weakly.</summary>
    public sealed class WeakKeyDictionary<TKey, TValue>
        where TKey : class
        where TValue : class
    {
        private readonly ConditionalWeakTable<TKey, TValue> _table = new();

        /// <summary>Looks the key up.</summary>
        public bool TryGetValue(TKey key, out TValue value) => _table.TryGetValue(key, out value);

        /// <summary>Sets the value of the key.</summary>
        public TValue this[TKey key]
        {
            set => _table.AddOrUpdate(key, value);
        }
    }

    /// <summary>An image; the stand-in draws nothing and keeps what the image was made from.</summary>
    public class PlatformImage
    {
        /// <summary>Creates an image made from the source.</summary>
        public PlatformImage(object source)
        {
            Source = source;
        }

        /// <summary>What the image was made from.</summary>
        public object Source { get; }
    }

    /// <summary>A brush.</summary>
    public sealed class PlatformBrush
    {
    }

    /// <summary>The MEF container over the stand-in and the plug-in assemblies.</summary>
    public sealed class CompositionHost
    {
        private readonly CompositionContainer _container;

        /// <summary>Builds the container over the assemblies.</summary>
        public CompositionHost(IEnumerable<Assembly> assemblies)
        {
            _container = new CompositionContainer(new AggregateCatalog(assemblies.Select(assembly => new AssemblyCatalog(assembly))), isThreadSafe: true);
        }

        /// <summary>Returns the container's shared part of the type.</summary>
        public T GetSharedExportedValue<T>() => _container.GetExportedValue<T>();

        /// <summary>Returns the part exported as the type.</summary>
        public T GetExportedValue<T>() => _container.GetExportedValue<T>();

        /// <summary>Returns every part exported as the type.</summary>
        public IEnumerable<T> GetExportedValues<T>() => _container.GetExportedValues<T>();
    }

    /// <summary>A command.</summary>
    public interface ICommandEx
    {
    }

    /// <summary>The parameter a command runs with.</summary>
    public interface ICommandParameter
    {
        /// <summary>The small image shown with the command.</summary>
        PlatformImage SmallImageSource { get; set; }

        /// <summary>Sets the checked state.</summary>
        void SetChecked(bool isChecked);

        /// <summary>Returns the checked state, or the default where none is set.</summary>
        bool IsCheckedOrDefault(bool defaultValue);
    }

    /// <summary>A command parameter that holds a checked state and an image.</summary>
    public sealed class CommandParameter : ICommandParameter
    {
        /// <summary>Creates a parameter with the checked state, if any.</summary>
        public CommandParameter(bool? isChecked = null)
        {
            IsChecked = isChecked;
        }

        /// <summary>The checked state.</summary>
        public bool? IsChecked { get; private set; }

        /// <inheritdoc/>
        public PlatformImage SmallImageSource { get; set; }

        /// <inheritdoc/>
        public void SetChecked(bool isChecked) => IsChecked = isChecked;

        /// <inheritdoc/>
        public bool IsCheckedOrDefault(bool defaultValue) => IsChecked ?? defaultValue;
    }

    /// <summary>Where a service adds the commands of a popup.</summary>
    public interface ICommandPresentationContext
    {
        /// <summary>Opens a group laid out by the factory; disposing it closes the group.</summary>
        IDisposable AddGroup(ICommandEx group, LayoutFactory layoutFactory);

        /// <summary>Adds a command to the open group.</summary>
        void Add(ICommandEx command);
    }

    /// <summary>A group of commands with its layout.</summary>
    public sealed class CommandGroup
    {
        internal CommandGroup(ICommandEx command, LayoutFactory layout)
        {
            Command = command;
            Layout = layout;
        }

        /// <summary>The command that heads the group.</summary>
        public ICommandEx Command { get; }

        /// <summary>How the group is laid out.</summary>
        public LayoutFactory Layout { get; }

        /// <summary>The groups inside, in order.</summary>
        public List<CommandGroup> Groups { get; } = new();

        /// <summary>The commands inside, in order.</summary>
        public List<ICommandEx> Commands { get; } = new();
    }

    /// <summary>Records the groups and commands that a service adds, in order.</summary>
    public sealed class CommandPresentationContext : ICommandPresentationContext
    {
        private readonly Stack<CommandGroup> _open = new();

        /// <summary>Creates an empty context.</summary>
        public CommandPresentationContext()
        {
            _open.Push(Top);
        }

        /// <summary>The top level, which holds no command of its own.</summary>
        public CommandGroup Top { get; } = new(null, null);

        /// <inheritdoc/>
        public IDisposable AddGroup(ICommandEx group, LayoutFactory layoutFactory)
        {
            var added = new CommandGroup(group, layoutFactory);
            _open.Peek().Groups.Add(added);
            _open.Push(added);
            return new GroupScope(() => _open.Pop());
        }

        /// <inheritdoc/>
        public void Add(ICommandEx command) => _open.Peek().Commands.Add(command);

        private sealed class GroupScope(Action close) : IDisposable
        {
            public void Dispose() => close();
        }
    }
}
