using System;
using System.Globalization;
using NationalInstruments.Mxi.SystemDesign.Resources;
using NationalInstruments.SourceModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemModel
{
    /// <summary>
    /// The direction, width and offset of a reconfigurable MXI connector, the width and offset in
    /// port segments. Two configurations are equal when these three are.
    /// </summary>
    public sealed class ConnectorConfiguration : IEquatable<ConnectorConfiguration>
    {
        /// <summary>
        /// Initializes a new instance of the class for a connector whose bank is not known, numbering
        /// its ports from the start of the bank.
        /// </summary>
        public ConnectorConfiguration(ConnectorDirection direction, int width, int offset)
            : this(direction, width, offset, width, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class for a connector in a bank of the given width whose
        /// first port segment has the given index on the card.
        /// </summary>
        /// <param name="direction">The direction.</param>
        /// <param name="width">The number of port segments.</param>
        /// <param name="offset">The first port segment within the bank.</param>
        /// <param name="bankWidth">The width of the bank; it does not take part in equality.</param>
        /// <param name="bankStartIndex">The index on the card of the bank's first port segment.</param>
        public ConnectorConfiguration(ConnectorDirection direction, int width, int offset, int bankWidth, int bankStartIndex)
        {
            Direction = direction;
            Width = width;
            Offset = offset;
            // Ports are numbered from one across the card, e.g. offset 1 of a bank that starts at 4
            // is port 6.
            var firstPort = bankStartIndex + offset + 1;
            DisplayName = width == 1
                ? string.Format(CultureInfo.CurrentCulture, LocalizedStrings.ReconfigurableMxiConnector_DisplayName_SinglePort, firstPort)
                : string.Format(CultureInfo.CurrentCulture, LocalizedStrings.ReconfigurableMxiConnector_DisplayName_MultiplePorts, FormattableString.Invariant($"{firstPort}-{firstPort + width - 1}"));
        }

        /// <summary>
        /// The direction of the connector.
        /// </summary>
        public ConnectorDirection Direction { get; }

        /// <summary>
        /// The number of port segments the connector spans.
        /// </summary>
        public int Width { get; }

        /// <summary>
        /// The first port segment of the connector within its bank.
        /// </summary>
        public int Offset { get; }

        /// <summary>
        /// The name the connector is shown with, such as "Port 2" or "1-2 Ports".
        /// </summary>
        public string DisplayName { get; }

        /// <inheritdoc/>
        public bool Equals(ConnectorConfiguration? other)
        {
            return other is not null && Direction == other.Direction && Width == other.Width && Offset == other.Offset;
        }

        /// <inheritdoc/>
        public override bool Equals(object? obj) => Equals(obj as ConnectorConfiguration);

        /// <inheritdoc/>
        public override int GetHashCode() => HashCode.Combine(Direction, Width, Offset);
    }
}
