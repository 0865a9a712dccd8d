// Stand-in for the host framework: the kinds of NationalInstruments.SourceModel. A kind is a class;
// content is of a kind when its kind class is that class or derives from it. It is not the host program.
using System;
using System.ComponentModel.Composition;
using System.Reflection;

namespace NationalInstruments.SourceModel
{
    /// <summary>The base of every kind.</summary>
    public abstract class Kind
    {
    }

    /// <summary>The kind of processes: content that holds other content.</summary>
    public class ProcessKind : Kind
    {
    }

    /// <summary>The kind of ports.</summary>
    public class PortKind : Kind
    {
    }

    /// <summary>The kind of hardware.</summary>
    public class HardwareKind : ProcessKind
    {
    }

    /// <summary>The kind of devices.</summary>
    public class DeviceKind : HardwareKind
    {
    }

    /// <summary>The name of a kind.</summary>
    public sealed record KindName(string LocalName, string Namespace)
    {
        /// <summary>Returns the name of a kind.</summary>
        public static KindName Get(string localName, string ns) => new(localName, ns);

        /// <inheritdoc/>
        public override string ToString() => LocalName;
    }

    /// <summary>A kind class and the name it declares, if any.</summary>
    public sealed record KindInfo(Type Type)
    {
        /// <summary>The name that the kind class declares in its static Name field, or null.</summary>
        public KindName Name { get; } = Type.GetField("Name", BindingFlags.Public | BindingFlags.Static)?.GetValue(null) as KindName;

        /// <inheritdoc/>
        public override string ToString() => Name?.LocalName ?? Type.Name;
    }

    /// <summary>Exports a kind class to the host.</summary>
    public sealed class ExportKindAttribute : ExportAttribute
    {
        /// <summary>Exports the kind class that the attribute sits on.</summary>
        public ExportKindAttribute(Type kind)
            : base(typeof(Kind))
        {
        }
    }
}
