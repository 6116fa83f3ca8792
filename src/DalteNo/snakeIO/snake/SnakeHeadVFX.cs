/*
 * Opens and closes a snake's head by rotating snakeHeadRotationParent through VFXManager. It turns
 * to -60 when an eatable object enters range and back to 0 when one is handled for closing.
 * isHeadOpen keeps each call from repeating the current state. A call made while DOTween still
 * reports a tween on the parent is dropped without changing the flag, so a close arriving
 * mid-opening is lost. Only the IOEatableObject tag passes either check.
 */
using Assets.com.DalteNo.boxHit.vfx;
using DG.Tweening;
using System.Diagnostics;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snake
{
    #region SnakeHeadVFX

    public class SnakeHeadVFX : MonoBehaviour
    {
        public Transform snakeHeadRotationParent;

        bool isHeadOpen;

        #region Support methods

        [EditorButton]
        public void OpenSnakeHead(Collider other)
        {
            if (isHeadOpen == true)
            {
                return;
            }

            if (ShouldOpenHeadFor(other.tag) == false)
            {
                return;
            }

            if (DOTween.IsTweening(snakeHeadRotationParent))
            {
                return;
            }

            // UnityEngine.Debug is spelled out because System.Diagnostics is also imported, and
            // its Debug would make the plain name ambiguous.
            UnityEngine.Debug.Log("************opening snake head for tag = " + other.tag + " ---name = " + other.gameObject.name);

            VFXManager.instance.Rotate_SnakeIO(snakeHeadRotationParent, -60);

            isHeadOpen = true;

        }

        [EditorButton]
        public void CloseSnakeHead(Collider other)
        {
            if (isHeadOpen == false)
            {
                return;
            }

            if (ShouldCloseHeadFor(other.tag) == false)
            {
                return;
            }

            if (DOTween.IsTweening(snakeHeadRotationParent))
            {
                return;
            }

            UnityEngine.Debug.Log("Closing snake head for tag = " + other.tag + " ---name = " + other.gameObject.name);

            VFXManager.instance.Rotate_SnakeIO(snakeHeadRotationParent, 0);

            isHeadOpen = false;
        }

        /// <summary>
        /// Lets a collision callback close the head using the other collider.
        /// </summary>
        [EditorButton]
        public void CloseSnakeHead(Collision col)
        {
            CloseSnakeHead(col.collider);
        }

        public bool ShouldOpenHeadFor(string objectTag)
        {
            if (objectTag == "IOEatableObject")
            {
                return true;
            }

            return false;
        }

        public bool ShouldCloseHeadFor(string objectTag)
        {
            if (objectTag == "IOEatableObject")
            {
                return true;
            }

            return false;
        }

        #endregion

    }

    #endregion
}
