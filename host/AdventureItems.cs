/*
 * Registers every shop, service and random event on the adventure map by appending it to the
 * adventure menu's item list. Each object starts in Event, which creates the GameObject through
 * ContentBuilder, adds the component, and sets the ID, display name and an audio clip named after
 * the ID. Item adds one description to both the short and long lists. Prompted adds a single
 * prompt through reflection. Events built with Event alone get their type-specific prompts,
 * options, cards or amounts set in Build after creation.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AdventureItems
{
    public static void Build(AdventureMenu adventure)
    {
        // This is the menu's own list, not a copy, so each Add registers the item directly. The
        // final order follows the order of the calls.
        List<AdventureItem> items = adventure.allAdventureItems;
        items.Add(Item<AdventureItemPurchaseCards>("Shop", "Shop", "Buy cards."));
        items.Add(Item<AdventureItemTreasure>("Treasure", "Treasure", "Take one card."));
        // The shrine is built through Item, so it has descriptions, and it also gets a
        // confirmation prompt.
        AdventureItemHealingShrine shrine = Item<AdventureItemHealingShrine>("HealingShrine", "Healing Shrine", "Heal to full HP.");
        shrine.prompts.Add("Rest at the shrine and heal to full HP?");
        items.Add(shrine);
        items.Add(Item<AdventureItemUpgradeCards>("Blacksmith", "Blacksmith", "Upgrade a card."));
        items.Add(Item<AdventureItemRemoveCards>("Monastery", "Monastery", "Remove a card."));
        items.Add(Item<AdventureItemCardFusion>("CardFusion", "Card Fusion", "Fuse two cards."));

        // The gift event hands out ContentBuilder's gift card, so that card must already exist
        // when this runs.
        AdventureItemAddCard addCard = Event<AdventureItemAddCard>("AddCard", "Gift");
        addCard.card = ContentBuilder.GiftCard;
        addCard.prompts.Add("A traveller offers you an old map.");
        items.Add(addCard);

        AdventureItemAmbush ambush = Event<AdventureItemAmbush>("Ambush", "Ambush");
        // Unlike the other events, the ambush's prompt lists are replaced with new one-entry lists
        // rather than appended to.
        ambush.mainPrompts = new List<string> { "You are ambushed!" };
        ambush.battlePrompts = new List<string> { "Fight" };
        ambush.escapePrompts = new List<string> { "Escape" };
        ambush.keenVisionTemplate = ContentBuilder.KeenVisionEffect;
        items.Add(ambush);

        AdventureItemBlessing blessing = Event<AdventureItemBlessing>("Blessing", "Blessing");
        // Copies the current contents of ContentBuilder.Blessings. Blessings added to that list
        // later will not appear here.
        blessing.blessings.AddRange(ContentBuilder.Blessings);
        blessing.prompts.Add("A spirit offers you a blessing.");
        items.Add(blessing);

        AdventureItemDuplicateACard duplicate = Event<AdventureItemDuplicateACard>("DuplicateACard", "Mirror");
        // Option prompts go into separate lists: option1 and option2 for the two choices, plus an
        // option1 text used when gold is short.
        duplicate.prompts.Add("A mage offers to copy a card for {0} gold.");
        duplicate.option1Prompt.Add("Pay");
        duplicate.option2Prompt.Add("Leave");
        duplicate.option1NoGoldPrompt.Add("Not enough gold");
        items.Add(duplicate);

        AdventureItemFindArtifactOrPotion find = Event<AdventureItemFindArtifactOrPotion>("FindArtifactOrPotion", "Abandoned Camp");
        find.prompts.Add("You find something in an abandoned camp.");
        items.Add(find);

        AdventureItemFullHealOrGoldXP fullHeal = Event<AdventureItemFullHealOrGoldXP>("FullHealOrGoldXP", "Inn");
        fullHeal.prompts.Add("You arrive at an inn.");
        fullHeal.option1Prompt.Add("Work for {0} gold and {1} XP");
        fullHeal.option2Prompt.Add("Rest and heal fully");
        items.Add(fullHeal);

        items.Add(Prompted<AdventureItemGainActionLoseLife>("GainActionLoseLife", "Training", "Gain an action per turn and lose a quarter of your max HP?"));
        items.Add(Prompted<AdventureItemGainActionLoseMana>("GainActionLoseMana", "Haste", "Gain an action per turn and lose half your mana?"));
        items.Add(Prompted<AdventureItemGainDrawLoseAction>("GainDrawLoseAction", "Study", "Draw a card more per turn and lose an action per turn?"));
        items.Add(Prompted<AdventureItemGainManaLoseAction>("GainManaLoseAction", "Meditation", "Gain 6 mana and lose an action per turn?"));
        items.Add(Prompted<AdventureItemGainManaLoseLife>("GainManaLoseLife", "Blood Ritual", "Gain a tenth more mana and lose a tenth of your max HP?"));

        AdventureItemGoldCurse curse = Event<AdventureItemGoldCurse>("GoldCurse", "Cursed Gold");
        // Cursed gold pairs a fixed 30 gold with ContentBuilder's curse card, the same card the
        // test encounter ignores.
        curse.curseCard = ContentBuilder.CurseCard;
        curse.gold = 30;
        curse.prompts.Add("Take {0} gold and a curse?");
        items.Add(curse);

        AdventureItemGoldOrMoreGold gold = Event<AdventureItemGoldOrMoreGold>("GoldOrMoreGold", "Dragon Hoard");
        gold.prompts.Add("A sleeping dragon guards its hoard.");
        gold.option1Prompt.Add("Take {0} gold");
        gold.option2Prompt.Add("Take {0} gold and lose {1} HP");
        items.Add(gold);

        AdventureItemHealingOrXP healingOrXP = Event<AdventureItemHealingOrXP>("HealingOrXP", "Old Hermit");
        healingOrXP.prompts.Add("An old hermit offers help.");
        healingOrXP.option1Prompt.Add("Learn: gain {0} XP");
        healingOrXP.option2Prompt.Add("Heal {0} HP");
        items.Add(healingOrXP);

        items.Add(Prompted<AdventureItemRemove1From3>("Remove1From3", "Purge", "Remove one of these cards."));
        items.Add(Prompted<AdventureItemSell1>("Sell1", "Merchant", "Sell this card for {0} gold?"));
    }

    static T Item<T>(string id, string name, string description) where T : AdventureItem
    {
        // Builds on Event, then puts the same text into the short and long description lists, so
        // both read the same.
        T item = Event<T>(id, name);
        item.shortDescriptions.Add(description);
        item.longDescriptions.Add(description);
        return item;
    }

    // A random event has no description of its own: its card on the map must not say which event it is.
    static T Event<T>(string id, string name) where T : AdventureItem
    {
        T item = ContentBuilder.Item(id).AddComponent<T>();
        item.uniqueID = id;
        item.nameStrings.Add(name);
        // The audio clip's name is the item's ID, and it comes from the same one-second clip
        // factory used for sounds and areas.
        item.audioClip = AdventureContent.Clip(id);
        return item;
    }

    static T Prompted<T>(string id, string name, string prompt) where T : AdventureItemRandomEvent
    {
        T item = Event<T>(id, name);
        // Looks up a public instance field named "prompts" on T. If T had no such public field,
        // field would be null and the next line would throw. The value must also be a List<string>
        // for the cast to succeed.
        System.Reflection.FieldInfo field = typeof(T).GetField("prompts");
        ((List<string>)field.GetValue(item)).Add(prompt);
        return item;
    }
}
