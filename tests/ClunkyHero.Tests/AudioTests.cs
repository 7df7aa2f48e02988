/*
 * Checks the village's sound behaviour: looping music and ambience, the river going silent while
 * the hero is in the cave zone, the switch to a fight theme during the troll encounter, footstep
 * feedbacks that follow the walking surface, zone and bell sounds, and the main menu's mixer fade.
 * Each test loads a scene and drives it with trigger enters and exits and simulated time. It then
 * reads AudioSource volume and playing state, or a feedback's IsPlaying, directly.
 */
using ClunkyHero.Example;
using MoreMountains.CorgiEngine;
using MoreMountains.Feedbacks;
using UnityEngine;
using Xunit;

namespace ClunkyHero.Tests
{
    public class AudioTests : FlowTest
    {
        /// <summary>
        /// Fetches the AudioSource on a named scene object; most sound assertions below read
        /// through it.
        /// </summary>
        static AudioSource Source(string name) => Named(name).GetComponent<AudioSource>();

        [Fact]
        public void MusicAndAmbienceKeepPlayingAndTheRiverFadesInTheCave()
        {
            Load("Village");
            AudioSource music = Source("Music"), river = Source("AmbienceRiver");
            Assert.True(music.isPlaying);
            Assert.StartsWith("LevelTheme", music.clip.name);
            Assert.True(Source("AmbienceBirds").isPlaying);
            Assert.True(river.isPlaying);
            Host.Run(2f);
            Assert.True(music.isPlaying);
            Assert.True(river.isPlaying);

            // After 1.2 seconds in the zone the river is at exactly 0, and after 1.2 seconds out
            // it is back at 1 and still playing, so the fade changes volume without stopping the
            // source.
            Touch("CaveCameraZone", true, 1.2f);
            Assert.Equal(0f, river.volume);
            Touch("CaveCameraZone", false, 1.2f);
            Assert.Equal(1f, river.volume);
            Assert.True(river.isPlaying);
        }

        [Fact]
        public void TheTrollsConversationTurnsTheMusicToTheFightThemeUntilHeIsBeaten()
        {
            Load("Village");
            // 2.2 seconds after the conversation trigger the crossfade has finished: level music
            // at 0, fight music at 1.
            Touch("SkinnyTrollTalk", true, 2.2f);
            Assert.Equal(0f, Source("Music").volume);
            Assert.Equal(1f, Source("FightMusic").volume);
            Assert.True(Source("FightMusic").isPlaying);

            // 30 damage is expected to beat the troll, and the same 2.2 seconds crossfades back.
            Named("SkinnyTroll").GetComponent<Health>().Damage(30, Hero.gameObject, 0f, 0f);
            Host.Run(2.2f);
            Assert.Equal(1f, Source("Music").volume);
            Assert.Equal(0f, Source("FightMusic").volume);
        }

        [Fact]
        public void FootstepsSoundAfterTheSurfaceUnderTheHero()
        {
            Load("Village");
            var steps = Hero.CharacterModel.GetComponent<PlayFeedback>();
            steps.PlayFootstepWalk();
            Assert.True(steps.WalkDirtFeedback.IsPlaying);

            // A trigger from an object other than the hero leaves the surface at Dirt; only the
            // hero's own contact switches it.
            Host.Trigger(Named("FatBat"), Named("ConcreteFloor"));
            Assert.Equal("Dirt", Game.WalkingSurface);
            Touch("ConcreteFloor");
            steps.PlayFootstepRun();
            Assert.True(steps.RunConcreteFeedback.IsPlaying);
            Assert.False(steps.RunDirtFeedback.IsPlaying);

            // the surface is kept by the game manager; the next level sets its own once it has started
            Load("Tower", 0.05f);
            // Timing of the handover: at 0.05 seconds into the tower the carried-over Concrete is
            // still set, and 0.2 seconds later it reads Dirt.
            Assert.Equal("Concrete", Game.WalkingSurface);
            Host.Run(0.2f);
            Assert.Equal("Dirt", Game.WalkingSurface);

            // SendMessage calls any method named playSound on the model's components; the check is
            // that the model's own AudioSource starts.
            Hero.CharacterModel.SendMessage("playSound");
            Assert.True(Hero.CharacterModel.GetComponent<AudioSource>().isPlaying);
        }

        [Fact]
        public void ZonesAndButtonsPlayTheirSounds()
        {
            Load("Village");
            // As with the floor, a non-hero trigger must not make the plank squeak.
            Host.Trigger(Named("FatBat"), Named("SqueakyPlank"));
            Assert.False(Source("SqueakyPlank").isPlaying);
            Touch("SqueakyPlank");
            Assert.True(Source("SqueakyPlank").isPlaying);

            var bell = Named("Bell").GetComponent<PlayFeedbackOnCollision>();
            Host.Trigger(Named("FatBat"), bell.gameObject);
            Assert.False(bell.FeedbackToPlay.IsPlaying);
            Touch("Bell");
            Assert.True(bell.FeedbackToPlay.IsPlaying);
            // Once the hero has left and 1.1 seconds have passed, disabling the collider means the
            // next touch plays nothing.
            Touch("Bell", false, 1.1f);
            bell.DisableCollider();
            Touch("Bell");
            Assert.False(bell.FeedbackToPlay.IsPlaying);

            // the menu: the mixer fades in from silence, buttons click, and it fades out on request
            Load("MainMenu", 0f);
            // -80 dB is the mixer's silence at load; 1.1 seconds of fade reaches 0 dB, and a
            // fade-out of 0.6 seconds returns it to -80.
            Assert.Equal(-80f, MixerVolume);
            Host.Run(1.1f);
            Assert.Equal(0f, MixerVolume, 2);
            Click("StatsButton");
            Assert.True(Source("MainMenuCanvas").isPlaying);
            Named("MixerFader").GetComponent<MixerFader>().StartFadeOut();
            Host.Run(0.6f);
            Assert.Equal(-80f, MixerVolume, 2);
        }

        /// <summary>
        /// NaN when GetFloat fails, so a missing parameter fails every equality above instead of
        /// passing on a default 0.
        /// </summary>
        static float MixerVolume => Scenes.Mixer.GetFloat("volumeMixer", out float volume) ? volume : float.NaN;
    }
}
