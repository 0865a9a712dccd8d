// Stand-in for the host framework: the property symbols of NationalInstruments.SourceModel. It is
// not the host program.
using System.ComponentModel.Composition;
using System.Xml.Linq;
using NationalInstruments.SourceModel.Persistence;

namespace NationalInstruments.SourceModel
{
    /// <summary>A property that content may hold a value for.</summary>
    public abstract class DynamicPropertySymbol
    {
        private protected DynamicPropertySymbol(XName name, object defaultValue, bool isSealed)
        {
            Name = name;
            DefaultValue = defaultValue;
            IsSealed = isSealed;
        }

        /// <summary>The symbol's name.</summary>
        public XName Name { get; }

        /// <summary>The value of content that sets none.</summary>
        public object DefaultValue { get; }

        /// <summary>Whether the symbol is sealed.</summary>
        public bool IsSealed { get; }

        /// <summary>Starts a symbol of the type.</summary>
        public static DynamicPropertySymbolBuilder<T> CreateBuilder<T>(string name, XNamespace ns) => new(ns + name);

        /// <inheritdoc/>
        public override string ToString() => Name.LocalName;
    }

    /// <summary>A property of the type.</summary>
    public sealed class DynamicPropertySymbol<T> : DynamicPropertySymbol
    {
        internal DynamicPropertySymbol(XName name, T defaultValue, bool isSealed)
            : base(name, defaultValue, isSealed)
        {
        }
    }

    /// <summary>Builds a symbol.</summary>
    public sealed class DynamicPropertySymbolBuilder<T>
    {
        private readonly XName _name;
        private T _defaultValue;
        private bool _isSealed;

        internal DynamicPropertySymbolBuilder(XName name)
        {
            _name = name;
        }

        /// <summary>Sets the default value.</summary>
        public DynamicPropertySymbolBuilder<T> WithDefaultValue(T defaultValue)
        {
            _defaultValue = defaultValue;
            return this;
        }

        /// <summary>Names the serializer; the stand-in persists nothing, so it is not used.</summary>
        public DynamicPropertySymbolBuilder<T> WithSerializer(PropertySerializer serializer) => this;

        /// <summary>Seals the symbol.</summary>
        public DynamicPropertySymbolBuilder<T> AsSealed()
        {
            _isSealed = true;
            return this;
        }

        /// <summary>Makes the symbol.</summary>
        public DynamicPropertySymbol<T> ToSymbol() => new(_name, _defaultValue, _isSealed);
    }

    /// <summary>A class whose static fields are symbols.</summary>
    public abstract class SymbolsExport
    {
    }

    /// <summary>Exports a class of symbols of a namespace.</summary>
    public sealed class ExportSymbolsAttribute : ExportAttribute
    {
        /// <summary>Exports the symbols of the namespace.</summary>
        public ExportSymbolsAttribute(string ns)
            : base(typeof(SymbolsExport))
        {
        }
    }

    /// <summary>The direction of a connector; Upstream is Input and Downstream is Output.</summary>
    public enum ConnectorDirection
    {
        /// <summary>Into the connector's device.</summary>
        Input = 0,

        /// <summary>Towards the host: the same value as Input.</summary>
        Upstream = Input,

        /// <summary>Out of the connector's device.</summary>
        Output = 1,

        /// <summary>Away from the host: the same value as Output.</summary>
        Downstream = Output,

        /// <summary>Both ways.</summary>
        BiDirectional = 2,
    }

    /// <summary>The host's common symbols.</summary>
    public static class Symbols
    {
        private static readonly XNamespace Namespace = "http://www.ni.com/HostStandIn/SystemModel";

        /// <summary>The alias of content.</summary>
        public static readonly DynamicPropertySymbol<string> AliasName = DynamicPropertySymbol.CreateBuilder<string>("AliasName", Namespace).ToSymbol();

        /// <summary>The model name of hardware.</summary>
        public static readonly DynamicPropertySymbol<string> ModelName = DynamicPropertySymbol.CreateBuilder<string>("ModelName", Namespace).ToSymbol();

        /// <summary>The direction of a connector.</summary>
        public static readonly DynamicPropertySymbol<ConnectorDirection> ConnectorDirection = DynamicPropertySymbol.CreateBuilder<ConnectorDirection>("ConnectorDirection", Namespace)
            .WithDefaultValue(SourceModel.ConnectorDirection.BiDirectional)
            .ToSymbol();
    }
}
