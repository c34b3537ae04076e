/*
 * Connects a client to a serial-communication server through .NET Remoting on the loopback TCP
 * address. RemoteHelper builds a proxy to the SerialRemotingObject published as
 * SerialModuleRemote, and LogInterProc builds the server channel or finds and registers the client
 * channel. On the server, each remote method of SerialRemotingObject forwards to a static event
 * that the hosting process must subscribe to before calls arrive. With no subscriber, a method
 * returns a default value (Unknown, null or false) or does nothing. Because the events are static,
 * all proxies served by one process reach the same handlers.
 */
using System;
using System.Collections ;
using System.Runtime.Serialization.Formatters ;
using System.Runtime.Remoting ;
using System.Runtime.Remoting.Channels ;
using System.Runtime.Remoting.Channels.Tcp ;
using MSCPLComms;
using System.Windows.Forms;

namespace SolriNor
{
	public enum PortCommands
	{
		None, Open, Close
	};

	/// <summary>
	/// Handler signature for cctalk requests. bArr carries the request, and because it is ref, the
	/// handler can hand back a different array.
	/// </summary>
	public delegate MSCPLComms.ResponseType SendCCTalkCommandDelegate (int DevID, int TimeOut, ref byte[] bArr, bool ValraranDeviceOnly, out string ErrorDescription) ;
	public delegate MSCPLComms.ResponseType  DirectOpsDelegate (Operation ReadWrite, int Address, ref byte [] bArr, int TimeOut, out string ErrorDescription) ;
	public enum Operation {Read, Write} ;
	public delegate object GetObjectDel (string Key) ;
	public delegate void  SetObjectDel (string Key, object Val) ;
	public enum ExecType {SomeHow, OnPort, OnDevice};
	/// <summary>
	/// The handler learns from ExecType how it was called: OnPort comes with a port name, while
	/// SomeHow comes with a null name and the checksum flag set.
	/// </summary>
	public delegate void RunSerialDelegate (ref TCP_data_struct tcp_ds, ExecType et, string PortName, bool AttachCheckSum);
	public delegate bool RunPortCommand (string PortName, PortCommands pc);

	/// <summary>
	/// RemoteHelper implements functions to serve client seting up for SerialRemotingObject
	/// </summary>
	public class RemoteHelper
	{
		/// <summary>
		/// Activator.GetObject only builds a proxy and does not contact the server, so a missing
		/// server first shows up as an exception on the first method call.
		/// </summary>
		public static SerialRemotingObject CreateRemoteObject ()
		{
			// Port 45877 must match the PortNumber given to CreateServerChannel on the server, and
			// the same URL is built in SerialModuleLauncher.TestRemote.
			string ActivatorString = "tcp://127.0.0.1:" + 45877.ToString () + "/SerialModuleRemote";
			SerialRemotingObject o = (SerialRemotingObject) Activator.GetObject (typeof (SerialRemotingObject),
				ActivatorString);
			return o ;
		}
		public static SerialRemotingObject CreateRemoteObject (string ActivatorString)
		{
			SerialRemotingObject o = (SerialRemotingObject) Activator.GetObject (typeof (SerialRemotingObject),
				ActivatorString);
			return o ;
		}
		
		#region Test
		public string GetStr (){ return "GetStr" ;}
		#endregion
	}
	// SerialRemotingObject implements the object for remote calls
	public class SerialRemotingObject : MarshalByRefObject
	{

		// Static members to call on the client on some events
		public static event RunSerialDelegate ObjRxEvent ;
		public static event RunPortCommand PortEvent ;
		public static event DirectOpsDelegate DirectMemAccEvent ;
		public static event GetObjectDel GetObjEvent ;
		public static event SetObjectDel SetObjEvent ;
		public static event SendCCTalkCommandDelegate CCtalkEventCommand ;
		
        /// <summary>
        /// ErrorDescription starts as "skipped", but a subscribed handler overwrites it through its
        /// out parameter. Without a handler, the caller gets Unknown and a message naming the unset
        /// event.
        /// </summary>
        public MSCPLComms.ResponseType SendCCTalkCommand(int DevID, int TimeOut, ref byte[] bArr, bool ValraranDeviceOnly, out string ErrorDescription)
        {
            ErrorDescription = null;
            ErrorDescription = "skipped";
            MSCPLComms.ResponseType rv = MSCPLComms.ResponseType.Unknown;
            if (CCtalkEventCommand != null)
            {
                rv = CCtalkEventCommand(DevID, TimeOut, ref bArr, ValraranDeviceOnly, out ErrorDescription);
            }
            else
                ErrorDescription = "CCtalkEventCommand event not set";
            return rv;
        }

