// Stand-in for Photon PUN classic (not the real networking library): one room, this client its master,
// no server. An RPC runs at once on this client; the host decides which views are this client's.
using System;
using System.Reflection;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }

    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public class PhotonPlayer
{
    public int ID;
    public PhotonPlayer(int id) { ID = id; }
}

public class PhotonView : UnityEngine.MonoBehaviour
{
    public bool isMine { get; set; }
    public int viewID { get; set; }

    // Every [PunRPC] method of that name on this view's GameObject runs here, with the arguments given.
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        bool found = false;
        foreach (UnityEngine.MonoBehaviour mb in GetComponents<UnityEngine.MonoBehaviour>())
        {
            MethodInfo m = Host.Method(mb.GetType(), methodName, parameters.Length);
            if (m == null || m.GetCustomAttribute<PunRPC>() == null) continue;
            found = true;
            try { m.Invoke(mb, parameters); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
        if (!found) Debug.Log("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC] attribute.");
    }
}

public static class PhotonNetwork
{
    public static bool isMasterClient = true;
    public static bool connected = true;

    public static void Disconnect() { connected = false; }

    // Another player joined the room: every PunBehaviour in the scene is told.
    public static void AnnouncePlayerConnected(PhotonPlayer player)
    {
        foreach (Photon.PunBehaviour b in UnityEngine.Object.FindObjectsOfType<Photon.PunBehaviour>()) b.OnPhotonPlayerConnected(player);
    }
}
