/*
 * Builds cards and skills as components on objects made by ContentBuilder.Item. Every card goes
 * through New, which sets names, costs and tags and registers the card in ContentBuilder.AllCards.
 * The Damage, Heal and Draw helpers add one effect component, with matching description text, on
 * top of that. OfKind maps a numeric kind and power to one of five card designs. Level-up cards
 * are taken back out of AllCards after creation. Skills reuse the damage and heal components but
 * are never added to AllCards.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Cards
{
    public static Card New(string id, string name, string description, int level, int mana, int actions, params CardTag[] tags)
    {
        Card card = ContentBuilder.Item(id).AddComponent<Card>();
        card.uniqueID = id;
        card.cardNames.Add(name);
        card.descriptions.Add(description);
        card.level = level;
        card.initialManaCost = mana;
        card.initialActionCost = actions;
        // Current costs start equal to the initial costs.
        card.currentManaCost = mana;
        card.currentActionCost = actions;
        card.tags.AddRange(tags);
        // Every card built here passes through this line, so AllCards lists them all except those
        // LevelUp removes afterwards.
        ContentBuilder.AllCards.Add(card);
        return card;
    }

    public static Card Damage(string id, string name, int level, int amount, int mana, int actions, params CardTag[] tags)
    {
        Card card = New(id, name, "Deal " + amount + " damage.", level, mana, actions, tags);
        AddDamage(card.gameObject, amount);
        return card;
    }

    public static Card Heal(string id, string name, int level, int amount, int mana, int actions, params CardTag[] tags)
    {
        Card card = New(id, name, "Heal " + amount + " HP.", level, mana, actions, tags);
        card.gameObject.AddComponent<Heal>().healAmount = amount;
        return card;
    }

    public static Card Draw(string id, string name, int level, int amount, int mana, int actions, params CardTag[] tags)
    {
        Card card = New(id, name, "Draw " + amount + " card(s).", level, mana, actions, tags);
        card.gameObject.AddComponent<DrawCards>().cardsToDraw = amount;
        return card;
    }

    public static void AddDamage(GameObject go, int amount)
    {
        Damage damage = go.AddComponent<Damage>();
        damage.damageAmount = amount;
        // All damage created here is necrotic, including the damage from battle skills, which also
        // comes through this method.
        damage.damageType = DamageType.Necrotic;
    }

    /// <summary>
    /// Power scales each design. With power 3: kind 0 is an attack dealing 6 for 1 action; kind 1
    /// heals 6 for 1 mana; kind 2 draws a card and deals 3 for 1 mana; kind 3 deals 9 for 1 mana.
    /// Any other kind, negative ones included, gives the mana card, which ignores power.
    /// </summary>
    public static Card OfKind(int kind, string id, string name, int level, int power)
    {
        if (kind == 0)
        {
            return Damage(id, name, level, 2 * power, 0, 1, CardTag.Attack, CardTag.Red);
        }
        if (kind == 1)
        {
            return Heal(id, name, level, 2 * power, 1, 0, CardTag.Spell, CardTag.Red);
        }
        if (kind == 2)
        {
            Card card = New(id, name, "Draw a card. Deal " + power + " damage.", level, 1, 0, CardTag.Action, CardTag.Grey);
            card.gameObject.AddComponent<DrawCards>().cardsToDraw = 1;
            AddDamage(card.gameObject, power);
            return card;
        }
        if (kind == 3)
        {
            return Damage(id, name, level, 3 * power, 1, 0, CardTag.Spell, CardTag.Blue);
        }
        Card mana = New(id, name, "Gain 1 mana for every 2 cards in your hand.", level, 0, 1, CardTag.Mana, CardTag.Blue);
        // 0.5 is the per-card rate the description states: one mana for every two cards in hand.
        mana.gameObject.AddComponent<GainManaBasedOnCardsInHand>().multiplier = 0.5f;
        return mana;
    }

    /// <summary>
    /// The component setup uses indices 0 to 3, so it relies on the cards being added in exactly
    /// this order.
    /// </summary>
    public static List<Card> LevelUpCards()
    {
        List<Card> cards = new List<Card>();
        cards.Add(LevelUp("LevelUpVitality", "Vitality", "+10 max HP."));
        cards[0].gameObject.AddComponent<LevelUpAddMaxLife>().amount = 10;
        cards.Add(LevelUp("LevelUpSwiftness", "Swiftness", "+1 action per turn."));
        cards[1].gameObject.AddComponent<LevelUpAddAction>().amount = 1;
        cards.Add(LevelUp("LevelUpInsight", "Insight", "+1 card drawn per turn."));
        cards[2].gameObject.AddComponent<LevelUpAddCardDraw>().amount = 1;
        cards.Add(LevelUp("LevelUpManaWell", "Mana Well", "+1 starting mana."));
        cards[3].gameObject.AddComponent<LevelUpAddInitialMana>().amount = 1;
        return cards;
    }

    static Card LevelUp(string id, string name, string description)
    {
        Card card = New(id, name, description, 1, 0, 0, CardTag.Action);
        // Removing the card straight after New keeps level-up rewards out of AllCards. List.Remove
        // drops only the first matching entry.
        ContentBuilder.AllCards.Remove(card);
        return card;
    }
}

public static class Skills
{
    /// <summary>
    /// Skills store their display name in cardNames like cards do. Nothing here adds them to
    /// ContentBuilder.AllCards.
    /// </summary>
    static Skill New(string id, string name, string description, bool battle, int cooldown)
    {
        Skill skill = ContentBuilder.Item(id).AddComponent<Skill>();
        skill.uniqueID = id;
        skill.cardNames.Add(name);
        skill.descriptions.Add(description);
        skill.isBattleSkill = battle;
        skill.cooldown = cooldown;
        return skill;
    }

    public static Skill Battle(string id, string name, int damage, int cooldown)
    {
        // Battle skills are flagged isBattleSkill and deal necrotic damage through
        // Cards.AddDamage.
        Skill skill = New(id, name, "Deal " + damage + " damage. Cooldown: " + cooldown + " battles.", true, cooldown);
        Cards.AddDamage(skill.gameObject, damage);
        return skill;
    }

    public static Skill Map(string id, string name, int heal, int cooldown)
    {
        // Map skills have the battle flag off and heal instead of dealing damage.
        Skill skill = New(id, name, "Heal " + heal + " HP. Cooldown: " + cooldown + " battles.", false, cooldown);
        skill.gameObject.AddComponent<Heal>().healAmount = heal;
        return skill;
    }
}
