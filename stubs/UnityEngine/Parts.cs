// Stand-in for the Unity engine's components and assets (not the engine): art is a named blank,
// and what nothing can show here (sounds, particles) goes to Debug.Log.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color Lerp(Color x, Color y, float t)
        {
            t = System.Math.Clamp(t, 0, 1);
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Collision { }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field here, so reading it gives the assigned Material itself; Unity's
        /// Renderer.material getter returns a copy owned by the renderer.
        /// </summary>
        public Material material;
    }

    public class AudioSource : Component
    {
        public float pitch = 1;
        public void PlayOneShot(AudioClip clip) => Debug.Log("Sound " + clip);
    }

    public class ParticleSystem : Component
    {
        public void Emit(int count) => Debug.Log(name + " emits " + count);
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Component, IEnumerable
    {
        public readonly List<AnimationState> states = new List<AnimationState>();
        public IEnumerator GetEnumerator() => states.GetEnumerator();
    }
}
