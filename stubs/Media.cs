// Stand-in for the Unity engine, written from this project's calls: sound, sprites, renderers and
// the UI's images and sliders. Not Unity's code; nothing is drawn or heard, the host shows what
// these hold. Clips and sprites are named placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        // The clips that started, for the host to show; it empties the list.
        public static readonly List<AudioClip> started = new List<AudioClip>();
        public AudioClip clip;
        public float volume = 1f;
        public void Play() => started.Add(clip);
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public bool flipX;
        public Sprite sprite;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Transform rectTransform => transform;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.UIElements
{
    // Named by a using directive only.
    public class VisualElement { }
}
