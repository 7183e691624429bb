// Stand-in for Unity's built-in components (UnityEngine): plain state, plain physics, a printed line for sounds and animations.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;

        public void AddForce(Vector2 force) { velocity = velocity + force / mass * Time.fixedDeltaTime; }

        internal void Step()
        {
            velocity.y += -9.81f * gravityScale * Time.fixedDeltaTime;
            transform.localPosition = transform.localPosition + (Vector3)(velocity * Time.fixedDeltaTime);
        }
    }

    public class Collider2D : Component
    {
        public Vector2 offset;
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override void Added()
        {
            SpriteRenderer renderer = GetComponent<SpriteRenderer>();
            if (renderer != null && renderer.sprite != null)
                size = renderer.sprite.size;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Collision2D(GameObject gameObject) { this.gameObject = gameObject; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;

        /// <summary>The sprite's size times the object's scale in the world.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds { size = new Vector3(sprite.size.x * scale.x, sprite.size.y * scale.y, 0) };
            }
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Print(string.Format("{0}: play {1}", name, clip?.name));
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Engine.Print(string.Format("{0}: play once {1}", name, clip?.name));
        }
    }

    public class Animator : Component
    {
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetBool(string name, bool value)
        {
            Engine.Print(string.Format("{0}: animator {1} = {2}", this.name, name, value));
        }
    }

    /// <summary>Emits rate particles a second for duration seconds after Play; each lives lifetime seconds.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public float rate = 10f;
        public float lifetime = 0.5f;
        public float time { get; private set; }
        readonly List<float> ages = new List<float>();
        bool emitting;
        float toEmit;

        public int particleCount => ages.Count;

        public void Play()
        {
            emitting = true;
            time = 0f;
        }

        internal void Step(float deltaTime)
        {
            for (int i = ages.Count - 1; i >= 0; i--) {
                ages[i] += deltaTime;
                if (ages[i] >= lifetime)
                    ages.RemoveAt(i);
            }
            if (!emitting)
                return;
            time += deltaTime;
            for (toEmit += rate * deltaTime; toEmit >= 1f; toEmit -= 1f)
                ages.Add(0f);
            if (time >= duration) {
                time = duration;
                emitting = false;
            }
        }
    }

    public class Camera : Component
    {
        public Color backgroundColor;

        /// <summary>The first camera of the scene.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject root in Engine.roots)
                    if (root.GetComponent<Camera>() is Camera camera)
                        return camera;
                return null;
            }
        }
    }

    public class GUITexture : Component
    {
        public Rect pixelInset;
        public Texture texture;
        public Color color = Color.white;
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
        public Vector2 anchorMin;
        public Vector2 anchorMax;
    }
}
