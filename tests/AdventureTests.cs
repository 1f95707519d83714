/*
 * Drives the game end to end through GameDriver taps, holds, releases and quits, reading each
 * screen as text and checking the MenuControl.Instance state behind it. Every test begins with
 * GameDriver.Start. Most then reach a run either by tapping through the intro and hero creation or
 * through GameDriver.StartRun. The save tests read save.json under Application.persistentDataPath,
 * restart with GameDriver.Start(false), after which a Continue button is offered, and compare
 * screens and file text from before and after. All tests share the static MenuControl.Instance,
 * and the assembly-wide setting that disables test parallelization keeps two tests from using it
 * at once.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 5: a new game through intro and hero creation to the adventure map; saving and continuing.
public class AdventureTests
{
    /// <summary>
    /// Read anew on each use rather than cached, so after a restart it follows whatever
    /// MenuControl.Instance then holds.
    /// </summary>
    static MenuControl Mc
    {
        get { return MenuControl.Instance; }
    }

    /// <summary>
    /// Taps New Game and then Next three times, once for each intro scene the intro test checks,
    /// and returns the hero creation screen text; this relies on the intro not yet having been
    /// shown in the fresh game.
    /// </summary>
    static string ToHeroMenu()
    {
        GameDriver.Start();
        return GameDriver.Do("tap StartNewGameButton", "tap RenderNextSceneButton", "tap RenderNextSceneButton", "tap RenderNextSceneButton");
    }

    /// <summary>
    /// Turns map items and collectibles into their uniqueID strings so that lists of Unity objects
    /// can be compared by value; Object here is UnityEngine.Object, and any element that is neither
    /// a CollectibleItem nor an AdventureItem makes the cast throw InvalidCastException.
    /// </summary>
    static List<string> Ids(IEnumerable<Object> items)
    {
        return items.Select(item => item is CollectibleItem ? ((CollectibleItem)item).uniqueID : ((AdventureItem)item).uniqueID).ToList();
    }

    [Fact]
    public void ANewGameOpensTheBookAndShowsTheIntroOnlyTheFirstTime()
    {
        GameDriver.Start();
        // The first New Game goes to the intro and starts the book's open animation on track 0.
        Assert.StartsWith("== IntroMenu ==", GameDriver.Do("tap StartNewGameButton"));
        Assert.Equal("animation-open", Mc.mainMenu.bookSkeletonGraphic.AnimationState.GetCurrent(0).AnimationName);

        // Marking the intro as shown and going back to the main menu makes the next New Game skip
        // straight to hero creation.
        Mc.introMenu.hasBeenShown = true;
        Mc.ShowMainMenu();
        Assert.StartsWith("== HeroMenu ==", GameDriver.Do("tap StartNewGameButton"));
    }

    [Fact]
    public void TheIntroPagesThroughItsScenesThenOpensHeroCreation()
    {
        GameDriver.Start();
        string[] texts = { "The kingdom has fallen into darkness.", "Monsters roam the forests, the mountains and the wastes.", "A lone adventurer sets out to end the Dark Lord's reign." };
        string screen = GameDriver.Do("tap StartNewGameButton");
        // Each pass checks the narrative text and that scene i is the first active scene, then
        // pages on; the third tap leaves the intro for hero creation and marks the intro as shown.
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal("== IntroMenu ==\nNarrativeText: " + texts[i] + "\n[RenderNextSceneButton]", screen);
            Assert.Equal(i, Mc.introMenu.scenes.FindIndex(scene => scene.activeSelf));
            screen = GameDriver.Do("tap RenderNextSceneButton");
        }
        Assert.StartsWith("== HeroMenu ==", screen);
        Assert.True(Mc.introMenu.hasBeenShown);
    }

    [Fact]
    public void HeroCreationStartsARunFromTheChosenClassRaceAndPath()
    {
        ToHeroMenu();
        // Nonzero gold, level, XP and damage are planted before the start so the last assertion
        // can show that a new run resets them to level 1, 0 XP, 0 gold and 0 damage.
        HeroMenu hero = Mc.heroMenu;
        (hero.gold, hero.currentLevel, hero.currentXP, hero.damageDealt) = (50, 3, 20, 9);
        // Race and class alone leave Start disabled, and a path must also be picked.
        Assert.Contains("[StartButton] (disabled)", GameDriver.Do("tap Race1", "tap Class1"));
        Assert.Contains("[Path1] Scout (selected)", GameDriver.Do("tap Path1"));
        string screen = GameDriver.Do("tap StartButton");

        Assert.StartsWith("== AreaMenu ==", screen);
        // Index 1 in each list is what Class1, Race1 and Path1 picked, so these are the chosen
        // templates.
        HeroClass mage = hero.heroClasses[1];
        HeroRace elf = hero.heroRaces[1];
        HeroPath scout = hero.heroPaths[1];
        Player player = Mc.battleMenu.player;
        // HP and mana are the class base plus the race bonus, while actions and cards drawn come
        // from the class alone; for example, a class maxHP of 30 with a race bonusHP of 5 gives 35
        // for both max and current HP.
        Assert.Equal((mage.maxHP + elf.bonusHP, mage.maxHP + elf.bonusHP, mage.initialMana + elf.bonusMana, mage.initialActions, mage.initialCardsDrawnPerTurn),
            (player.maxHP, player.currentHP, player.initialMana, player.initialActions, player.initialCardsDrawnPerTurn));
        // The owned deck is the class cards, then the race cards, then the path cards, in that
        // order; the skills are those for level 1, and the effects come from the path.
        Assert.Equal(Ids(mage.startingCards.Concat(elf.startingCards).Concat(scout.startingCards)), Ids(player.allOwnedCards));
        Assert.Equal(Ids(hero.GetSkillsForLevel(1)), Ids(player.allOwnedSkills));
        Assert.Equal(Ids(scout.startingEffects), player.currentEffects.Select(effect => effect.templateEffect.uniqueID));
        Assert.Equal((1, 0, 0, 0, true), (hero.currentLevel, hero.currentXP, hero.gold, hero.damageDealt, hero.isAlive));
    }

    [Fact]
    public void TheDailyChallengeGivesEveryRunOfTheDayTheSameMapAndOtherwiseTheSeedDecides()
    {
        // The game mode dropdown starts at value 0, and one tap moves it to 1.
        Assert.Contains("[GameModeDropdown] value 0", ToHeroMenu());
        Assert.Contains("[GameModeDropdown] value 1", GameDriver.Do("tap GameModeDropdown"));
        GameDriver.Do("tap Race0", "tap Class0", "tap Path0", "tap StartButton");
        List<string>[] maps = new List<string>[4];
        // Passes 0 and 1 use mode 1 with seeds 0 and 1, and passes 2 and 3 use mode 0 with the
        // same two seeds; only the first pass enters the area by tapping, and the others
        // regenerate the map in place. Equal maps under mode 1 show that different seeds still
        // give one map, and unequal maps under mode 0 show that the seed decides.
        for (int i = 0; i < 4; i++)
        {
            Mc.heroMenu.gameModeDropdown.value = i < 2 ? 1 : 0;
            Mc.heroMenu.seed = i % 2;
            if (i == 0)
            {
                GameDriver.Do("tap Area0");
            }
            else
            {
                Mc.adventureMenu.GenerateItemsForArea();
            }
            maps[i] = Ids(Mc.adventureMenu.adventureItems);
        }
        Assert.Equal(maps[0], maps[1]);
        Assert.NotEqual(maps[2], maps[3]);
    }

    [Fact]
    public void ChoosingAnAreaGeneratesItsItemsAndShowsItsMap()
    {
        ToHeroMenu();
        string screen = GameDriver.Do("tap Race0", "tap Class0", "tap Path0", "tap StartButton");
        Assert.Contains("[Area1] Frozen Peaks", screen);
        AreaMenu areas = Mc.areaMenu;
        // The current area is marked complete before choosing, and choosing the next area sets
        // this back to false.
        areas.currentAreaComplete = true;
        // With seed 1, Frozen Peaks generates 21 items, which both the remaining counter and the
        // item list show.
        Mc.heroMenu.seed = 1;

        screen = GameDriver.Do("tap Area1");

        Assert.Contains("AreaNameText: Frozen Peaks\nItemsRemainingText: 21/21", screen);
        Assert.Equal((areas.areas[1], 1, false, 21), (areas.currentArea, areas.areasVisited, areas.currentAreaComplete, Mc.adventureMenu.adventureItems.Count));
        // The reopened selection lists Dark Forest and Ashen Wastes but not Frozen Peaks, the area
        // now in progress.
        areas.ShowAreaSelection();
        Assert.Equal("== AreaMenu ==\n[Area0] Dark Forest\n[Area2] Ashen Wastes", GameHost.Look());
    }

    [Fact]
    public void TheMapShowsItsItemsDescribesWhatIsHeldAndSkipsOrPerformsTheSelectedItem()
    {
        GameDriver.Start();
        GameDriver.StartRun();
        List<AdventureItem> items = Mc.adventureMenu.adventureItems;
        AdventureItem second = items[1];
        // Tapping an item selects it and offers confirm or skip; holding another item shows its
        // info until release, and holding the area image, the gold panel or the stats panel shows
        // their info the same way.
        Assert.Contains("[Item0]\nItem0Name: Rat\nItem0Description: Lv. 1 - 10 XP", GameHost.Look());
        Assert.Contains("[ConfirmItemButton]\n[PlayerSkippedItemButton]", GameDriver.Do("tap Item0"));
        Assert.Contains("InfoText: Rat\n    A level 1 rat.", GameDriver.Do("hold Item1"));
        Assert.DoesNotContain("InfoMenu", GameDriver.Do("release"));
        Assert.Contains("Event cards remaining: 21/21", GameDriver.Do("hold AreaImage"));
        Assert.Contains("InfoText: Current Gold: 0", GameDriver.Do("release", "hold GoldPanel"));
        Assert.Contains("InfoText: Hit Points (HP): 45 / 45\n    Hero Level: 1", GameDriver.Do("release", "hold BottomMidStats"));

        // Skipping removes the first item, so the counter drops to 20/21 and the former second
        // item moves to index 0; confirming a creature item then opens a battle.
        Assert.Contains("ItemsRemainingText: 20/21", GameDriver.Do("release", "tap PlayerSkippedItemButton"));
        Assert.Same(second, items[0]);
        Assert.Contains("== BattleMenu ==", GameDriver.Do("tap Item0", "tap ConfirmItemButton"));
    }

    [Fact]
    public void AMapSkillHealsFromItsButtonThenCoolsDownAndCannotBeUsed()
    {
        GameDriver.Start();
        GameDriver.StartRun();
        // At 20 of 45 HP, First Aid brings the hero to 30, a 10-point heal, and sets the skill's
        // cooldown to 1.
        Mc.battleMenu.player.currentHP = 20;
        Assert.Contains("InfoText: First Aid", GameDriver.Do("tap Skill1Button"));
        Assert.Contains("HPText: 30 / 45", GameDriver.Do("tap PlaySelectedSkillButton"));
        Assert.Equal(1, Mc.battleMenu.player.allOwnedSkills[1].currentCooldown);

        // While the skill cools down, its info still opens, but its play button is disabled and
        // tapping it leaves HP at 30.
        string screen = GameDriver.Do("tap Skill1Button");
        Assert.Contains("InfoText: First Aid", screen);
        Assert.Contains("[PlaySelectedSkillButton] (disabled)", screen);
        Assert.Contains("HPText: 30 / 45", GameDriver.Do("tap PlaySelectedSkillButton"));
    }

    [Fact]
    public void ContinuingAfterAQuitReturnsToTheSameMapWithTheWholeRun()
    {
        GameDriver.Start();
        GameDriver.StartRun();
        Player player = Mc.battleMenu.player;
        Mc.heroMenu.gold = 7;
        // The cards at 0 and 2 are fused, then index 2 is removed before index 0 so that index 0
        // still points at the intended card; in the other order, the first removal would shift the
        // second.
        Mc.fusedCardsMenu.CreateFusedCard(player.allOwnedCards[0], player.allOwnedCards[2]);
        player.allOwnedCards.RemoveAt(2);
        player.allOwnedCards.RemoveAt(0);
        // Each line sets a different kind of state (cooldown, permanent effect, spell count,
        // special cards, achievements, play speed) so that the round trip covers all of them; the
        // save file is read right after an item is skipped.
        player.allOwnedSkills[1].currentCooldown = 1;
        player.GainAnEffect(null, null, Mc.heroMenu.allPermanentEffects.Find(effect => effect.uniqueID == "BlessingOfWrath"), 3, true);
        Mc.progressMenu.spellsCast = 4;
        Mc.specialBorderCards.Add(Mc.heroMenu.allCards[5]);
        Mc.achievementsMenu.earnedAchievements.Add(Mc.achievementsMenu.achievements[0]);
        Mc.settingsMenu.playSpeed = 1f;
        string before = GameDriver.Do("tap Item0", "tap PlayerSkippedItemButton");
        string savePath = Path.Combine(Application.persistentDataPath, "save.json");
        string saved = File.ReadAllText(savePath);

        GameDriver.Do("quit");
        Assert.StartsWith("== MainMenu ==\n[ContinueButton]", GameDriver.Start(false));
        string after = GameDriver.Do("tap ContinueButton");

        // The lines are compared after sorting, so both screens must hold the same lines but may
        // list them in a different order.
        Assert.Equal(before.Split('\n').OrderBy(line => line), after.Split('\n').OrderBy(line => line));
        Assert.Contains("GoldText: 7", after);
        // Saving again straight after continuing must write exactly the text saved before the
        // quit, so loading keeps everything the saver writes.
        Mc.dataControl.SaveData();
        Assert.Equal(saved, File.ReadAllText(savePath));
        // A fused card is saved as the identifiers of its two halves, in the order they were
        // passed to CreateFusedCard.
        Assert.Contains("\"fusedCardHalves\":[\"WarriorSlash1\",\"WarriorSecondWind1\"]", saved);
    }

    [Fact]
    public void LeavingHeroCreationKeepsTheRunInProgressThroughAQuit()
    {
        GameDriver.Start();
        string map = GameDriver.StartRun(0, 1, 1);
        // Starting hero creation again and backing out after picking a race must leave the run as
        // it was, so Continue shows the same map text.
        GameDriver.Do("tap ShowMainMenuButton", "tap StartNewGameButton", "tap Race1", "tap ShowMainMenuButton");
        Assert.Equal(map, GameDriver.Do("tap ContinueButton"));

        GameDriver.Do("tap Item0", "tap PlayerSkippedItemButton", "quit");
        // The save still holds race index 0, even though Race1 was tapped in the abandoned
        // creation.
        Assert.Contains("\"heroClassIndex\":1,\"heroRaceIndex\":0,\"heroPathIndex\":1", File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.json")));
        GameDriver.Start(false);
        GameDriver.Do("tap ContinueButton");
        AdventureMenu adventure = Mc.adventureMenu;
        // A Shop item is put at the front and the buttons are redrawn so that it becomes Item0;
        // confirming it opens a shop whose screen lists at least six cards.
        adventure.adventureItems.Insert(0, adventure.allAdventureItems.Find(item => item.uniqueID == "Shop"));
        adventure.RenderButtons();
        Assert.Contains("card 6: ", GameDriver.Do("tap Item0", "tap ConfirmItemButton"));
    }
}
