// Scene 1's snakes: the head and body prefabs, the skins' art prefabs, the snake rig (the root with
// SnakeRefsCore and every module it references), the local player, the AI snakes and the menu snake.
using Assets.com.cyborgAssets.callbacks.physics;
using Assets.com.cyborgAssets.ioGames.crown;
using Assets.com.cyborgAssets.packs.ioPack.player;
using Assets.com.cyborgAssets.finiteStateMachine.simpleFSM;
using Assets.com.DalteNo.snakeIO.constants;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.managers.menuSnake;
using Assets.com.DalteNo.snakeIO.snake;
using Assets.com.DalteNo.snakeIO.snakeAI;
using Assets.com.DalteNo.snakeIO.snakeSkins;
using UnityEngine;
using UnityEngine.StandIn;
using SnakeModule = Assets.DalteNo.snakeIO.snake.SnakeModule;

namespace Game.Run
{
    /// <summary>
    /// Builds the snakes in code: prefabs for the head, the body segments and the skin heads, and
    /// live rigs for the arena and menu snakes. BuildSnakes sets the build order. BuildSnake and
    /// BuildMenuSnake both go through Rig for the modules every snake shares, and Child hangs named
    /// empty transforms at local offsets.
    /// </summary>
    public static class SnakeRig
    {
        /// <summary>
        /// Handles to the menu snake's parts. BuildMenuSnake fills them, GameSceneParts.menuSnake
        /// keeps them, and JoinMenuSnakeManager later needs the three modules below.
        /// </summary>
        public sealed class MenuSnake
        {
            /// <summary>
            /// The MenuSnake object under the menu object. The three menu modules sit on it, and
            /// the rig sits on its child.
            /// </summary>
            public GameObject root;
            /// <summary>
            /// The SnakeRefsCore of the MenuSnakeRig child, built by Rig with its controller
            /// disabled.
            /// </summary>
            public SnakeRefsCore refs;
            public MenuSnakeSkinModule skinModule;
            public MenuSnakeAnimator animator;
            public MenuSnakeBlackBodyModule blackBodyModule;
        }

        /// <summary>Where the AI snakes start, facing (degrees around y).</summary>
        public static readonly (Vector3 position, float yaw)[] AISpawns =
        {
            (new Vector3(-25f, 0f, 25f), 90f),
            (new Vector3(25f, 0f, 25f), 180f),
            (new Vector3(25f, 0f, -25f), 270f),
            (new Vector3(-25f, 0f, -25f), 0f),
        };

