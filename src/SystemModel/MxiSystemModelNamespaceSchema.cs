using System.ComponentModel.Composition;
using Foundation;
using NationalInstruments.DynamicProperties;
using NationalInstruments.Mxi.SystemDesign.Resources;
using NationalInstruments.SourceModel.Persistence;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// Namespace schema for the MXI system model.
    /// </summary>
    [Preserve(AllMembers = true)]
    [PartCreationPolicy(CreationPolicy.Shared)]
    [ParsableNamespaceSchema(ParsableNamespaceName, CurrentVersion)]
    public sealed class MxiSystemModelNamespaceSchema : NamespaceSchema
    {
        /// <summary>The XML namespace of the MXI system model.</summary>
        public const string ParsableNamespaceName = "http://www.ni.com/Mxi.Framework.LabVIEW.Extensions/SystemModel";

        /// <summary>
        /// The same value is used as both current and oldest compatible version, so files from any
        /// other version are not accepted as compatible.
        /// </summary>
        private const string CurrentVersion = "8.1.0f0";

        /// <summary>
        /// Initializes a new instance of the <see cref="MxiSystemModelNamespaceSchema"/> class.
        /// </summary>
        public MxiSystemModelNamespaceSchema()
            : base(typeof(MxiSystemModelNamespaceSchema).Assembly)
        {
            Version = VersionExtensions.Parse(CurrentVersion);
            // Raising CurrentVersion also raises the oldest compatible version unless this line is
            // changed separately.
            OldestCompatibleVersion = VersionExtensions.Parse(CurrentVersion);
        }

        /// <summary>
        /// The name of the feature set of this namespace.
        /// </summary>
        public override string FeatureSetName => LocalizedStrings.NamespaceFeatureSetName;

        /// <summary>
        /// The name of this namespace.
        /// </summary>
        public override string NamespaceName => ParsableNamespaceName;
    }
}
