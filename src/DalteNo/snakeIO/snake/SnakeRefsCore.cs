/*
 * Collects references to one snake's modules, prefabs, skin parts and shared managers, so each
 * module reaches its siblings through this object instead of searching. It also records what
 * controls the snake. Awake finds the ManagersRefs by tag and, for a local player, registers this
 * snake there. The editor buttons switch both the player type and the controller's movement type,
 * keeping the two in step.
 */
using Assets.com.cyborgAssets.packs.ioPack.eat;
using Assets.com.cyborgAssets.packs.ioPack.player;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.scriptableObjects;
using Assets.com.DalteNo.snakeIO.snakeAI;
using Assets.com.DalteNo.snakeIO.snakeSkins;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snake
{
    /// <summary>
    /// What drives the snake; the modules branch on this for camera, arrow, skin and outline
    /// handling.
    /// </summary>
    public enum PlayerType
    {
        LocalPlayer, NetworkedPlayerNotMine, AI
    }

    public class SnakeRefsCore : MonoBehaviour
    {
        public PlayerType playerType;
        public SnakeRefsPlayer snakeRefsPlayer;

        public GameObject headPrefab;
        public GameObject bodyPrefab;

        public Assets.DalteNo.snakeIO.snake.SnakeModule snakeModule;

        public SnakeSizeModule snakeSizeModule;
        public SnakeSizeListSO snakeSizeListSO;

        public IOPlayerData ioPlayerData;
        public IOEater ioEater;
        public IOEatablePlayer iOEatablePlayer;

        public Transform openHeadTriggerTransform;


        public SnakeDestroyerModule SnakeDestroyerModule;
        public SnakeController snakeController;
        public SnakeAIModule snakeAIModule;
        public SnakeArrowController snakeArrowController;

        public SnakeSkinModule snakeSkinModule;

        [Header("Set by skin module")]
        public SnakeSkin_3DModelHeadRefs snakeSkin_3DModelHeadRefs;
        public ParticleSystem dustParticles;
        public com.cyborgAssets.particles.Utils.EmitParticlesCyborg dustParticles_emitter;



        public SnakeVFXModule snakeVFXModule;
        public SnakeTimelineModule timelineModule;
        public Transform timelinePoint;
        
        public SnakeKillModule snakeKillModule;
        public SnakeFlashBodyModule snakeFlashBodyModule;

        public SnakeEatingVFX snakeEatingVFX;


        public SnakeOutlineModule snakeOutlineModule;

        public SnakeModule_MoveHeadOnly snakeModule_MoveHeadOnly;


        public ManagersRefs managersRefs;

        public SnakeHeadModule snakeHeadModule;
        public SnakeHeadVFX snakeHeadVFX;




        public bool autoRefs = true;

        void Awake()
        {
            // Needs an object tagged ManagersRefs with a ManagersRefs component in the scene;
            // otherwise GetComponent on a null result throws.
            this.managersRefs = GameObject.FindGameObjectWithTag("ManagersRefs").GetComponent<ManagersRefs>();
            if (playerType == PlayerType.LocalPlayer)
            {
                // If more than one local player wakes up, the last one to run Awake is the one
                // registered.
                managersRefs.localPlayer = this;
            }
        }

        public bool IsLocalPlayer()
        {
            if(playerType == PlayerType.LocalPlayer)
            {
                return true;
            }

            return false;
        }


        public bool IsAI()
        {
            if (playerType == PlayerType.AI)
                return true;
            else 
                return false;
        }

        [EditorButton]
        public void MakeItAI()
        {
            playerType = PlayerType.AI;
            snakeController.movementType = SnakeController.MovementTypeEnum.AI;
        }


        [EditorButton]
        public void MakeItLocalPlayer()
        {
            playerType = PlayerType.LocalPlayer;
            snakeController.movementType = SnakeController.MovementTypeEnum.virtualJoystick;
        }
    }
}