        /// <summary>The head: its module, VFX, collision, rigidbody (solid, so that the walls stop it) and body
        /// part, the front and back colliders, and the points that its fields name.</summary>
        public static GameObject HeadPrefab()
        {
            // Everything here is created in code. The head's forward is its local +z, so each
            // child offset below with a positive z lies ahead of the snake.
            GameObject head = new GameObject("SnakeHead");
            head.tag = TagsSnakeIO.SnakeHeadPiece;
            head.layer = Layers.Snake;
            var module = head.AddComponent<SnakeHeadModule>();
            var vfx = head.AddComponent<SnakeHeadVFX>();
            var collision = head.AddComponent<SnakeHeadCollision>();
            // Gravity is off and isKinematic stays false, so the head is a dynamic body that
            // doesn't fall and that solid colliders such as walls can stop.
            module.rigidbodyMine = head.AddComponent<Rigidbody>();
            module.rigidbodyMine.useGravity = false;
            // This sphere is left as a non-trigger, so it is the head's solid contact, the one
            // that can raise the collision callback below. The child spheres are triggers.
            head.AddComponent<SphereCollider>();
            module.snakeBodyPart = head.AddComponent<SnakeBodyPart>();
            module.snakeHeadCollision = collision;
            // A two-way link: the module reaches the collision component, and the collision
            // component reaches back to the module.
            collision.snakeHeadModule = module;
            Transform t = head.transform;

            // A chain Model > RotationParent > SkinParent > DefaultSkin, all at the head's origin.
            // The VFX component holds RotationParent, so anything placed under SkinParent turns
            // with it.
            module.snakeHead3DModelTransform = Child(t, "Model", Vector3.zero);
            vfx.snakeHeadRotationParent = Child(module.snakeHead3DModelTransform, "RotationParent", Vector3.zero);
            module.skinParent = Child(vfx.snakeHeadRotationParent, "SkinParent", Vector3.zero);
            module.skinTransform = Child(module.skinParent, "DefaultSkin", Vector3.zero);
            module.skinTransform.gameObject.AddComponent<MeshFilter>();
            module.skinTransform.gameObject.AddComponent<MeshRenderer>();
            // StartScale hangs off Model directly, beside RotationParent, so turns of
            // RotationParent don't carry it.
            module.startScaleTransform = Child(module.snakeHead3DModelTransform, "StartScale", Vector3.zero);

            // The front trigger sits 0.4 ahead with radius 0.45, so it covers local z from -0.05
            // to 0.85. The back trigger below (-0.3, radius 0.4) covers -0.7 to 0.1. The two
            // overlap between -0.05 and 0.1.
            GameObject front = Child(t, "HeadFrontCollider", new Vector3(0f, 0f, 0.4f)).gameObject;
            front.tag = TagsSnakeIO.HeadFrontCollider;
            front.layer = Layers.Snake;
            var frontCollider = front.AddComponent<SphereCollider>();
            frontCollider.isTrigger = true;
            frontCollider.radius = 0.45f;
            // The module gets the front's behaviour component, while the collision component gets
            // the front's SphereCollider itself.
            module.snakeHeadFrontCollider = front.AddComponent<SnakeHeadFrontCollider>();
            collision.headFrontCollider = frontCollider;

            GameObject back = Child(t, "HeadBackCollider", new Vector3(0f, 0f, -0.3f)).gameObject;
            back.tag = TagsSnakeIO.HeadBackCollider;
            back.layer = Layers.Snake;
            var backCollider = back.AddComponent<SphereCollider>();
            backCollider.isTrigger = true;
            backCollider.radius = 0.4f;
            // Unlike the front, the back's collider is not handed to the collision component. Only
            // the module holds the back's component.
            module.snakeHeadBackCollider = back.AddComponent<SnakeHeadBackCollider>();

            // Marker points along local z: the front point is 0.8 ahead, dust 0.5 behind, energy
            // 0.5 ahead and the arrow point 2 ahead. As children, they move and turn with the
            // head.
            collision.frontHeadPoint = Child(t, "FrontHeadPoint", new Vector3(0f, 0f, 0.8f));
            module.dustParticlesPoint = Child(t, "DustPoint", new Vector3(0f, 0f, -0.5f));
            module.energyTweenToPoint = Child(t, "EnergyPoint", new Vector3(0f, 0f, 0.5f));
            module.arrowPoint = Child(t, "ArrowPoint", new Vector3(0f, 0f, 2f));
            // The crown sits 0.2 below the head's centre and its object is made inactive, so
            // CrownModuleCyborg stays dormant until something activates it.
            GameObject crown = Child(t, "Crown", new Vector3(0f, -0.2f, 0f)).gameObject;
            module.crownModuleCyborg = crown.AddComponent<CrownModuleCyborg>();
            crown.SetActive(false);

            // The AI's eyes: wall rays ([0] centre, [1] right, [2] left) and the capsules ahead of the head.
            module.aiWallRaycastOrigin = Child(t, "WallRayCenter", new Vector3(0f, 0.5f, 0.5f));
            // The side rays start 0.3 to either side, at the centre ray's height and depth, and
            // are turned 30 degrees outward to look ahead-right and ahead-left.
            Transform rayRight = Child(t, "WallRayRight", new Vector3(0.3f, 0.5f, 0.5f));
            rayRight.localRotation = Quaternion.Euler(0f, 30f, 0f);
            Transform rayLeft = Child(t, "WallRayLeft", new Vector3(-0.3f, 0.5f, 0.5f));
            rayLeft.localRotation = Quaternion.Euler(0f, -30f, 0f);
            // Index 0 is the same transform as aiWallRaycastOrigin, then right, then left. Code
            // that indexes this array depends on that order.
            module.aiWallRaycastOriginArray = new[] { module.aiWallRaycastOrigin, rayRight, rayLeft };
            // The centre capsule origin is 3.5 ahead. The side ones are 2.5 out and 3 ahead, each
            // turned 45 degrees outward.
            module.checkCapsuleOrigin = Child(t, "CapsuleOrigin", new Vector3(0f, 0f, 3.5f));
            module.checkCapsuleOriginRight = Child(t, "CapsuleOriginRight", new Vector3(2.5f, 0f, 3f));
            module.checkCapsuleOriginRight.localRotation = Quaternion.Euler(0f, 45f, 0f);
            module.checkCapsuleOriginLeft = Child(t, "CapsuleOriginLeft", new Vector3(-2.5f, 0f, 3f));
            module.checkCapsuleOriginLeft.localRotation = Quaternion.Euler(0f, -45f, 0f);

            // The head's contacts close the jaw.
            module.onTriggerEnterCallbackCyborg = head.AddComponent<OnTriggerEnterCallbackCyborg>();
            // Both a trigger entry and a solid collision on the head call CloseSnakeHead on the
            // same VFX component.
            module.onTriggerEnterCallbackCyborg.eventMine.AddPersistentListener(vfx.CloseSnakeHead);
            module.onCollisionCallback = head.AddComponent<OnCollisionEnterCallbackCyborg>();
            module.onCollisionCallback.eventMine.AddPersistentListener(vfx.CloseSnakeHead);
            // The finished hierarchy goes through Engine.MarkAsPrefab, and its return value is
            // what callers receive.
            return Engine.MarkAsPrefab(head);
        }

