/*
 * Exercises the client's networking against loopback listeners. HTTP requests must answer to their
 * own tags, and a cancelled request must never answer. SocketHandler must cut table frames out of
 * reads that split or join them and hand on one frame per engine step. The chat login pack must
 * carry the fields of UserData.shortpkey.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The client's HTTP requests and its two sockets, against small loopback listeners.
public class NetworkTests
{
	/// <summary>
	/// Records each callback as "tag:kind", so the test can compare results without depending on
	/// the order in which they arrive.
	/// </summary>
	class Result : BGIRequestResult
	{
		public readonly List<string> got = new List<string>();
		public void requestSuccessed(string responeStr, int requestTag) { got.Add(requestTag + ":text"); }
		public void requestFail(int requestTag) { got.Add(requestTag + ":fail"); }
		public void requestSuccessedTexture(Texture texure, int requestTag) { got.Add(requestTag + ":texture"); }
	}

	[Fact]
	public void RequestsComeBackToTheirTagsAndACancelledOneNever()
	{
		World.Reset();
		string http = "http://127.0.0.1:" + World.Server.HttpPort;
		Result r = new Result();
		BGHttpRequest.newRequest(r, BGHttpRequest.RequestType.TEXT, http + "/home/version?nowver=1", 4, 20f, false, false);
		BGHttpRequest.newRequest(r, BGHttpRequest.RequestType.TEXT, http + "/no/such/page.php", 9, 20f, false, false);
		BGHttpRequest.newRequest(r, BGHttpRequest.RequestType.IMAGE, http + "/main/avatar.php?uid=1", 5, 20f, true, true);
		int cancelled = BGHttpRequest.newRequest(r, BGHttpRequest.RequestType.TEXT, http + "/home/version", 6, 20f, false, false);
		BGHttpRequest.cancelRequest(cancelled);
		// No callback fires inside newRequest; results arrive only while the world runs.
		Assert.Empty(r.got);
		World.RunUntil(() => r.got.Count == 3);
		// The extra half second gives a callback for cancelled tag 6 time to appear before the
		// exact three-item check.
		Engine.Run(0.5f);
		// Completion order varies between runs. After an ordinal sort the list is "4:text",
		// "5:texture", "9:fail".
		r.got.Sort();
		Assert.Equal(new[] { "4:text", "5:texture", "9:fail" }, r.got.ToArray());
	}

	/// <summary>
	/// Builds a table frame: a 4-byte length from BitConverter, in machine byte order, followed by
	/// the UTF-8 body. The length counts bytes, not characters.
	/// </summary>
	static byte[] Frame(string text)
	{
		byte[] body = Encoding.UTF8.GetBytes(text);
		byte[] f = new byte[body.Length + 4];
		BitConverter.GetBytes(body.Length).CopyTo(f, 0);
		body.CopyTo(f, 4);
		return f;
	}

	[Fact]
	public void TableFramesAreSplitAndJoinedAndHandedOnOneAFrame()
	{
		World.Reset();
		SocketHandler socket = new GameObject("sockets").AddComponent<SocketHandler>();
		List<string> got = new List<string>();
		socket.OnReceive += (head, body) => got.Add(head + " " + body);
		// The first nine characters are the head and are handed on as a number, so "000012313"
		// arrives as 12313.
		byte[] one = Frame("000012313{\"num\":0}"), two = Frame("134230042{\"roomState\":1}"), three = Frame("000012374{\"nresult\":3}");
		byte[] both = new byte[one.Length + two.Length];
		one.CopyTo(both, 0);
		two.CopyTo(both, one.Length);
		BGISocket s = socket;
		s.receiveData(both);
		// Seven bytes are the length prefix plus three body bytes, so frame three stays
		// incomplete.
		s.receiveData(new ArraySegment<byte>(three, 0, 7).ToArray());
		Engine.Step();
		// Only one frame is handed on per step, even though frame two is already whole.
		Assert.Equal(new[] { "12313 {\"num\":0}" }, got.ToArray());
		s.receiveData(new ArraySegment<byte>(three, 7, three.Length - 7).ToArray());
		Engine.Step();
		// Two further steps deliver frame two and then the completed frame three, in arrival
		// order.
		Engine.Step();
		Assert.Equal(new[] { "12313 {\"num\":0}", "134230042 {\"roomState\":1}", "12374 {\"nresult\":3}" }, got.ToArray());
	}

	[Fact]
	public void TheChatLoginPackCarriesTheShortKeysPlayer()
	{
		World.Reset();
		TcpListener chat = new TcpListener(IPAddress.Loopback, 0);
		chat.Start();
		Task<TcpClient> accepted = chat.AcceptTcpClientAsync();
		RoomData.chatServices.Clear();
		// The port is given as a JSON string.
		RoomData.analyzeChatServicesInfo("[{\"host\":\"127.0.0.1\",\"port\":\"" + ((IPEndPoint)chat.LocalEndpoint).Port + "\"}]");
		UserData.shortpkey = "{\"nn\":\"Guest 7\",\"uid\":\"7\",\"un\":\"guest7\",\"key\":\"pk7\"}";
		GameObject sockets = new GameObject("sockets");
		sockets.AddComponent<ByteSocketHanler>();
		sockets.AddComponent<ChatDataHandler>();
		// Adding the two components is what opens the connection. Eight bytes is the pack head.
		World.RunUntil(() => accepted.IsCompleted && accepted.Result.Available >= 8);
		// The timeout makes a short body fail the read instead of blocking the test.
		accepted.Result.ReceiveTimeout = 5000;
		BinaryReader wire = new BinaryReader(accepted.Result.GetStream());
		// BinaryReader reads little-endian. The head is a 16-bit type, a 16-bit result of 0 and a
		// 32-bit body length.
		Assert.Equal(ChatIds.UPID_CLIENT_LOGIN, wire.ReadInt16());
		Assert.Equal(0, wire.ReadInt16());
		uint length = wire.ReadUInt32();
		FluorineFx.AMF3.ByteArray body = new FluorineFx.AMF3.ByteArray();
		body.WriteBytes(wire.ReadBytes((int)length), 0, (int)length);
		body.Position = 0;
		Assert.Equal(7, body.ReadInt());
		// After the uid come the shortpkey's "un", "nn" and "key" values, in that order.
		Assert.Equal(new[] { "guest7", "Guest 7", "pk7" }, new[] { body.ReadUTF(), body.ReadUTF(), body.ReadUTF() });
		chat.Stop();
		sockets.GetComponent<ByteSocketHanler>().disconnectServer();
	}
}