        /// <summary>
        /// ReadDirect and WriteDirect share DirectMemAccEvent and pass the direction as an
        /// Operation value. Unlike SendCCTalkCommand, a missing handler here leaves
        /// ErrorDescription null.
        /// </summary>
        public MSCPLComms.ResponseType ReadDirect(int Address, ref byte[] bArr, int TimeOut, out string ErrorDescription)
        {
            ErrorDescription = null;
            if (DirectMemAccEvent != null)
            {
                return DirectMemAccEvent(Operation.Read, Address, ref bArr, TimeOut, out ErrorDescription);
            }
            return MSCPLComms.ResponseType.Unknown;
        }
        
        /// <summary>
        /// A null result can mean either that no handler is set or that the handler returned null.
        /// SerialModuleLauncher.TestRemote calls this only to see whether the call throws.
        /// </summary>
        public object GetValue (string Key)
		{
			if (GetObjEvent != null)
			{
				return GetObjEvent (Key) ;
			}
			return null ;
		}

		public void SetValue (string Key, object Val)
		{
			if (SetObjEvent != null)
			{
				SetObjEvent (Key, Val) ;
			}
		}
        
        /// <summary>
        /// bArr is not ref in this method, so any new array the handler assigns through its ref
        /// parameter does not reach the caller.
        /// </summary>
        public MSCPLComms.ResponseType WriteDirect(int Address, byte[] bArr, int TimeOut, out string ErrorDescription)
        {
            ErrorDescription = null;
            if (DirectMemAccEvent != null)
            {
                return DirectMemAccEvent(Operation.Write, Address, ref bArr, TimeOut, out ErrorDescription);
            }
            return MSCPLComms.ResponseType.Unknown;
        }

        /// <summary>
        /// The handler's changes come back to the remote caller through the ref tcp_ds parameter.
        /// </summary>
        public void ExecuteCommand(ref TCP_data_struct tcp_ds, string PortName, bool AttachCheckSum)
		{
			if (ObjRxEvent != null)
			{
				ObjRxEvent (ref tcp_ds, ExecType.OnPort, PortName, AttachCheckSum) ;
			}
		}

		public void ExecuteCommand (ref TCP_data_struct tcp_ds)
		{
			if (ObjRxEvent != null)
			{
				ObjRxEvent (ref tcp_ds, ExecType.SomeHow, null, true) ;
			}
		}
    
		/// <summary>
		/// Returns the handler's result, and false when no handler is set. ClosePort discards the
		/// handler's result.
		/// </summary>
		public bool OpenPort (string PortName)
		{
			if (PortEvent != null)
			{
				return PortEvent (PortName, PortCommands.Open) ;
			}
			return false ;
		}
		public void ClosePort (string PortName)
		{
			if (PortEvent != null)
			{
				PortEvent (PortName, PortCommands.Close) ;
			}
		}
	}

	/// <summary>
	/// LogInterProc is used to create and modify remote channels
	/// </summary>
	public class LogInterProc
	{
		/// <summary>
		/// The GUID name lets several such channels be registered without a name clash. bindTo and
		/// rejectRemoteRequests limit callers to the local machine, and TypeFilterLevel.Low limits
		/// which types the binary formatter will deserialize. The channel is returned unregistered,
		/// so the caller must register it.
		/// </summary>
		public static IChannel CreateServerChannel (int PortNumber)
		{
			IChannel ch = null ;					
			IDictionary props = new Hashtable ();
			props["name"] = System.Guid.NewGuid().ToString ();
			props["port"] = PortNumber;
			props["bindTo"] = "127.0.0.1";
			props["rejectRemoteRequests"] = true;

			// Choose a formatter 
			BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider ();
			BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider ();
			serverProvider.TypeFilterLevel = TypeFilterLevel.Low;
			ch = new TcpChannel (props, clientProvider, serverProvider) ;
			return ch ;
		}
		public static IChannel GetClientChannel ()
		{
			// A default TcpChannel has a fixed name. If a channel with that name is already
			// registered, that channel is returned and the new one is dropped, because registering
			// a second channel with the same name would throw.
			IChannel ch = new TcpChannel () ;
			bool ChannelRegistered = false ;
			foreach (IChannel ich in ChannelServices.RegisteredChannels)
			{
				if (ich.ChannelName == ch.ChannelName)
				{
					return ich ;
				}
			}
			if (!ChannelRegistered)
			{
				ChannelServices.RegisterChannel (ch, false) ;
			}
			return ch ;
		}
	}
 }
