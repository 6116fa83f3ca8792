/*
 * Alternates an Image between two sprites on a repeating timer, one swap every durationSeconds.
 * When useScaleUpDown is set, it tells a ScaleUpDown to grow on the swap to sprite2 and to shrink
 * on the swap back. StartAnimation replaces any running timer, so repeated starts don't stack, and
 * StopAnimation cancels it. With autoStart set, Start begins the animation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.com.cyborgAssets.tweens
{
    /// <summary>
    /// For whatsapp like online images
    /// for tutorial like hand gesture
    /// </summary>
    public class Flip2ImagesAnimation : MonoBehaviour
    {
        [Tooltip("duration of each image")]
        public float durationSeconds = 0.1f;

        public bool useScaleUpDown;//if true then when the image is flipped the upscaling happens
        /// <summary>
        /// Must be assigned whenever useScaleUpDown is true; FlipImage calls it on every swap.
        /// </summary>
        public ScaleUpDown scaleUpDown;
        public bool autoStart;
        public Image image;
        public Sprite sprite1;
        public Sprite sprite2;

        private Timer timer;

        void Start()
        {
            if(autoStart)
            {
                StartAnimation();
            }
        }

        [EditorButton]
        public void StartAnimation()
        {
            if(timer != null)
            {
                timer.Cancel();
            }

            // Example: with durationSeconds at 0.1, the sprite changes ten times a second.
            timer = Timer.Register(durationSeconds, ()=>{FlipImage();}, null, true, true, this);
        }

        [EditorButton]
        public void StopAnimation()
        {
            if(timer != null)
            {
                timer.Cancel();
            }
        }

        [EditorButton]
        public void FlipImage()
        {
            // Any sprite other than sprite1, including null or a third sprite, counts as the
            // second state and switches to sprite1.
            if (image.sprite == sprite1)
            {
                image.sprite = sprite2;

                if (useScaleUpDown)
                {
                    scaleUpDown.SetScaleAnimationDirection(true);
                }
            }
            else
            {
                image.sprite = sprite1;

                if (useScaleUpDown)
                {
                    scaleUpDown.SetScaleAnimationDirection(false);
                }
            }
        }
    }
}
