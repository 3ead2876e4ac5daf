/*
 * Publishes an object to local clients over a named-pipe IPC channel with binary serialization.
 * The pipe name is the machine name plus qualeTix, access is limited to the machine's Users group,
 * and the object is marshaled under a fixed URI so clients can connect by name.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;

namespace qualeTix
{
    /// <summary>
    /// Remoting helper.
    /// Server remoting.
	/// http://msdn2.microsoft.com/en-us/library/74bff0a6-7b2b-46d2-9180-4080f99313b9(en-us,VS.80).aspx
	/// http://msdn2.microsoft.com/en-us/library/74bff0a6-7b2b-46d2-9180-4080f99313b9(en-US,VS.80).aspx#addcustomchannel
	/// http://groups.google.com/group/microsoft.public.dotnet.framework.remoting/msg/d127312ceb3aa6d8
    /// </summary>
    internal static class Remoting
    {
        /// <summary>
        /// Create a new remoting server.
        /// </summary>
        /// <param name="server">Server instance.</param>
        /// <param name="uristring">Remote uri.</param>
        /// <returns></returns>
        internal static ObjRef CreateServer(MarshalByRefObject server, string uristring)
        {
            // first channel in properties
            var props = new Hashtable();
            props["portName"] = Environment.MachineName + "qualeTix";
            // Members of the local Users group may connect; the pipe refuses anyone else.
            props["authorizedGroup"] = Environment.MachineName + "\\Users";

            // serialization sink provider
            var provider = new System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider();
            // Low restricts which types binary deserialization will accept from clients.
            provider.TypeFilterLevel = TypeFilterLevel.Low;

            // create server-object channel
            var channel = new IpcChannel(props, null, provider);

            // register the channel
            ChannelServices.RegisterChannel(channel, (object)channel is ISecurableChannel);
            RemotingConfiguration.ApplicationName = "qualeTix";

            // marshall the server object
            return RemotingServices.Marshal(server, @"ipc://" + uristring + "/server", typeof(Dispatcher));
        }

        // cannot register more than one channel with the same name...
        static bool CanUnRegisterChannel(IChannel channel)
        {
            // Answers true for every channel; the argument is not read.
            return true;
        }
    }
}
