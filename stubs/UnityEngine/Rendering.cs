// A stand-in for the Unity engine: sprites, textures, text and sound assets, renderers, audio
// and 2D rigidbodies. No device and no renderer: they hold their values and do the plain work.
using System;

namespace UnityEngine
{
    /// <summary>A blank texture: the PNG's size only tells how many sprites it holds.</summary>
    public class Texture2D : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        private readonly string content;

        public TextAsset(string text)
        {
            content = text;
        }

        public string text
        {
            get { return content; }
        }
    }

    public class AudioClip : Object
    {
    }

    public enum SpriteMaskInteraction
    {
        None,
        VisibleInsideMask,
        VisibleOutsideMask
    }

    public class Renderer : Behaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public SpriteMaskInteraction maskInteraction;
    }

    public class SpriteMask : Renderer
    {
        public Sprite sprite;
    }

    /// <summary>In place of a speaker, prints one line with the clip's name when it starts.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("[sound] " + name + ": " + (clip == null ? "(no clip)" : clip.name));
        }
    }

    /// <summary>Velocity moves the transform in each physics step.</summary>
    public class Rigidbody2D : Behaviour
    {
        public Vector2 velocity;

        internal void Simulate(float dt)
        {
            if (velocity.x != 0 || velocity.y != 0)
                transform.position += (Vector3)(velocity * dt);
        }
    }
}