        /// <summary>A body segment: SnakeBodyPart on a collider tagged SnakeBodyPart, on the snake layer.</summary>
        public static GameObject BodyPrefab(string name)
        {
            GameObject body = new GameObject(name);
            body.tag = TagsSnakeIO.SnakeBodyPart;
            body.layer = Layers.Snake;
            // A trigger sphere of radius 0.5, so at unit scale a segment spans one world unit and
            // overlaps other colliders without a physical push.
            var collider = body.AddComponent<SphereCollider>();
            collider.isTrigger = true;
            collider.radius = 0.5f;
            // SnakeBodyPart sits on the root and references the renderer on the Mesh child, where
            // the visible mesh lives.
            var part = body.AddComponent<SnakeBodyPart>();
            Transform mesh = Child(body.transform, "Mesh", Vector3.zero);
            mesh.gameObject.AddComponent<MeshFilter>();
            part.bodyMeshRenderer = mesh.gameObject.AddComponent<MeshRenderer>();
            // The material is named after the segment. For example, Trailer.Skin("Truck") leads
            // here with "SnakeBodyTruck".
            part.bodyMeshRenderer.sharedMaterial = Art.BlankMaterial(name);
            return Engine.MarkAsPrefab(body);
        }

        /// <summary>A skin's head model, which the skin module puts under the head's skin parent.</summary>
        public static GameObject SkinHeadPrefab(string name)
        {
            GameObject head = new GameObject(name);
            head.AddComponent<MeshFilter>();
            var renderer = head.AddComponent<MeshRenderer>();
            renderer.sharedMaterial = Art.BlankMaterial(name);
            // The renderer is also handed to SnakeSkin_3DModelHeadRefs, so the skin's head
            // material is reachable through that component.
            head.AddComponent<SnakeSkin_3DModelHeadRefs>().headMeshRenderer = renderer;
            return Engine.MarkAsPrefab(head);
        }

        /// <summary>The local player comes last: it is then the snake whose Awake sets SnakeDestroyerModule.Instance.</summary>
        public static void BuildSnakes(GameSceneParts p)
        {
            // The menu snake comes first. It is stored so that JoinMenuSnakeManager can reach it
            // once the manager exists.
            p.menuSnake = BuildMenuSnake(p);
            for (int i = 0; i < AISpawns.Length; i++)
            {
                // One AI snake per AISpawns entry, named with the index plus one: AISnake1 to
                // AISnake4.
                BuildSnake(p, "AISnake" + (i + 1), PlayerType.AI, AISpawns[i].position, AISpawns[i].yaw);
            }
            // Timeline snakes are built only when Trailer.Enabled is set, and they come before the
            // player so that the player remains last.
            if (Trailer.Enabled) Trailer.BuildTimelineSnakes(p);
            // The player starts at the world origin with yaw 0, facing +z.
            BuildSnake(p, "PlayerSnake", PlayerType.LocalPlayer, Vector3.zero, 0f);
        }

