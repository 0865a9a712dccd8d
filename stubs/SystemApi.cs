// Stand-in for the host framework: NationalInstruments.SystemApi and its SystemManagement namespace,
// an in-memory discovery back end of resources, each with a property bag. It is not the host program.
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.SystemApi.SystemManagement;

namespace NationalInstruments.SystemApi
{
    /// <summary>The type of an attribute's value.</summary>
    public enum PropertyType
    {
        /// <summary>A signed 32-bit integer.</summary>
        Int32,

        /// <summary>An unsigned 32-bit integer.</summary>
        Uint32,

        /// <summary>A string.</summary>
        String,
    }

    /// <summary>An attribute that a resource may report.</summary>
    public readonly record struct AttributeTag(uint Id, PropertyType Type)
    {
        /// <summary>The slot a resource sits in.</summary>
        public static readonly AttributeTag SlotNumber = new(0x10000001, PropertyType.Int32);

        /// <summary>The tag whose id is n higher.</summary>
        public static AttributeTag operator +(AttributeTag tag, int n) => tag with { Id = (uint)(tag.Id + n) };
    }

    /// <summary>The host's hardware attributes.</summary>
    public static class HardwareAttributeTag
    {
        /// <summary>The MXI link that a device connects to.</summary>
        public static readonly AttributeTag ConnectsToMxiLinkName = new(0x1D001000, PropertyType.String);
    }

    /// <summary>A service that a resource may offer.</summary>
    public enum ServiceType
    {
        /// <summary>It can be reached through VISA.</summary>
        VisaAccessible,
    }

    /// <summary>A discovered resource.</summary>
    public interface IDiscoveryResource
    {
    }

    /// <summary>What a resource reports.</summary>
    public interface IReadOnlyPropertyBag
    {
        /// <summary>The unique name of the resource's address item.</summary>
        string UniqueName { get; }

        /// <summary>Whether the attribute is reported.</summary>
        bool ContainsProperty(AttributeTag tag);

        /// <summary>Whether the service is offered.</summary>
        bool HasService(ServiceType service);

        /// <summary>The attribute's value, or the default.</summary>
        T GetPropertyOrDefault<T>(AttributeTag tag, T defaultValue);

        /// <summary>The attribute's value, or null.</summary>
        object this[AttributeTag tag] { get; }
    }

    /// <summary>A property bag.</summary>
    public sealed class PropertyBag : IReadOnlyPropertyBag
    {
        private readonly Dictionary<AttributeTag, object> _properties = new();
        private readonly HashSet<ServiceType> _services = new();

        internal PropertyBag(string uniqueName)
        {
            UniqueName = uniqueName;
        }

        /// <inheritdoc/>
        public string UniqueName { get; }

        /// <inheritdoc/>
        public object this[AttributeTag tag] => _properties.GetValueOrDefault(tag);

        /// <summary>Sets the attribute's value.</summary>
        public PropertyBag Set(AttributeTag tag, object value)
        {
            _properties[tag] = value;
            return this;
        }

        /// <summary>Removes every attribute.</summary>
        public PropertyBag Clear()
        {
            _properties.Clear();
            return this;
        }

        /// <summary>Offers the service.</summary>
        public PropertyBag AddService(ServiceType service)
        {
            _services.Add(service);
            return this;
        }

        /// <inheritdoc/>
        public bool ContainsProperty(AttributeTag tag) => _properties.ContainsKey(tag);

        /// <inheritdoc/>
        public bool HasService(ServiceType service) => _services.Contains(service);

        /// <inheritdoc/>
        public T GetPropertyOrDefault<T>(AttributeTag tag, T defaultValue) => _properties.TryGetValue(tag, out var value) ? (T)value : defaultValue;
    }

    /// <summary>A resource of the in-memory back end.</summary>
    public sealed class DiscoveryResource : IDiscoveryResource
    {
        internal DiscoveryResource(string name)
        {
            Bag = new PropertyBag(name);
        }

        /// <summary>What the resource reports.</summary>
        public PropertyBag Bag { get; }
    }
}

namespace NationalInstruments.SystemApi.SystemManagement
{
    /// <summary>A discovery back end.</summary>
    public interface ISystemApiBackEnd
    {
        /// <summary>The resource of the system itself, or null.</summary>
        IDiscoveryResource SystemResource { get; }

        /// <summary>The resources whose bags fit the predicate.</summary>
        IEnumerable<IDiscoveryResource> GetResourcesWhere(Func<IReadOnlyPropertyBag, bool> predicate);

        /// <summary>The bag of the resource.</summary>
        IReadOnlyPropertyBag GetBagForResource(IDiscoveryResource resource);
    }

    /// <summary>An in-memory back end.</summary>
    public sealed class SystemApiBackEnd : ISystemApiBackEnd
    {
        private readonly List<DiscoveryResource> _resources = new();

        /// <inheritdoc/>
        public IDiscoveryResource SystemResource { get; set; }

        /// <summary>Adds a resource with an empty bag.</summary>
        public DiscoveryResource AddResource(string name)
        {
            var resource = new DiscoveryResource(name);
            _resources.Add(resource);
            return resource;
        }

        /// <inheritdoc/>
        public IEnumerable<IDiscoveryResource> GetResourcesWhere(Func<IReadOnlyPropertyBag, bool> predicate) => _resources.Where(resource => predicate(resource.Bag)).ToList();

        /// <inheritdoc/>
        public IReadOnlyPropertyBag GetBagForResource(IDiscoveryResource resource) => ((DiscoveryResource)resource).Bag;
    }
}
