/*
 * Makes an object eatable: CanEatIt gates by size level, and EatObjectActions runs once per life,
 * firing OnEat, hiding or recycling parentToDeactivate, emitting dust and disabling the collider.
 * ResetStateFromPool undoes this for reuse, using the collider and art scale Awake cached.
 */
using Assets.com.DalteNo.snakeIO.managers;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.packs.ioPack.eat
{
    public class IOEatableObject : MonoBehaviour
    {
  
    /// <summary>
    /// Set in OnEnable, so it tracks the most recently enabled eatable.
    /// </summary>
    public static IOEatableObject lastEnabled;

    [Tooltip("Depricated in SnakeIO - not used")]
    public int collectionParticlesEmittionCount = 10;
    public int requiredSizeLevel;
    public long points;
    public UnityEvent OnEat;
    public bool autoDeactivateOnEat;
    public bool recyclable;
    public bool emitParticlesOnEaten;
    public Transform parentToDeactivate;
    [Tooltip("artTransform posititon will reset to 0,0,0 when calling ResetStateFromPool()")]
    public Transform artTransform;

    [Header("refs")]
    public bool autoRefs=true;
    public Collider colliderMine;

    [Header("public for debug")]
    public bool isEaten;
    /// <summary>
    /// Captured once in Awake; IOEater shrinks the art to zero when eating, so the reset needs this
    /// to restore its size.
    /// </summary>
    private Vector3 artTransformLocalScalAwake;

    private void Awake()
    {
        if(autoRefs)
        colliderMine = GetComponent<Collider>();

        if(artTransform!=null)
        {
            artTransformLocalScalAwake = artTransform.localScale;
        }
    }

    private void OnEnable()
    {
        lastEnabled = this;
    }

    public bool CanEatIt(int PlayerSizeLevel)
    {
        // Equal levels count: with required level 2, player level 2 returns true and level 1
        // returns false.
        if (PlayerSizeLevel >= requiredSizeLevel)
            return true;
        else
            return false;
    }

    [EditorButton]
    public void EatObjectActions()
    {
        // isEaten makes repeat calls no-ops until ResetStateFromPool clears it.
        if (isEaten)
            return;

        isEaten = true;
        // OnEat listeners run before the parent is deactivated or recycled.
        OnEat.Invoke();
        if(autoDeactivateOnEat)
        {
                if(recyclable)
                {
                    this.parentToDeactivate.gameObject.Recycle();
                }
                else
                {
                    this.parentToDeactivate.gameObject.SetActive(false);
                }
        }

        if(emitParticlesOnEaten)
        {
                ManagersRefs.instance.vFXParticlesManager.dustParticles_SnakeIO.EmitFromPool(transform.position);
        }

            colliderMine.enabled = false;
        }

        [EditorButton]
        private void EditorGetTransformAsParentIfNull()
        {
            if (parentToDeactivate == null)
            {
                parentToDeactivate = this.transform;
            }
        }

        public void ResetStateFromPool()
        {
            isEaten = false;
            colliderMine.enabled = true;
            // The parent is only reactivated when eating would have deactivated it.
            if(autoDeactivateOnEat)
            {
                parentToDeactivate.gameObject.SetActive(true);
            }

            if(artTransform!=null)
            {
                artTransform.localScale = artTransformLocalScalAwake;
                // Also undoes the move toward the eater made by IOEater's tween.
                artTransform.localPosition = Vector3.zero;
            }

        }

        /// <summary>
        /// Hides the object like eating does, but fires no event, emits no particles and leaves
        /// isEaten unchanged.
        /// </summary>
        public void DisableObject()
        {
            colliderMine.enabled = false;
            if (recyclable)
            {
                this.parentToDeactivate.gameObject.Recycle();
            }
            else
            {
                this.parentToDeactivate.gameObject.SetActive(false);
            }
        }

        private void OnValidate()
        {
            // In the editor, fills an empty parentToDeactivate with this object's own transform.
            EditorGetTransformAsParentIfNull();
        }
    }
}
