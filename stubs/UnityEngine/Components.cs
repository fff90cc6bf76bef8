// Stand-in for Unity's rendering, audio, animation and canvas components: state only, nothing is drawn or heard.
namespace UnityEngine
{
    public partial class Renderer : Component
    {
        public string sortingLayerName { get; set; } = "Default";
    }

    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    /// <summary>Plays nothing; keeps what is playing. A PlayOneShot does not change isPlaying, as in Unity.</summary>
    public partial class AudioSource : Behaviour
    {
        private float m_Volume = 1f;
        private bool m_Playing;
        private bool m_Paused;

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool isPlaying
        {
            get { return m_Playing && !m_Paused; }
        }

        public void Play()
        {
            m_Playing = true;
            m_Paused = false;
        }

        public void Pause()
        {
            m_Paused = true;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
        }
    }

    public partial class ParticleSystem : Component
    {
        /// <summary>
        /// Does nothing here; in Unity, Play starts the particle system emitting.
        /// </summary>
        public void Play()
        {
        }

        /// <summary>
        /// Does nothing here; in Unity, Stop halts emission.
        /// </summary>
        public void Stop()
        {
        }
    }

    public partial class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
    }

    public partial class Cloth : Component
    {
        /// <summary>
        /// Does nothing here; Unity fades the cloth simulation in or out over the given time.
        /// </summary>
        public void SetEnabledFading(bool enabled, float interpolationTime = 0.5f)
        {
        }

        public void ClearTransformMotion()
        {
        }
    }

    public partial class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public partial class Canvas : Behaviour
    {
    }

    public partial class CanvasGroup : Behaviour
    {
        private float m_Alpha = 1f;

        /// <summary>Clamped to [0, 1], as in Unity.</summary>
        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}
