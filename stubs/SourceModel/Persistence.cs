// Stand-in for the host framework: NationalInstruments.SourceModel.Persistence. The stand-in persists
// nothing. It is not the host program.
using System.ComponentModel.Composition;
using System.Reflection;
using NationalInstruments.DynamicProperties;

namespace NationalInstruments.SourceModel.Persistence
{
    /// <summary>Turns values of a type into text and back.</summary>
    public sealed class PropertySerializer
    {
    }

    /// <summary>The host's serializers.</summary>
    public static class PropertySerializers
    {
        /// <summary>The serializer of integers.</summary>
        public static readonly PropertySerializer IntegerSerializer = new();
    }

    /// <summary>Exports the schema of a namespace that files can be parsed in.</summary>
    public sealed class ParsableNamespaceSchemaAttribute : ExportAttribute
    {
        /// <summary>Exports the schema of the namespace at the version.</summary>
        public ParsableNamespaceSchemaAttribute(string ns, string version)
            : base(typeof(NamespaceSchema))
        {
        }
    }

    /// <summary>The schema of a namespace.</summary>
    public abstract class NamespaceSchema
    {
        /// <summary>Creates the schema of the assembly's namespace.</summary>
        protected NamespaceSchema(Assembly assembly)
        {
        }

        /// <summary>The current version.</summary>
        public SchemaVersion Version { get; protected set; }

        /// <summary>The oldest version that the current one reads.</summary>
        public SchemaVersion OldestCompatibleVersion { get; protected set; }

        /// <summary>The name of the feature set.</summary>
        public abstract string FeatureSetName { get; }

        /// <summary>The namespace.</summary>
        public abstract string NamespaceName { get; }
    }
}
