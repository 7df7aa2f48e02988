/*
 * Builds an unlockable enemy gallery from Dialogue System Lua variables. Each time the component
 * is enabled, OnEnable reads 44 counters named "achievement.01" to "achievement.44". For each one
 * it puts either the enemy's portrait or a shared locked sprite into that enemy's grid slot, and
 * records the outcome in a matching bool. ShowCard later reads only those bools, so it reflects
 * the state at the last OnEnable. For an unlocked enemy it fills one shared detail card with the
 * portrait and localized I2 title and description terms; for a locked enemy it blanks the card
 * through CleanCard.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PixelCrushers.DialogueSystem;
using UnityEngine.SceneManagement;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine.Video;
using MoreMountains.InventoryEngine;
/// <summary>
/// For every enemy the class keeps four things in parallel: a portrait Sprite, a grid Image slot,
/// an unlock bool, and one branch each in OnEnable and ShowCard. Adding an enemy means extending
/// all of them with the same name so that the string key passed to ShowCard matches.
/// </summary>
public class Enemypedia : MonoBehaviour
{
    /// <summary>
    /// Shared placeholder for the grid slot of any enemy whose counter is below its threshold. The
    /// detail card never uses it: locked enemies get EmptySprite through CleanCard instead.
    /// </summary>
    public Sprite LockedImage;
    /// <summary>
    /// Portraits, one per enemy. Each one is used twice: OnEnable puts it into the enemy's grid
    /// slot when unlocked, and ShowCard puts it into CardImage when that enemy is selected.
    /// </summary>
    public Sprite DrunkenBee,SpittingHead,LostHipster,BigSpittingHead,Swinagon,MonolegFrog,BoredGoblin,MeanLeaf,SkinnyTroll,HighBear,RabidBeaver,GrumpyPumpkin,Madshroom,KarenZombie,HeadOfNavigator,BlindSpider,Abomination,SoberMan,FatBat,AccountantZombie,MonthlyGhost,LameSkeleton,BadBreathZombie,TeruTeru,ZombieSquid,SwampOrc,BothersomeMosquito,SexySnail,FishyWarrior,Tetraclop,StonedBot,PhallicDrone,WalkingBin,DeadBird,PossessedCowSkull,SteemyBot,StupidMummy,HotGolem,OrangeGoblin,StressedKnight,GargleGoyle,HeartburnDemon,VeryStressedKnight,Timmy;
    /// <summary>
    /// Grid slots, one per enemy, from here down to ImgTimmy. OnEnable writes a sprite into every
    /// slot on each enable, so every reference has to be assigned in the Inspector or that write
    /// fails.
    /// </summary>
    public Image ImgDrunkenBee;
    public Image ImgSpittingHead;
    public Image ImgLostHipster;
    public Image ImgBigSpittingHead;
    public Image ImgSwinagon;
    public Image ImgMonolegFrog;
    public Image ImgBoredGoblin;
    public Image ImgMeanLeaf;
    public Image ImgSkinnyTroll;
    public Image ImgHighBear;
    public Image ImgRabidBeaver;
    public Image ImgGrumpyPumpkin;
    public Image ImgMadshroom;
    public Image ImgKarenZombie;
    public Image ImgHeadOfNavigator;
    public Image ImgBlindSpider;
    public Image ImgAbomination;
    public Image ImgSoberMan;
    public Image ImgFatBat;
    public Image ImgAccountantZombie;
    public Image ImgMonthlyGhost;
    public Image ImgLameSkeleton;
    public Image ImgBadBreathZombie;
    public Image ImgTeruTeru;
    public Image ImgZombieSquid;
    public Image ImgSwampOrc;
    public Image ImgBothersomeMosquito;
    public Image ImgSexySnail;
    public Image ImgFishyWarrior;
    public Image ImgTetraclop;
    public Image ImgStonedBot;
    public Image ImgPhallicDrone;
    public Image ImgWalkingBin;
    public Image ImgDeadBird;
    public Image ImgPossessedCowSkull;
    public Image ImgSteemyBot;
    public Image ImgStupidMummy;
    public Image ImgHotGolem;
    public Image ImgOrangeGoblin;
    public Image ImgStressedKnight;
    public Image ImgGargleGoyle;
    public Image ImgHeartburnDemon;
    public Image ImgVeryStressedKnight;
    public Image ImgTimmy;
    /// <summary>
    /// The card fields below form a single detail view shared by all 44 enemies. Whichever ShowCard
    /// or CleanCard call ran last decides what they show.
    /// </summary>
    public Text CardTitle;
    /// <summary>
    /// Holds the localized description term for the selected unlocked enemy, or an empty string
    /// after CleanCard.
    /// </summary>
    public Text CardDescription;
    /// <summary>
    /// Receives the selected enemy's portrait, or EmptySprite when the selection is locked.
    /// </summary>
    public Image CardImage;
    /// <summary>
    /// CleanCard puts this into CardImage so that a locked selection shows no portrait at all.
    /// </summary>
    public Sprite EmptySprite;
    
    /// <summary>
    /// Unlock flags written by OnEnable and read only by ShowCard. They stay hidden from the
    /// Inspector but remain public. OnEnable overwrites every one of them, so a value set elsewhere
    /// lasts only until the next enable. Before the first OnEnable they are all false, so any
    /// ShowCard call ends in CleanCard.
    /// </summary>
    [HideInInspector]public bool BoolDrunkenBee,BoolSpittingHead,BoolLostHipster,BoolBigSpittingHead,BoolSwinagon,BoolMonolegFrog,BoolBoredGoblin,BoolMeanLeaf,BoolSkinnyTroll,BoolHighBear,BoolRabidBeaver,BoolGrumpyPumpkin,BoolMadshroom,BoolKarenZombie,BoolHeadOfNavigator,BoolBlindSpider,BoolAbomination,BoolSoberMan,BoolFatBat,BoolAccountantZombie,BoolMonthlyGhost,BoolLameSkeleton,BoolBadBreathZombie,BoolTeruTeru,BoolZombieSquid,BoolSwampOrc,BoolBothersomeMosquito,BoolSexySnail,BoolFishyWarrior,BoolTetraclop,BoolStonedBot,BoolPhallicDrone,BoolWalkingBin,BoolDeadBird,BoolPossessedCowSkull,BoolSteemyBot,BoolStupidMummy,BoolHotGolem,BoolOrangeGoblin,BoolStressedKnight,BoolGargleGoyle,BoolHeartburnDemon,BoolVeryStressedKnight,BoolTimmy;
    /// <summary>
    /// Runs every time the component is enabled, so reopening the gallery re-reads every counter
    /// and picks up progress made since the last time. Each block reads one Lua variable as an int
    /// and compares it with a fixed threshold. Most thresholds are 10, but nine of them are 1. The
    /// block then sets both the grid sprite and the flag, so a slot and its flag can never disagree
    /// after this method returns.
    /// </summary>
    void OnEnable()
    { 
        // Threshold of 10: a counter of 9 leaves the bee slot on LockedImage with BoolDrunkenBee
        // false, while 10 or more shows the DrunkenBee portrait and sets the flag true.
        if(DialogueLua.GetVariable("achievement.01").asInt >= 10)
        {
            ImgDrunkenBee.sprite=DrunkenBee;
            BoolDrunkenBee=true;
        } else
        {
            ImgDrunkenBee.sprite=LockedImage;
            BoolDrunkenBee=false;
        }
        // Same 10-count rule, applied to achievement.02 for the SpittingHead slot.
        if(DialogueLua.GetVariable("achievement.02").asInt >= 10)
        {
            ImgSpittingHead.sprite=SpittingHead;
            BoolSpittingHead=true;
        } else
        {
            ImgSpittingHead.sprite=LockedImage;
            BoolSpittingHead=false;
        }
        // achievement.03 drives LostHipster under the 10-count rule.
        if(DialogueLua.GetVariable("achievement.03").asInt >= 10)
        {
            ImgLostHipster.sprite=LostHipster;
            BoolLostHipster=true;
        } else
        {
            ImgLostHipster.sprite=LockedImage;
            BoolLostHipster=false;
        }
        // This is the first of the nine counters unlocked at 1 instead of 10. A single increment
        // of achievement.04 is enough to reveal BigSpittingHead.
        if(DialogueLua.GetVariable("achievement.04").asInt >= 1)
        {
            ImgBigSpittingHead.sprite=BigSpittingHead;
            BoolBigSpittingHead=true;
        } else
        {
            ImgBigSpittingHead.sprite=LockedImage;
            BoolBigSpittingHead=false;
        }
        // achievement.05 unlocks MonolegFrog at 10. The grid and card order both put it fifth,
        // matching the counter number.
        if(DialogueLua.GetVariable("achievement.05").asInt >= 10)
        {
            ImgMonolegFrog.sprite=MonolegFrog;
            BoolMonolegFrog=true;
        } else
        {
            ImgMonolegFrog.sprite=LockedImage;
            BoolMonolegFrog=false;
        }
        // achievement.06 unlocks BoredGoblin at 10.
        if(DialogueLua.GetVariable("achievement.06").asInt >= 10)
        {
            ImgBoredGoblin.sprite=BoredGoblin;
            BoolBoredGoblin=true;
        } else
        {
            ImgBoredGoblin.sprite=LockedImage;
            BoolBoredGoblin=false;
        }
        // achievement.07 unlocks SkinnyTroll. Its card terms in ShowCard also use 07.
        if(DialogueLua.GetVariable("achievement.07").asInt >= 10)
        {
            ImgSkinnyTroll.sprite=SkinnyTroll;
            BoolSkinnyTroll=true;
        } else
        {
            ImgSkinnyTroll.sprite=LockedImage;
            BoolSkinnyTroll=false;
        }
        // achievement.08 unlocks MeanLeaf, but ShowCard reads the zz_card09 terms for MeanLeaf.
        // The card term numbers follow ShowCard's own sequence, not the achievement numbers.
        if(DialogueLua.GetVariable("achievement.08").asInt >= 10)
        {
            ImgMeanLeaf.sprite=MeanLeaf;
            BoolMeanLeaf=true;
        } else
        {
            ImgMeanLeaf.sprite=LockedImage;
            BoolMeanLeaf=false;
        }
        // achievement.09 unlocks HighBear, which ShowCard pairs with the zz_card08 terms. This
        // block and the MeanLeaf block are swapped relative to the card numbering.
        if(DialogueLua.GetVariable("achievement.09").asInt >= 10)
        {
            ImgHighBear.sprite=HighBear;
            BoolHighBear=true;
        } else
        {
            ImgHighBear.sprite=LockedImage;
            BoolHighBear=false;
        }
        // Threshold of 1: any positive value of achievement.10 unlocks RabidBeaver, while 0 or a
        // negative value keeps it locked.
        if(DialogueLua.GetVariable("achievement.10").asInt >= 1)
        {
            ImgRabidBeaver.sprite=RabidBeaver;
            BoolRabidBeaver=true;
        } else
        {
            ImgRabidBeaver.sprite=LockedImage;
            BoolRabidBeaver=false;
        }
        // achievement.11 also uses the threshold of 1, for Swinagon. The Swinagon sprite and slot
        // are declared fifth, but this counter sets the unlock.
        if(DialogueLua.GetVariable("achievement.11").asInt >= 1)
        {
            ImgSwinagon.sprite=Swinagon;
            BoolSwinagon=true;
        } else
        {
            ImgSwinagon.sprite=LockedImage;
            BoolSwinagon=false;
        }
        // achievement.12 unlocks GrumpyPumpkin at 10.
        if(DialogueLua.GetVariable("achievement.12").asInt >= 10)
        {
            ImgGrumpyPumpkin.sprite=GrumpyPumpkin;
            BoolGrumpyPumpkin=true;
        } else
        {
            ImgGrumpyPumpkin.sprite=LockedImage;
            BoolGrumpyPumpkin=false;
        }
        // achievement.13 unlocks KarenZombie at 10.
        if(DialogueLua.GetVariable("achievement.13").asInt >= 10)
        {
            ImgKarenZombie.sprite=KarenZombie;
            BoolKarenZombie=true;
        } else
        {
            ImgKarenZombie.sprite=LockedImage;
            BoolKarenZombie=false;
        }
        // achievement.14 unlocks HeadOfNavigator at 10.
        if(DialogueLua.GetVariable("achievement.14").asInt >= 10)
        {
            ImgHeadOfNavigator.sprite=HeadOfNavigator;
            BoolHeadOfNavigator=true;
        } else
        {
            ImgHeadOfNavigator.sprite=LockedImage;
            BoolHeadOfNavigator=false;
        }
        // achievement.15 unlocks BlindSpider at 10.
        if(DialogueLua.GetVariable("achievement.15").asInt >= 10)
        {
            ImgBlindSpider.sprite=BlindSpider;
            BoolBlindSpider=true;
        } else
        {
            ImgBlindSpider.sprite=LockedImage;
            BoolBlindSpider=false;
        }
        // achievement.16 unlocks Madshroom at 10. The field declarations list Madshroom before
        // KarenZombie, but these blocks follow the counter numbers, not the declaration order.
        if(DialogueLua.GetVariable("achievement.16").asInt >= 10)
        {
            ImgMadshroom.sprite=Madshroom;
            BoolMadshroom=true;
        } else
        {
            ImgMadshroom.sprite=LockedImage;
            BoolMadshroom=false;
        }
        // Threshold of 1 for achievement.17: Abomination is revealed after a single count.
        if(DialogueLua.GetVariable("achievement.17").asInt >= 1)
        {
            ImgAbomination.sprite=Abomination;
            BoolAbomination=true;
        } else
        {
            ImgAbomination.sprite=LockedImage;
            BoolAbomination=false;
        }
        // achievement.18 unlocks AccountantZombie at 10.
        if(DialogueLua.GetVariable("achievement.18").asInt >= 10)
        {
            ImgAccountantZombie.sprite=AccountantZombie;
            BoolAccountantZombie=true;
        } else
        {
            ImgAccountantZombie.sprite=LockedImage;
            BoolAccountantZombie=false;
        }
        // achievement.19 unlocks SoberMan at 10.
        if(DialogueLua.GetVariable("achievement.19").asInt >= 10)
        {
            ImgSoberMan.sprite=SoberMan;
            BoolSoberMan=true;
        } else
        {
            ImgSoberMan.sprite=LockedImage;
            BoolSoberMan=false;
        }
        // achievement.20 unlocks LameSkeleton at 10.
        if(DialogueLua.GetVariable("achievement.20").asInt >= 10)
        {
            ImgLameSkeleton.sprite=LameSkeleton;
            BoolLameSkeleton=true;
        } else
        {
            ImgLameSkeleton.sprite=LockedImage;
            BoolLameSkeleton=false;
        }
        // achievement.21 unlocks FatBat at 10.
        if(DialogueLua.GetVariable("achievement.21").asInt >= 10)
        {
            ImgFatBat.sprite=FatBat;
            BoolFatBat=true;
        } else
        {
            ImgFatBat.sprite=LockedImage;
            BoolFatBat=false;
        }
        // achievement.22 unlocks MonthlyGhost at 10.
        if(DialogueLua.GetVariable("achievement.22").asInt >= 10)
        {
            ImgMonthlyGhost.sprite=MonthlyGhost;
            BoolMonthlyGhost=true;
        } else
        {
            ImgMonthlyGhost.sprite=LockedImage;
            BoolMonthlyGhost=false;
        }
        // achievement.23 uses the threshold of 1 for BadBreathZombie.
        if(DialogueLua.GetVariable("achievement.23").asInt >= 1)
        {
            ImgBadBreathZombie.sprite=BadBreathZombie;
            BoolBadBreathZombie=true;
        } else
        {
            ImgBadBreathZombie.sprite=LockedImage;
            BoolBadBreathZombie=false;
        }
        // achievement.24 uses the threshold of 1 for TeruTeru.
        if(DialogueLua.GetVariable("achievement.24").asInt >= 1)
        {
            ImgTeruTeru.sprite=TeruTeru;
            BoolTeruTeru=true;
        } else
        {
            ImgTeruTeru.sprite=LockedImage;
            BoolTeruTeru=false;
        }
        // achievement.25 unlocks ZombieSquid at 10.
        if(DialogueLua.GetVariable("achievement.25").asInt >= 10)
        {
            ImgZombieSquid.sprite=ZombieSquid;
            BoolZombieSquid=true;
        } else
        {
            ImgZombieSquid.sprite=LockedImage;
            BoolZombieSquid=false;
        }
        
        // achievement.26 unlocks BothersomeMosquito at 10.
        if(DialogueLua.GetVariable("achievement.26").asInt >= 10)
        {
            ImgBothersomeMosquito.sprite=BothersomeMosquito;
            BoolBothersomeMosquito=true;
        } else
        {
            ImgBothersomeMosquito.sprite=LockedImage;
            BoolBothersomeMosquito=false;
        }
        // achievement.27 unlocks SwampOrc at 10.
        if(DialogueLua.GetVariable("achievement.27").asInt >= 10)
        {
            ImgSwampOrc.sprite=SwampOrc;
            BoolSwampOrc=true;
        } else
        {
            ImgSwampOrc.sprite=LockedImage;
            BoolSwampOrc=false;
        }
        
        // achievement.28 unlocks FishyWarrior at 10.
        if(DialogueLua.GetVariable("achievement.28").asInt >= 10)
        {
            ImgFishyWarrior.sprite=FishyWarrior;
            BoolFishyWarrior=true;
        } else
        {
            ImgFishyWarrior.sprite=LockedImage;
            BoolFishyWarrior=false;
        }
        // achievement.29 unlocks SexySnail at 10.
        if(DialogueLua.GetVariable("achievement.29").asInt >= 10)
        {
            ImgSexySnail.sprite=SexySnail;
            BoolSexySnail=true;
        } else
        {
            ImgSexySnail.sprite=LockedImage;
            BoolSexySnail=false;
        }
        // achievement.30 uses the threshold of 1 for Tetraclop.
        if(DialogueLua.GetVariable("achievement.30").asInt >= 1)
        {
            ImgTetraclop.sprite=Tetraclop;
            BoolTetraclop=true;
        } else
        {
            ImgTetraclop.sprite=LockedImage;
            BoolTetraclop=false;
        }
        // achievement.31 unlocks PossessedCowSkull at 10. The next three checks start on the same
        // line as the closing brace before them, but they are still separate if statements rather
        // than else branches, so each is evaluated on every enable.
        if(DialogueLua.GetVariable("achievement.31").asInt >= 10)
        {
            ImgPossessedCowSkull.sprite=PossessedCowSkull;
            BoolPossessedCowSkull=true;
        } else
        {
            ImgPossessedCowSkull.sprite=LockedImage;
            BoolPossessedCowSkull=false;
        }if(DialogueLua.GetVariable("achievement.32").asInt >= 10)
        {
            // Reached when achievement.32 is at least 10. DeadBird's card terms in ShowCard are
            // numbered 33, one higher than this counter.
            ImgDeadBird.sprite=DeadBird;
            BoolDeadBird=true;
        } else 
        {
            ImgDeadBird.sprite=LockedImage;
            BoolDeadBird=false;
        }if(DialogueLua.GetVariable("achievement.33").asInt >= 10)
        {
            // Reached when achievement.33 is at least 10. WalkingBin reads the zz_card34 terms in
            // ShowCard.
            ImgWalkingBin.sprite=WalkingBin;
            BoolWalkingBin=true;
        } else 
        {
            ImgWalkingBin.sprite=LockedImage;
            BoolWalkingBin=false;
        }if(DialogueLua.GetVariable("achievement.34").asInt >= 10)
        {
            // Reached when achievement.34 is at least 10. StonedBot reads the zz_card35 terms in
            // ShowCard.
            ImgStonedBot.sprite=StonedBot;
            BoolStonedBot=true;
        } else 
        {
            ImgStonedBot.sprite=LockedImage;
            BoolStonedBot=false;
        }
        
        // achievement.35 unlocks PhallicDrone, which ShowCard pairs with the zz_card32 terms.
        // Counters 32 to 35 and cards 32 to 35 therefore line up as a rotation rather than one to
        // one.
        if(DialogueLua.GetVariable("achievement.35").asInt >= 10)
        {
            ImgPhallicDrone.sprite=PhallicDrone;
            BoolPhallicDrone=true;
        } else 
        {
            ImgPhallicDrone.sprite=LockedImage;
            BoolPhallicDrone=false;
        }
            // achievement.36 uses the threshold of 1 for SteemyBot. The extra indentation has no
            // effect on control flow.
            if(DialogueLua.GetVariable("achievement.36").asInt >= 1)
        {
            ImgSteemyBot.sprite=SteemyBot;
            BoolSteemyBot=true;
        } else
        {
            ImgSteemyBot.sprite=LockedImage;
            BoolSteemyBot=false;
        }
        // achievement.37 unlocks StupidMummy at 10.
        if(DialogueLua.GetVariable("achievement.37").asInt >= 10)
        {
            ImgStupidMummy.sprite=StupidMummy;
            BoolStupidMummy=true;
        } else
        {
            ImgStupidMummy.sprite=LockedImage;
            BoolStupidMummy=false;
        }
        // achievement.38 unlocks StressedKnight at 10.
        if(DialogueLua.GetVariable("achievement.38").asInt >= 10)
        {
            ImgStressedKnight.sprite=StressedKnight;
            BoolStressedKnight=true;
        } else
        {
            ImgStressedKnight.sprite=LockedImage;
            BoolStressedKnight=false;
        }
        // achievement.39 unlocks VeryStressedKnight at 10, separately from StressedKnight. Either
        // knight can be unlocked while the other stays locked.
        if(DialogueLua.GetVariable("achievement.39").asInt >= 10)
        {
            ImgVeryStressedKnight.sprite=VeryStressedKnight;
            BoolVeryStressedKnight=true;
        } else
        {
            ImgVeryStressedKnight.sprite=LockedImage;
            BoolVeryStressedKnight=false;
        }
        // achievement.40 unlocks GargleGoyle, which ShowCard pairs with the zz_card41 terms.
        if(DialogueLua.GetVariable("achievement.40").asInt >= 10)
        {
            ImgGargleGoyle.sprite=GargleGoyle;
            BoolGargleGoyle=true;
        } else
        {
            ImgGargleGoyle.sprite=LockedImage;
            BoolGargleGoyle=false;
        }
        // achievement.41 unlocks HotGolem, which ShowCard pairs with the zz_card40 terms. This
        // pair is swapped like MeanLeaf and HighBear.
        if(DialogueLua.GetVariable("achievement.41").asInt >= 10)
        {
            ImgHotGolem.sprite=HotGolem;
            BoolHotGolem=true;
        } else
        {
            ImgHotGolem.sprite=LockedImage;
            BoolHotGolem=false;
        }
        // achievement.42 unlocks OrangeGoblin at 10.
        if(DialogueLua.GetVariable("achievement.42").asInt >= 10)
        {
            ImgOrangeGoblin.sprite=OrangeGoblin;
            BoolOrangeGoblin=true;
        } else
        {
            ImgOrangeGoblin.sprite=LockedImage;
            BoolOrangeGoblin=false;
        }
        // achievement.43 unlocks HeartburnDemon at 10.
        if(DialogueLua.GetVariable("achievement.43").asInt >= 10)
        {
            ImgHeartburnDemon.sprite=HeartburnDemon;
            BoolHeartburnDemon=true;
        } else
        {
            ImgHeartburnDemon.sprite=LockedImage;
            BoolHeartburnDemon=false;
        }
        // This is the last check and the ninth one using the threshold of 1: achievement.44
        // reveals Timmy after a single count.
        if(DialogueLua.GetVariable("achievement.44").asInt >= 1)
        {
            ImgTimmy.sprite=Timmy;
            BoolTimmy=true;
        } else
        {
            ImgTimmy.sprite=LockedImage;
            BoolTimmy=false;
        }
    }

    /// <summary>
    /// Fills the shared detail card for the enemy named by the card key, which must exactly match
    /// one of the 44 names tested below (case-sensitive). The tests are separate if statements, not
    /// an else-if chain, so every comparison runs on each call. Because the keys are distinct, at
    /// most one branch acts. A key that matches nothing, including null, leaves the card exactly as
    /// it was. A locked match clears the card instead.
    /// </summary>
    public void ShowCard(string card)
    {
        // Unlocked path: the portrait comes from the same sprite field used for the grid, and the
        // text comes from I2 Localization terms in the current language. For example, with
        // BoolDrunkenBee true the card shows the DrunkenBee sprite and the translations of
        // zz_card01title and zz_card01description.
        if(card=="DrunkenBee")
        {
            if(BoolDrunkenBee)
            { 
               CardImage.sprite=DrunkenBee; 
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card01title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card01description");
            } else
            {
                CleanCard();
            }
        }
        // SpittingHead reads the zz_card02 terms, in line with achievement.02.
        if(card=="SpittingHead")
        {
            if(BoolSpittingHead)
            { 
               CardImage.sprite=SpittingHead; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card02title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card02description");
            } else
            {
                CleanCard();
            }
        }
        // LostHipster reads the zz_card03 terms.
        if(card=="LostHipster")
        {
            if(BoolLostHipster)
            { 
               CardImage.sprite=LostHipster; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card03title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card03description");
            } else
            {
               CleanCard();
            }
        }
        // BigSpittingHead reads the zz_card04 terms. Its flag only needs a counter of 1.
        if(card=="BigSpittingHead")
        {
            if(BoolBigSpittingHead)
            { 
               CardImage.sprite=BigSpittingHead; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card04title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card04description");
            } else
            {
               CleanCard();
            }
        }
        // MonolegFrog reads the zz_card05 terms.
        if(card=="MonolegFrog")
        {
            if(BoolMonolegFrog)
            { 
               CardImage.sprite=MonolegFrog; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card05title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card05description");
            } else
            {
                CleanCard();
            }
        }
        // BoredGoblin reads the zz_card06 terms.
        if(card=="BoredGoblin")
        {
            if(BoolBoredGoblin)
            { 
               CardImage.sprite=BoredGoblin; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card06title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card06description");
            } else
            {
                CleanCard();
            }
        }
        // SkinnyTroll reads the zz_card07 terms.
        if(card=="SkinnyTroll")
        {
            if(BoolSkinnyTroll)
            { 
               CardImage.sprite=SkinnyTroll; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card07title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card07description");
            } else
            {
                CleanCard();
            }
        }
        // HighBear reads the zz_card08 terms, although its unlock flag comes from achievement.09.
        if(card=="HighBear")
        {
            if(BoolHighBear)
            { 
               CardImage.sprite=HighBear; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card08title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card08description");
            } else
            {
                CleanCard();
            }
        }
        // MeanLeaf reads the zz_card09 terms, although its unlock flag comes from achievement.08.
        if(card=="MeanLeaf")
        {
            if(BoolMeanLeaf)
            { 
               CardImage.sprite=MeanLeaf; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card09title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card09description");
            } else
            {
                CleanCard();
            }
        }
        // RabidBeaver reads the zz_card10 terms.
        if(card=="RabidBeaver")
        {
            if(BoolRabidBeaver)
            { 
               CardImage.sprite=RabidBeaver; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card10title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card10description");
            } else
            {
                CleanCard();
            }
        }if(card=="Swinagon")
        {
            // This branch for the "Swinagon" key starts on the closing-brace line above it, but it
            // is still an independent if. It reads the zz_card11 terms when unlocked.
            if(BoolSwinagon)
            { 
               CardImage.sprite=Swinagon; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card11title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card11description");
            } else
            {
                CleanCard();
            }
        }
        // GrumpyPumpkin reads the zz_card12 terms.
        if(card=="GrumpyPumpkin")
        {
            if(BoolGrumpyPumpkin)
            { 
               CardImage.sprite=GrumpyPumpkin; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card12title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card12description");
            } else
            {
                CleanCard();
            }
        }
        // KarenZombie reads the zz_card13 terms.
        if(card=="KarenZombie")
        {
            if(BoolKarenZombie)
            { 
               CardImage.sprite=KarenZombie; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card13title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card13description");
            } else
            {
                CleanCard();
            }
        }
        // HeadOfNavigator reads the zz_card14 terms.
        if(card=="HeadOfNavigator")
        {
            if(BoolHeadOfNavigator)
            { 
               CardImage.sprite=HeadOfNavigator; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card14title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card14description");
            } else
            {
                CleanCard();
            }
        }
        // BlindSpider reads the zz_card15 terms.
        if(card=="BlindSpider")
        {
            if(BoolBlindSpider)
            { 
               CardImage.sprite=BlindSpider; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card15title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card15description");
            } else
            {
                CleanCard();
            }
        }
        // Madshroom reads the zz_card16 terms.
        if(card=="Madshroom")
        {
            if(BoolMadshroom)
            { 
               CardImage.sprite=Madshroom; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card16title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card16description");
            } else
            {
                CleanCard();
            }
        }
        // Abomination reads the zz_card17 terms.
        if(card=="Abomination")
        {
            if(BoolAbomination)
            { 
               CardImage.sprite=Abomination; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card17title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card17description");
            } else
            {
                CleanCard();
            }
        } 
        // AccountantZombie reads the zz_card18 terms.
        if(card=="AccountantZombie")
        {
            if(BoolAccountantZombie)
            { 
               CardImage.sprite=AccountantZombie; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card18title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card18description");
            } else
            {
                CleanCard();
            }
        }
        // SoberMan reads the zz_card19 terms.
        if(card=="SoberMan")
        {
            if(BoolSoberMan)
            { 
               CardImage.sprite=SoberMan; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card19title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card19description");
            } else
            {
                CleanCard();
            }
        }
        // LameSkeleton reads the zz_card20 terms.
        if(card=="LameSkeleton")
        {
            if(BoolLameSkeleton)
            { 
               CardImage.sprite=LameSkeleton; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card20title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card20description");
            } else
            {
                CleanCard();
            }
        }
        // FatBat reads the zz_card21 terms.
        if(card=="FatBat")
        {
            if(BoolFatBat)
            { 
               CardImage.sprite=FatBat; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card21title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card21description");
            } else
            {
                CleanCard();
            }
        }
        // MonthlyGhost reads the zz_card22 terms.
        if(card=="MonthlyGhost")
        {
            if(BoolMonthlyGhost)
            { 
               CardImage.sprite=MonthlyGhost; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card22title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card22description");
            } else
            {
                CleanCard();
            }
        }
        // BadBreathZombie reads the zz_card23 terms.
        if(card=="BadBreathZombie")
        {
            if(BoolBadBreathZombie)
            { 
               CardImage.sprite=BadBreathZombie; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card23title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card23description");
            } else
            {
                CleanCard();
            }
        }
        // TeruTeru reads the zz_card24 terms.
        if(card=="TeruTeru")
        {
            if(BoolTeruTeru)
            { 
               CardImage.sprite=TeruTeru; 

               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card24title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card24description");
            } else
            {
                CleanCard();
            }
        }
        // ZombieSquid reads the zz_card25 terms.
        if(card=="ZombieSquid")
        {
            if(BoolZombieSquid)
            { 
               CardImage.sprite=ZombieSquid; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card25title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card25description");
            } else
            {
                CleanCard();
            }
        }
        // BothersomeMosquito reads the zz_card26 terms.
        if(card=="BothersomeMosquito")
        {
            if(BoolBothersomeMosquito)
            { 
               CardImage.sprite=BothersomeMosquito; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card26title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card26description");
            } else
            {
                CleanCard();
            }
        }
        // SwampOrc reads the zz_card27 terms.
        if(card=="SwampOrc")
        {
            if(BoolSwampOrc)
            { 
               CardImage.sprite=SwampOrc; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card27title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card27description");
            } else
            {
                CleanCard();
            }
        }
        // FishyWarrior reads the zz_card28 terms.
        if(card=="FishyWarrior")
        {
            if(BoolFishyWarrior)
            { 
               CardImage.sprite=FishyWarrior; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card28title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card28description");
            } else
            {
                CleanCard();
            }
        }
        // SexySnail reads the zz_card29 terms.
        if(card=="SexySnail")
        {
            if(BoolSexySnail)
            { 
               CardImage.sprite=SexySnail; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card29title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card29description");
            } else
            {
                CleanCard();
            }
        }
        // Tetraclop reads the zz_card30 terms.
        if(card=="Tetraclop")
        {
            if(BoolTetraclop)
            { 
               CardImage.sprite=Tetraclop; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card30title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card30description");
            } else
            {
                CleanCard();
            }
        }
        // PossessedCowSkull reads the zz_card31 terms.
        if(card=="PossessedCowSkull")
        {
            if(BoolPossessedCowSkull)
            { 
               CardImage.sprite=PossessedCowSkull; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card31title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card31description");
            } else 
            {
                CleanCard();
            }
        }
        // PhallicDrone reads the zz_card32 terms, while its flag comes from achievement.35.
        if(card=="PhallicDrone")
        {
            if(BoolPhallicDrone)
            { 
               CardImage.sprite=PhallicDrone; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card32title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card32description");
            } else 
            {
                CleanCard();
            }
        }
        // DeadBird reads the zz_card33 terms, while its flag comes from achievement.32.
        if(card=="DeadBird")
        {
            if(BoolDeadBird)
            { 
               CardImage.sprite=DeadBird; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card33title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card33description");
            } else
            {
                CleanCard();
            }
        }
        // WalkingBin reads the zz_card34 terms, while its flag comes from achievement.33.
        if(card=="WalkingBin")
        {
            if(BoolWalkingBin)
            { 
               CardImage.sprite=WalkingBin; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card34title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card34description");
            } else
            {
                CleanCard();
            }
        }
        // StonedBot reads the zz_card35 terms, while its flag comes from achievement.34.
        if(card=="StonedBot")
        {
            if(BoolStonedBot)
            { 
               CardImage.sprite=StonedBot; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card35title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card35description");
            } else 
            {
                CleanCard();
            }
        }
        // SteemyBot reads the zz_card36 terms.
        if(card=="SteemyBot")
        {
            if(BoolSteemyBot)
            { 
               CardImage.sprite=SteemyBot; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card36title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card36description");
            } else
            {
                CleanCard();
            }
        }
        // StupidMummy reads the zz_card37 terms.
        if(card=="StupidMummy")
        {
            if(BoolStupidMummy)
            { 
               CardImage.sprite=StupidMummy; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card37title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card37description");
            } else
            {
                CleanCard();
            }
        }
        // StressedKnight reads the zz_card38 terms.
        if(card=="StressedKnight")
        {
            if(BoolStressedKnight)
            { 
               CardImage.sprite=StressedKnight; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card38title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card38description");
            } else
            {
                CleanCard();
            }
        }
        // VeryStressedKnight reads the zz_card39 terms. Its key must be the full
        // "VeryStressedKnight", since "StressedKnight" is matched only by the branch above.
        if(card=="VeryStressedKnight")
        {
            if(BoolVeryStressedKnight)
            { 
               CardImage.sprite=VeryStressedKnight; 
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card39title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card39description");
            } else
            {
                CleanCard();
            }
        }
        // HotGolem reads the zz_card40 terms, while its flag comes from achievement.41.
        if(card=="HotGolem")
        {
            if(BoolHotGolem)
            { 
               CardImage.sprite=HotGolem; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card40title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card40description");
            } else
            {
                CleanCard();
            }
        }
        // GargleGoyle reads the zz_card41 terms, while its flag comes from achievement.40.
        if(card=="GargleGoyle")
        {
            if(BoolGargleGoyle)
            { 
               CardImage.sprite=GargleGoyle; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card41title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card41description");
            } else
            {
                CleanCard();
            }
        }
        // OrangeGoblin reads the zz_card42 terms.
        if(card=="OrangeGoblin")
        {
            if(BoolOrangeGoblin)
            { 
               CardImage.sprite=OrangeGoblin; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card42title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card42description");
            } else
            {
                CleanCard();
            }
        }
        // HeartburnDemon reads the zz_card43 terms.
        if(card=="HeartburnDemon")
        {
            if(BoolHeartburnDemon)
            { 
               CardImage.sprite=HeartburnDemon; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card43title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card43description");
            } else
            {
                CleanCard();
            }
        }
        // This is the last key. Timmy reads the zz_card44 terms, and his flag needs only a counter
        // of 1.
        if(card=="Timmy")
        {
            if(BoolTimmy)
            { 
               CardImage.sprite=Timmy; 
               
               CardTitle.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card44title");
               CardDescription.text=I2.Loc.LocalizationManager.GetTermTranslation("zz_card44description");
            } else
            {
                CleanCard();
            }
        }
    }
    
    /// <summary>
    /// Resets the shared card to a blank state. ShowCard calls it for every locked selection, and
    /// because it is public it can also be called on its own. It touches only the three card fields
    /// and leaves the grid slots and unlock flags unchanged.
    /// </summary>
    public void CleanCard()
    {
        // Uses EmptySprite rather than LockedImage, so a locked selection shows an empty card
        // instead of the grid's locked placeholder.
        CardImage.sprite=EmptySprite;
        // The title and description are set to empty strings instead of a localized term, so a
        // cleared card looks the same in every language.
        CardTitle.text="";
        CardDescription.text="";
    }
    
}