        /// <summary>A snake of the arena (tagged Player): the root with SnakeRefsCore and its modules, the head
        /// point, the head trigger and, for the AI's use, the state machine with its three states.</summary>
        public static SnakeRefsCore BuildSnake(GameSceneParts p, string name, PlayerType type, Vector3 position, float yaw)
        {
            // A root with no parent. The Player tag marks arena snakes: Trailer.Build finds them
            // by this tag, and the untagged menu snake is left out.
            GameObject root = GameScene.Go(name, null);
            root.tag = TagsSnakeIO.Player;
            SnakeRefsCore refs = Rig(p, root, type, position, yaw);
            // Only LocalPlayer gets joystick movement. Every other type gets AI movement here,
            // including the trailer's snakes, which Trailer switches to Timeline afterwards.
            refs.snakeController.movementType = type == PlayerType.LocalPlayer
                ? SnakeController.MovementTypeEnum.virtualJoystick
                : SnakeController.MovementTypeEnum.AI;

            // Set on every arena snake. The menu rig, which is built by Rig alone, never gets this
            // line.
            refs.snakeSkinModule.localPlayerUniqueSkinEnabled = true;
            // The kill and VFX modules exist only on arena snakes. Rig gives the menu snake
            // neither.
            refs.snakeKillModule = root.AddComponent<SnakeKillModule>();
            refs.snakeKillModule.snakeRefsCore = refs;
            refs.snakeVFXModule = root.AddComponent<SnakeVFXModule>();
            refs.snakeVFXModule.snakeRefsCore = refs;

            // Only the local player gets the arrow. Its ArrowBody sits 1.5 along the arrow
            // object's local z.
            if (type == PlayerType.LocalPlayer)
            {
                GameObject arrow = GameScene.Go("Arrow", root.transform, position);
                refs.snakeArrowController = arrow.AddComponent<SnakeArrowController>();
                refs.snakeArrowController.snakeRefsCore = refs;
                refs.snakeArrowController.arrowBody = Child(arrow.transform, "ArrowBody", new Vector3(0f, 0f, 1.5f));
            }

            // Every arena snake, the local player included, gets the AI child with its three
            // states. The movementType set above is what differs between them.
            GameObject ai = GameScene.Go("AI", root.transform);
            SnakeAIModule aiModule = refs.snakeAIModule = ai.AddComponent<SnakeAIModule>();
            aiModule.snakeRefsCore = refs;
            aiModule.snakeAIRefs = ai.AddComponent<SnakeAIRefs>();
            aiModule.simpleStateMachineCyborg = ai.AddComponent<SimpleStateMachineCyborg>();
            aiModule.moveForwardState = ai.AddComponent<MoveForwardState>();
            aiModule.moveForwardState.snakeAIModule = aiModule;
            aiModule.wanderState = ai.AddComponent<WanderState>();
            aiModule.wanderState.snakeAIModule = aiModule;
            aiModule.collectEnergyState = ai.AddComponent<CollectEnergyState>();
            aiModule.collectEnergyState.snakeAIModule = aiModule;
            // Each mask holds a single layer, so wall, energy and snake checks stay separate.
            aiModule.wallLayerMask = Layers.Mask(Layers.Wall);
            aiModule.energyLayerMask = Layers.Mask(Layers.Energy);
            aiModule.otherSnakesLayerMask = Layers.Mask(Layers.Snake);
            // A one-slot results array, so whatever fills it can hold only a single collider.
            aiModule.raycastResults = new Collider[1];
            return refs;
        }

