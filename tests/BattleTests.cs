/*
 * Plays real battles through GameDriver commands (tap, drag card N up or down, hold, release) and
 * checks both the rendered screen text and the BattleMenu, Player and HeroMenu state behind it.
 * Battle starts a run and enters the first map encounter with the tutorial switched off, and Hand
 * rearranges a player's hand before the next step. Some tests add cards or effects built with
 * Cards and ContentBuilder, before or during the battle, to reach triggers the starting decks
 * lack. Each later step depends on the HP, mana and card positions that the earlier taps left.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The battle jobs, played through the host from the first encounter on the map (seed 1: a Human
// Warrior Knight against a Rat; the hand is Second Wind I, Slash I, Slash I).
public class BattleTests
{
    /// <summary>
    /// Both read the singleton on each access, so they follow the instance from the latest Start.
    /// </summary>
    static MenuControl Mc => MenuControl.Instance;
    static BattleMenu B => MenuControl.Instance.battleMenu;

    static string Do(params string[] commands)
    {
        return GameDriver.Do(commands);
    }

    /// <summary>
    /// Marks the tutorial finished before confirming the encounter, so no notification covers the
    /// battle screen the tests read.
    /// </summary>
    static void Battle()
    {
        GameDriver.Start();
        GameDriver.StartRun();
        B.battleTutorialFinished = true;
        Do("tap Item0", "tap ConfirmItemButton");
    }

    // Puts the named cards (from hand or library) into the player's hand, the rest into the library.
    static void Hand(Player p, params string[] names)
    {
        // All hand cards go to the top of the library first, so a name can be found even if its
        // card was in hand; Find takes the first match, and a missing name leaves the draw to be
        // called on null.
        foreach (Card card in p.cardsInHand.ToArray())
        {
            card.PutThisCardInLibrary(0);
        }
        foreach (string name in names)
        {
            p.cardsInLibrary.Find(c => c.GetCardName() == name).DrawThisCard();
        }
        // Redraws the battle screen so that the visible hand matches the new hand.
        B.RenderScreen();
    }

    [Fact]
    public void SetupDealsShuffledCopiesRunsStartOfGameAbilitiesAndAlternatesTurnsWithTheTutorial()
    {
        GameDriver.Start();
        GameDriver.StartRun();
        // Opener joins the owned cards before the encounter, so setup plays it at once, taking the
        // Rat from 12 to 9 HP and leaving it as the only discard.
        Card opener = Cards.Damage("Opener", "Opener", 1, 3, 0, 1);
        opener.gameObject.AddComponent<StartOfGamePlayThisCard>();
        B.player.allOwnedCards.Add(opener);

        string s = Do("tap Item0", "tap ConfirmItemButton");

        Assert.Contains("Welcome to battle", s);
        Assert.Contains("EnemyHPText: 9/12", s);
        Assert.Contains("history 1: you played Opener", s);
        // Splitting on the marker gives one more piece than there are matches, hence the minus
        // one; three pieces' worth means three hidden enemy cards.
        Assert.Equal(3, s.Split("enemy card (hidden)").Length - 1);
        Player p = B.player;
        Assert.Equal(opener, Assert.Single(p.cardsInDiscard).templateCard);
        // The hand and library hold 8 copies with opener already in the discard, and a hand that
        // differs from the first three owned cards shows that the deck was shuffled.
        Assert.Equal(8, p.cardsInHand.Count + p.cardsInLibrary.Count);
        Assert.True(p.cardsInLibrary.TrueForAll(c => c.cardOwner == p && p.allOwnedCards.Contains(c.templateCard)));
        Assert.NotEqual(p.allOwnedCards.GetRange(0, 3), p.cardsInHand.ConvertAll(c => c.templateCard));
        Assert.Equal((3, 2), (B.enemyPlayer.cardsInHand.Count, B.enemyPlayer.cardsInLibrary.Count));
        Assert.Equal((1, p), (B.currentRound, B.currentPlayer));

        // The first dismiss moves on to the next tutorial tip, and the second closes it.
        Assert.Contains("Playing a card costs", Do("tap DismissNotificationButton"));
        Assert.DoesNotContain("NotificationMenu", Do("tap DismissNotificationButton"));
        // One end turn runs the enemy's turn and hands play back to the player in round 2 with
        // turnsUsed at 2, showing another tip; once both tips are dismissed, the tutorial is
        // marked done and the next end turn shows none.
        s = Do("tap EndTurnButton");
        Assert.Contains("history 2: enemy played", s);
        Assert.Contains("When you run out of cards", s);
        Assert.Equal((2, p, 2), (B.currentRound, B.currentPlayer, Mc.heroMenu.turnsUsed));
        Do("tap DismissNotificationButton", "tap DismissNotificationButton");
        Assert.True(B.battleTutorialFinished);
        Assert.DoesNotContain("NotificationMenu", Do("tap EndTurnButton"));
        Assert.Equal(3, B.currentRound);
    }

    [Fact]
    public void DraggingACardUpPaysItRunsItsTriggersOneByOneOrSaysWhatIsMissing()
    {
        Battle();
        B.enemyPlayer.GainAnEffect(null, null, ContentBuilder.ThornsEffect, 0, false);
        Effect backlash = ContentBuilder.NewEffect<Effect>("Backlash", "Backlash", "Whenever you play a Spell, take 1 damage.", false, false);
        DamageOnPlayACard onSpell = backlash.gameObject.AddComponent<DamageOnPlayACard>();
        onSpell.cardTagToMatch = CardTag.Spell;
        onSpell.affectsSelf = true;
        onSpell.damageAmount = 1;
        B.player.GainAnEffect(null, null, backlash, 0, false);
        Card slash = B.player.cardsInHand[1];

        string s = Do("drag card 2 up");

        Assert.Contains("EnemyHPText: 8/12", s);
        Assert.Contains("PlayerHPText: 44/45", s); // the enemy's Spiked Hide answered, not Backlash (Spells only)
        Assert.Contains("history 1: you played Slash I", s);
        Assert.Equal(1, B.player.currentActions);
        Assert.Contains(slash, B.player.cardsInDiscard);
        // The enemy's trigger is logged right after the play entry, so effects answer as each card
        // resolves.
        int log = Mc.settingsMenu.logEntries.IndexOf("Player plays card: Slash I");
        Assert.Equal("Enemy effect triggers: Spiked Hide", Mc.settingsMenu.logEntries[log + 1]);

        B.player.currentActions = 0;
        B.player.currentMana = 0;
        Text indicator = B.notEnoughResourcesIndicator.GetComponentInChildren<Text>();
        // With no actions and no mana, dragging Slash fails for actions and dragging Second Wind
        // fails for mana; the hand stays the same, the indicator's third child shows only for
        // missing mana, and the end turn button and the cards stay usable.
        foreach (string card in new[] { "2", "1" })
        {
            s = Do("drag card " + card + " up");
            Assert.Contains("card 1: Second Wind I", s);
            Assert.Contains("card 2: Slash I", s);
            Assert.Equal(card == "2" ? "Not enough actions" : "Not enough mana", indicator.text);
            Assert.Equal(card == "1", B.notEnoughResourcesIndicator.transform.GetChild(2).gameObject.activeSelf);
            Assert.True(B.endTurnButton.interactable && B.visibleCardsInHand.TrueForAll(v => !v.disableInteraction));
        }
    }

    [Fact]
    public void DraggingACardDownDiscardsItAndRegainsAnAction()
    {
        Battle();
        Card secondWind = B.player.cardsInHand[0];

        string s = Do("drag card 1 down");

        Assert.Contains("history 1: you discarded Second Wind I", s);
        Assert.Contains("PlayerActionsText: 3", s);
        // Only the hand part, from the first "card 1" on, is searched, because the history line
        // above it still names Second Wind.
        Assert.DoesNotContain("Second Wind", s.Substring(s.IndexOf("card 1")));
        Assert.Equal(new[] { secondWind }, B.player.cardsInDiscard);
    }

    [Fact]
    public void EndingTheTurnRunsEndOfTurnAbilitiesRefillsTheHandResetsActionsAndGivesTheEnemyATurn()
    {
        Battle();
        Effect sting = ContentBuilder.NewEffect<Effect>("Sting", "Sting", "Deal 3 damage at the end of your turn.", true, false);
        sting.gameObject.AddComponent<EndOfPlayersTurnPerformOtherAbilities>();
        Cards.AddDamage(sting.gameObject, 3);
        B.player.GainAnEffect(null, null, sting, 0, false);
        // Slash is played so that its 4 damage add to Sting's 3 for the expected 7 damageDealt.
        Do("drag card 2 up");

        string s = Do("tap EndTurnButton");

        var log = Mc.settingsMenu.logEntries;
        // Sting's log line must come before the enemy's turn begins.
        Assert.InRange(log.IndexOf("Player effect triggers: Sting"), 0, log.IndexOf("Enemy turn. Round: 1"));
        Assert.Equal(7, Mc.heroMenu.damageDealt);
        Assert.Contains("history 2: enemy played", s);
        Assert.Contains("card 5:", s);
        Assert.Contains("PlayerActionsText: 2", s);
        // The hand refills to 5, which leaves 2 in the library, and the round moves to 2.
        Assert.Equal((5, 2, 2), (B.player.cardsInHand.Count, B.player.cardsInLibrary.Count, B.currentRound));
        Assert.True(B.endTurnButton.interactable);
    }

    [Fact]
    public void TheEnemyPlaysWhatItCanAffordDiscardsForAnActionThenEndsItsTurnAndItsHitsShowAndShake()
    {
        Battle();
        Player enemy = B.enemyPlayer;
        // With no mana and one action, the enemy plays a Claw, discards Bite to get an action
        // back, and plays the second Claw; the two Claws take 4 from the hero.
        Hand(enemy, "Bite", "Claw", "Claw");
        enemy.currentMana = 0;
        enemy.currentActions = 1;

        string s = Do("tap EndTurnButton");

        Assert.Contains("history 1: enemy played Claw\nhistory 2: enemy discarded Bite\nhistory 3: enemy played Claw", s);
        Assert.Contains("PlayerHPText: 41/45", s);
        Assert.Equal(3, s.Split("enemy card (hidden)").Length - 1);
        Assert.Equal((2, B.player), (enemy.currentActions, B.currentPlayer));

        Assert.Contains("DamageIndicator0: 2", s);
        Assert.Equal(2.5f * Mathf.Pow(1.05f, 2), B.gameCamera.GetComponent<CameraShake>().shakeAmount);

        // Second Wind heals 4, bringing the hero back to 45, and shows a heal indicator of 4.
        s = GameDriver.Play("Second Wind I");
        Assert.Contains("PlayerHPText: 45/45", s);
        Assert.Contains("HealIndicator0: 4", s);
    }

    [Fact]
    public void ABattleSkillIsReadUsedWhenItsCooldownAllowsOrCancelled()
    {
        Battle();
        // Tapping a skill shows its info and play button without using it, and cancelling closes
        // both.
        string s = Do("tap Skill1Button");
        Assert.Contains("SelectedSkillNameText: Whirlwind", s);
        Assert.Contains("InfoText: Whirlwind\n    Deal 5 damage.", s);
        Assert.Contains("[PlaySelectedSkillButton]\n", s);
        s = Do("tap CancelSelectedSkillButton");
        Assert.DoesNotContain("PlaySelectedSkillButton", s);
        Assert.DoesNotContain("InfoMenu", s);

        // Whirlwind's 5 damage takes the Rat from 12 to 7 and puts the skill on a cooldown of 2,
        // which disables its play button.
        s = Do("tap Skill1Button", "tap PlaySelectedSkillButton");
        Assert.Contains("EnemyHPText: 7/12", s);
        Assert.Equal(2, B.player.allOwnedSkills[0].currentCooldown);
        Assert.Contains("[PlaySelectedSkillButton] (disabled)", Do("tap Skill1Button"));
    }

    [Fact]
    public void HoldingACardAnEffectAStatsPanelOrTheHistoryShowsItsInfo()
    {
        Battle();
        // Discarding Second Wind and then playing the Slash that is now first in hand fills two
        // history entries; each hold below must show its info, and each release must close it.
        Do("drag card 1 down", "drag card 1 up");
        (string, string)[] holds =
        {
            ("card 1", "Slash I\n    Deal 4 damage."),
            ("effect 1", "Crossroads\n    You may change your path at levels 4 and 8."),
            ("EnemyStats", "Rat - Lv. 1\n    Hit Points (HP): 8 / 12"),
            ("PlayerStats", "Human Warrior Knight - Lv. 1\n    Hit Points (HP): 45 / 45"),
            ("history 1", "You discarded: Second Wind I"),
            ("history 2", "You played: Slash I"),
        };
        foreach ((string target, string info) in holds)
        {
            Assert.Contains("InfoText: " + info, Do("hold " + target));
            Assert.DoesNotContain("InfoMenu", Do("release"));
        }
    }

    [Fact]
    public void ABossVictoryGivesXpGoldASpecialCardCompletesTheAreaAndEndsTheTurnDropsTransientEffectsAndCooldowns()
    {
        GameDriver.Start();
        GameDriver.StartRun();
        // The current area's boss replaces the first map item, and a victory over it completes the
        // area.
        Mc.adventureMenu.adventureItems[0] = Mc.areaMenu.currentArea.GetBoss();
        B.battleTutorialFinished = true;
        Do("tap Item0", "tap ConfirmItemButton");
        // Iterates over a copy, because LoseAnEffect may remove entries from the list while the
        // loop runs.
        foreach (Effect effect in B.enemyPlayer.currentEffects.ToArray())
        {
            B.enemyPlayer.LoseAnEffect(effect);
        }
        // At 4 HP the boss falls to Whirlwind's 5; the 5 block is a transient effect that the
        // victory should drop.
        B.enemyPlayer.currentHP = 4;
        B.player.GainAnEffect(null, null, ContentBuilder.BlockEffect, 5, false);

        string s = Do("tap Skill1Button", "tap PlaySelectedSkillButton");

        // Exactly one special edition card is earned and named in the summary, along with 50 XP
        // and 20 gold.
        Card special = Assert.Single(Mc.specialBorderCards);
        Assert.Contains("SummaryText: +50 XP\n    +20 Gold\n    Special edition card earned: " + special.GetCardName(), s);
        Assert.Equal((50, 20), (Mc.heroMenu.currentXP, Mc.heroMenu.gold));
        Assert.True(Mc.areaMenu.currentAreaComplete);
        // Whirlwind, used for the win, reads 1 here where a use in an ongoing battle leaves 2, the
        // other skill stays at 0, and only the path effect Crossroads remains.
        Assert.Equal((1, 0), (B.player.allOwnedSkills[0].currentCooldown, B.player.allOwnedSkills[1].currentCooldown));
        Assert.Contains("[EndTurnButton] (disabled)", s); // a skill won: the turn must not go on
        Assert.Equal("Crossroads", Assert.Single(B.player.currentEffects).GetCardName());

        // Continuing returns to the area choice, and the map has lost the boss, going from 21
        // items to 20.
        s = Do("tap ContinueAdventureButton");
        Assert.Contains("== AreaMenu ==", s);
        Assert.DoesNotContain("BattleMenu", s);
        Assert.Equal(20, Mc.adventureMenu.adventureItems.Count);
    }

    [Fact]
    public void AfterAVictoryTheMapOpensTheLevelUpAndAPathModifierNamingTheLevelOffersANewPath()
    {
        Battle();
        // Level 3 at 295 XP is just short of level 4, so the Rat's XP crosses the threshold and
        // the remaining 5 carries over.
        Mc.heroMenu.currentLevel = 3;
        Mc.heroMenu.currentXP = 295;
        B.enemyPlayer.currentHP = 4;
        int deck = B.player.allOwnedCards.Count;
        Do("drag card 2 up");

        // Continuing after the win opens the level-up screen first; it offers three cards with
        // Confirm disabled until one is picked and lists what level 4 adds.
        string s = Do("tap ContinueAdventureButton");
        Assert.Contains("== LevelUpMenu ==", s);
        Assert.Contains("card 3:", s);
        Assert.Contains("[ConfirmButton] (disabled)", s);
        Assert.Contains("+Effect: Battle Fury\n    +Card: Berserk\n    +Skill: Bandage", s);
        Assert.Equal(20, Mc.adventureMenu.adventureItems.Count);
        Card chosen = Mc.levelUpMenu.cards[0];
        // Tapping a card highlights it.
        Assert.Matches("card 1: " + chosen.GetCardName() + " [^\n]*\\[highlighted\\]", Do("tap card 1"));

        s = Do("tap ConfirmButton");
        // The hero reaches level 4 with 5 XP, which is saved at once, and HP goes to 55 of 55; the
        // deck grows by two, the chosen card and Berserk; level 4 is a path-change level, so the
        // change-path screen opens with the current path selected.
        Assert.Equal((4, 5), (Mc.heroMenu.currentLevel, Mc.heroMenu.currentXP));
        Assert.Contains("\"currentLevel\":4,\"currentXP\":5", File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.json")));
        Assert.Equal((55, 55), (B.player.maxHP, B.player.currentHP));
        Assert.Equal(deck + 2, B.player.allOwnedCards.Count);
        Assert.Contains(chosen, B.player.allOwnedCards);
        Assert.Contains("== ChangePathMenu ==\n[HeroButton0] (selected)\n[HeroButton1]", s);
        Assert.Contains("[Skill2Button] ready", s);
        Assert.Contains(B.player.currentEffects, e => e.GetCardName() == "Battle Fury");
        Assert.Contains("== AdventureMenu ==", s);
        // Picking the second path and confirming switches the path to Scout and closes the screen.
        Do("tap HeroButton1", "tap ConfirmPathButton");
        Assert.Equal("Scout", Mc.heroMenu.heroPath.GetName());
        Assert.DoesNotContain("ChangePathMenu", GameHost.Look());
    }

    [Fact]
    public void DefeatSavesTheDeadHeroShowsTheSummaryAndReturnsToTheMainMenuAfterTheSpecialCardsNotice()
    {
        Battle();
        // At 2 HP, the enemy's hand of two Claws and a Howl is enough to finish the hero.
        B.player.currentHP = 2;
        Hand(B.enemyPlayer, "Claw", "Howl", "Claw");

        string s = Do("tap EndTurnButton");

        Assert.Contains("== DefeatMenu ==\nSummaryText: Human Warrior Knight Lv. 1\n    Died a hero in the Dark Forest", s);
        Assert.Contains("Damage Dealt (this run): 0", s);
        Assert.False(Mc.heroMenu.isAlive);
        // With areasVisited set to 2, leaving the defeat screen reports one special edition card.
        Mc.areaMenu.areasVisited = 2;
        Assert.Contains("You have earned 1 special edition card(s)", Do("tap GoToMainMenuButton"));
        s = Do("tap DismissNotificationButton");
        Assert.StartsWith("== MainMenu ==", s);
        // The dead hero's save offers no Continue, either now or after a restart.
        Assert.DoesNotContain("ContinueButton", s);
        Assert.DoesNotContain("ContinueButton", GameDriver.Start(false));
    }

    [Fact]
    public void PlaySpeedSetsTheBattlesPaceAndTheLogShowsOnTheSettingsScreen()
    {
        GameDriver.Start();
        float[] took = new float[2];
        string[] speeds = { "Slow", "Fast" };
        // Pass 0 sets Slow before the battle starts, and pass 1 switches to Fast mid-battle; each
        // pass times one discard in game time.
        for (int i = 0; i < 2; i++)
        {
            Do("tap ShowSettingsMenuButton", "tap SetPlaySpeed" + speeds[i] + "Button", "tap CloseMenuButton");
            if (i == 0)
            {
                GameDriver.StartRun();
                B.battleTutorialFinished = true;
                Do("tap Item0", "tap ConfirmItemButton");
            }
            float start = Time.time;
            Do("drag card 1 down");
            took[i] = Time.time - start;
        }
        // Slow must take over 1.4 s and Fast under 0.9 s, and Fast leaves both the slider and
        // playSpeed at 1.
        Assert.True(took[0] > 1.4f && took[1] < 0.9f, took[0] + " / " + took[1]);
        Assert.Equal(1f, Mc.settingsMenu.playSpeedSlider.value);

        string s = Do("tap ShowSettingsMenuButton");
        // The settings screen shows the log one entry per line, with both discards after the round
        // start.
        Assert.Contains("LogText: Player turn. Round: 1\n    Player discards card: Second Wind I\n    Player discards card: Slash I", s);
        Assert.Equal(1f, Mc.settingsMenu.playSpeed);
    }

    [Fact]
    public void InTestModeTheTestAllEncounterHoldsEveryCardAndEffectAndThePlayersTurnsEndAtOnce()
    {
        // The variable is set only around Start and cleared in finally even if Start throws, and
        // with test parallelization disabled for the assembly, no other test can see it.
        Environment.SetEnvironmentVariable("ADVENTURIST_TEST_MODE", "1");
        try
        {
            GameDriver.Start();
        }
        finally
        {
            Environment.SetEnvironmentVariable("ADVENTURIST_TEST_MODE", null);
        }
        // In test mode, the first map item is the Test Dummy.
        Assert.Contains("Item0Name: Test Dummy", GameDriver.StartRun());

        string s = Do("tap Item0", "tap ConfirmItemButton");

        HeroMenu hero = Mc.heroMenu;
        Player enemy = B.enemyPlayer;
        // Counts every enemy card wherever it ended up; the total is all cards but one, and the
        // curse card is not among the enemy's.
        int cards = enemy.cardsInLibrary.Count + enemy.cardsInHand.Count + enemy.cardsInDiscard.Count + enemy.cardsRemovedFromGame.Count;
        Assert.Equal(hero.allCards.Count - 1, cards);
        Assert.DoesNotContain(ContentBuilder.CurseCard, enemy.allOwnedCards);
        // The enemy carries every permanent effect, in the same order as the list.
        Assert.Equal(hero.allPermanentEffects, enemy.currentEffects.ConvertAll(e => e.templateEffect));
        // More than two turns used with no "Player plays" log entry shows that the player's turns
        // ended at once, and the battle ends in defeat.
        Assert.True(hero.turnsUsed > 2);
        Assert.DoesNotContain(Mc.settingsMenu.logEntries, e => e.StartsWith("Player plays"));
        Assert.Contains("== DefeatMenu ==", s);
    }
}
