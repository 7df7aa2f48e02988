using MoreMountains.CorgiEngine;
using PixelCrushers.DialogueSystem.CorgiEngineSupport;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ClunkyHero.Tests
{
    /// Job 25: sprites and animation, in the level scene (its decor, the hero) and the language screen.
    public class SpriteAnimTests : GameTest
    {
        static Animator HeroAnimator => Hero.GetComponentInChildren<Animator>();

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
            GameObject enemy = Body("Enemy", 12);

            Host.Trigger(Body("Crate"), bush);
            Host.Run(0.5f);
            Assert.Equal(1f, sprite.color.a);
            Host.Trigger(Hero, bush);
            Host.Run(0.5f);
            Assert.InRange(sprite.color.a, 0.5f, 0.55f);
            Host.Trigger(enemy, bush);
            Host.Trigger(Hero, bush, false);
            Host.Run(0.5f);
            Assert.InRange(sprite.color.a, 0.5f, 0.55f);
            Host.Trigger(enemy, bush, false);
            Host.Run(0.5f);
            Assert.InRange(sprite.color.a, 0.95f, 1f);
        }

        [Fact]
        public void ForegroundBushFadesForAnEnemyOfTheLevel()
        {
            Load("Village");
            GameObject bush = GameObject.Find("ForegroundBush");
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
            for (int i = 0; i < 240; i++)
            {
                Host.Step();
                min = Mathf.Min(min, glow.color.a);
                max = Mathf.Max(max, glow.color.a);
            }
            Assert.InRange(min, 0.5f - 1e-4f, 0.7f);
            Assert.InRange(max, 0.7f, 0.9f + 1e-4f);
            Assert.True(max - min > 0.05f);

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

            Host.Trigger(Body("Crate"), platform);
            Host.Run(1f);
            Assert.True(sprite.enabled && floor.enabled);

            Host.Trigger(Hero, platform);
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
            Host.Trigger(Hero, sticky, false);
            Assert.Equal(1f, animator.GetFloat("AnimationMultiplier"));

            // the dive animation's events
            animator.gameObject.SendMessage("LockDiveLoop");
            Assert.True(animator.GetBool("DiveLoopLocked"));
            animator.gameObject.SendMessage("UnlockDiveLoop");
            Assert.False(animator.GetBool("DiveLoopLocked"));

            // events of a cutscene object
            var cutscene = new GameObject("Cutscene");
            ClunkyTriggerPlayerAnimParameter parameter = cutscene.AddComponent<ClunkyTriggerPlayerAnimParameter>();
            parameter.SetAnimatorParameterTrue("Cheer");
            Assert.True(animator.GetBool("Cheer"));
            parameter.SetAnimatorParameterFalse("Cheer");
            Assert.False(animator.GetBool("Cheer"));
            ClunkyHeroPlayAnimTrigger play = cutscene.AddComponent<ClunkyHeroPlayAnimTrigger>();
            play.Animator = animator;
            play.AnimTrigger = "Surprised";
            play.PlayAnimTrigger();
            Assert.True(animator.GetBool("Surprised"));
        }

        [Fact]
        public void CompanionsMirrorTheHerosAnimator()
        {
            Load("Village");
            var companion = new GameObject("Companion");
            Animator mirrored = companion.AddComponent<Animator>();
            companion.AddComponent<FollowPlayerAnimator>();
            FollowPlayerAnimatorNested nested = new GameObject("NestedCompanion").AddComponent<FollowPlayerAnimatorNested>();
            nested.myAnimator = new GameObject("NestedModel").AddComponent<Animator>();
            nested.otherAnimator = HeroAnimator;

            Host.SetAxis("Player1_Horizontal", 1f);
            Host.Run(0.3f);
            Assert.True(HeroAnimator.GetBool("Walking"));
            foreach (Animator a in new[] { mirrored, nested.myAnimator })
            {
                Assert.True(a.GetBool("Walking"));
                Assert.Equal(HeroAnimator.GetFloat("Speed"), a.GetFloat("Speed"));
            }
        }

        [Fact]
        public void ChildrenFollowTheWayTheirCharacterFaces()
        {
            Load("Village");
            ChangeAreaEffectorAngleOnFlip blast = new GameObject("FartBlast").AddComponent<ChangeAreaEffectorAngleOnFlip>();
            blast.ObjectToCheckFlipState = HeroAnimator.gameObject;
            blast.AreaEffectorRight = new GameObject("EffectorRight");
            blast.AreaEffectorLeft = new GameObject("EffectorLeft");
            var npc = new GameObject("Npc");
            Character character = npc.AddComponent<Character>();
            var bark = new GameObject("BarkUI");
            bark.transform.SetParent(npc.transform, false);
            bark.transform.localScale = new Vector3(2f, 2f, 1f);
            bark.AddComponent<MatchCharacterDirection>();

            Host.SetAxis("Player1_Horizontal", -1f);
            character.Face(Character.FacingDirections.Left);
            Host.Run(0.2f);
            Assert.True(blast.AreaEffectorLeft.activeSelf);
            Assert.False(blast.AreaEffectorRight.activeSelf);
            Assert.Equal(-2f, bark.transform.localScale.x);

            Host.SetAxis("Player1_Horizontal", 1f);
            character.Face(Character.FacingDirections.Right);
            Host.Run(0.2f);
            Assert.True(blast.AreaEffectorRight.activeSelf);
            Assert.False(blast.AreaEffectorLeft.activeSelf);
            Assert.Equal(2f, bark.transform.localScale.x);
        }

        [Fact]
        public void HeroSlidesOffSlipperyWallsAndWearsTheShieldOnlyWhenPermitted()
        {
            Load("Village");
            Hero.GetComponent<CharacterWallClinging>().AbilityPermitted = true;
            GameObject slippery = GameObject.Find("SlipperyWall1");
            GameObject plain = Body("PlainWall");
            Assert.False(Clings(slippery));
            Assert.True(Clings(plain));

            CharacterDamagingShield shield = Hero.GetComponent<CharacterDamagingShield>();
            Assert.False(shield.DamagingShield.activeSelf);
            shield.AbilityPermitted = true;
            shield.StartDamagingShield();
            Assert.True(shield.DamagingShield.activeSelf);
        }

        /// Jumps beside the wall, pushes toward it while falling, and lands again.
        static bool Clings(GameObject wall)
        {
            wall.transform.position = Hero.transform.position + Vector3.right;
            Host.PressButton("Player1_Jump");
            Host.Run(0.55f);
            Host.Collide(Hero, wall);
            Host.SetAxis("Player1_Horizontal", 1f);
            bool clung = false;
            for (int i = 0; i < 20; i++)
            {
                Host.Step();
                clung |= Hero.GetComponent<Character>().MovementState.CurrentState == CharacterStates.MovementStates.WallClinging;
            }
            Host.SetAxis("Player1_Horizontal", 0f);
            Host.Run(2f);
            return clung;
        }

        [Fact]
        public void SpriteSwapsShowTheChosenSprites()
        {
            // pad / keyboard prompts: one sprite each, or the first for all when there are fewer sprites
            SpritesChanger changer = new GameObject("Prompts").AddComponent<SpritesChanger>();
            changer.ImagesToChange = new[] { new GameObject("A").AddComponent<Image>(), new GameObject("B").AddComponent<Image>() };
            changer.SpritesA = new[] { new Sprite { name = "KeyJ" }, new Sprite { name = "KeyK" } };
            changer.SpritesB = new[] { new Sprite { name = "PadX" } };
            changer.SetSpritesA();
            Assert.Equal(new[] { "KeyJ", "KeyK" }, new[] { changer.ImagesToChange[0].sprite.name, changer.ImagesToChange[1].sprite.name });
            changer.SetSpritesB();
            Assert.Equal(new[] { "PadX", "PadX" }, new[] { changer.ImagesToChange[0].sprite.name, changer.ImagesToChange[1].sprite.name });

            // a 4x4 sheet, first row, 4 frames at 10 fps: each call shows the frame of the time
            var sheet = new GameObject("Sheet");
            sheet.AddComponent<SpriteRenderer>().sharedMaterial = new Material(new Shader()) { name = "Sheet" };
            SpriteSheet animation = sheet.AddComponent<SpriteSheet>();
            Host.Step();
            var offsets = new System.Collections.Generic.HashSet<float>();
            for (int i = 0; i < 8; i++)
            {
                animation.StartAnimation();
                Material material = sheet.GetComponent<Renderer>().material;
                Assert.Equal(new Vector2(0.25f, 0.25f), material.GetTextureScale("_MainTex"));
                Assert.Equal(0.75f, material.GetTextureOffset("_MainTex").y);
                offsets.Add(material.GetTextureOffset("_MainTex").x);
                Host.Run(0.1f);
            }
            Assert.Equal(new[] { 0f, 0.25f, 0.5f, 0.75f }, new System.Collections.Generic.SortedSet<float>(offsets));
        }
    }
}
