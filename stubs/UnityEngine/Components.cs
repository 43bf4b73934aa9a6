// A stand-in for the Unity engine: camera, renderer, audio and UI, plain: they keep their values,
// and a sound writes a line saying what would sound.
using System.Linq;

namespace UnityEngine
{
    /// <summary>The screen: one pixel is one world unit, and screen (0, 0) is the camera's x, y.</summary>
    public class Camera : Component
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + position;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(position), new Vector3(0, 0, 1));
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public float pitch = 1;

        public void PlayOneShot(AudioClip clip)
        {
            System.Console.WriteLine("AudioSource on " + gameObject.name + " plays " + clip?.name + " at pitch " + pitch.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }
}
