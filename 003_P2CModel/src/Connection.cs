/*
 * Wraps one native connection handle and exposes the processor objects that hang off it. After a
 * subclass sets the handle, Init fetches each processor pointer from the native side, wraps it,
 * and builds a plugin file-filter table from the agent info processor. Lifetime is reference
 * counted: the count starts at 1, IncRefCounter adds a holder, and each Dispose call removes one.
 * When the count reaches zero, or the finalizer runs, the handle is released once. A lazily built
 * local system node and a user context share that lifetime, and GetUintAddr turns a host name or
 * dotted address into a packed 32-bit value.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Net;
using System.Runtime.InteropServices;
using SessionsWrapper;
using UtilsLib.Utills;
using P2CModel.NativeWrappers;
using P2CModel.Sessions;
using P2CModel.NodesLogic;
using P2CModel.PluginContexts;
using System.Net.Sockets;

namespace P2CModel.NativeWrappers
{
	public abstract class Connection : IConnection, IDisposable
	{
		/// <summary>
		/// Owner registry; Dispose asks it to drop this connection before the native handle is
		/// destroyed.
		/// </summary>
		protected ConnectionManager connectionManager;

		protected string ipaddress;
		protected uint uiaddress;
		protected string hostName = "";
		protected int port;

		//wrappers
		protected StorageProcessor storageProcessor;
		protected AgentInfoProcessor agentInfoProcessor;
		protected StreamDetectorManager streamDetectorManager;
		protected SessionManager sessionManager;
		protected DetectProcessor detectProcessor;
		protected FindProcessor findProcessor;
		protected ExportProcessor exportProcessor;
		protected IndexProcessor indexProcessor;

		/// <summary>
		/// Native connection handle. Zero means released, which is what IsAlive reports; Dispose
		/// clears it under the lock so that only one caller frees it.
		/// </summary>
		protected nint self = IntPtr.Zero;
		protected String name = "";
		/// <summary>
		/// Guards only the lazy creation and freeing of localSystemNode.
		/// </summary>
		private object syncLocalSystemNode = new object();
		protected StorageNode localSystemNode;
		protected UserContext userContext;
		
		/// <summary>
		/// Implemented by each subclass to release the native handle it created; Dispose calls it
		/// at most once per handle.
		/// </summary>
		protected abstract void Destroy(nint destroyPtr);

		public event ConnectionDelegate Disconnected;

		[DllImport( "P2CNative", CallingConvention = CallingConvention.Cdecl )]
		private static extern nint GetPluginManager_CBaseConnection(nint self, ref nint pluginManagerPtr);

		[DllImport( "P2CNative", CallingConvention = CallingConvention.Cdecl )]
		private static extern nint GetStorageProcessor_CBaseConnection(nint self, ref nint storageProcessor);

		[DllImport( "P2CNative", CallingConvention = CallingConvention.Cdecl )]
		private static extern nint GetDetectProcessor_CBaseConnection(nint self, ref nint detectProcessor);

		[DllImport( "P2CNative", CallingConvention = CallingConvention.Cdecl )]
		private static extern nint GetFindProcessor_CBaseConnection(nint self, ref nint findProcessor);

		[DllImport( "P2CNative", CallingConvention = CallingConvention.Cdecl )]
		private static extern nint GetSessionManager_CBaseConnection(nint self, ref nint sessionManager);

		[DllImport( "P2CNative", CallingConvention = CallingConvention.Cdecl )]
		private static extern nint GetAgentInfoProcessor_CBaseConnection(nint self, ref nint agentInfoProcessor);

		[DllImport( "P2CNative", CallingConvention = CallingConvention.Cdecl )]
		private static extern nint GetExportProcessor_CBaseConnection(nint self, ref nint exportProcessor);

		[DllImport( "P2CNative", CallingConvention = CallingConvention.Cdecl )]
		private static extern nint GetIndexProcessor_CBaseConnection(nint self, ref nint indexProcessor);

		[DllImport( "P2CNative", CallingConvention = CallingConvention.Cdecl )]
		private static extern nint GetStreamDetectorsManager_CBaseConnection(nint self, ref nint streamDetectorsManager);

		/// <summary>
		/// Filters keyed by plugin id, rebuilt by InitMainObjects.
		/// </summary>
		protected Dictionary<string, PluginFileFilter> filtesMap = new Dictionary<string, PluginFileFilter>();

		internal Connection(ConnectionManager connectionManager, String address, int port)
		{
			this.connectionManager = connectionManager;
			this.ipaddress = address;
			userContext = new UserContext(this);
		}

		internal void OnConnected()
		{
		}

		internal void OnDisconnected()
		{
			if (Disconnected != null)
			{
				Delegate[] delegates = Disconnected.GetInvocationList();
				// Each subscriber is started through its own BeginInvoke with this connection as
				// the argument, rather than through one multicast call.
				foreach (ConnectionDelegate d in delegates)
				{
					d.BeginInvoke(this, null, null);
				}
			}
		}

		internal void OnCreateSession(uint id)
		{
		}

		internal void OnCloseSession(uint id)
		{
			// The close of a session is reported to subscribers as a disconnect.
			OnDisconnected();
		}

		internal void OnNewAgentNotify(uint id)
		{
		}

		internal void OnDestroyAgentNotify(uint id)
		{
		}

		/// <summary>
		/// Starts at 1 for the creator, so a single Dispose with no IncRefCounter releases the
		/// handle.
		/// </summary>
		protected int refCounter = 1;

		public void IncRefCounter()
		{
			lock (this)
			{
				refCounter++;
			}
		}

		protected void Init()
		{
			try
			{
				// A failure part-way leaves some processors unset; Dispose drops the creator's
				// reference (1 to 0) and frees the handle before the exception is rethrown.
				InitMainObjects();
			}
			catch (Exception)
			{
				Dispose();
				throw;
			}
		}

		protected void InitMainObjects()
		{
			nint ptr = IntPtr.Zero;

			// The same ptr is reused for every getter. Each result code goes through
			// BaseNativeException.Dispatch before the filled pointer is wrapped.
			BaseNativeException.Dispatch(GetStreamDetectorsManager_CBaseConnection(self, ref ptr));
			streamDetectorManager = new StreamDetectorManager(ptr);
			BaseNativeException.Dispatch(GetStorageProcessor_CBaseConnection(self, ref ptr));
			storageProcessor = new StorageProcessor(ptr, this);
			BaseNativeException.Dispatch(GetAgentInfoProcessor_CBaseConnection(self, ref ptr));
			agentInfoProcessor = new AgentInfoProcessor(ptr);
			BaseNativeException.Dispatch(GetSessionManager_CBaseConnection(self, ref ptr));
			sessionManager = new SessionManager(this, ptr);
			BaseNativeException.Dispatch(GetDetectProcessor_CBaseConnection(self, ref ptr));
			detectProcessor = new DetectProcessor(ptr);
			BaseNativeException.Dispatch(GetFindProcessor_CBaseConnection(self, ref ptr));
			findProcessor = new FindProcessor(ptr);
			BaseNativeException.Dispatch(GetExportProcessor_CBaseConnection(self, ref ptr));
			exportProcessor = new ExportProcessor(ptr);
			BaseNativeException.Dispatch(GetIndexProcessor_CBaseConnection(self, ref ptr));
			indexProcessor = new IndexProcessor(ptr, this);

			// Cleared first so that a repeat initialisation does not hit duplicate keys; a
			// duplicate PluginId within one list still makes Add throw.
			filtesMap.Clear();

			// Relies on agentInfoProcessor having been created above.
			var filters = agentInfoProcessor.GetFileFilters();
			if (filters != null)
			{
				foreach (PluginFileFilter filter in filters)
				{
					filtesMap.Add(filter.PluginId, filter);
				}
			}
		}

		public static uint GetUintAddr( String address, ref String ipaddress, ref String hostName )
		{
			// Unanchored pattern: any dotted group of four 1–3 digit numbers inside the string
			// takes the numeric branch.
			Match match = Regex.Match( address, @"(\d{1,3})\.(\d{1,3})\.(\d{1,3})\.(\d{1,3})" );

			uint uintAddress = 0;

			// if we are resolving dns names
			if ( !match.Success )
			{
				IPHostEntry host = null;

				try
				{
					host = Dns.GetHostEntry( address );
				}
				catch ( Exception )
				{
					throw new Exception( "Can't get Ip by DNS name" );
				}

				// Only an IPv4 address can be packed into 32 bits, so the first InterNetwork entry
				// is used; a host with only IPv6 addresses fails.
				IPAddress ipv4 = Array.Find( host.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork );
				if ( ipv4 == null )
					throw new Exception( "Can't get Ip by DNS name" );

				// The byte indexes use the first IPv4 address of the host.
				uintAddress += uint.Parse( ipv4.GetAddressBytes()[3].ToString() );
				uintAddress += uint.Parse( ipv4.GetAddressBytes()[2].ToString() ) * (uint)Math.Pow( 2, 8 );
				uintAddress += uint.Parse( ipv4.GetAddressBytes()[1].ToString() ) * (uint)Math.Pow( 2, 16 );
				uintAddress += uint.Parse( ipv4.GetAddressBytes()[0].ToString() ) * (uint)Math.Pow( 2, 24 );

				ipaddress = ipv4.ToString();
                hostName = address;
			}
			else
			{
				uintAddress += uint.Parse( match.Groups[4].Value );
				uintAddress += uint.Parse( match.Groups[3].Value ) * (uint)Math.Pow( 2, 8 );
				uintAddress += uint.Parse( match.Groups[2].Value ) * (uint)Math.Pow( 2, 16 );
				uintAddress += uint.Parse( match.Groups[1].Value ) * (uint)Math.Pow( 2, 24 );

				IPHostEntry host = null;

				try
				{
					host = Dns.GetHostEntry( address );
				}
				catch { }

				if (host != null)
				{
					ipaddress = host.AddressList[0].ToString();
					hostName = host.HostName;
				}
				else{
					ipaddress = address;
					hostName = "";
				}
			}
			
			return uintAddress;
		}

		internal void FreeLocalSystemNode()
		{
			lock (syncLocalSystemNode)
			{
				if ( localSystemNode != null )
				{
					localSystemNode.Dispose();
					localSystemNode = null;
				}
			}
		}
		
		public String IpAddress
		{
			get { return ipaddress; }
		}

		public String HostName
		{
			get { return hostName; }
		}

		public String Name
		{
			get { return name; }
		}

		public int Port
		{
			get { return port; }
		}

		public UserContext UserContext
		{
			get { return userContext; }
		}

		public StorageProcessor StorageProcessor
		{
			get { return storageProcessor; }
		}

		public DetectProcessor DetectProcessor
		{
			get { return detectProcessor; }
		}

		public FindProcessor FindProcessor
		{
			get { return findProcessor; }
		}

		public SessionManager SessionManager
		{
			get { return sessionManager; }
		}

		public AgentInfoProcessor AgentInfoProcessor
		{
			get { return agentInfoProcessor; }
		}

		public ExportProcessor ExportProcessor
		{
			get { return exportProcessor; }
		}

		public IndexProcessor IndexProcessor
		{
			get { return indexProcessor; }
		}

		public StreamDetectorManager StreamDetectorManager
		{
			get { return streamDetectorManager; }
		}

		public virtual DetectPathFilterWrapper DetectPathFilter
		{
			get { throw new NotSupportedException( "available only for local connection" ); }
		}

		/// <summary>
		/// The address and port the connection was made to.
		/// </summary>
		public string Parameters
		{
			get { return ipaddress + ":" + port; }
		}

		public StorageNode LocalSystemNode
		{
			get
			{
				lock (syncLocalSystemNode)
				{
					if (localSystemNode == null)
						localSystemNode = new P2CModel.Nodes.Storage.AgentSystemNode(null, storageProcessor.CreateLocalSystemStorage(), this);
				}

				return localSystemNode;
			}
		}

		internal IntPtr Self
		{
			get { return self; }
		}

		public virtual bool IsAlive
		{
			get
			{
				lock (this)
				{
					return self != IntPtr.Zero;
				}
			}
		}

		public virtual void WaitForConnected()
		{
		}

		public Dictionary<string, PluginFileFilter> FileFilters
		{
			get { return filtesMap; }
		}

		public virtual bool IsLocal
		{
			get { return false; }
		}

		public void Dispose()
		{
			Dispose(false);
		}

		/// <summary>
		/// real forces release regardless of the count and is passed by the finalizer; the public
		/// Dispose passes false and only releases when the count drops to zero or below.
		/// </summary>
		internal void Dispose(bool real)
		{
			nint selfToFree = IntPtr.Zero;

			lock (this)
			{
				refCounter--;
				if ( real || refCounter <= 0 )
				{
					selfToFree = self;
					self = IntPtr.Zero;
				}
			}
			
			if (selfToFree != IntPtr.Zero)
			{
				// Dependents are torn down first: removal from the manager, then the system node
				// and session manager, then the native handle, and the user context last.
				connectionManager.RemoveConnection(this, selfToFree);

				if (localSystemNode != null)
				{
					localSystemNode.Dispose();
					localSystemNode = null;
				}
				if (sessionManager != null)
				{
					sessionManager.Dispose();
					sessionManager = null;
				}

				try
				{
					Destroy(selfToFree);
				}
				catch (Exception e)
				{
					// A failure in Destroy is reported to the main model instead of thrown, so the
					// user context is still disposed and finalisation is still suppressed.
					Model.Model.MainModel.OnProcessException(e);
				}

				if (userContext != null)
				{
					userContext.Dispose();
					userContext = null;
				}

				// Reached only when the handle was actually freed; otherwise the finalizer stays
				// armed as a fallback.
				GC.SuppressFinalize( this );
			}
		}

		~Connection()
		{
			Dispose(true);
		}
	}
}
