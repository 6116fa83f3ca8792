using Assets.com.cyborgAssets.sfx.clairSystem;
using Assets.com.cyborgAssets.sfx.Editor;
using Assets.com.cyborgAssets.sfx.sfxCollections;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests.Library
{
    public class SoundTests
    {
        [Fact]
        public void ClairePlaysThroughItsPool_AnImportantSoundOfHigherPriorityInterrupts()
        {
            TestGame.Fresh();
            ClaireSFX claire = null;
            SFXCollection2D collection = null;
            AudioSource coin = null, flag = null, highscore = null, newCharacter = null, preview = null;
            EditorPlayAudioSource editor = null;
            Engine.BuildDeferred(() =>
            {
                claire = Lib.Add<ClaireSFX>("Claire");
                claire.audioSourcesPool = new[] { claire.gameObject.AddComponent<AudioSource>(), claire.gameObject.AddComponent<AudioSource>() };
                coin = Lib.Sound(Lib.Add<Transform>("Coin"));
                coin.volume = 0.3f;
                collection = Lib.Add<SFXCollection2D>("Sounds");
                flag = collection.flag_moveItRight = Lib.Sound(Lib.Add<Transform>("Flag"));
                highscore = collection.highScore_moveItRight = Lib.Sound(Lib.Add<Transform>("Highscore"));
                newCharacter = collection.newCharacter_moveItRight = Lib.Sound(Lib.Add<Transform>("NewCharacter"));
                collection.staircaseShots_moveItRight = new[] { Lib.Sound(Lib.Add<Transform>("Shot0")), Lib.Sound(Lib.Add<Transform>("Shot1")) };
                editor = Lib.Add<EditorPlayAudioSource>("Preview");
                preview = Lib.Sound(editor);
            });
            Engine.Frame();
            AudioSource[] pool = claire.audioSourcesPool;

            ClaireSFX.instance.PlayAudioClipFromAudioSource(coin);
            Assert.Same(coin.clip, pool[0].clip);
            Assert.Equal(0.3f, pool[0].volume);
            Assert.True(pool[0].isPlaying);
            var jingle = AudioClip.Create("Jingle", 100, 1, 100, false);
            claire.PlayAudioClip(jingle, 0.5f, 1.2f);
            claire.PlayAudioClip(jingle, 0.7f, 1f);
            Assert.Same(jingle, pool[1].clip);
            Assert.Equal(0.7f, pool[0].volume);

            Assert.True(ClaireSFX.TryPlayImportantSFX(flag, 10));
            Assert.False(ClaireSFX.TryPlayImportantSFX(highscore, 10));
            Assert.True(ClaireSFX.TryPlayImportantSFX(newCharacter, 20));
            Assert.False(flag.isPlaying || highscore.isPlaying);
            Assert.True(newCharacter.isPlaying);
            Engine.RunSeconds(1.1f);
            Assert.True(ClaireSFX.TryPlayImportantSFX(flag, 10));

            collection.PlayStairCaseBallReflection(5);
            Assert.True(collection.staircaseShots_moveItRight[1].isPlaying);
            Messages.Send(editor, "EditorPlayAudioSourceMethod", null);
            Assert.True(preview.isPlaying);
            Assert.Same(collection, SFXCollection2D.instance);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
