// A small stand-in for the TanksMP asset's AudioManager class, not the real one.
using System;
using UnityEngine;

namespace TanksMP
{
    /// <summary>
    /// There is no sound device, so each sound is one line on standard output.
    /// </summary>
    public static class AudioManager
    {
        public static void Play2D(AudioClip clip)
        {
            Console.WriteLine("Sound: " + clip.name);
        }

        public static void Play3D(AudioClip clip, Vector3 position, float distance, float delay)
        {
            Console.WriteLine("Sound: " + clip.name + " at " + position + " distance " + distance);
        }
    }
}
