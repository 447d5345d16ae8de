/*
 * A component that stores a port and a NAT punch flag, and whose Awake only logs that the remote
 * server is disabled.
 */
using UnityEngine;

namespace FlyingWormConsole3
{
	/// <summary>
	/// Console Pro Remote Server
	/// </summary>
	public class ConsoleProRemoteServer : MonoBehaviour
	{
		public bool useNATPunch;

		public int port = 51000;

		public void Awake()
		{
			Debug.Log("Console Pro Remote Server is disabled in release mode, please use a Development build or define DEBUG to use it");
		}
	}
}
