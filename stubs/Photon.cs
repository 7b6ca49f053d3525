// Stand-in for Photon networking (PUN): no server here, so it is offline, in no room unless the host gives one.
public class Room
{
}

public static class PhotonNetwork
{
	public static Room room;
	public static int countOfPlayers;

	public static void LeaveRoom()
	{
		room = null;
	}

	public static int GetPing()
	{
		return 0;
	}
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
	}
}
