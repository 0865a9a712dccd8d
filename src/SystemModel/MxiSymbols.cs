using System.Xml.Linq;
using NationalInstruments.Desktop.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// Symbols for the MXI namespace.
    /// </summary>
    [ExportSymbols(MxiSystemModelNamespaceSchema.ParsableNamespaceName)]
    public sealed class MxiSymbols : SymbolsExport
    {
        /// <summary>Namespace used for MXI symbols.</summary>
        private static readonly XNamespace _xmlNamespace = MxiSystemModelNamespaceSchema.ParsableNamespaceName;

        /// <summary>
        /// Downstream Port Index Symbol
        /// </summary>
        public static readonly DynamicPropertySymbol<int> DownstreamPortIndex = DynamicPropertySymbol.CreateBuilder<int>("DownstreamPortIndex", _xmlNamespace)
            .WithDefaultValue(0)
            .WithSerializer(PropertySerializers.IntegerSerializer)
            .ToSymbol();

        /// <summary>
        /// Which lane in a reconfigurable port this connector should be connected with.
        /// </summary>
        public static readonly DynamicPropertySymbol<int> LinkOffset = DynamicPropertySymbol.CreateBuilder<int>("LinkOffset", _xmlNamespace)
            .WithDefaultValue(0)
            .WithSerializer(PropertySerializers.IntegerSerializer)
            .ToSymbol();

        /// <summary>
        /// The link width this connector defines.
        /// </summary>
        public static readonly DynamicPropertySymbol<int> AvailableLinkWidth = DynamicPropertySymbol.CreateBuilder<int>("AvailableLinkWidth", _xmlNamespace)
            .WithSerializer(PropertySerializers.IntegerSerializer)
            .ToSymbol();

        /// <summary>
        /// Whether this bank supports negotiating upstream MXI configurations for compatible workspace
        /// stealing support.
        /// </summary>
        public static readonly DynamicPropertySymbol<bool> SupportsUpstreamConfigurations = DynamicPropertySymbol.CreateBuilder<bool>("SupportsUpstreamConfigurations", _xmlNamespace)
            .WithDefaultValue(false)
            .AsSealed()
            .ToSymbol();

        /// <summary>
        /// Whether this bank supports negotiating downstream MXI configurations for compatible workspace
        /// stealing support.
        /// </summary>
        public static readonly DynamicPropertySymbol<bool> SupportsDownstreamConfigurations = DynamicPropertySymbol.CreateBuilder<bool>("SupportsDownstreamConfigurations", _xmlNamespace)
            .WithDefaultValue(true)
            .AsSealed()
            .ToSymbol();
    }
}
