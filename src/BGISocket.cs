/// <summary>Receives a BGSocket's events on the main thread: the connection, and each chunk read.</summary>
public interface BGISocket
{
	void socketConnected();
	void socketConnectFail();
	void scoketDiconnected();
	void receiveData(byte[] receiveData);
}

public delegate void SocketEventHandler();
