using Assets.com.cyborgAssets.packs.ioPack.eat;
using Assets.com.cyborgAssets.packs.ioPack.player;
using Assets.com.DalteNo.snakeIO.energy;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.scriptableObjects;
using Assets.com.DalteNo.snakeIO.snake;
using Assets.DalteNo.snakeIO.snake;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests.Library
{
    public class IOEatTests
    {
        // An AI snake of the io pack: its refs, size level, eatable side and eater, and a head and body parts in a row.
        static SnakeRefsCore Snake(string name, int level, int parts, GameObject bodyPrefab, SnakeSizeListSO sizes)
        {
            var refs = Lib.Add<SnakeRefsCore>(name);
            GameObject go = refs.gameObject;
            refs.tag = "Player";
            refs.playerType = PlayerType.AI;
            refs.bodyPrefab = bodyPrefab;
            refs.snakeSizeListSO = sizes;
            refs.snakeModule = go.AddComponent<SnakeModule>();
            refs.snakeModule.enabled = false;
            refs.snakeSizeModule = go.AddComponent<SnakeSizeModule>();
            refs.snakeSizeModule.snakeRefsCore = refs;
            refs.snakeSizeModule.pointsPerPiece = 10;
            refs.ioPlayerData = go.AddComponent<IOPlayerData>();
            refs.ioPlayerData.snakeRefsCore = refs;
            refs.ioPlayerData.SizeLevel = level;
            refs.ioPlayerData.LengthFake = parts;
            refs.iOEatablePlayer = go.AddComponent<IOEatablePlayer>();
            refs.iOEatablePlayer.snakeRefsCore = refs;
            refs.iOEatablePlayer.points = 40;
            refs.iOEatablePlayer.autoDeactivateOnEat = true;
            refs.iOEatablePlayer.parentToDeactivate = refs.transform;
            var core = go.AddComponent<IOPlayerRefsCore>();
            core.ioPlayerData = refs.ioPlayerData;
            core.ioEatablePlayer = refs.iOEatablePlayer;
            refs.iOEatablePlayer.ioPlayerRefsCore = core;
            refs.ioEater = go.AddComponent<IOEater>();
            refs.ioEater.snakeRefsCore = refs;
            refs.ioEater.iOPlayerRefsCore = core;
            for (int i = 0; i < parts; i++)
            {
                var part = Lib.Add<SphereCollider>(name + "Part" + i, refs);
                part.transform.localPosition = Vector3.back * i;
                part.tag = i == 0 ? "SnakeHeadPiece" : "SnakeBodyPart";
                var bodyPart = part.gameObject.AddComponent<SnakeBodyPart>();
                bodyPart.snakeRefsCore = refs;
                bodyPart.indexInArray = i;
                if (i == 0) part.gameObject.AddComponent<SnakeHeadModule>().snakeRefsCore = refs;
                refs.snakeModule.bodyParts.Add(part.transform);
                refs.snakeModule.snakeBodyParts.Add(bodyPart);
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
                energies = spawner.energyParent = spawner.transform;
                var energy = spawner.snakeEnergyPrefab = Engine.MarkAsPrefab(new GameObject("Energy"));
                energy.AddComponent<SphereCollider>().isTrigger = true;
                energy.AddComponent<EnergyModule>().iOEatableObject = energy.AddComponent<IOEatableObject>();
                var sizes = ScriptableObject.CreateInstance<SnakeSizeListSO>();
                sizes.list.Add(ScriptableObject.CreateInstance<SnakeSizeSO>());
                sizes.list[0].pointsThreshold = 1000;
                var body = Engine.MarkAsPrefab(new GameObject("Body"));
                body.AddComponent<SphereCollider>();
                body.AddComponent<SnakeBodyPart>();
                big = Snake("Big", 2, 3, body, sizes);
                small = Snake("Small", 1, 6, body, sizes);
                small.transform.position = new Vector3(10f, 0f, 0f);
                big.ioEater.OnEatPlayer.AddPersistentListener(() => ate++);
                small.iOEatablePlayer.OnGotEaten.AddPersistentListener(() => eaten++);
            });
            Engine.Frame();

            Vector3 cutAt = small.snakeModule.bodyParts[3].position;
            big.ioEater.FakeOnTriggerEnter(small.snakeModule.bodyParts[3].GetComponent<Collider>());
            Assert.Equal(3, small.snakeModule.bodyParts.Count);
            Assert.Equal(3, small.snakeModule.snakeBodyParts.Count);
            Assert.Equal(3, energies.childCount);
            Assert.Equal(cutAt, energies.GetChild(0).position);
            Assert.Equal(5, energies.GetChild(0).GetComponent<IOEatableObject>().points);
            Assert.Equal(5L, big.ioPlayerData.GetPoints());
            Assert.Equal(0, ate);

            big.ioEater.FakeOnTriggerEnter(small.snakeModule.bodyParts[0].GetComponent<Collider>());
            Assert.Equal(1, ate);
            Assert.Equal(1, eaten);
            Assert.True(small.iOEatablePlayer.isEaten);
            Assert.False(small.gameObject.activeSelf);
            Assert.Empty(small.snakeModule.bodyParts);
            Assert.Equal(6, energies.childCount);
            Assert.Equal(5L + 70L, big.ioPlayerData.GetPoints());
            Assert.Equal(10, big.snakeModule.bodyParts.Count);
            Assert.Equal(2, big.ioPlayerData.SizeLevel);
            Engine.Frame();
            Assert.Empty(Engine.Exceptions);
        }
    }
}
