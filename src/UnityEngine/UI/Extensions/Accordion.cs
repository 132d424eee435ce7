/*
 * Holds the settings for an accordion group: whether changes apply instantly or tweened, and how
 * long a tween lasts.
 */
namespace UnityEngine.UI.Extensions {
    [RequireComponent(typeof(VerticalLayoutGroup),typeof(ContentSizeFitter),typeof(ToggleGroup))]
    [AddComponentMenu("UI/Extensions/Accordion/Accordion Group")]
    public class Accordion : MonoBehaviour {
        public enum Transition {
            Instant,
            Tween
        }

        /// <summary>
        /// Serialized for the Inspector; the transition property below exposes it to code.
        /// </summary>
        [SerializeField] private Transition m_Transition = Transition.Instant;

        /// <summary>
        /// Defaults to 0.3.
        /// </summary>
        [SerializeField]
        private float m_TransitionDuration = 0.3f;

        public Transition transition {
            get { return m_Transition; }
            set { m_Transition = value; }
        }

        public float transitionDuration {
            get { return m_TransitionDuration; }
            set { m_TransitionDuration = value; }
        }
    }
}
