/*
 * Checks that chat packs keep their fields when generated into bytes and parsed back, using a
 * shared ByteStream and an NDataProtocol. RoundTrip writes one generated pack and reads it back;
 * the tests read the body back into a fresh message object with readExternal. The last test feeds
 * one pack's bytes in three pieces and checks that no pack is reported until all of them have
 * arrived.
 */
using FluorineFx;
using FluorineFx.AMF3;
using Xunit;

// The chat socket's packs (NDataPack / NDataProtocol) and bodies (NDataObject), as
// ByteSocketHanler sends and reads them.
public class ChatProtocolTests
{
	/// <summary>
	/// The caller supplies the stream, and exists must report a whole pack before next is called.
	/// </summary>
	static NDataPack RoundTrip(NDataPack pack, bool compress, ByteStream stream)
	{
		stream.write(pack.generate(compress));
		NDataProtocol protocol = new NDataProtocol();
		Assert.True(protocol.exists(stream));
		return (NDataPack)protocol.next(stream);
	}

	[Fact]
	public void AChatMessageComesBackFieldForField()
	{
		NChatMsg sent = new NChatMsg { type = NChatMsg.TYPE_PRIVATE, fromid = 7, fromname = "guest7", fromnick = "Seven", toid = 9, toname = "guest9", tonick = "Nine", msg = "hello 你好" };
		NDataPack got = RoundTrip(new NDataPack(ChatIds.UPID_CHAT, 5, sent), false, new ByteStream());
		Assert.Equal(ChatIds.UPID_CHAT, got.type());
		Assert.Equal(5, got.result());
		NChatMsg read = new NChatMsg();
		read.readExternal(got.body());
		Assert.Equal(NChatMsg.TYPE_PRIVATE, read.type);
		Assert.Equal(7, read.fromid);
		Assert.Equal("Nine", read.tonick);
		Assert.Equal("hello 你好", read.msg);
	}

	[Fact]
	public void ACompressedPresenceLosesItsFlagAndKeepsItsAmfObject()
	{
		// 5000000000 is above the largest uint value, 4294967295, so golds must travel as a 64-bit
		// value.
		NChatInfo sent = new NChatInfo { uid = 12, golds = 5000000000UL, roomid = "111-01", tableid = 1 };
		sent.other = new ASObject { { "uid", 12 }, { "username", "guest12" }, { "nickname", "Twelve" }, { "level", 3 }, { "rid", 1 }, { "id", 11101 }, { "tableid", 1 } };
		NDataPack got = RoundTrip(new NDataPack(ChatIds.UPID_CHANGE_INFO, 1, sent), true, new ByteStream());
		Assert.Equal(1, got.result());
		NChatInfo read = new NChatInfo();
		read.readExternal(got.body());
		Assert.Equal(5000000000UL, read.golds);
		Assert.Equal("111-01", read.roomid);
		// id and nickname are not set on sent. They come back only from entries of the ASObject in
		// other.
		Assert.Equal(11101, read.id);
		Assert.Equal("Twelve", read.nickname);
	}

	[Fact]
	public void APackSplitAcrossReadsStaysBufferedUntilItIsWhole()
	{
		byte[] bytes = new NDataPack(ChatIds.UPID_CLIENT_LOGIN, 0, new ChatLogin { uid = 3, username = "u", nickname = "n", pkey = "k" }).generate(false);
		ByteStream stream = new ByteStream();
		NDataProtocol protocol = new NDataProtocol();
		// The pack's head is eight bytes: two 16-bit fields and a 32-bit length, as NetworkTests
		// reads them. These five bytes end inside the head, and eleven bytes end three bytes into
		// the body.
		stream.write(bytes, 0, 5);
		Assert.False(protocol.exists(stream));
		stream.write(bytes, 5, 6);
		Assert.False(protocol.exists(stream));
		stream.write(bytes, 11);
		Assert.True(protocol.exists(stream));
		NDataPack pack = (NDataPack)protocol.next(stream);
		Assert.Equal(ChatIds.UPID_CLIENT_LOGIN, pack.type());
		Assert.Equal(3, pack.body().ReadInt());
		// Reading one pack leaves nothing behind, so next consumed exactly the pack's length.
		Assert.Equal(0u, stream.available());
	}
}
