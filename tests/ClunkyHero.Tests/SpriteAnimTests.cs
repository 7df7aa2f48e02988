/*
 * Drives the Village scene through the test host and checks sprite and animation behaviour by
 * reading colours, enabled flags, animator parameters, scales and material offsets after time has
 * passed. Each test first loads the scene. It then feeds triggers, collisions, axes and buttons
 * through Host and moves time on with Run or Step before asserting. Body builds bare collider
 * objects on a chosen layer to enter triggers. Clings is a shared routine that ends with the hero
 * landed again, so it can be called twice in a row.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ClunkyHero.Tests
{
    /// Job 25: sprites and animation, in the level scene (its decor, the hero) and the language screen.
    public class SpriteAnimTests : GameTest
    {
        /// <summary>
        /// Looks up the Animator anywhere under the hero on each access, so it always reads the
        /// hero of the scene that is currently loaded.
        /// </summary>
        static Animator HeroAnimator => Hero.GetComponentInChildren<Animator>();

        /// <summary>
        /// Returns a new object whose only added component is a BoxCollider2D, on layer 0 unless a
        /// layer is given.
        /// </summary>
        static GameObject Body(string name, int layer = 0)
        {
            var g = new GameObject(name) { layer = layer };
            g.AddComponent<BoxCollider2D>();
            return g;
        }

        [Fact]
        public void ForegroundBushIsSeeThroughWhileHeroOrEnemyIsBehindIt()
        {
            Load("Village");
            GameObject bush = GameObject.Find("ForegroundBush");
            SpriteRenderer sprite = bush.GetComponent<SpriteRenderer>();
            // Layer 12 is the layer this test uses for its enemy, while the crate below stays on
            // layer 0.
            GameObject enemy = Body("Enemy", 12);

            // A layer-0 body must leave the bush fully opaque.
            Host.Trigger(Body("Crate"), bush);
            Host.Run(0.5f);
            Assert.Equal(1f, sprite.color.a);
            Host.Trigger(Hero, bush);
            Host.Run(0.5f);
            Assert.InRange(sprite.color.a, 0.5f, 0.55f);
            // The enemy enters before the hero leaves, so the bush must stay faded while either of
            // them is still inside.
            Host.Trigger(enemy, bush);
            Host.Trigger(Hero, bush, false);
            Host.Run(0.5f);
            Assert.InRange(sprite.color.a, 0.5f, 0.55f);
            Host.Trigger(enemy, bush, false);
            Host.Run(0.5f);
            // Only after the last occupant leaves does alpha climb back, reaching between 0.95 and
            // 1 within half a second.
            Assert.InRange(sprite.color.a, 0.95f, 1f);
        }

        [Fact]
        public void ForegroundBushFadesForAnEnemyOfTheLevel()
        {
            Load("Village");
            GameObject bush = GameObject.Find("ForegroundBush");
            // An enemy already placed in the level, not a body built here, must fade the bush too.
            Host.Trigger(GameObject.Find("DrunkenBee"), bush);
            Host.Run(0.5f);
            Assert.InRange(bush.GetComponent<SpriteRenderer>().color.a, 0.5f, 0.55f);
        }

        [Fact]
        public void LanternGlowFlickersAroundItsBaseOpacityUntilStopped()
        {
            Load("Village");
            SpriteRenderer glow = GameObject.Find("LanternGlow").GetComponent<SpriteRenderer>();
            float min = 1f, max = 0f;
            // 240 single steps sample the alpha often enough to catch both ends of the flicker,
            // and min starting at 1 and max at 0 lets the first sample set both.
            for (int i = 0; i < 240; i++)
            {
                Host.Step();
                min = Mathf.Min(min, glow.color.a);
                max = Mathf.Max(max, glow.color.a);
            }
            // The bounds expect the flicker to stay within 0.5 to 0.9 around 0.7, with 1e-4 of
            // float slack at the outer ends, and to move by more than 0.05.
            Assert.InRange(min, 0.5f - 1e-4f, 0.7f);
            Assert.InRange(max, 0.7f, 0.9f + 1e-4f);
            Assert.True(max - min > 0.05f);

            // After stopping, the alpha must hold whatever value it had at that moment.
            glow.GetComponent<SpriteFlickerer>().StopFlickering();
            float stopped = glow.color.a;
            Host.Run(0.5f);
            Assert.Equal(stopped, glow.color.a);
        }

        [Fact]
        public void PlatformCrumblesUnderTheHeroAndComesBack()
        {
            Load("Village");
            GameObject platform = GameObject.Find("DisappearingPlatform");
            DisappearingPlatform crumble = platform.GetComponent<DisappearingPlatform>();
            SpriteRenderer sprite = platform.GetComponent<SpriteRenderer>();
            BoxCollider2D floor = platform.GetComponent<BoxCollider2D>();

            // A crate must not set off the crumble, so after a full second the platform is still
            // solid.
            Host.Trigger(Body("Crate"), platform);
            Host.Run(1f);
            Assert.True(sprite.enabled && floor.enabled);

            Host.Trigger(Hero, platform);
            // Timing traced below: still visible 0.25 s after the hero touches it, gone by 0.35 s,
            // particles done by 0.85 s, still absent at 2.35 s, and back with its collider by 2.85
            // s.
            Host.Run(0.25f);
            Assert.True(sprite.enabled);
            Host.Run(0.1f);
            Assert.False(sprite.enabled || floor.enabled);
            Assert.True(crumble.ParticlesToPlay.isPlaying);
            Assert.True(crumble.AudioSource.isPlaying);
            Assert.Equal("PlatformDisappear", crumble.AudioSource.clip.name);
            Host.Run(0.5f);
            Assert.False(crumble.ParticlesToPlay.isPlaying);
            Host.Run(1.5f);
            Assert.False(sprite.enabled);
            Host.Run(0.5f);
            // Reappearing switches the audio clip, so the clip name shows which of the two sounds
            // played last.
            Assert.True(sprite.enabled && floor.enabled);
            Assert.Equal("PlatformReappear", crumble.AudioSource.clip.name);
        }

        [Fact]
        public void HeroAnimatorTakesZonesAnimationEventsAndTriggers()
        {
            Load("Village");
            Animator animator = HeroAnimator;
            GameObject sticky = GameObject.Find("StickyZone");
            Host.Trigger(Hero, sticky);
            Host.Run(0.1f);
            Assert.Equal(0.5f, animator.GetFloat("AnimationMultiplier"));
            // No time passes before the next assert, so leaving the zone must restore the
            // multiplier to 1 at once.
            Host.Trigger(Hero, sticky, false);
            Assert.Equal(1f, animator.GetFloat("AnimationMultiplier"));

            // the dive animation's events
            animator.gameObject.SendMessage("LockDiveLoop");
            // SendMessage invokes the methods the dive animation's events call on the animator's
            // object, without playing the clip.
            Assert.True(animator.GetBool("DiveLoopLocked"));
            animator.gameObject.SendMessage("UnlockDiveLoop");
            Assert.False(animator.GetBool("DiveLoopLocked"));

            // the troll's conversation: he roars and the hero is scared
            Touch("SkinnyTrollTalk");
            Assert.True(Named("SkinnyTrollModel").GetComponent<Animator>().GetBool("Roar"));
            Assert.True(animator.GetBool("Scared"));
        }

        [Fact]
        public void CompanionsMirrorTheHerosAnimator()
        {
            Load("Village");
            Host.SetAxis("Player1_Horizontal", 1f);
            Host.Run(0.3f);
            Assert.True(HeroAnimator.GetBool("Walking"));
            // Shadow and reflection must copy both the Walking bool and the exact Speed float.
            foreach (Animator a in new[] { Named("HeroShadow").GetComponent<Animator>(), Named("HeroReflection").GetComponent<Animator>() })
            {
                Assert.True(a.GetBool("Walking"));
                Assert.Equal(HeroAnimator.GetFloat("Speed"), a.GetFloat("Speed"));
            }
        }

        [Fact]
        public void ChildrenFollowTheWayTheirCharacterFaces()
        {
            Load("Village");
            GameObject right = Named("AreaEffectorRight"), left = Named("AreaEffectorLeft");
            Transform enemy = Named("Enemy").transform, bark = Named("EnemyBarkUI").transform;

            // the hero walks left past the gun enemy, which turns to him
            Hero.transform.position = enemy.position + new Vector3(-2f, 0f, 0f);
            // The hero starts two units left of the enemy and walks further left, so the enemy and
            // its bark UI must end with x scale -1.
            Host.SetAxis("Player1_Horizontal", -1f);
            Host.Run(0.2f);
            Assert.True(left.activeSelf);
            Assert.False(right.activeSelf);
            Assert.Equal(-1f, enemy.localScale.x);
            Assert.Equal(-1f, bark.localScale.x);

            Host.SetAxis("Player1_Horizontal", 1f);
            Host.Run(0.2f);
            Assert.True(right.activeSelf);
            Assert.False(left.activeSelf);
            // An extra second of walking right is allowed before the enemy must face right again.
            Host.Run(1f);
            Assert.Equal(1f, enemy.localScale.x);
            Assert.Equal(1f, bark.localScale.x);

            // a character that turns by rotating: the child takes its turn and keeps its own tilt
            Character enemyCharacter = enemy.GetComponent<Character>();
            enemyCharacter.FlipModelOnDirectionChange = false;
            enemyCharacter.RotateModelOnDirectionChange = true;
            // A 30-degree tilt on the child must survive the rotation-based turn, and the check
            // allows 3 decimal places.
            bark.localRotation = Quaternion.Euler(30f, 0f, 0f);
            Host.Run(0.1f);
            Assert.Equal(30f, bark.localRotation.eulerAngles.x, 3);
        }

        [Fact]
        public void HeroSlidesOffSlipperyWallsAndWearsTheShieldOnlyWhenPermitted()
        {
            Load("Village");
            // Clinging is permitted up front, so a failure to cling can only come from the wall.
            Hero.GetComponent<CharacterWallClinging>().AbilityPermitted = true;
            GameObject slippery = GameObject.Find("SlipperyWall1");
            GameObject plain = Body("PlainWall");
            // The level's slippery wall must not be clung to, while a bare collider wall must be.
            Assert.False(Clings(slippery));
            Assert.True(Clings(plain));

            CharacterDamagingShield shield = Hero.GetComponent<CharacterDamagingShield>();
            // The shield object stays hidden until the ability is permitted and explicitly
            // started.
            Assert.False(shield.DamagingShield.activeSelf);
            shield.AbilityPermitted = true;
            shield.StartDamagingShield();
            Assert.True(shield.DamagingShield.activeSelf);
        }

        /// Jumps beside the wall, pushes toward it while falling, and lands again.
        static bool Clings(GameObject wall)
        {
            // Each call moves the wall to one unit right of the hero, so the same routine works
            // for any wall object.
            wall.transform.position = Hero.transform.position + Vector3.right;
            Host.PressButton("Player1_Jump");
            // The 0.55 s wait lets the jump play out before the wall contact is made.
            Host.Run(0.55f);
            Host.Collide(Hero, wall);
            Host.SetAxis("Player1_Horizontal", 1f);
            bool clung = false;
            // Any of the 20 steps showing WallClinging makes the result true, not only the last
            // one.
            for (int i = 0; i < 20; i++)
            {
                Host.Step();
                clung |= Hero.GetComponent<Character>().MovementState.CurrentState == CharacterStates.MovementStates.WallClinging;
            }
            Host.SetAxis("Player1_Horizontal", 0f);
            // Releasing the axis and waiting two seconds lets the hero come down before the
            // routine is used again.
            Host.Run(2f);
            return clung;
        }

        [Fact]
        public void SpriteSwapsShowTheChosenSprites()
        {
            // the pause screen's prompts, as pad buttons or keyboard keys
            Load("Village");
            // This press opens the screen holding the prompt buttons, and the later second press
            // closes it before the campfire part.
            Host.PressButton("Player1_Pause");
            Host.Run(0.3f);
            Click("PadPromptsButton");
            // The Image sprite name tells which prompt set is active after each click.
            Assert.Equal("PadShoot", Named("PromptShoot").GetComponent<Image>().sprite.name);
            Click("KeyboardPromptsButton");
            Assert.Equal("KeyboardShoot", Named("PromptShoot").GetComponent<Image>().sprite.name);
            Host.PressButton("Player1_Pause");
            Host.Run(0.3f);

            // the campfire's 4x4 sheet, first row, 4 frames at 10 fps, plays while the hero is near
            Material fire = Named("Campfire").GetComponent<Renderer>().material;
            Touch("Campfire");
            var offsets = new System.Collections.Generic.SortedSet<float>();
            // Eight samples 0.1 s apart at 10 fps span two loops of the row, and the sorted set
            // keeps only the distinct x offsets.
            for (int i = 0; i < 8; i++)
            {
                // A frame of a 4x4 sheet covers a quarter of the texture each way, and the first
                // row sits at y offset 0.75 because texture offsets count from the bottom.
                Assert.Equal(new Vector2(0.25f, 0.25f), fire.GetTextureScale("_MainTex"));
                Assert.Equal(0.75f, fire.GetTextureOffset("_MainTex").y);
                offsets.Add(fire.GetTextureOffset("_MainTex").x);
                Host.Run(0.1f);
            }
            // The four columns give x offsets 0, 0.25, 0.5 and 0.75.
            Assert.Equal(new[] { 0f, 0.25f, 0.5f, 0.75f }, offsets);
            Touch("Campfire", false);
            // Once the hero leaves, the current frame must stay put for 0.3 s more.
            Vector2 left = fire.GetTextureOffset("_MainTex");
            Host.Run(0.3f);
            Assert.Equal(left, fire.GetTextureOffset("_MainTex"));
        }
    }
}
