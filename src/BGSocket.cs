using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// A TCP client for the game and chat sockets. It connects and reads on worker threads; the
/// connection events and every chunk read reach its owner from onUpdate, on the main thread, in
/// the order they happened. The chunks are raw: the owner re-assembles its frames.
/// sendString frames a table command as the game server reads it: a 4-byte little-endian length,
/// then the command's UTF-8 bytes.
/// </summary>
public class BGSocket
{
	enum Kind { Connected, ConnectFail, Disconnected, Data }

	readonly BGISocket owner;
	readonly Queue<KeyValuePair<Kind, byte[]>> events = new Queue<KeyValuePair<Kind, byte[]>>();
	TcpClient client;
	NetworkStream stream;
	bool released;
	bool closed;
	public string socketName = "socket";

	public BGSocket(BGISocket owner)
	{
		this.owner = owner;
	}

	public bool Connected {
		get { return client != null && client.Connected && !closed; }
	}

	public void connect(string host, int port)
	{
		closed = false;
		client = new TcpClient();
		TcpClient c = client;
		ThreadPool.QueueUserWorkItem(delegate {
			try {
				c.Connect(host, port);
				lock (events) {
					if (c != client) {
						return;
					}
					stream = c.GetStream();
				}
				post(Kind.Connected, null);
				read(c);
			} catch (Exception e) {
				UnityEngine.Debug.LogWarning(socketName + " connect to " + host + ":" + port + " failed: " + e.Message);
				post(Kind.ConnectFail, null);
				post(Kind.Disconnected, null);
			}
		});
	}

	void read(TcpClient c)
	{
		byte[] buffer = new byte[8192];
		try {
			NetworkStream s = c.GetStream();
			int n;
			while ((n = s.Read(buffer, 0, buffer.Length)) > 0) {
				byte[] chunk = new byte[n];
				Array.Copy(buffer, chunk, n);
				post(Kind.Data, chunk);
			}
		} catch (Exception) {
		}
		if (c == client) {
			close();
		}
	}

	void post(Kind kind, byte[] data)
	{
		lock (events) {
			if (!released) {
				events.Enqueue(new KeyValuePair<Kind, byte[]>(kind, data));
			}
		}
	}

	void close()
	{
		lock (events) {
			if (closed) {
				return;
			}
			closed = true;
		}
		try {
			if (client != null) {
				client.Close();
			}
		} catch (Exception) {
		}
		post(Kind.Disconnected, null);
	}

	/// <summary>Delivers what happened since the last frame to the owner.</summary>
	public void onUpdate(float deltaTime)
	{
		while (true) {
			KeyValuePair<Kind, byte[]> e;
			lock (events) {
				if (released || events.Count == 0) {
					return;
				}
				e = events.Dequeue();
			}
			switch (e.Key) {
				case Kind.Connected: owner.socketConnected(); break;
				case Kind.ConnectFail: owner.socketConnectFail(); break;
				case Kind.Disconnected: owner.scoketDiconnected(); break;
				case Kind.Data: owner.receiveData(e.Value); break;
			}
		}
	}

	public void sendString(string s)
	{
		byte[] body = Encoding.UTF8.GetBytes(s);
		byte[] frame = new byte[body.Length + 4];
		BitConverter.GetBytes(body.Length).CopyTo(frame, 0);
		body.CopyTo(frame, 4);
		sendData(frame);
	}

	public void sendData(byte[] data)
	{
		NetworkStream s = stream;
		if (s == null || closed) {
			UnityEngine.Debug.LogWarning(socketName + " is not connected; " + data.Length + " bytes not sent");
			return;
		}
		try {
			lock (s) {
				s.Write(data, 0, data.Length);
			}
		} catch (Exception e) {
			UnityEngine.Debug.LogWarning(socketName + " send failed: " + e.Message);
			close();
		}
	}

	/// <summary>Closes the connection; the owner hears scoketDiconnected on its next onUpdate.</summary>
	public void disconnect()
	{
		if (client == null) {
			post(Kind.Disconnected, null);
			return;
		}
		close();
	}

	/// <summary>Closes the connection without telling the owner anything more.</summary>
	public void release()
	{
		lock (events) {
			released = true;
			events.Clear();
		}
		closed = true;
		try {
			if (client != null) {
				client.Close();
			}
		} catch (Exception) {
		}
	}
}
