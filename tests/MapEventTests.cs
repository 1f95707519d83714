/*
 * Plays each non-battle event card of the map through the text host and checks both the screen it
 * shows and what it leaves in gold, HP, deck, effects and the map list. Each test starts a fresh
 * run with NewRun, then Open puts the wanted item at the front of the map list and confirms it, so
 * the list is one item longer until the event removes it. The counts passed to
 * AssertBackOnMapWithout are taken after Open for that reason. The theory snapshots hero stats,
 * deck and effects with State before opening, and Changes turns the before and after snapshots
 * into one short diff string that each case compares.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 7: the map's event cards other than battles, each taken from the map through the host.
public class MapEventTests
{
    static MenuControl Mc
    {
        get { return MenuControl.Instance; }
    }

    /// <summary>
    /// The player's owned cards in order; a new run starts with eight, so a bought or found card
    /// appended to the deck sits at index 8.
    /// </summary>
    static List<Card> Deck
    {
        get { return Mc.battleMenu.player.allOwnedCards; }
    }

    /// <summary>
    /// Only path varies between tests; the theory passes 1 for its scout setup.
    /// </summary>
    static void NewRun(int path = 0)
    {
        GameDriver.Start();
        GameDriver.StartRun(0, 0, path);
    }

    // Puts the item kind first on the map (the map shows three) and takes it.
    static string Open(string id, int seed = 3)
    {
        AdventureMenu map = Mc.adventureMenu;
        // Find takes the first item with that id from the full list, and Insert shifts every other
        // map item back by one.
        map.adventureItems.Insert(0, map.allAdventureItems.Find(item => item.uniqueID == id));
        // Rebuilding the buttons makes Item0 stand for the newly inserted item before it is
        // tapped.
        map.RenderButtons();
        GameDriver.Do("tap Item0");
        // Seeding right before the confirm tap makes whatever the opened event draws at random
        // repeat from run to run.
        Random.InitState(seed);
        return GameDriver.Do("tap ConfirmItemButton");
    }

    static void AssertBackOnMapWithout(string id, int itemsLeft, string screen)
    {
        Assert.StartsWith("== AdventureMenu ==", screen);
        // Exactly one "== " header means only the map is on screen, with no menu left open over
        // it.
        Assert.Single(screen.Split('\n').Where(line => line.StartsWith("== ")));
        // Only the front item is checked, because that is where Open put the event.
        Assert.NotEqual(id, Mc.adventureMenu.adventureItems[0].uniqueID);
        Assert.Equal(itemsLeft, Mc.adventureMenu.adventureItems.Count);
    }

    static List<string> Ids(IEnumerable<Card> cards)
    {
        return cards.Select(card => card.uniqueID).ToList();
    }

    [Fact]
    public void TheShopSellsItsSixCardsAtARisingPriceKeepsThemWhileItStaysAndLeavingRemovesIt()
    {
        NewRun();
        // 25 gold pays for the first card at 10 and the second at 15, leaving 0 for the
        // not-enough-gold check.
        Mc.heroMenu.gold = 25;
        string screen = Open("Shop");
        List<Card> offered = new List<Card>(Mc.shopMenu.cards);
        Assert.Contains("TitleText: Shop\nPromptText: Cost: 10\nGoldText: 25", screen);
        Assert.Contains("card 6: " + offered[5].GetCardName(), screen);
        Assert.DoesNotContain("card 7:", screen);

        // Buying card 2 takes 25 - 10 = 15 gold and raises the next price to 15; the bought
        // instance itself is appended to the deck.
        screen = GameDriver.Do("tap card 2", "tap ConfirmButton");
        Assert.Equal(15, Mc.heroMenu.gold);
        Assert.Same(offered[1], Deck[8]);
        Assert.Contains("PromptText: Cost: 15\nGoldText: 15", screen);
        // No card 6 means five cards are left on offer.
        Assert.DoesNotContain("card 6:", screen);

        GameDriver.Do("quit");
        GameDriver.Start(false);
        GameDriver.Do("tap ContinueButton");
        // Item0 is tapped without Open because, after quitting and continuing, the shop must still
        // be the front map item with its state kept.
        screen = GameDriver.Do("tap Item0", "tap ConfirmItemButton");
        // The saved shop should hold the five unsold cards in their old order and still ask 15.
        offered.RemoveAt(1);
        Assert.Equal(Ids(offered), Ids(Mc.shopMenu.cards));
        Assert.Contains("PromptText: Cost: 15\nGoldText: 15", screen);

        // 15 - 15 leaves 0 gold, and the deck grows to 10.
        GameDriver.Do("tap card 1", "tap ConfirmButton");
        Assert.Equal((0, 10), (Mc.heroMenu.gold, Deck.Count));
        screen = GameDriver.Do("tap card 1");
        Assert.Contains("PromptText: Not enough gold", screen);
        Assert.Contains("[ConfirmButton] (disabled)", screen);

        int items = Mc.adventureMenu.adventureItems.Count;
        // Leaving is what removes the shop from the map; the bought cards stay in the deck.
        AssertBackOnMapWithout("Shop", items - 1, GameDriver.Do("tap LeaveShopButton"));
        Assert.Equal(10, Deck.Count);
    }

    [Fact]
    public void BuyingTheLastCardLeavesTheShopAndItStaysGoneAfterAQuit()
    {
        NewRun();
        // 135 is exactly 10 + 15 + 20 + 25 + 30 + 35, the prices of all six cards.
        Mc.heroMenu.gold = 135;
        Open("Shop");
        int items = Mc.adventureMenu.adventureItems.Count;
        string screen = null;
        for (int i = 0; i < 6; i++)
        {
            // Card 1 is tapped each time because the list closes up after every sale; the sixth
            // sale empties the shop.
            screen = GameDriver.Do("tap card 1", "tap ConfirmButton");
        }
        // The screen returned by the last purchase is already the map, with no leave tap.
        AssertBackOnMapWithout("Shop", items - 1, screen);
        Assert.Equal((0, 14), (Mc.heroMenu.gold, Deck.Count));

        GameDriver.Do("quit");
        GameDriver.Start(false);
        AssertBackOnMapWithout("Shop", items - 1, GameDriver.Do("tap ContinueButton"));
    }

    [Fact]
    public void TheTreasureGivesOneOfItsThreeCardsFreeAndIsGone()
    {
        NewRun();
        string screen = Open("Treasure");
        // Treasure charges nothing, and a new run starts with 0 gold.
        Assert.Contains("TitleText: Treasure\nPromptText: Cost: Free\nGoldText: 0", screen);
        Assert.Contains("card 3:", screen);
        Assert.DoesNotContain("card 4:", screen);
        Card chosen = Mc.shopMenu.cards[2];
        int items = Mc.adventureMenu.adventureItems.Count;

        // Taking a card ends the treasure at once, so the map comes back from the confirm tap.
        AssertBackOnMapWithout("Treasure", items - 1, GameDriver.Do("tap card 3", "tap ConfirmButton"));
        Assert.Equal((0, 9), (Mc.heroMenu.gold, Deck.Count));
        Assert.Same(chosen, Deck[8]);
    }

    [Fact]
    public void TheBlacksmithReplacesAnUpgradableCardWithItsUpgradeForGold()
    {
        NewRun();
        Mc.heroMenu.gold = 10;
        Card slash = Deck[0];
        string screen = Open("Blacksmith");
        // The offered list is exactly the upgradable deck cards in deck order, so card 1 is Slash
        // at Deck[0].
        Assert.Equal(Ids(Deck.Where(card => card.upgradeCard != null)), Ids(Mc.shopMenu.cards));
        Assert.Contains("TitleText: Blacksmith\nPromptText: Cost: 10", screen);
        // Rations, a starting card, is not offered, so it has no upgrade.
        Assert.DoesNotContain("Rations", screen);
        int items = Mc.adventureMenu.adventureItems.Count;

        // Upgrading costs all 10 gold and ends the blacksmith visit.
        AssertBackOnMapWithout("Blacksmith", items - 1, GameDriver.Do("tap card 1", "tap ConfirmButton"));
        // The upgrade takes the old card's index, so the deck stays at 8 cards.
        Assert.Same(slash.upgradeCard, Deck[0]);
        Assert.Equal("Slash I+", Deck[0].GetCardName());
        Assert.Equal((0, 8, 1), (Mc.heroMenu.gold, Deck.Count, Mc.shopMenu.upgrades));
    }

    [Fact]
    public void TheMonasteryRemovesACardForGoldAndAFusedCardWithItsHalves()
    {
        NewRun();
        Mc.heroMenu.gold = 10;
        // The fused card is added as a ninth card, shown as card 9.
        FusedCard fused = Mc.fusedCardsMenu.CreateFusedCard(Deck[0], Deck[2]);
        string screen = Open("Monastery");
        Assert.Contains("TitleText: Monastery\nPromptText: Cost: 10", screen);
        Assert.Contains("card 9: Slash I - Second Wind I", screen);
        int items = Mc.adventureMenu.adventureItems.Count;

        AssertBackOnMapWithout("Monastery", items - 1, GameDriver.Do("tap card 9", "tap ConfirmButton"));
        Assert.DoesNotContain(fused, Deck);
        Assert.Empty(Mc.fusedCardsMenu.fusedCards);
        // The == check uses the engine object's own equality, which reports a destroyed object as
        // null.
        Assert.True(fused == null);
        // Removing the ninth card brings the deck back to 8 and spends the 10 gold.
        Assert.Equal((0, 8, 1), (Mc.heroMenu.gold, Deck.Count, Mc.shopMenu.removals));
    }

    [Fact]
    public void TheHealingShrineHealsToFullWithoutADecline()
    {
        NewRun();
        Mc.battleMenu.player.currentHP = 5;
        string screen = Open("HealingShrine");
        // The shrine offers only Accept.
        Assert.Contains("== SingleChoiceMenu ==\nPromptText: Rest at the shrine and heal to full HP?\n[Option1Button] Accept", screen);
        Assert.DoesNotContain("[DeclineButton]", screen);
        int items = Mc.adventureMenu.adventureItems.Count;

        screen = GameDriver.Do("tap Option1Button");
        AssertBackOnMapWithout("HealingShrine", items - 1, screen);
        // 5 HP is raised to the full 45.
        Assert.Contains("HPText: 45 / 45", screen);
    }

    [Fact]
    public void CardFusionFusesTwoChosenCardsFreeFirstThenForGoldAndLeavesToTheMap()
    {
        NewRun();
        string screen = Open("CardFusion");
        Assert.Contains("PromptText: Select two eligble cards to fuse. Cost: Free", screen);
        Assert.Contains("card 8: Second Wind I", screen);
        screen = GameDriver.Do("tap card 1", "tap card 3", "tap FuseButton");
        Assert.Contains("card 10: Rations (0/1) Heal 4 HP.\ncard 11: Battle Cry I - Rations (1/1) Draw a card. Deal 2 damage. Heal 4 HP.\n[ConfirmButton]\n", screen);

        screen = GameDriver.Do("tap ConfirmButton");
        Assert.Contains("MessageText: Your fused card has been placed in your deck", screen);
        FusedCard fused = (FusedCard)Deck[6];
        Assert.Equal(new[] { "Battle Cry I", "Rations" }, fused.subCards.Select(card => card.GetCardName()));
        Assert.Equal((7, 1, 0), (Deck.Count, Deck.Count(card => card.GetCardName() == "Battle Cry I"), Mc.heroMenu.gold));
        Assert.DoesNotContain("Rations", Deck.Select(card => card.GetCardName()));

        screen = GameDriver.Do("tap DismissNotificationButton", "tap card 1", "tap card 2", "tap FuseButton");
        // The second fusion costs 10 and gold is 0, so the confirm is disabled.
        Assert.Contains("PromptText: Select two eligble cards to fuse. Cost: 10", screen);
        Assert.Contains("ConfirmationText: Not enough gold", screen);
        Assert.Contains("[ConfirmButton] (disabled)", screen);
        Mc.heroMenu.gold = 10;
        // Gold is set only after the refused confirm, so the sequence cancels and taps FuseButton
        // again to reach an enabled confirm.
        GameDriver.Do("tap CancelActionButton", "tap FuseButton", "tap ConfirmButton", "tap DismissNotificationButton");
        // The second fusion leaves 7 - 2 + 1 = 6 cards and spends the 10 gold.
        Assert.Equal((6, 0, 2), (Deck.Count, Mc.heroMenu.gold, Mc.fusedCardsMenu.fusions));

        int items = Mc.adventureMenu.adventureItems.Count;
        AssertBackOnMapWithout("CardFusion", items - 1, GameDriver.Do("tap CloseMenuButton"));
    }

    static string State()
    {
        Player p = Mc.battleMenu.player;
        // The value order must match the names array in Changes.
        return string.Join(",", Mc.heroMenu.gold, p.currentHP, p.maxHP, p.initialMana, p.initialActions, p.initialCardsDrawnPerTurn, Mc.heroMenu.currentXP);
    }

    // What changed: "gold+8 xp+57 +Card -Card +Effect*" (* permanent).
    static string Changes(string before, List<string> deckBefore, List<string> effectsBefore)
    {
        // Each stat that moved becomes its name plus a signed delta: gold 10 to 18 gives "gold+8",
        // HP 20 to 14 gives "hp-6", since a negative number prints its own minus.
        string[] names = { "gold", "hp", "maxhp", "mana", "actions", "draws", "xp" };
        int[] a = before.Split(',').Select(int.Parse).ToArray();
        int[] b = State().Split(',').Select(int.Parse).ToArray();
        List<string> changes = new List<string>();
        for (int i = 0; i < names.Length; i++)
        {
            if (a[i] != b[i])
            {
                changes.Add(names[i] + (b[i] > a[i] ? "+" : "") + (b[i] - a[i]));
            }
        }
        List<string> deck = Deck.Select(card => card.GetCardName()).ToList();
        List<string> effects = Mc.battleMenu.player.currentEffects.Select(e => e.GetCardName() + (e.isPermanent ? "*" : "")).ToList();
        foreach (string name in deckBefore)
        {
            if (!deck.Remove(name))
            {
                changes.Add("-" + name);
            }
        }
        changes.AddRange(deck.Select(name => "+" + name));
        // Except reports only new effects, as a set, so removed effects and repeated names do not
        // show.
        changes.AddRange(effects.Except(effectsBefore).Select(name => "+" + name));
        return string.Join(" ", changes);
    }

    [Theory]
    [InlineData("HealingOrXP", "", "Option1Button", "[Option1Button] Learn: gain 36 XP", "xp+36")]
    [InlineData("HealingOrXP", "", "Option2Button", "[Option2Button] Heal 10 HP", "hp+10")]
    [InlineData("HealingOrXP", "", "DeclineButton", "[DeclineButton]", "")]
    [InlineData("Remove1From3", "", "card 2|ConfirmButton", "card 2: Battle Cry I (1/0) Draw a card. Deal 2 damage.\ncard 3: Rations", "-Battle Cry I")]
    [InlineData("Remove1From3", "2cards", "", "", "")]
    [InlineData("Sell1", "", "Option1Button", "PromptText: Sell this card for 10 gold?\ncard 1: Second Wind I", "gold+10 -Second Wind I")]
    [InlineData("Sell1", "nocards", "", "", "")]
    [InlineData("AddCard", "", "Option1Button", "card 1: Old Map", "+Old Map")]
    [InlineData("Ambush", "", "Option2Button", "[Option1Button] Fight\n[Option2Button] Fight", "battle")]
    [InlineData("Ambush", "scout", "Option2Button", "[Option1Button] Fight\n[Option2Button] Escape", "")]
    [InlineData("Blessing", "", "AcceptEffectButton", "effect 1: Blessing of Wrath", "+Blessing of Wrath*")]
    [InlineData("DuplicateACard", "", "Option1Button", "card 1: Second Wind I (1/0) Heal 4 HP.\n[Option1Button] Pay", "gold-10 +Second Wind I")]
    [InlineData("DuplicateACard", "gold0", "Option1Button", "[Option1Button] Not enough gold", "")]
    [InlineData("FindArtifactOrPotion", "", "Option1Button", "card 1: Fire Potion", "+Fire Potion")]
    [InlineData("FullHealOrGoldXP", "", "Option1Button", "[Option1Button] Work for 6 gold and 51 XP", "gold+6 xp+51")]
    [InlineData("FullHealOrGoldXP", "", "Option2Button", "[Option2Button] Rest and heal fully", "hp+25")]
    [InlineData("GainActionLoseLife", "fullhp", "Option1Button", "[Option1Button] Accept", "hp-11 maxhp-11 actions+1")]
    [InlineData("GainActionLoseMana", "", "Option1Button", "[Option1Button] Accept", "mana-5 actions+1")]
    [InlineData("GainDrawLoseAction", "", "Option1Button", "[Option1Button] Accept", "actions-1 draws+1")]
    [InlineData("GainManaLoseAction", "", "Option1Button", "[Option1Button] Accept", "mana+6 actions-1")]
    [InlineData("GainManaLoseLife", "", "Option1Button", "[Option1Button] Accept", "maxhp-4 mana+1")]
    [InlineData("GoldCurse", "", "Option1Button", "PromptText: Take 30 gold and a curse?\ncard 1: Curse of Greed", "gold+30 +Curse of Greed")]
    [InlineData("GoldOrMoreGold", "", "Option1Button", "[Option1Button] Take 22 gold and lose 6 HP\n[Option2Button] Take 11 gold", "gold+22 hp-6")]
    [InlineData("GoldOrMoreGold", "", "Option2Button", "[Option2Button] Take 11 gold", "gold+11")]
    public void ARandomEventChangesWhatItsChoiceSays(string id, string setup, string taps, string shown, string changes)
    {
        // Every case starts from 10 gold (0 for gold0), 20 HP (full for fullhp) and 10 mana, so
        // the expected deltas are fixed; FullHealOrGoldXP's rest, for example, gives 45 - 20 =
        // hp+25.
        NewRun(setup == "scout" ? 1 : 0);
        Player player = Mc.battleMenu.player;
        (Mc.heroMenu.gold, player.currentHP, player.initialMana) = (setup == "gold0" ? 0 : 10, setup == "fullhp" ? player.maxHP : 20, 10);
        if (setup == "2cards" || setup == "nocards")
        {
            // 2cards keeps the last two of the eight starting cards and nocards keeps none; with
            // an empty taps string, those cases expect the event to return straight to the map.
            Deck.RemoveRange(0, setup == "2cards" ? 6 : 8);
        }
        string before = State();
        List<string> deckBefore = Deck.Select(card => card.GetCardName()).ToList();
        List<string> effectsBefore = player.currentEffects.Select(e => e.GetCardName() + (e.isPermanent ? "*" : "")).ToList();
        // The +1 counts the item Open is about to insert.
        int items = Mc.adventureMenu.adventureItems.Count + 1;

        string screen = Open(id);
        Assert.Contains(shown, screen);
        // A taps string such as "card 2|ConfirmButton" becomes two taps, and an empty one becomes
        // none.
        foreach (string tap in taps.Split('|', System.StringSplitOptions.RemoveEmptyEntries))
        {
            screen = GameDriver.Do("tap " + tap);
        }

        if (changes == "battle")
        {
            // An ambush fight opens a battle and leaves an encounter at the front of the map in
            // the event's place, so the item count is unchanged.
            Assert.StartsWith("== BattleMenu ==", screen);
            Assert.IsType<AdventureItemEncounter>(Mc.adventureMenu.adventureItems[0]);
            Assert.Equal(items, Mc.adventureMenu.adventureItems.Count);
            return;
        }
        AssertBackOnMapWithout(id, items - 1, screen);
        Assert.Equal(changes, Changes(before, deckBefore, effectsBefore));
    }
}
