/*
 * Covers the in-level cheat keys and three standalone behaviours. The keys toggle invulnerability,
 * heal, add money and refill mana. A target is placed where a mouse ray hits a collider, a demo
 * ball deactivates itself while a death feedback plays, and a ghost disappears at its animation
 * end. A script logs the UI object under a click. The mouse and demo tests build their objects by
 * hand on bare GameObjects instead of loading a scene first.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Feedbacks;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.SceneUtils;
using Xunit;

namespace ClunkyHero.Tests
{
    /// Job 27: the cheat keys in the level, and the demo and test scripts on objects of their own.
    public class CheatDemoTests : GameTest
    {
        /// <summary>
        /// Advances two frames after the press, with no timed run, so the key is read and its
        /// effect applied before the asserts.
        /// </summary>
        static void Key(KeyCode key)
        {
            Host.PressKey(key);
            Host.Step();
            Host.Step();
        }

        [Fact]
        public void CheatKeysGiveInvulnerabilityMoneyHealthAndMana()
        {
            Load("Village");
            Health health = Hero.GetComponent<Health>();
            Mana mana = Hero.GetComponent<Mana>();

            // Alpha0 toggles invulnerability: on, 30 damage leaves 100; off again, 60 damage
            // leaves 40; Alpha8 then heals 50 up to 90.
            Key(KeyCode.Alpha0);
            health.Damage(30f, null, 0f, 0f);
            Assert.Equal(100f, health.CurrentHealth);
            Key(KeyCode.Alpha0);
            health.Damage(60f, null, 0f, 0f);
            Assert.Equal(40f, health.CurrentHealth);
            Key(KeyCode.Alpha8);
            Assert.Equal(90f, health.CurrentHealth);

            int money = Money;
            Key(KeyCode.Alpha9);
            // One more frame lets the coin text show the new total.
            Host.Step();
            Assert.Equal(money + 100, Money);
            Assert.Equal((money + 100).ToString(), GameObject.Find("CoinsText").GetComponent<Text>().text);

            // Drains all mana; Alpha7 refills it to 50.
            mana.ManaConsumed(mana.CurrentMana);
            Key(KeyCode.Alpha7);
            Assert.Equal(50f, mana.CurrentMana);
        }

        [Fact]
        public void ClickPlacesTheTargetInFrontOfTheClickedSurface()
        {
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0f, 0f, -10f);
            new GameObject("Floor").AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 1f);
            // The target starts at the origin and must not move from mouse movement alone.
            PlaceTargetWithMouse target = new GameObject("CameraTarget").AddComponent<PlaceTargetWithMouse>();

            // one world unit right of the screen's centre (orthographic size 5 over 1080 pixels)
            Host.SetMousePosition(new Vector3(Screen.width / 2f + 108f, Screen.height / 2f, 0f));
            Host.Step();
            Assert.Equal(Vector3.zero, target.transform.position);
            Key(KeyCode.Mouse0);
            Vector3 placed = target.transform.position;
            Assert.Equal(1f, placed.x, 3);
            Assert.Equal(0f, placed.y, 3);
            // The ray from the camera at z -10 hits the front face of the one-unit-deep box at z
            // -0.5, yet the target lands at z -2, 1.5 units towards the camera from that face.
            Assert.Equal(-2f, placed.z, 3);

            // A click at the screen corner misses the 4 by 4 box, so the target keeps its last
            // position.
            Host.SetMousePosition(Vector3.zero);
            Key(KeyCode.Mouse0);
            Assert.Equal(placed, target.transform.position);
        }

        [Fact]
        public void DemoObjectsRetireThemselvesAndTestScriptLogsTheSelection()
        {
            var ball = new GameObject("DemoBall");
            DemoBall demo = ball.AddComponent<DemoBall>();
            demo.DeathFeedback = new GameObject("DeathFeedback").AddComponent<MMFeedbacks>();
            demo.DeathFeedback.Duration = 1f;
            // With a 1-second death feedback, the ball is still active at 1.9 seconds and inactive
            // by 2.1, with its feedback playing.
            Host.Run(1.9f);
            Assert.True(ball.activeSelf);
            Host.Run(0.2f);
            Assert.False(ball.activeSelf);
            Assert.True(demo.DeathFeedback.IsPlaying);

            var ghost = new GameObject("Ghost");
            ghost.AddComponent<DemoGhost>();
            // SendMessage delivers the call an animation event would make, and the ghost
            // deactivates itself on it.
            ghost.SendMessage("OnAnimationEnd");
            Assert.False(ghost.activeSelf);

            Load("MainMenu", 1f);
            new GameObject("Test").AddComponent<TestScript>();
            // After the menu has had a second to load, a click must produce a log line naming
            // NewGameButton.
            Key(KeyCode.Mouse0);
            Assert.Contains(Host.Log, line => line.Contains("NewGameButton"));
        }
    }
}
