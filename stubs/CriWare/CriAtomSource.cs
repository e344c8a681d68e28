// Stand-in for CriWare's CriAtomSource (ADX2 sound). No sound is played: Play and Stop write the cue
// to the console.
using UnityEngine;

namespace CriWare
{
    public class CriAtomSource : Behaviour
    {
        [SerializeField] string m_cueName = "";
        [SerializeField] float m_volume = 1;

        public string cueName
        {
            get => m_cueName;
            set => m_cueName = value;
        }

        public float volume
        {
            get => m_volume;
            set => m_volume = value;
        }

        public void Play() => System.Console.WriteLine($"{name}: play cue {cueName} (volume {volume})");

        public void Stop() => System.Console.WriteLine($"{name}: stop cue {cueName}");
    }
}
