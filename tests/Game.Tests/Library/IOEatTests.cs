/*
 * Checks snake-on-snake eating from the io pack: a bigger snake cuts a smaller one where it hits a
 * body part and eats it whole on a head hit. Snake wires an AI snake's components by hand and
 * lines its parts up behind the head. The fact builds two such snakes plus an
 * InstantiationManager, whose own transform collects the energy left by cut or eaten parts, then
 * calls the eater's trigger handler directly with the hit part's collider.
 */
using Assets.DalteNo.snakeIO.snake;
using Assets.com.DalteNo.snakeIO.energy;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.scriptableObjects;
using Assets.com.DalteNo.snakeIO.snake;
using Assets.com.cyborgAssets.packs.ioPack.eat;
using Assets.com.cyborgAssets.packs.ioPack.player;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests.Library
{
    public class IOEatTests
    {
        // An AI snake of the io pack with its head and body parts in a row.
        static SnakeRefsCore Snake(string name, int level, int parts, GameObject bodyPrefab, SnakeSizeListSO sizes)
        {
            var refs = Lib.Add<SnakeRefsCore>(name);
            GameObject go = refs.gameObject;
            refs.playerType = PlayerType.AI;
            refs.bodyPrefab = bodyPrefab;
            refs.snakeSizeListSO = sizes;
            var module = refs.snakeModule = go.AddComponent<SnakeModule>();
            // The movement module is disabled, so the parts stay where they are placed below.
            module.enabled = false;
            var size = refs.snakeSizeModule = go.AddComponent<SnakeSizeModule>();
            size.snakeRefsCore = refs;
            size.pointsPerPiece = 10;
            var data = refs.ioPlayerData = go.AddComponent<IOPlayerData>();
            data.snakeRefsCore = refs;
            // The size level is what ranks the two snakes; here 2 beats 1.
            data.SizeLevel = level;
            data.LengthFake = parts;
            var eatable = refs.iOEatablePlayer = go.AddComponent<IOEatablePlayer>();
            eatable.snakeRefsCore = refs;
            eatable.points = 40;
            // A snake that gets eaten is deactivated as a whole.
            eatable.autoDeactivateOnEat = true;
            eatable.parentToDeactivate = refs.transform;
            var core = eatable.ioPlayerRefsCore = go.AddComponent<IOPlayerRefsCore>();
            core.ioPlayerData = data;
            core.ioEatablePlayer = eatable;
            var eater = refs.ioEater = go.AddComponent<IOEater>();
            eater.snakeRefsCore = refs;
            eater.iOPlayerRefsCore = core;
            for (int i = 0; i < parts; i++)
            {
                var part = Lib.Add<SnakeBodyPart>(name + "Part" + i, refs);
                part.gameObject.AddComponent<SphereCollider>();
                // Part i sits i units behind the head along -z, with part 0 as the head.
                part.transform.localPosition = Vector3.back * i;
                part.tag = i == 0 ? "SnakeHeadPiece" : "SnakeBodyPart";
                part.snakeRefsCore = refs;
                part.indexInArray = i;
                if (i == 0) part.gameObject.AddComponent<SnakeHeadModule>().snakeRefsCore = refs;
                module.bodyParts.Add(part.transform);
                module.snakeBodyParts.Add(part);
            }
            return refs;
        }

        [Fact]
        public void ABiggerSnakeCutsASmallerOneAtThePartHit_AndEatsItHeadOn()
        {
            TestGame.Fresh();
            SnakeRefsCore big = null, small = null;
            Transform energies = null;
            int ate = 0, eaten = 0;
            Engine.BuildDeferred(() =>
            {
                var spawner = Lib.Managers().instantiationManager = Lib.Add<InstantiationManager>("Instantiation");
                // The manager's own transform is the energy parent, so its child count tells how
                // many pellets were made.
                energies = spawner.energyParent = spawner.transform;
                var energy = spawner.snakeEnergyPrefab = Engine.MarkAsPrefab(new GameObject("Energy"));
                energy.AddComponent<SphereCollider>().isTrigger = true;
                energy.AddComponent<EnergyModule>().iOEatableObject = energy.AddComponent<IOEatableObject>();
                var sizes = ScriptableObject.CreateInstance<SnakeSizeListSO>();
                sizes.list.Add(ScriptableObject.CreateInstance<SnakeSizeSO>());
                // The single threshold of 1000 is never reached, which keeps both size levels
                // fixed.
                sizes.list[0].pointsThreshold = 1000;
                var body = Engine.MarkAsPrefab(new GameObject("Body"));
                body.AddComponent<SphereCollider>();
                body.AddComponent<SnakeBodyPart>();
                big = Snake("Big", 2, 3, body, sizes);
                small = Snake("Small", 1, 6, body, sizes);
                small.transform.position = new Vector3(10f, 0f, 0f);
                // The listeners count the two events: big eating a player, and small getting
                // eaten.
                big.ioEater.OnEatPlayer.AddPersistentListener(() => ate++);
                small.iOEatablePlayer.OnGotEaten.AddPersistentListener(() => eaten++);
            });
            Engine.Frame();

            Vector3 cutAt = small.snakeModule.bodyParts[3].position;
            // Hitting part 3 keeps parts 0–2 and turns parts 3–5 into three energies, the first at
            // the hit part's spot; the cut scores 5 points for big and is not counted as eating a
            // player.
            big.ioEater.FakeOnTriggerEnter(small.snakeModule.bodyParts[3].GetComponent<Collider>());
            Assert.Equal(3, small.snakeModule.bodyParts.Count);
            Assert.Equal(3, energies.childCount);
            Assert.Equal(cutAt, energies.GetChild(0).position);
            Assert.Equal(5L, big.ioPlayerData.GetPoints());
            Assert.Equal(0, ate);

            // The collider is taken before the head hit, since eating empties bodyParts.
            Collider smallTail = small.snakeModule.bodyParts[2].GetComponent<Collider>();
            big.ioEater.FakeOnTriggerEnter(small.snakeModule.bodyParts[0].GetComponent<Collider>());
            Assert.Equal((1, 1), (ate, eaten));
            Assert.True(small.iOEatablePlayer.isEaten);
            Assert.False(small.gameObject.activeSelf);
            Assert.Empty(small.snakeModule.bodyParts);
            // Eating the small snake's last three parts adds three more energies, six in all.
            Assert.Equal(6, energies.childCount);
            Assert.Equal(5L + 70L, big.ioPlayerData.GetPoints());
            // Big grows from 3 to 10 parts: 75 points at pointsPerPiece 10 give 7 new parts.
            Assert.Equal(10, big.snakeModule.bodyParts.Count);

            // The eaten snake's parts, still touching in the same step, eat nobody.
            big.ioEater.FakeOnTriggerEnter(smallTail);
            // Touching a leftover part of the eaten snake neither marks big as eaten nor adds
            // parts.
            Assert.False(big.iOEatablePlayer.isEaten);
            Assert.Equal(10, big.snakeModule.bodyParts.Count);
            Engine.Frame();
            Assert.Empty(Engine.Exceptions);
        }
    }
}
