/*
 * Resolves contact between a snake and whatever it touched, switching on the other collider's tag.
 * Eatable objects are eaten when the size allows, awarding points and tweening their art into the
 * eater. Heads of strictly smaller snakes are eaten whole. Touching a body part cuts the other
 * snake there or, if that snake is larger, gets this snake eaten. Points go through
 * IOPlayerData.AddPoints, so AI receivers get their scaler.
 */
using Assets.com.cyborgAssets.packs.ioPack.constants;
using Assets.com.DalteNo.snakeIO.constants;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.snake;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.packs.ioPack.eat
{
    public class IOEater : MonoBehaviour
    {
    public SnakeRefsCore snakeRefsCore;
    public Assets.com.cyborgAssets.packs.ioPack.player.IOPlayerRefsCore iOPlayerRefsCore;
    public UnityEvent OnEatObject;
    public UnityEvent OnEatPlayer;

    [Header("Test")]
    public Collider testCollider;

    public void FakeOnTriggerEnter(Collider other)
    {
        // Read once, before any points are added, so size changes from this contact do not affect
        // the checks below.
        int myLevel = iOPlayerRefsCore.ioPlayerData.SizeLevel;

        switch (other.tag)
        {
            case IOTags.IOEatableObject:
                var eatable = other.GetComponent<IOEatableObject>();
                if (eatable.CanEatIt(myLevel))
                {
                    eatable.EatObjectActions();
                    long points = eatable.points;
                    iOPlayerRefsCore.ioPlayerData.AddPoints(points);
                    OnEatObject.Invoke();
                    eatable.colliderMine.enabled = false;
                        // Over 0.5 s the art moves to the eater and shrinks to zero, then the
                        // whole object is deactivated; ResetStateFromPool restores the art's scale
                        // and position on reuse.
                        eatable.artTransform.DOMove(transform.position, .5f);
                        eatable.artTransform.DOScale(Vector3.zero, .5f).OnComplete
                        (
                        ()=> 
                        {
                            eatable.gameObject.SetActive(false);
                        }
                        );

                     ManagersRefs.instance.vFXParticlesManager.dustParticles_SnakeIO.Emit(snakeRefsCore.snakeHeadModule.dustParticlesPoint.position);
                }
                break;
            case TagsSnakeIO.SnakeHeadPiece:
                var headModule = other.GetComponent<SnakeHeadModule>();
                string msg = "=detected head===";
                // Equal sizes only add to the log text; CanBeEaten also refuses them, so nothing
                // else happens.
                if (headModule.snakeRefsCore.ioPlayerData.SizeLevel == iOPlayerRefsCore.ioPlayerData.SizeLevel)
                {
                    msg += "Same size, nothing will happen";
                }
                if (headModule.snakeRefsCore.iOEatablePlayer.CanBeEaten(myLevel))
                {
                    msg += this.gameObject.name+" will eat " + headModule.gameObject.name;

                    headModule.snakeRefsCore.iOEatablePlayer.GetEatenActions();
                    long points = headModule.snakeRefsCore.iOEatablePlayer.points;
                    iOPlayerRefsCore.ioPlayerData.AddPoints(points);
                    OnEatPlayer.Invoke();

                }

                Debug.LogFormat(msg);
                break;
            case TagsSnakeIO.SnakeBodyPart:
                var part = other.GetComponent<SnakeBodyPart>();
                // Equal sizes are ignored entirely for body contacts.
                if (part.snakeRefsCore.ioPlayerData.SizeLevel != iOPlayerRefsCore.ioPlayerData.SizeLevel)
                {
                if (part.snakeRefsCore.iOEatablePlayer.CanBeEaten(myLevel))
                {
                        //here create energy fr that part fucking hell
                        part.snakeRefsCore.snakeSizeModule.CutAllPartsFromAndCreateEnergy(part.indexInArray);
                    // A hit on part 12 cuts that snake there and gives 12 points, before any AI
                    // scaling.
                    long points = part.indexInArray;//one point for each meter!
                    iOPlayerRefsCore.ioPlayerData.AddPoints(points);
                }
                else if (part.snakeRefsCore.iOEatablePlayer.isEaten == false)
                {
                   // The other snake is larger and not already eaten. This snake is then eaten,
                   // and its points go to the other snake.
                   iOPlayerRefsCore.ioEatablePlayer.GetEatenActions();
                        // Points are added to the other snake's data, so its AI scaler, not this
                        // one's, applies.
                        long points = iOPlayerRefsCore.ioEatablePlayer.points;
                    part.snakeRefsCore.ioPlayerData.AddPoints(points);
                    OnEatPlayer.Invoke();
                }
                }
                break;
        }

    }

    public void FakeOnCollisionEnter(Collision col)
    {
        // Collision contacts follow the same path as triggers, using the collider that was hit.
        FakeOnTriggerEnter(col.collider);
    }

        [EditorButton]
        private void TestHitTestCollider()
        {
            FakeOnTriggerEnter(testCollider);
        }
    }
}
