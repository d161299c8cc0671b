/*
 * On the master client, schedules up to eleven random unique-weapon drops, the first about 80 s
 * after start and then roughly one every 60 s. Each drop is an RPC that makes every client
 * instantiate the chosen prefab locally and show a 3-second notice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpawnUnique : Photon.PunBehaviour {
    private Text spawnText;
    private Image spawnImage;

    private float spawnTime;
    private float elapsedTime;
    private int turn;
    private bool flag;

    protected void Awake()
    {
        spawnTime = 60.0f;
        elapsedTime = 0.0f;
        turn = 0;
    }
    [PunRPC]
    void RpcSpawnObject(string _spawnWeaponName)
    {
        // The name sent is the prefab's object name and is looked up in ItemInfo's unique table,
        // so each unique prefab's name must equal its key there.
        Instantiate(ItemInfo.GetUniqueItem(_spawnWeaponName), new Vector3(-60, 1, 21), Quaternion.identity);

        if(spawnText == null)
            spawnText = GameObject.Find("SpawnText").GetComponent<Text>();
        spawnText.text = _spawnWeaponName + " is Spawned.";

        if (spawnImage == null)
            spawnImage = GameObject.Find("SpawnImage").GetComponent<Image>();
        Color c = spawnImage.color;
        c.a = 1.0f;
        spawnImage.color = c;

        Invoke("DisablespawnImage", 3.0f);
        Invoke("DisableText", 3.0f);
    }

    private void DisablespawnImage()
    {
        Color c = spawnImage.color;
        c.a = 0.0f;
        spawnImage.color = c;
    }

    private void DisableText()
    {
        spawnText.text = string.Empty;
    }

    void Update()
    {
        if (!PhotonNetwork.isMasterClient)
        {
            return;
        }

        // turn runs from 1 to 11. The check still reads 10 before the last increment, so eleven
        // coroutines start in all.
        if (turn > 10)
            return;

        elapsedTime += Time.deltaTime;

        if (elapsedTime > spawnTime)
        {
            flag = false;
            elapsedTime = 0.0f;
        }


        if (flag == false)
        {
            turn++;
            StartCoroutine(SpawnObject());
            flag = true;
        }
    }
    private IEnumerator SpawnObject()
    {
        // Each drop waits 80 s after its turn starts, so drops land about 80, 140, 200 … s after
        // the first master Update.
        yield return new WaitForSeconds(80.0f);
        GameObject spawnobj = ItemInfo.GetUniqueItemRendom();
            
        photonView.RPC("RpcSpawnObject", PhotonTargets.All, spawnobj.name);
    }

}
