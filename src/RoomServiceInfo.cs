/// <summary>
/// Pairs an IP address with a port for reaching a room service.
/// </summary>
public class RoomServiceInfo {
	public string ipAddress;
	public int port = -1;
	
	public RoomServiceInfo(string inIPAddress, int inPort ){
		ipAddress = inIPAddress;
		port	  = inPort;
	}
}
