// A stand-in for the Unity engine: plain holders for what draws (sprites, textures, renderers, camera, canvas, colliders, animators, particles) and WWW for local files.
using System;
using System.IO;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        /// <summary>A sprite named after what it shows; the host gives scene sprites their names.</summary>
        public Sprite(string name) { this.name = name; }
        /// <summary>
        /// Unlike Unity, which cuts the sprite from the texture, this ignores rect, pivot and
        /// pixelsPerUnit and keeps only the texture's name.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) =>
            new Sprite(texture?.name ?? "");
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>The first live, active and enabled camera tagged MainCamera, else the first such camera.</summary>
        public static Camera main
        {
            // Unity gives null when no enabled camera is tagged MainCamera; this stub falls back
            // to the first enabled camera it meets.
            get
            {
                Camera first = null;
                foreach (var o in Engine.FindAll(typeof(Camera)))
                {
                    var c = (Camera)o;
                    if (!c.enabled) continue;
                    if (c.gameObject.CompareTag("MainCamera")) return c;
                    first ??= c;
                }
                return first;
            }
        }
        /// <summary>Screen pixels to world for an orthographic camera looking along +z (z is the distance from the camera).</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Always maps as an orthographic camera and ignores the camera's rotation and
            // projection, which Unity applies.
            float aspect = (float)Screen.width / Screen.height;
            var cam = transform.position;
            float x = (p.x / Screen.width * 2 - 1) * orthographicSize * aspect;
            float y = (p.y / Screen.height * 2 - 1) * orthographicSize;
            return new Vector3(cam.x + x, cam.y + y, cam.z + p.z);
        }
    }

    public class Canvas : Behaviour { public Camera worldCamera; }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
    public class BoxCollider : Component { public bool enabled = true; }

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController(string name) { this.name = name; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>
        /// Does nothing, unlike Unity, which plays the named state.
        /// </summary>
        public void Play(string stateName) { }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        /// <summary>
        /// Emits nothing, unlike Unity.
        /// </summary>
        public void Emit(int count) { }
    }

    /// <summary>Loads a local "file:///" path at once: images as Texture2D sized from the file header, sounds as AudioClip.</summary>
    public class WWW : YieldInstruction
    {
        readonly string path;
        public WWW(string url)
        {
            path = url.StartsWith("file:///") ? url.Substring(8) : url;
            if (!path.StartsWith("/") && url.StartsWith("file:///") && !File.Exists(path)) path = "/" + path;
        }

        public Texture2D texture
        {
            get
            {
                // Unlike Unity, which decodes the pixels, this reads only the size from a PNG or
                // JPEG header, else 0 by 0.
                var (w, h) = ImageSize(path);
                return new Texture2D(w, h) { name = Path.GetFileNameWithoutExtension(path) };
            }
        }

        public string error => File.Exists(path) ? null : "Couldn't open file " + path;
        public AudioClip GetAudioClip() => AudioClip.Create(Path.GetFileNameWithoutExtension(path), SoundLength(path));

        static (int, int) ImageSize(string p)
        {
            try
            {
                var b = File.ReadAllBytes(p);
                if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                    return (BE(b, 16), BE(b, 20));
                if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
                {
                    int i = 2;
                    while (i + 9 < b.Length)
                    {
                        if (b[i] != 0xFF) { i++; continue; }
                        int marker = b[i + 1];
                        int len = (b[i + 2] << 8) | b[i + 3];
                        if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                            return ((b[i + 7] << 8) | b[i + 8], (b[i + 5] << 8) | b[i + 6]);
                        i += 2 + len;
                    }
                }
            }
            catch (Exception) { }
            return (0, 0);
        }
        static int BE(byte[] b, int i) => (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];

        // Ogg Vorbis: last page's granule position / sample rate; WAV: data size / byte rate; else 1 s.
        static float SoundLength(string p)
        {
            try
            {
                var b = File.ReadAllBytes(p);
                if (b.Length > 44 && b[0] == 'R' && b[1] == 'I' && b[2] == 'F' && b[3] == 'F')
                {
                    int byteRate = BitConverter.ToInt32(b, 28);
                    for (int i = 12; i + 8 <= b.Length;)
                    {
                        int size = BitConverter.ToInt32(b, i + 4);
                        if (b[i] == 'd' && b[i + 1] == 'a' && b[i + 2] == 't' && b[i + 3] == 'a') return byteRate > 0 ? (float)size / byteRate : 1f;
                        i += 8 + size + (size & 1);
                    }
                }
                if (b.Length > 40 && b[0] == 'O' && b[1] == 'g' && b[2] == 'g' && b[3] == 'S' && b[29] == 'v')
                {
                    int rate = BitConverter.ToInt32(b, 40);
                    for (int i = b.Length - 14; i >= 0; i--)
                        if (b[i] == 'O' && b[i + 1] == 'g' && b[i + 2] == 'g' && b[i + 3] == 'S')
                            return rate > 0 ? BitConverter.ToInt64(b, i + 6) / (float)rate : 1f;
                }
            }
            catch (Exception) { }
            return 1f;
        }
    }
}
