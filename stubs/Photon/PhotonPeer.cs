// Stand-in for the network client library: a plain TCP client. Messages are length-prefixed frames
// whose parameter values keep their exact .NET type; callbacks are delivered on the thread that
// calls Service(). WireFormat is shared with the game server stand-in.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ExitGames.Client.Photon
{
	public enum ConnectionProtocol : byte { Udp, Tcp }

	public enum StatusCode { Connect, Disconnect, ExceptionOnConnect }

	public enum PeerStateValue : byte { Disconnected, Connecting, Connected }

	public interface IPhotonPeerListener
	{
		void OnOperationResponse(OperationResponse operationResponse);
		void OnStatusChanged(StatusCode statusCode);
		void OnEvent(EventData eventData);
	}

	public class OperationRequest
	{
		public byte OperationCode;
		public Dictionary<byte, object> Parameters;
	}

	public class OperationResponse
	{
		public byte OperationCode;
		public short ReturnCode;
		public Dictionary<byte, object> Parameters;
	}

	public class EventData
	{
		public byte Code;
		public Dictionary<byte, object> Parameters;
	}

	public class PhotonPeer
	{
		private readonly IPhotonPeerListener listener;
		private readonly ConcurrentQueue<Action> incoming = new ConcurrentQueue<Action>();
		private readonly object sendLock = new object();
		private TcpClient client;
		private int generation;

		/// <summary>
		/// protocolType is ignored: this stub always uses TCP, where the library builds a peer for
		/// the protocol that was asked for.
		/// </summary>
		public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType) { this.listener = listener; }

		public PeerStateValue PeerState { get; private set; }

		/// <summary>serverAddress is "host:port". The result comes as a status in Service().</summary>
		public bool Connect(string serverAddress, string applicationName)
		{
			// applicationName is ignored, while the library sends it to the server while
			// connecting.
			if (PeerState != PeerStateValue.Disconnected) return false;
			PeerState = PeerStateValue.Connecting;
			int id = ++generation;
			string[] parts = serverAddress.Split(':');
			TcpClient tcp = new TcpClient { NoDelay = true };
			Task.Run(async () =>
			{
				try { await tcp.ConnectAsync(parts[0], int.Parse(parts[1])); }
				catch (Exception) { tcp.Dispose(); tcp = null; }
				incoming.Enqueue(() =>
				{
					if (id != generation) { if (tcp != null) tcp.Dispose(); return; }
					if (tcp == null) { PeerState = PeerStateValue.Disconnected; listener.OnStatusChanged(StatusCode.ExceptionOnConnect); return; }
					client = tcp;
					PeerState = PeerStateValue.Connected;
					new Thread(() => Receive(tcp, id)) { IsBackground = true }.Start();
					listener.OnStatusChanged(StatusCode.Connect);
				});
			});
			return true;
		}

		public void Disconnect()
		{
			if (PeerState == PeerStateValue.Disconnected) return;
			generation++;
			if (client != null) client.Dispose();
			client = null;
			// The state drops straight to Disconnected, without the Disconnecting state that the
			// library's peer passes through first.
			PeerState = PeerStateValue.Disconnected;
			incoming.Enqueue(() => listener.OnStatusChanged(StatusCode.Disconnect));
		}

		/// <summary>Delivers what has arrived since the last call.</summary>
		public void Service()
		{
			while (incoming.TryDequeue(out Action action)) action();
		}

		public bool OpCustom(OperationRequest operationRequest, bool sendReliable, byte channelId, bool encrypt)
		{
			if (PeerState != PeerStateValue.Connected) return false;
			try
			{
				// sendReliable, channelId and encrypt are ignored. The request is written to the
				// socket at once, whereas the library queues operations and sends them when
				// Service() is next called.
				lock (sendLock) WireFormat.Write(client.GetStream(), WireFormat.Request, operationRequest.OperationCode, 0, operationRequest.Parameters);
				return true;
			}
			catch (Exception) { return false; }
		}

		private void Receive(TcpClient tcp, int id)
		{
			try
			{
				Stream stream = tcp.GetStream();
				while (WireFormat.Read(stream, out byte kind, out byte code, out short returnCode, out Dictionary<byte, object> parameters))
				{
					if (kind == WireFormat.Response)
					{
						OperationResponse response = new OperationResponse { OperationCode = code, ReturnCode = returnCode, Parameters = parameters };
						incoming.Enqueue(() => { if (id == generation) listener.OnOperationResponse(response); });
					}
					else if (kind == WireFormat.Event)
					{
						EventData data = new EventData { Code = code, Parameters = parameters };
						incoming.Enqueue(() => { if (id == generation) listener.OnEvent(data); });
					}
				}
			}
			catch (Exception) { }
			incoming.Enqueue(() =>
			{
				if (id != generation) return;
				generation++;
				client = null;
				tcp.Dispose();
				PeerState = PeerStateValue.Disconnected;
				listener.OnStatusChanged(StatusCode.Disconnect);
			});
		}
	}

	/// <summary>
	/// One frame: int32 length, then kind, code, return code and the parameters, each a key byte, a
	/// type tag and the value (null, byte, short, int, long, bool, string).
	/// </summary>
	public static class WireFormat
	{
		public const byte Request = 1, Response = 2, Event = 3;

		public static void Write(Stream stream, byte kind, byte code, short returnCode, Dictionary<byte, object> parameters)
		{
			MemoryStream body = new MemoryStream();
			BinaryWriter w = new BinaryWriter(body, Encoding.UTF8);
			w.Write(kind);
			w.Write(code);
			w.Write(returnCode);
			parameters = parameters ?? new Dictionary<byte, object>();
			w.Write((byte)parameters.Count);
			foreach (KeyValuePair<byte, object> p in parameters)
			{
				w.Write(p.Key);
				switch (p.Value)
				{
					case null: w.Write((byte)0); break;
					case byte v: w.Write((byte)1); w.Write(v); break;
					case short v: w.Write((byte)2); w.Write(v); break;
					case int v: w.Write((byte)3); w.Write(v); break;
					case long v: w.Write((byte)4); w.Write(v); break;
					case bool v: w.Write((byte)5); w.Write(v); break;
					case string v: w.Write((byte)6); w.Write(v); break;
					// The library's own serializer also carries float, double, arrays and
					// hashtables. Here any such value throws NotSupportedException, and OpCustom
					// turns that into a false return.
					default: throw new NotSupportedException("Cannot send a " + p.Value.GetType().Name);
				}
			}
			w.Flush();
			byte[] frame = new byte[4 + body.Length];
			BitConverter.GetBytes((int)body.Length).CopyTo(frame, 0);
			body.ToArray().CopyTo(frame, 4);
			stream.Write(frame, 0, frame.Length);
			stream.Flush();
		}

		/// <summary>False at the end of the stream.</summary>
		public static bool Read(Stream stream, out byte kind, out byte code, out short returnCode, out Dictionary<byte, object> parameters)
		{
			kind = code = 0;
			returnCode = 0;
			parameters = null;
			byte[] head = ReadExactly(stream, 4);
			if (head == null) return false;
			byte[] body = ReadExactly(stream, BitConverter.ToInt32(head, 0));
			if (body == null) return false;
			BinaryReader r = new BinaryReader(new MemoryStream(body), Encoding.UTF8);
			kind = r.ReadByte();
			code = r.ReadByte();
			returnCode = r.ReadInt16();
			parameters = new Dictionary<byte, object>();
			for (int count = r.ReadByte(); count > 0; count--)
			{
				byte key = r.ReadByte();
				switch (r.ReadByte())
				{
					case 0: parameters[key] = null; break;
					case 1: parameters[key] = r.ReadByte(); break;
					case 2: parameters[key] = r.ReadInt16(); break;
					case 3: parameters[key] = r.ReadInt32(); break;
					case 4: parameters[key] = r.ReadInt64(); break;
					case 5: parameters[key] = r.ReadBoolean(); break;
					default: parameters[key] = r.ReadString(); break;
				}
			}
			return true;
		}

		private static byte[] ReadExactly(Stream stream, int count)
		{
			byte[] buffer = new byte[count];
			int read = 0;
			while (read < count)
			{
				int n = stream.Read(buffer, read, count - read);
				if (n <= 0) return null;
				read += n;
			}
			return buffer;
		}
	}
}
