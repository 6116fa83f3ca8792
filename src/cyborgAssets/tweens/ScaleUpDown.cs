/*
 * Pulses the transform's local scale every frame between minScale and maxScale. It lerps toward
 * the current target and reverses direction once the squared magnitude comes within threshold of
 * the target's. With counting on, each return to the minimum is one cycle; after deactivationCount
 * cycles the component disables itself and restores the scale saved in Awake. It can also swap an
 * Image between a tap sprite and a normal sprite by scale. Other code starts it with
 * ResetScaleAndStartAnimation or steers it with SetScaleAnimationDirection.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.com.cyborgAssets.tweens
{
    public class ScaleUpDown : MonoBehaviour
    {
        public bool startDisabled;

        public string help = "if min scale is 1, make this 1.1";

        public Vector3 minScale;
        public Vector3 maxScale;

        [Header("Public for debug")]
        [SerializeField]
        private Vector3 defaultScale;

        /// <summary>
        /// This is the per-second rate given to Lerp. At 5 and 60 fps, each frame covers about 8%
        /// of the remaining distance. Lerp clamps its factor at 1, so a frame longer than 0.2 s
        /// snaps straight to the target.
        /// </summary>
        public float smoothing = 5f;
        /// <summary>
        /// This is a margin on squared magnitudes, not on lengths. Because a lerp only approaches
        /// its target, this margin is what lets the direction reverse.
        /// </summary>
        public float threshold = 0.4f;
        
        bool isIncreasing = true;

        public bool tapFingerAnimation;
        /// <summary>
        /// Compared by squared magnitude: below it the tap sprite shows. The default of Vector3.one
        /// has a squared magnitude of 3.
        /// </summary>
        public Vector3 tapSpriteScaleActivationThreshold = Vector3.one;
        public Image image;
        public Sprite normalSprite;
        public Sprite tapSprite;

        public bool isCountEnabled;
        public int deactivationCount = 3;
        /// <summary>
        /// Cycles completed since the last deactivation; it is reset only when it reaches
        /// deactivationCount.
        /// </summary>
        private int _count;

        // Use this for initialization
        void Awake()
        {
            defaultScale = transform.localScale;
        }
        /// <summary>
        /// Runs after Awake, so defaultScale is already saved. With startDisabled set, Update stays
        /// off until ResetScaleAndStartAnimation enables it.
        /// </summary>
        void Start()
        {
            if (startDisabled)
            {
                enabled = false;
            }
            else
            {
                enabled = true;
            }
        }

        // Update is called once per frame
        void Update()
        {
            Vector3 scale = transform.localScale;

            if (isIncreasing)
            {
                scale = Vector3.Lerp(scale, maxScale, smoothing * Time.deltaTime);

                // Example: with maxScale (1.1, 1.1, 1), the squared magnitude is 3.42, so the
                // direction reverses once the scale's squared magnitude reaches 3.02.
                if (scale.sqrMagnitude + threshold >= maxScale.sqrMagnitude)
                    isIncreasing = false;
            }
            else
            {
                scale = Vector3.Lerp(scale, minScale, smoothing * Time.deltaTime);

                // Example: with minScale (1, 1, 1) and threshold 0.4, the direction reverses once
                // the squared magnitude drops to 3.4 or below.
                if (scale.sqrMagnitude - threshold <= minScale.sqrMagnitude)
                {
                    isIncreasing = true;

                    if (isCountEnabled)
                    {
                        // With deactivationCount at 3, the third return to the minimum stops the
                        // animation.
                        _count = _count + 1;

                        if (_count >= deactivationCount)
                        {
                            _count = 0;
                            enabled = false;
                            ResetScale();
                            // Returns before the write below, so the restored default scale stays
                            // instead of the lerped value.
                            return;
                        }
                    }
                }
            }

           // image, tapSprite and normalSprite must be assigned whenever this is true.
           if (tapFingerAnimation)
            {
                if(scale.sqrMagnitude < tapSpriteScaleActivationThreshold.sqrMagnitude)
                {
                    if(image.sprite != tapSprite)
                    {
                        image.sprite = tapSprite;
                    }
                }
                else
                {
                    if (image.sprite != normalSprite)
                    {
                        image.sprite = normalSprite;
                    }
                }
            }

            transform.localScale = scale;
        }

        public void ResetScaleAndStartAnimation()
        {
            // Reuses the deactivationCount already stored, whether from the Inspector or from an
            // earlier call.
            ResetScaleAndStartAnimation(deactivationCount);
        }

        /// <summary>
        /// Call this to start the animation
        /// </summary>
        /// <param name="_deactivationCount"></param>
        public void ResetScaleAndStartAnimation(int _deactivationCount)
        {
            // Also changes the count used by later parameterless calls. _count is not cleared
            // here, so cycles left over from an interrupted run still count.
            deactivationCount = _deactivationCount;

            // Only the scale is reset; the direction stays whatever it was when the animation
            // stopped.
            ResetScale();

            enabled = true;
        }

        public void SetScaleAnimationDirection(bool _isIncreasing)//true for increasing the scale
        {
            isIncreasing = _isIncreasing;
        }

        public void ResetScale()
        {
            transform.localScale = defaultScale;
        }
    }
}