        /// <summary>The parts every snake rig has, the menu snake's included.</summary>
        static SnakeRefsCore Rig(GameSceneParts p, GameObject root, PlayerType type, Vector3 position, float yaw)
        {
            // This needs a.skins to hold at least one entry, because skins[0] supplies both the
            // default body prefab and the player colour.
            GameAssets a = p.assets;
            var refs = root.AddComponent<SnakeRefsCore>();
            refs.playerType = type;
            refs.headPrefab = p.headPrefab;
            refs.bodyPrefab = a.skins[0].bodyPrefab;
            refs.snakeSizeListSO = a.snakeSizes;

            refs.ioPlayerData = root.AddComponent<IOPlayerData>();
            refs.ioPlayerData.snakeRefsCore = refs;
            refs.ioPlayerData.playerColor = a.skins[0].color;

            SnakeModule module = refs.snakeModule = root.AddComponent<SnakeModule>();
            module.snakeRefsCore = refs;
            // Arena snakes start at size 6. BuildMenuSnake overwrites this with 5 after Rig
            // returns.
            module.beginSize = 6;
            // The head point and the look point both start at the spawn position. Only the look
            // point's rotation carries the yaw.
            module.headPoint = GameScene.Go("HeadPoint", root.transform, position).transform;
            module.pointToLookAtGradually = GameScene.Go("PointToLookAt", root.transform, position).transform;
            // Yaw turns forward around y. For example, 90 faces +x, so AISnake1 at (-25,0,25)
            // heads along +x. 180 faces -z, as for AISnake2 at (25,0,25).
            module.pointToLookAtGradually.rotation = Quaternion.Euler(0f, yaw, 0f);

            // Each module added from here on gets the same back-reference to refs.
            refs.snakeSizeModule = root.AddComponent<SnakeSizeModule>();
            refs.snakeSizeModule.snakeRefsCore = refs;
            refs.snakeModule_MoveHeadOnly = root.AddComponent<SnakeModule_MoveHeadOnly>();
            refs.snakeModule_MoveHeadOnly.snakeRefsCore = refs;
            refs.snakeController = root.AddComponent<SnakeController>();
            refs.snakeController.snakeRefsCore = refs;
            refs.snakeEatingVFX = root.AddComponent<SnakeEatingVFX>();
            refs.snakeEatingVFX.snakeRefsCore = refs;
            refs.snakeSkinModule = root.AddComponent<SnakeSkinModule>();
            refs.snakeSkinModule.snakeRefsCore = refs;
            refs.snakeOutlineModule = root.AddComponent<SnakeOutlineModule>();
            refs.snakeOutlineModule.snakeRefsCore = refs;
            refs.SnakeDestroyerModule = root.AddComponent<SnakeDestroyerModule>();
            refs.SnakeDestroyerModule.snakeRefsCore = refs;
            // The destroyer looks only at the snake layer and keeps a one-slot collider array.
            refs.SnakeDestroyerModule.snakesLayerMask = Layers.Mask(Layers.Snake);
            refs.SnakeDestroyerModule.colliders = new Collider[1];

            // HeadEnergyTrigger is a sibling of the head point under the root and starts at the
            // spawn position.
            GameObject trigger = GameScene.Go("HeadEnergyTrigger", root.transform, position);
            trigger.tag = TagsSnakeIO.HeadEnergyTrigger;
            var triggerCollider = trigger.AddComponent<SphereCollider>();
            triggerCollider.isTrigger = true;
            // With radius 1.5 and the centre 1.5 ahead, the sphere reaches from the trigger's
            // origin to 3 units ahead.
            triggerCollider.radius = 1.5f;
            // Ahead of the head (SnakeModule turns it with the head): the jaw is open by the time a pellet reaches the head.
            triggerCollider.center = new Vector3(0f, 0f, 1.5f);
            // A kinematic rigidbody lets Unity report trigger contacts for this sphere even when
            // the other collider has no rigidbody. Physics neither drops it nor pushes it.
            var triggerBody = trigger.AddComponent<Rigidbody>();
            triggerBody.isKinematic = true;
            triggerBody.useGravity = false;
            trigger.AddComponent<SnakeHeadVFXTrigger>().snakeRefsCore = refs;
            refs.openHeadTriggerTransform = trigger.transform;
            return refs;
        }

