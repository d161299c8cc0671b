/*
 * Tells a newly joined client which players are already dead so it can hide them. Whenever someone
 * connects, each client whose local player object is inactive broadcasts that player's view ID.
 * Receivers then deactivate the Player-tagged object with that ID.
 */
using UnityEngine;
using TanksMP;

public class DeadManager : Photon.PunBehaviour {

    [PunRPC]
    void RpcPlayerAlreadyDead(int _DeadplayerViewID)
    {

        Debug.Log(_DeadplayerViewID);
        // Clients that own this manager's PhotonView skip the hiding step.
        if (photonView.isMine)
            return;
        Debug.Log(_DeadplayerViewID + " 은 이미 죽어있어");
        // FindGameObjectsWithTag only returns active objects, and the loop stops at the first view
        // ID match.
        GameObject[] arr = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < arr.Length; i++)
        {
            Debug.Log(arr[i].GetComponent<Player>().GetView().viewID );
            if (arr[i].GetComponent<Player>().GetView().viewID == _DeadplayerViewID)
            {
                arr[i].SetActive(false);
                break;
            }

        }
    }

    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        if (GameManager.GetInstance() != null)
        {
            if (GameManager.GetInstance().localPlayer != null)
            {
                if (!GameManager.GetInstance().localPlayer.gameObject.activeInHierarchy)
                {
                    photonView.RPC("RpcPlayerAlreadyDead", PhotonTargets.AllViaServer, GameManager.GetInstance().localPlayer.GetView().viewID);
                }
            }

        }



    }



}
