/*
 * On Android, while Escape (the device back button) is held, this disconnects from Photon if
 * connected and then quits.
 */
using UnityEngine;

public class ExitGame : Photon.MonoBehaviour
{
	public void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKey(KeyCode.Escape))
			{
				if(PhotonNetwork.connected)
				{
					PhotonNetwork.Disconnect();
				}
				    
                Application.Quit();
			}
		}
	}
}
