// Stand-in for the Unity engine, not the engine: sprites, sound, particles and the camera, plain:
// no pictures and no audio. A played clip prints its name.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material
    {
        public Color color = Color.white;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public bool flipX, flipY;
        public Material material = new Material();

        internal override void Cloned()
        {
            material = new Material { color = material.color };
        }
    }

    public class SpriteMask : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play and Stop only flip isPlaying here, and no particles appear, unlike Unity.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public static class AudioSource
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip) Console.WriteLine("play " + clip.name);
        }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        /// <summary>
        /// The old name is dropped here, while Unity uses it to load values saved under that name.
        /// </summary>
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text;
    }
}
