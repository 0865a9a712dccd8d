using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Core;
using NationalInstruments.Mxi.SystemDesign.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemApi;
using NationalInstruments.SystemApi.SystemManagement;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Mxi.SystemDesign.SystemManagement
{
    /// <summary>
    /// Connection service that cables appropriate MXI devices together.
    /// </summary>
    public class MxiDiscoveryConnectionService : IDiscoveryConnectionProcessService<ISystemApiBackEnd>
    {
        private const string MxiConnectionNamePrefix = "MXI";

        /// <summary>
        /// Inspects the malleable content in the diagram and associates it with the recognized devices in the back
        /// end. For example:
        ///\n
        /// If the 'Terminal' content does not exist in the User1 diagram, but the 'MachineFarmCDevice' contents do
        /// exist, this operation will cause them to be discovered, thereby populating the diagram.
        /// </summary>
        /// <remarks>
        /// This is usually on the MAX background thread. This means that the provided
        /// <see cref="ISystemModelContent"/> should never be stored on your implementation. They are NOT thread safe.
        ///\n
        /// This method is only called when performing a local discovery of your own local resources as determined by
        /// a call to <see cref="IConnectionService.CanConnect()"/>. When your connect node is found in the other
        /// diagram, <see cref="IKeyedConnectionService.ConnectContent(Mapping.ISystemModelContent,NationalInstruments.SystemDiscovery.BackEnd.ISystemApiBackEnd,NationalInstruments.SystemDiscovery.Connections.IDiscoveryConnectionContext)"/>
        /// and <see cref="ISoftChanneledConnectionService{TBackEnd}.ConnectContentOverChannel"/> will be called instead.
        ///\n
        /// See
        /// <see cref="IDiscoveryConnectionContext.GetAssociatedContentForResource"/>
        /// and
        /// <see cref="IDiscoveryConnectionContext.GetAssociatedComponentForResource"/>
        /// to determine facility associations for resources.
        ///\n
        /// If simple device contents are matched/associated by Device Discovery, then you can expect 
        /// <see cref="IBackEnd.DiscoveryCompleted"/> to have been called. If thing are more complicated, such as MXI
        /// controller/device relationships, then you may get other backend calls. It's up to you to be sure discovery
        /// is complete before doing discovery calls yourself.
        /// </remarks>
        /// <param name="content">The diagram content that needs additional disocvery</param>
        /// <param name="backEnd">The backend to use to get more information</param>
        /// <param name="context">The context of this call</param>
        public void ConnectContent(ISystemModelContent content, ISystemApiBackEnd backEnd,
            IDiscoveryConnectionContext context)
        {
            // Cables links whose both ends report MXI link names first, then attaches any
            // remaining Thunderbolt controllers to the host's own downstream Thunderbolt port.
            CableMxiDevicesThatProvideCompleteMxiData(backEnd, context);
            CableOrphanThunderboltMxiControllers(backEnd, context);
        }

        /// <summary>
        /// PXI and most cRIO MXI devices provide complete Mxi information. Because of this, the controllers
        /// and devices can cable themselves.
        /// </summary>
        private static void CableMxiDevicesThatProvideCompleteMxiData(
            ISystemApiBackEnd backEnd, IDiscoveryConnectionContext context)
        {
            // Both maps are keyed by MXI link name, so an upstream device and a controller port
            // that report the same name are the two ends of one cable.
            IDictionary<string, IPort> upstreamFacingPorts = GetUpstreamFacingPorts(backEnd, context);
            IDictionary<string, IPort> downstreamFacingPorts = GetDownstreamFacingPorts(backEnd, context);
            CableConnectedMxiLinks(context, upstreamFacingPorts, downstreamFacingPorts);
        }

        /// <summary>
        /// Gathers all of the MXI devices that are connected via MXI. Returns a map with the key being the MXI link
        /// name and the value being the upstream port
        /// </summary>
        private static IDictionary<string, IPort> GetUpstreamFacingPorts(
            ISystemApiBackEnd backEnd, IDiscoveryConnectionContext context)
        {
            var mxiUpstreamCablePorts = new Dictionary<string, IPort>();
            IEnumerable<IDiscoveryResource> mxiUpstreamDevices =
                backEnd.GetResourcesWhere(bag => bag.ContainsProperty(MxiAttributeTag.ConnectsToMxiLinkName));

            foreach (IDiscoveryResource mxiUpstreamDevice in mxiUpstreamDevices)
            {
                ISystemModelContent mxiUpstreamDeviceContent =
                    context.GetAssociatedContentForResource(mxiUpstreamDevice);
                // Resources with no diagram content have nothing to cable, so they are skipped
                // rather than failing.
                if (mxiUpstreamDeviceContent == null)
                {
                    continue;
                }

                // A missing link name falls back to an empty string, and an empty name skips the
                // device instead of adding a key nobody could match.
                string mxiLinkName = backEnd.GetBagForResource(mxiUpstreamDevice).GetPropertyOrDefault(
                    MxiAttributeTag.ConnectsToMxiLinkName, string.Empty);
                if (!string.IsNullOrEmpty(mxiLinkName))
                {
                    IPort upstreamPort = GetUpstreamPort(mxiUpstreamDeviceContent);
                    if (upstreamPort != null)
                    {
                        // Dictionary.Add throws if two upstream devices report the same link name,
                        // so link names are expected to be unique across the back end.
                        mxiUpstreamCablePorts.Add(mxiLinkName, upstreamPort);
                    }
                    // The port content can be null from a PXIe-1085 chassis pretending to be a 1082
                    // chassis
                }
            }

            return mxiUpstreamCablePorts;
        }

        private static IPort? GetUpstreamPort(ISystemModelContent mxiDownstreamDevice)
        {
            // Takes the first MXI or Thunderboltconnector port marked upstream; a device with
            // several upstream connectors gets only the first one cabled.
            IPort? result = mxiDownstreamDevice.SelfAndDescendantContent
                .Where(c => c.IsKind<MxiConnectorPortKind>() || c.IsKind<ThunderboltConnectorPortKind>())
                .OfType<IPort>()
                .FirstOrDefault(ConnectorHelpers.IsConnectorUpstream);
            AssertPortIsValid(result, mxiDownstreamDevice);
            return result;
        }

        private static void AssertPortIsValid(
            ISystemModelContent portContent, ISystemModelContent mxiDeviceContent)
        {
            // A missing port is tolerated only when the device holds a reconfigurable MXI bank,
            // whose connectors may not exist yet.
            bool containsValidPort = portContent != null ||
                                     mxiDeviceContent.SelfAndDescendantContent.OfKind<ReconfigurableMxiBankKind>()
                                         .Any();
            Log.Assert(2988308146, containsValidPort,
                @"Non-reconfigurable MXI device should contain a MXI connector");
        }

        /// <summary>
        /// Gathers all of the MXI controllers that are connected via a MXI. Returns a map with the key being the MXI link
        /// name and the value being the downstream port
        /// </summary>
        private static IDictionary<string, IPort> GetDownstreamFacingPorts(
            ISystemApiBackEnd backEnd, IDiscoveryConnectionContext context)
        {
            Dictionary<string, IPort> mxiDownstreamPorts = new Dictionary<string, IPort>();
            IEnumerable<IDiscoveryResource> mxiDownstreamDevices =
                backEnd.GetResourcesWhere(bag => bag.ContainsProperty(MxiAttributeTag.ProvidesPortCount));
            foreach (IDiscoveryResource mxiDownstreamDevice in mxiDownstreamDevices)
            {
                ISystemModelContent mxiDownstreamContent = context.GetAssociatedContentForResource(mxiDownstreamDevice);
                if (mxiDownstreamContent != null)
                {
                    IReadOnlyPropertyBag mxiDownstreamBag = backEnd.GetBagForResource(mxiDownstreamDevice);
                    // The cast assumes the port count is stored as an int, matching the Int32 type
                    // declared for this tag.
                    int portCount = (int)mxiDownstreamBag[MxiAttributeTag.ProvidesPortCount];
                    for (int portIndex = 0; portIndex < portCount; portIndex++)
                    {
                        ISystemModelContent? downstreamPort = GetDownstreamPort(mxiDownstreamContent, portIndex);
                        if (downstreamPort != null)
                        {
                            // Link names for each port sit on consecutive tags starting at
                            // ProvidesMxiLinkName0, so port 2 reads the tag two past it.
                            string mxiLinkName = (string)mxiDownstreamBag[MxiAttributeTag.ProvidesMxiLinkName0 + portIndex];
                            // As with upstream ports, a repeated link name throws here.
                            mxiDownstreamPorts.Add(mxiLinkName, (IPort)downstreamPort);
                        }
                        //Orphan MXI controllers do not have a downstream port
                    }
                }
            }

            return mxiDownstreamPorts;
        }

        /// <summary>
        /// Gets the downstream port for a give device content at a given index
        /// </summary>
        /// <param name="mxiUpstreamDevice"><see cref="ISystemModelContent"/> whose downstream port needs to be
        /// found</param>
        /// <param name="portIndex">Index of the downstream port</param>
        private static ISystemModelContent? GetDownstreamPort(
            ISystemModelContent mxiUpstreamDevice, int portIndex)
        {
            // Matches the connector whose parent carries a DownstreamPortIndex equal to the
            // requested index.
            ISystemModelContent? downstreamPort = mxiUpstreamDevice.SelfAndDescendantContent
                .OfKind<MxiConnectorPortKind>()
                .FirstOrDefault(port => port != null && port.Parent.TryGetValue(MxiSymbols.DownstreamPortIndex, out int downstreamPortIndex) &&
                                        downstreamPortIndex == portIndex);
            // It will be null for orphan controllers
            if (downstreamPort is null)
            {
                // Falls back to the first downstream Thunderbolt port; this fallback ignores the
                // index, so every index without an MXI match can resolve to that same port.
                downstreamPort = mxiUpstreamDevice.SelfAndDescendantContent
                    .OfKind<ThunderboltConnectorPortKind>().OfType<IPort>()
                    .FirstOrDefault(ConnectorHelpers.IsConnectorDownstream);
            }
            AssertPortIsValid(downstreamPort, mxiUpstreamDevice);
            return downstreamPort;
        }

        /// <summary>
        /// Cables all of the MXI links that have controllers/devices that are connected via MXI to find the cable
        /// </summary>
        /// <param name="context">Discovery connection context to use to connect the content</param>
        /// <param name="upstreamFacingPorts">List of upstream facing ports</param>
        /// <param name="downstreamFacingPorts">List of downstream facing MXI controller ports</param>
        private static void CableConnectedMxiLinks(IDiscoveryConnectionContext context,
            IDictionary<string, IPort> upstreamFacingPorts, IDictionary<string, IPort> downstreamFacingPorts)
        {
            // Only names present on both sides are cabled; a link seen from just one end gets no
            // connection.
            IEnumerable<string> connectedCablesToMake = upstreamFacingPorts.Keys.Intersect(downstreamFacingPorts.Keys);
            foreach (string cableName in connectedCablesToMake)
            {
                // The connection name is the prefix plus link name, so the same link always yields
                // the same connection name across discoveries.
                string connectionName = MxiConnectionNamePrefix + cableName;
                context.ConnectPorts(
                    connectionName,
                    MxiCableCatalogItem.Name,
                    downstreamFacingPorts[cableName],
                    upstreamFacingPorts[cableName]);
            }
        }

        private static void CableOrphanThunderboltMxiControllers(ISystemApiBackEnd backEnd,
            IDiscoveryConnectionContext context)
        {
            // Without a system resource or a downstream Thunderbolt port on the host there is
            // nothing to attach orphans to, so the step ends quietly.
            IDiscoveryResource? chassisResource = backEnd.SystemResource;
            if (chassisResource == null)
            {
                return;
            }
            ISystemModelContent? localSystemContent = context.GetAssociatedContentForResource(chassisResource);
            IPort? localSystemPort = localSystemContent?.SelfAndDescendantContent
                .OfKind<ThunderboltConnectorPortKind>()
                .OfType<IPort>()
                .FirstOrDefault(ConnectorHelpers.IsConnectorDownstream);
            if (localSystemPort == null)
            {
                return;
            }

            IEnumerable<ISystemModelContent> thunderBoltControllers = GetOrphanMxiControllersFromBackEnd(backEnd, context);
            
            // Content can be null here because the lookup passes through
            // GetAssociatedContentForResource unfiltered; the null-conditional skips such entries.
            foreach (ISystemModelContent? thunderBoltControllerContent in thunderBoltControllers)
            {
                IPort? remoteSystemPort = thunderBoltControllerContent?.SelfAndDescendantContent
                    .OfKind<ThunderboltConnectorPortKind>()
                    .OfType<IPort>()
                    .FirstOrDefault(ConnectorHelpers.IsConnectorUpstream);

                if (remoteSystemPort is not null)
                {
                    string thunderboltHardwareAlias =
                        DiagramDiscoveryUtilities.GetDiscoveryContentHardwareAlias(thunderBoltControllerContent);
                    // Orphans have no link name, so the hardware alias keeps each Thunderbolt
                    // connection name distinct.
                    string connectionName = MxiConnectionNamePrefix + thunderboltHardwareAlias;
                    context.ConnectPorts(
                        connectionName,
                        ThunderboltCableCatalogItem.Name,
                        localSystemPort,
                        remoteSystemPort);
                }
            }
        }

        private static IEnumerable<ISystemModelContent> GetOrphanMxiControllersFromBackEnd(
            ISystemApiBackEnd backEnd, IDiscoveryConnectionContext context)
        {
            // An orphan provides ports but connects to no link, sits in slot 1, and offers no VISA
            // access.
            return backEnd.GetResourcesWhere(
                    bag => bag.ContainsProperty(MxiAttributeTag.ProvidesPortCount) &&
                        !bag.ContainsProperty(MxiAttributeTag.ConnectsToMxiLinkName) &&
                        (int?)bag[AttributeTag.SlotNumber] == 1 && !bag.HasService(ServiceType.VisaAccessible))
                .Select(context.GetAssociatedContentForResource);
        }
    }
}
