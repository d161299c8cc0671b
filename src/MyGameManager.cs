/*
 * Keeps a static registry of players keyed by "Player" plus a network ID, and raises IsGameStart
 * once three players have registered.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyGameManager : MonoBehaviour {

    private static int playerCnt = 0;
    public static bool IsGameStart = false;

    private const string PLAYER_ID_PREFIX = "Player";

    private static Dictionary<string, MyPlayer> players = new Dictionary<string, MyPlayer>();

    void Start()
    {
        
    }

   

    public static void RegisterPlayer(string _netID, MyPlayer _Player)
    {
        // For example, netID "3" becomes "Player3", which also renames the object. A repeated ID
        // makes Add throw before the count rises.
        string _playerID = PLAYER_ID_PREFIX + _netID;
        players.Add(_playerID, _Player);
        _Player.transform.name = _playerID;
        playerCnt++;

        if (playerCnt > 2)
        {
            IsGameStart = true;
        }
            
    }

    public static void UnRegisterPlayer(string _playerID)
    {
        // Takes the full prefixed ID, not the network ID. IsGameStart stays true even if the count
        // drops.
        if (players.Remove(_playerID))
            playerCnt--;
    }

    public static MyPlayer GetPlayer(string _playerID)
    {
        return players[_playerID];
    }

}
