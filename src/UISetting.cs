/*
 * Sets a 1920 by 1080 fullscreen resolution when this component starts.
 */
using UnityEngine;

public class UISetting : MonoBehaviour
{
    void Start()
    {
        Screen.SetResolution(1920, 1080, true);
    }
}
