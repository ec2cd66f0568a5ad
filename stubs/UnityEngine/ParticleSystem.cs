// Stand-in for Unity's engine (UnityEngine): a particle system whose stop action is Callback; no particles are drawn.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        /// <summary>Stops, and sends OnParticleSystemStopped to the scripts on its GameObject.</summary>
        public void Stop()
        {
            isPlaying = false;
            foreach (var script in GetComponents<MonoBehaviour>()) Engine.Send(script, "OnParticleSystemStopped");
        }
    }
}
