// Stand-in of the Unity engine (the engine cannot run here): the built-in components and assets
// that the game's scripts use. Nothing is drawn or heard; each keeps the state that the scripts set.
namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5f;
        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AnimationClip : Object
    {
        public float length;
    }

    /// <summary>Remembers the state it was last told to play.</summary>
    public class Animator : Component
    {
        public string state;
        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { }
    }

    public class ParticleSystem : Component
    {
        public Color startColor;
        public void Play() { }
        public void Stop() { }
    }

    /// <summary>Moves its transform by its velocity each frame.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal void Move() => transform.position = transform.position + (Vector3)velocity * Time.deltaTime;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class CanvasScaler : Component
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize }
        public enum ScreenMatchMode { MatchWidthOrHeight }
        public ScaleMode uiScaleMode;
        public Vector2 referenceResolution;
        public ScreenMatchMode screenMatchMode;
        public float matchWidthOrHeight;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame, destroys what the scene holds and builds the scene that
        /// the host registered under that index.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}
