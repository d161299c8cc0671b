/*
 * The master client sends a 1-gold RPC to every client about once per second, and each client adds
 * it to its own InventoryBase.
 */
using UnityEngine;

public class GoldIncreaser : Photon.PunBehaviour
{

    private float goldEncreaseTime;
    private float elapsedTime;
    private bool flag;



    protected void Awake() {
        goldEncreaseTime = 1.0f;
        elapsedTime = 0.0f;
    }
    protected void Start() {
        
    }
    
    protected void Update() {
        if (!PhotonNetwork.isMasterClient)
        {
            return;
        }
            

        elapsedTime += Time.deltaTime;

        if (elapsedTime > goldEncreaseTime)
        {
            flag = false;
            elapsedTime = 0.0f;
        }


        // flag starts false, so the first master Update broadcasts at once. After that, one
        // broadcast follows each time elapsedTime passes 1.0 s, for example about every 61 frames
        // at 60 fps.
        if (flag == false)
        {
            GoldIncreaseBroadCast();
            flag = true;
        }

    }

    private void GoldIncreaseBroadCast()
    {
        photonView.RPC("RpcGoldIncreaseBroadCast", PhotonTargets.AllViaServer, 1);
    }

    [PunRPC]
    void RpcGoldIncreaseBroadCast(int _gold)
    {
        if(InventoryBase.instance != null) 
            InventoryBase.instance.GoldIncrease(_gold);
    }


}
