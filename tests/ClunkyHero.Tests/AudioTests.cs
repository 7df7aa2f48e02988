using UnityEngine;
using Xunit;

namespace ClunkyHero.Tests
{
    public class AudioTests : GameTest
    {
        [Fact]
        public void CrossFadeBringsOneSourceUpAndTheOtherDown()
        {
            var go = new GameObject("Music");
            var fade = go.AddComponent<AudioSourcesCrossFade>();
            fade.audioSource1 = go.AddComponent<AudioSource>();
            fade.audioSource2 = go.AddComponent<AudioSource>();
            fade.audioSource1.volume = 0.8f;
            fade.FadeTime = 2f;
            fade.FinalClipsVolume = 0.6f;

            fade.StartCrossFadeTo2();
            Host.Run(1f);
            Assert.InRange(fade.audioSource1.volume, 0.3f, 0.5f);
            Assert.InRange(fade.audioSource2.volume, 0.2f, 0.4f);
            Host.Run(1.2f);
            Assert.Equal(0f, fade.audioSource1.volume);
            Assert.Equal(0.6f, fade.audioSource2.volume);
        }
    }
}