        /// <summary>The menu's 3D snake: a rig that is not tagged Player and doesn't drive itself; the menu
        /// modules move its parts between the anchors.</summary>
        static MenuSnake BuildMenuSnake(GameSceneParts p)
        {
            var m = new MenuSnake();
            Vector3 origin = GameScene.MenuOrigin;
            // The menu object is the parent, so the menu snake lives in the menu's hierarchy, not
            // at the scene root.
            m.root = GameScene.Go("MenuSnake", p.menuObject.transform, origin);
            m.skinModule = m.root.AddComponent<MenuSnakeSkinModule>();
            m.animator = m.root.AddComponent<MenuSnakeAnimator>();
            m.blackBodyModule = m.root.AddComponent<MenuSnakeBlackBodyModule>();

            // The rig goes on a child, keeping SnakeRefsCore and its modules apart from the three
            // menu modules on the root.
            GameObject rig = GameScene.Go("MenuSnakeRig", m.root.transform, origin);
            // The menu rig uses NetworkedPlayerNotMine and skips BuildSnake, so it gets no Player
            // tag, AI child, kill module or VFX module.
            m.refs = Rig(p, rig, PlayerType.NetworkedPlayerNotMine, origin, 0f);
            m.refs.snakeModule.beginSize = 5;
            // The controller is off, so the rig doesn't steer itself. The menu animator moves the
            // part anchors instead.
            m.refs.snakeController.enabled = false;

            Transform anchors = GameScene.Go("Parts", m.root.transform, origin).transform;
            // The bound is inclusive. With beginSize 5 this makes six anchors, from Part0 at the
            // origin to Part5 at z -5, one unit apart.
            for (int i = 0; i <= m.refs.snakeModule.beginSize; i++)
            {
                Transform anchor = GameScene.Go("Part" + i, anchors, origin + new Vector3(0f, 0f, -i)).transform;
                Child(anchor, "EditorPart", Vector3.zero);
                // Both lists receive the same transforms in the same order, so index i names the
                // same part in each.
                m.animator.bodyPartsParents.Add(anchor);
                m.skinModule.bodyPartsList.Add(anchor);
            }
            m.skinModule.snakeRefsCore = m.refs;
            m.skinModule.snakePartsParent = anchors;
            // Part0, the anchor at the origin, serves as the head.
            m.skinModule.headTransform = m.animator.bodyPartsParents[0];
            // The look point sits 2 ahead of the origin, and the right point 1.5 along +x.
            m.skinModule.pointToLookAt = GameScene.Go("PointToLookAt", m.root.transform, origin + new Vector3(0f, 0f, 2f)).transform;
            m.animator.headRightPoint = GameScene.Go("HeadRightPoint", m.root.transform, origin + new Vector3(1.5f, 0f, 0f)).transform;
            // The animator uses one-second tweens with InOutSine easing, and zeroZ is switched on.
            m.animator.duration = 1f;
            m.animator.zeroZ = true;
            m.animator.ease = DG.Tweening.Ease.InOutSine;
            m.blackBodyModule.blackMaterial = Art.BlankMaterial("Black");
            return m;
        }

        /// <summary>The menu snake's modules point at the manager, which is made after the snakes.</summary>
        public static void JoinMenuSnakeManager(MenuSnake m, MenuSnakeManager manager)
        {
            // Until this runs, the three menuSnakeManager fields are unset, so it must follow the
            // manager's creation.
            m.skinModule.menuSnakeManager = manager;
            m.animator.menuSnakeManager = manager;
            m.blackBodyModule.menuSnakeManager = manager;
        }

        /// <summary>
        /// Each call creates a new empty object. SetParent with worldPositionStays false keeps it
        /// in parent space, so localPosition is an offset that turns and scales with the parent.
        /// For example, (0,0,0.4) is 0.4 along the parent's forward.
        /// </summary>
        public static Transform Child(Transform parent, string name, Vector3 localPosition)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = localPosition;
            return go.transform;
        }
    }
}
