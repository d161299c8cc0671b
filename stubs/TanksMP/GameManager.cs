// A small stand-in for the TanksMP asset's GameManager class, not the real one.
using UnityEngine;

namespace TanksMP
{
    /// <summary>
    /// Scene object that knows this client's player.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        private static GameManager instance;

        public Player localPlayer;

        void Awake()
        {
            instance = this;
        }

        public static GameManager GetInstance()
        {
            return instance;
        }
    }
}
