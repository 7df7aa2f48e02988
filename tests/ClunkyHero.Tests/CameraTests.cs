/*
 * Checks the camera rig. The main camera, background and light follow the hero while the parallax
 * hills move against him. A trigger zone switches to a cave virtual camera and back, a zoom zone
 * widens the orthographic size and retargets the follow, and the bell ring zooms in briefly.
 * Positions are compared with Near after short simulated runs, and sizes are read from the main
 * camera.
 */
using Cinemachine;
using MoreMountains.CorgiEngine;
using UnityEngine;
using Xunit;

namespace ClunkyHero.Tests
{
    public class CameraTests : FlowTest
    {
        static Vector3 At(string name) => Named(name).transform.position;
        static CinemachineVirtualCamera Vcam => Named("CM vcam1").GetComponent<CinemachineVirtualCamera>();
        /// <summary>
        /// The orthographic size on the rendering camera; 5 is the normal view in these tests.
        /// </summary>
        static float Lens => Camera.main.orthographicSize;

        [Fact]
        public void TheCameraTheBackgroundTheParallaxAndTheLightFollowTheHero()
        {
            Load("Village");
            Place(Hero.gameObject, 0f, 0f);
            Host.Run(0.1f);
            Vector3 hills = At("ParallaxHills");

            Place(Hero.gameObject, 10f, 4f);
            Host.Run(0.1f);
            Near(10f, 4f, At("Main Camera"));
            Near(10f, 4f, At("Background"));
            // The light sits one unit above the hero.
            Near(10f, 5f, At("HeroLight"));
            // The hero moved by (10, 4) and the hills by (-5, -0.8): half his horizontal move and
            // a fifth of his vertical one, in the opposite direction.
            Assert.Equal(hills.x - 5f, At("ParallaxHills").x, 3);
            Assert.Equal(hills.y - 0.8f, At("ParallaxHills").y, 3);
        }

        [Fact]
        public void TheCaveZoneSwitchesToTheCaveCameraAndBack()
        {
            Load("Village");
            Place(Hero.gameObject, 2f, 1f);
            Touch("CaveCameraZone");
            var cave = Named("CM vcamCave").GetComponent<CinemachineVirtualCamera>();
            Assert.Same(cave, Camera.main.GetComponent<CinemachineBrain>().ActiveVirtualCamera);
            // The cave camera holds a fixed view at (-30, -5), not on the hero at (2, 1).
            Near(-30f, -5f, At("Main Camera"));
            // A one-second default blend.
            Assert.Equal(1f, Camera.main.GetComponent<CinemachineBrain>().m_DefaultBlend.m_Time);

            Touch("CaveCameraZone", false);
            Assert.Same(Vcam, Camera.main.GetComponent<CinemachineBrain>().ActiveVirtualCamera);
            // Leaving restores the main virtual camera following the hero's camera target, and the
            // view returns to (2, 1).
            Assert.Same(Hero.CameraTarget.transform, Vcam.m_Follow);
            Near(2f, 1f, At("Main Camera"));
        }

        [Fact]
        public void AZoomZoneWidensTheViewTowardsItsTargetWhileTheHeroIsInItAndNarrowsItBackWhenHeLeaves()
        {
            Load("Village");
            Place(Hero.gameObject, 0f, 0f);
            Touch("ZoomZone", true, 0.25f);
            // 0.25 seconds in, the size is partway from 5 to 7; after 2 more seconds it is 7 and
            // the camera is centred on the zoom target at (20, 3).
            Assert.InRange(Lens, 5.5f, 6.5f);
            Host.Run(2f);
            Assert.Equal(7f, Lens, 3);
            Near(20f, 3f, At("Main Camera"));
            Assert.Same(Named("ZoomTarget").transform, Vcam.m_Follow);

            Touch("ZoomZone", false, 0.6f);
            // 0.6 seconds after leaving, the size is back to 5; the follow is checked to be the
            // hero again after 2 more seconds, with the camera on him at the origin.
            Assert.Equal(5f, Lens, 3);
            Host.Run(2f);
            Assert.Same(Hero.transform, Vcam.m_Follow);
            Near(0f, 0f, At("Main Camera"));

            // a second visit pans to the target again; the blend moves neither the hero nor the target
            Place(Hero.gameObject, 18f, 0f);
            // 2.25 seconds equals the first visit's 0.25 plus 2.
            Touch("ZoomZone", true, 2.25f);
            Near(18f, 0f, Hero.transform.position);
            Near(20f, 3f, At("ZoomTarget"));
            Near(20f, 3f, At("Main Camera"));
        }

        [Fact]
        public void TheBellsRingZoomsTheCameraInForAMomentThenBack()
        {
            Load("Village");
            Touch("Bell", true, 0.3f);
            // The ring zooms to 4 and holds through 0.5 seconds; by 1.1 seconds the size is back
            // at 5.
            Assert.Equal(4f, Lens);
            Host.Run(0.2f);
            Assert.Equal(4f, Lens);
            Host.Run(0.6f);
            Assert.Equal(5f, Lens);
        }
    }
}
