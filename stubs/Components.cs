// Stand-in for Unity's components and resources (UnityEngine): sprites, sound, 2D bodies and
// colliders, text assets, Resources.Load. Not Unity; only what the scripts call.
using System;
using System.IO;

namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // Playing prints a line naming the clip; isPlaying holds for the clip's length.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float playingUntil = -1, level = 1;

        // Kept between 0 and 1, as in Unity.
        public float volume
        {
            get => level;
            set => level = Math.Clamp(value, 0, 1);
        }

        public bool isPlaying => Time.time < playingUntil;
        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip sound)
        {
            Console.WriteLine("sound: " + gameObject.name + " plays " + (sound?.name ?? "nothing"));
            if (sound != null) playingUntil = Math.Max(playingUntil, Time.time + sound.length);
        }
    }

    public class Rigidbody2D : Component
    {
        public bool simulated = true;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    // An axis-aligned box of its size around its object's position; touching counts.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;

        internal bool Touches(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) <= (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) <= (size.y + other.size.y) / 2;
        }
    }

    public class Collision2D
    {
        public readonly GameObject gameObject;
        public Transform transform => gameObject.transform;
        internal Collision2D(GameObject other) => gameObject = other;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    // Reads Resources/<path>.wav as an AudioClip and Resources/<path>.txt as a TextAsset, beside
    // the program; null where there is none.
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".wav"))
            {
                byte[] wav = File.ReadAllBytes(file + ".wav");
                return new AudioClip { name = name, length = BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28) };
            }
            if (File.Exists(file + ".txt")) return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
            return null;
        }
    }
}
