/*
 * Runs whole games through GameDriver's typed commands to check the end of a run. It sets the area
 * menu's state so that showing the map builds the final area, and it wins battles by scanning the
 * screen for playable cards. It then checks records, completions, achievements and the save file.
 * It also opens the progress, special-card, achievement and deck-list screens and reads their
 * printed lines. Some checks preload progress fields so that the results show which records are
 * kept or replaced.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The end of a run (final area, final boss, records, achievements) and the screens that show the records.
public class EndOfRunTests
{
    /// <summary>
    /// Shorthand for the game's single menu controller, which every check reads and changes
    /// directly.
    /// </summary>
    static MenuControl Mc
    {
        get { return MenuControl.Instance; }
    }

    // The state a run has when the third area's boss falls; showing the map builds the final area.
    static string ReachFinalArea()
    {
        GameDriver.Start();
        GameDriver.StartRun();
        AreaMenu areas = Mc.areaMenu;
        // StartRun's tap of Area0 is the first visit. Adding areas 1 and 2 and setting the count
        // to 3 with the current area complete matches the third boss having fallen.
        areas.visitedAreas.Add(areas.areas[1]);
        areas.visitedAreas.Add(areas.areas[2]);
        areas.currentArea = areas.areas[2];
        areas.areasVisited = 3;
        areas.currentAreaComplete = true;
        Mc.adventureMenu.ShowMenu();
        return GameDriver.Do("look");
    }

    // Plays as a player would: an affordable card, else end the turn, until the battle is won.
    static string WinBattle()
    {
        BattleMenu battle = Mc.battleMenu;
        // With the enemy at 1 HP, any damage ends the fight.
        battle.enemyPlayer.currentHP = 1;
        string screen = GameDriver.Do("look");
        // At most 60 commands, so a battle that never ends stops the loop instead of hanging.
        for (int i = 0; i < 60 && !Mc.victoryMenu.gameObject.activeInHierarchy; i++)
        {
            ScreenPrinter printed = ScreenPrinter.Scan();
            // Only cards in the player's hand that it can pay for count; the printed list may show
            // other cards too.
            int playable = printed.Cards.FindIndex(c => battle.player.cardsInHand.Contains(c.card) && c.card.CanAffordCost());
            // A pending notification must be dismissed first. After that the first playable card
            // is dragged up (screen index is one-based), or else the turn ends.
            string command = printed.Names.ContainsKey("DismissNotificationButton") ? "tap DismissNotificationButton"
                : playable >= 0 ? "drag card " + (playable + 1) + " up" : "tap EndTurnButton";
            screen = GameDriver.Do(command);
        }
        return screen;
    }

    [Fact]
    public void AfterTheThirdBossTheQuestShowsTheFinalAreaAndTheMapHoldsTheFinalBoss()
    {
        string screen = ReachFinalArea();

        // Building the final area advances the visited count from 3 to 4 and marks the new area as
        // not complete.
        Assert.Equal(4, Mc.areaMenu.areasVisited);
        Assert.False(Mc.areaMenu.currentAreaComplete);
        AdventureMenu adventure = Mc.adventureMenu;
        Assert.Equal(3, adventure.adventureItems.Count);
        Assert.Same(adventure.finalBossEncounter, adventure.adventureItems[1]);
        Assert.Contains("== QuestMenu ==", screen);
        Assert.Contains("The final quest awaits", screen);
        // Takes the text after each of the first three "MapIcon{i}Name: " labels up to the line
        // end, giving the names in map order.
        string[] icons = Enumerable.Range(0, 3).Select(i => screen.Split("MapIcon" + i + "Name: ")[1].Split('\n')[0].Trim()).ToArray();
        string[] items = adventure.adventureItems.Select(item => item.GetName()).ToArray();
        // Sorted, the icon names match the adventure items, but the unsorted lists differ, so the
        // map places them in another order than the item list.
        Assert.Equal(items.OrderBy(n => n), icons.OrderBy(n => n));
        Assert.NotEqual(items, icons); // laid out in a (seeded) random order
        Assert.Contains("Dark Lord", icons);

        screen = GameDriver.Do("tap ContinueQuestButton");
        Assert.DoesNotContain("QuestMenu", screen);
        Assert.Contains("Item1Name: Dark Lord", screen);
        Assert.Contains("ItemsRemainingText: 3/3", screen);
    }

    [Fact]
    public void BeatingTheFinalBossRecordsTheRunEarnsAchievementsSavesAndEndsTheRun()
    {
        ReachFinalArea();
        ProgressMenu progress = Mc.progressMenu;
        // These records are preset beyond anything the run can beat, so they should survive
        // unchanged.
        progress.highestGoldRemaining = 9999;
        progress.leastTurnsUsed = 1;
        // One completion from yesterday; the run adds a second, which the later count of 2
        // confirms.
        progress.dailyChallengeCompletions.Add(DateTime.Now.AddDays(-1).DayOfYear);
        Mc.heroMenu.gameModeDropdown.value = 1;
        Achievement underdog = Mc.achievementsMenu.achievements.First(a => a.uniqueID == "LowLevel");
        // Underdog is already earned, so the run must neither show it again nor add it a second
        // time.
        Mc.achievementsMenu.earnedAchievements.Add(underdog);
        GameDriver.Do("tap ContinueQuestButton", "tap Item1", "tap ConfirmItemButton");
        Assert.True(Mc.battleMenu.gameObject.activeInHierarchy);
        WinBattle();

        string screen = GameDriver.Do("tap ContinueAdventureButton");

        HeroMenu hero = Mc.heroMenu;
        Assert.Contains("== AftermathMenu ==", screen);
        Assert.Contains("Human Warrior Knight Lv. " + hero.currentLevel, screen);
        Assert.Contains("Completed the adventure!", screen);
        Assert.Contains("Damage Dealt (this run): " + hero.damageDealt, screen);
        Assert.Contains("Achievements earned:", screen);
        Assert.Contains("    Hero", screen);
        Assert.DoesNotContain("Underdog", screen);
        Assert.Single(Mc.achievementsMenu.earnedAchievements, underdog);
        Assert.True(hero.damageDealt > 0);
        // The best damage record is replaced with this run's damage, while the preset gold and
        // turn records stay.
        Assert.Equal((9999, hero.damageDealt, 1, 2), (progress.highestGoldRemaining, progress.highestDamageDealt, progress.leastTurnsUsed, progress.dailyChallengeCompletions.Count));
        // StartRun's default race, class and path are all index 0, so each completion array gains
        // a 1 in its first slot.
        Assert.Equal(new[] { 1, 0 }, progress.classCompletions);
        Assert.Equal(new[] { 1, 0 }, progress.raceCompletions);
        Assert.Equal(new[] { 1, 0 }, progress.pathCompletions);
        Assert.Contains(Mc.achievementsMenu.earnedAchievements, a => a.uniqueID == "FirstWin");
        Assert.DoesNotContain(Mc.achievementsMenu.earnedAchievements, a => a.uniqueID == "AllClasses");
        // Winning marks the hero as no longer alive, which the save file stores and which removes
        // the main menu's Continue button.
        Assert.False(hero.isAlive);
        string save = File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.json"));
        Assert.Contains("\"isAlive\":false", save);
        Assert.Contains("\"classCompletions\":[1,0]", save);
        Assert.Contains("FirstWin", save);

        screen = GameDriver.Do("tap DismissNotificationButton", "tap GoToMainMenuButton");
        Assert.Contains("== MainMenu ==", screen);
        Assert.DoesNotContain("ContinueButton", screen);
        Assert.DoesNotContain("AftermathMenu", screen);
    }

    [Fact]
    public void TheProgressScreenShowsRecordsCompletionsPagedSpecialCardsAndAchievements()
    {
        GameDriver.Start();
        ProgressMenu progress = Mc.progressMenu;
        progress.highestGoldRemaining = 120;
        progress.leastTurnsUsed = 40;
        // Class index 1 is the Mage, so the screen prints "Mage: 2" while index 0's Warrior stays
        // at 0.
        progress.classCompletions[1] = 2;
        // Thirty special cards overflow the first page, which shows cards up to 24; two scrolls
        // reach card 30.
        Mc.specialBorderCards.AddRange(Mc.heroMenu.allCards.Take(30));
        Achievement firstWin = Mc.achievementsMenu.achievements.First(a => a.uniqueID == "FirstWin");
        Mc.achievementsMenu.earnedAchievements.Add(firstWin);

        string screen = GameDriver.Do("tap ShowProgressMenuButton");
        Assert.Contains("Best Gold Kept: 120", screen);
        Assert.Contains("Fewest Turns: 40", screen);
        // Only the one preloaded achievement counts as earned.
        Assert.Contains("Achievements Earned: 1/9", screen);
        Assert.Contains("Mage: 2", screen);
        Assert.Contains("Warrior: 0", screen);

        screen = GameDriver.Do("tap ShowSpecialEditionCardsButton");
        Assert.Contains("Special edition cards earned: 30", screen);
        Assert.Contains("card 24: ", screen);
        Assert.DoesNotContain("card 25: ", screen);
        screen = GameDriver.Do("scroll down", "scroll down");
        Assert.Contains("card 30: ", screen);
        screen = GameDriver.Do("hold card 1");
        Assert.Contains("== InfoMenu ==", screen);
        screen = GameDriver.Do("release", "tap CloseMenuButton", "tap ShowAchievementsButton");
        Assert.DoesNotContain("BlackBorderCardsMenu", screen);
        Assert.Contains("[x] Hero - Win a game.", screen);
        Assert.Contains("[ ] Versatile - Win with every class.", screen);
    }

    [Fact]
    public void TheDeckListShowsTheDeckSortedByTypeAndNameAndTheEnhancersWithTheirDescriptions()
    {
        GameDriver.Start();
        GameDriver.StartRun();

        string screen = GameDriver.Do("tap ShowDeckListMenuButton");
        Assert.Contains("My Deck: 8 cards", screen);
        // Keeps lines that start with "card " and takes each card name between ": " and " (".
        string[] names = screen.Split('\n').Where(l => l.StartsWith("card ")).Select(l => l.Split(": ")[1].Split(" (")[0]).ToArray();
        // The order groups by card type first and by name within a type, which is why "Slash I"
        // comes before "Second Wind I".
        Assert.Equal(new[] { "Battle Cry I", "Battle Cry I", "Rations", "Shield Bash I", "Slash I", "Slash I", "Second Wind I", "Second Wind I" }, names);
        screen = GameDriver.Do("hold card 4");
        Assert.Contains("InfoText: Shield Bash I", screen);
        screen = GameDriver.Do("release");
        Assert.DoesNotContain("InfoMenu", screen);

        screen = GameDriver.Do("tap EnhancersButton");
        Assert.Contains("effect 1: Crossroads", screen);
        // The enhancer tab lists effects in place of the deck's cards, and returning to the deck
        // shows all 8 again.
        Assert.DoesNotContain("card 1:", screen);
        screen = GameDriver.Do("hold effect 1");
        Assert.Contains("You may change your path at levels 4 and 8.", screen.Split("== InfoMenu ==")[1]);
        screen = GameDriver.Do("release", "tap DeckButton");
        Assert.DoesNotContain("InfoMenu", screen);
        Assert.Contains("card 8: Second Wind I", screen);
    }

    [Fact]
    public void EachAchievementKindIsEarnedOnlyWhenItsConditionHoldsAtTheEndOfARun()
    {
        GameDriver.Start();
        // Race 0, class 1 (the Mage) and path 1.
        GameDriver.StartRun(0, 1, 1);
        Player hero = Mc.battleMenu.player;
        Player enemy = Mc.battleMenu.enemyPlayer;
        ProgressMenu progress = Mc.progressMenu;
        // earned checks one achievement by its ID; allEarned checks that every one passes.
        Func<string, bool> earned = id => Mc.achievementsMenu.achievements.First(a => a.uniqueID == id).EvaluateAchievementCompleted();
        Func<bool> allEarned = () => Mc.achievementsMenu.achievements.All(a => a.EvaluateAchievementCompleted());

        // a Mage with Hexcraft (its level 3 effect) hexes the enemy with Spells, and Scout Ahead III empties its hand
        hero.GainAnEffect(null, null, Mc.heroMenu.heroClass.levelEffects[0], 0, true);
        hero.allOwnedCards.Clear();
        hero.allOwnedCards.AddRange(new[] { "MageFirebolt1", "MageFirebolt1", "ScoutAhead3" }.Select(id => Mc.heroMenu.allCards.First(c => c.uniqueID == id)));
        // Marking the tutorial finished keeps it out of the first battle.
        Mc.battleMenu.battleTutorialFinished = true;
        GameDriver.Do("tap Item0", "tap ConfirmItemButton");
        // At 100 HP the enemy survives both Firebolts, so the battle stays open for the checks
        // below.
        enemy.currentHP = 100;
        GameDriver.Play("Firebolt I");
        GameDriver.Play("Firebolt I");
        GameDriver.Do("tap EndTurnButton");
        Assert.Equal(new[] { "Poison", "Frailty", "Confusion" }, enemy.currentEffects.Select(e => e.GetCardName()));
        // Once Scout Ahead III is played, no enemy card is printed on screen, which is the
        // empty-hand condition.
        Assert.DoesNotContain("enemy card", GameDriver.Play("Scout Ahead III"));

        // every condition holds at the end of the final area
        Mc.areaMenu.areasVisited = 4;
        Mc.areaMenu.currentAreaComplete = true;
        // Three daily completions and a win with both classes meet the daily, first-win and
        // all-classes conditions.
        progress.dailyChallengeCompletions.AddRange(new[] { 10, 11, 12 });
        progress.classCompletions[0] = 1;
        progress.classCompletions[1] = 1;
        // Level 7, 51 HP and round 10 sit just inside limits; moving each to 8, 50 and 11 below
        // makes its achievement fail.
        Mc.heroMenu.currentLevel = 7;
        hero.currentHP = 51;
        Mc.battleMenu.currentRound = 10;
        Assert.True(allEarned());

        // not before the final area is complete (daily challenges and total wins count any time)
        Mc.areaMenu.currentAreaComplete = false;
        Assert.Equal(new[] { "Daily3", "FirstWin" }, Mc.achievementsMenu.achievements.Where(a => a.EvaluateAchievementCompleted()).Select(a => a.uniqueID));
        Mc.areaMenu.currentAreaComplete = true;

        // Dropping to two daily completions is below the three Daily3 needs.
        progress.dailyChallengeCompletions.RemoveAt(0);
        Assert.False(earned("Daily3"));
        // One beneficial effect on the enemy is enough to fail Hexer.
        enemy.currentEffects[0].isBeneficial = true;
        Assert.False(earned("Hexer"));
        enemy.cardsInHand.Add(Mc.heroMenu.allCards[0]);
        Assert.False(earned("EmptyHanded"));
        progress.classCompletions[1] = 0;
        Assert.False(earned("AllClasses"));
        // FirstWin holds while any class has a completion and fails once both counts are 0.
        Assert.True(earned("FirstWin"));
        progress.classCompletions[0] = 0;
        Assert.False(earned("FirstWin"));
        Mc.heroMenu.currentLevel = 8;
        Assert.False(earned("LowLevel"));
        // A single Attack card in the deck fails NoAttacks.
        hero.allOwnedCards.Add(Mc.heroMenu.allCards.First(c => c.tags.Contains(CardTag.Attack)));
        Assert.False(earned("NoAttacks"));
        hero.currentHP = 50;
        Assert.False(earned("Healthy"));
        Mc.battleMenu.currentRound = 11;
        Assert.False(earned("Speedy"));
    }
}
