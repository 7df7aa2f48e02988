using Cinemachine;
using MoreMountains.CorgiEngine;
using MoreMountains.Feedbacks;
using UnityEngine;
using Xunit;

namespace ClunkyHero.Tests
{
    public class CameraTests : FlowTest
    {
        static Vector3 At(string name) => Named(name).transform.position;
        static CinemachineVirtualCamera Vcam => Named("CM vcam1").GetComponent<CinemachineVirtualCamera>();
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
            Near(10f, 5f, At("HeroLight"));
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
            Near(-30f, -5f, At("Main Camera"));
            Assert.Equal(1f, Camera.main.GetComponent<CinemachineBrain>().m_DefaultBlend.m_Time);

            Touch("CaveCameraZone", false);
            Assert.Same(Vcam, Camera.main.GetComponent<CinemachineBrain>().ActiveVirtualCamera);
            Assert.Same(Hero.CameraTarget.transform, Vcam.m_Follow);
            Near(2f, 1f, At("Main Camera"));
        }

        [Fact]
        public void AZoomZoneWidensTheViewTowardsItsTargetThenFollowsIt()
        {
            Load("Village");
            Place(Hero.gameObject, 0f, 0f);
            var zoom = Named("CM vcam1").GetComponent<ZoomZone>();
            void Zoom(bool zoomIn, int frames) { for (int i = 0; i < frames; i++) { if (zoomIn) zoom.ZoomIn(); else zoom.ZoomOut(); Host.Step(); } }

            Zoom(true, 15);
            Assert.Equal(6f, Lens, 3);
            Near(10f, 1.5f, Vcam.transform.position);
            Zoom(true, 25);
            Assert.Equal(7f, Lens, 3);
            Near(20f, 3f, Vcam.transform.position);
            Zoom(true, 100);
            Assert.Same(Named("ZoomTarget").transform, Vcam.m_Follow);

            Zoom(false, 130);
            Assert.Equal(5f, Lens, 3);
            Assert.Same(Hero.transform, Vcam.m_Follow);
            Near(0f, 0f, Vcam.transform.position);
        }

        [Fact]
        public void AZoomEventZoomsForAWhileThenBack()
        {
            Load("Village");
            MMCameraZoomEvent.Trigger(MMCameraZoomModes.For, 3f, 0.1f, 0.5f, 1);
            Host.Run(0.3f);
            Assert.Equal(5f, Lens);

            MMCameraZoomEvent.Trigger(MMCameraZoomModes.For, 3f, 0.1f, 0.5f, 0);
            Host.Run(0.2f);
            Assert.Equal(3f, Lens);
            MMCameraZoomEvent.Trigger(MMCameraZoomModes.To, 8f, 0.1f, 0f, -1);
            Host.Run(0.3f);
            Assert.Equal(3f, Lens);
            Host.Run(0.5f);
            Assert.Equal(5f, Lens);

            MMCameraZoomEvent.Trigger(MMCameraZoomModes.To, 8f, 0.1f, 0f, -1);
            Host.Run(1f);
            Assert.Equal(8f, Lens);
            MMCameraZoomEvent.Trigger(MMCameraZoomModes.Unzoom, 1f, 0.1f, 0f, 0);
            Host.Run(0.3f);
            Assert.Equal(5f, Lens);
        }
    }
}
