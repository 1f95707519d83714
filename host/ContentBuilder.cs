/*
 * Creates the game's content at runtime as GameObjects under one root: effects, loot, enemy cards,
 * two hero classes, two races and two paths. It hands them to the hero menu and the level-up menu.
 * Build is the single entry point. It resets the static lists and then runs the builders in an
 * order where later ones read statics set by earlier ones, such as the path effects that Knight
 * and Scout attach. Every object comes from Item, so all content hangs under the Root that Build
 * sets first. The public statics stay filled after Build for other code to read.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ContentBuilder
{
    /// <summary>
    /// Numerals for card tiers, indexed by level - 1, so only levels 1 to 3 have a name; every loop
    /// here runs level from 1 to 3.
    /// </summary>
    static readonly string[] Roman = { "I", "II", "III" };

    /// <summary>
    /// Parent for every object made by Item; Build sets it before any builder runs.
    /// </summary>
    public static Transform Root;
    public static List<Card> AllCards = new List<Card>();
    /// <summary>
    /// Collects each effect made by NewEffect with permanent set; Build copies it into the hero
    /// menu at the end.
    /// </summary>
    public static List<Effect> PermanentEffects = new List<Effect>();
    /// <summary>
    /// Shared templates that later builders point at: Taunt uses DistractionEffect, Knight uses
    /// PathModifierEffect and Scout uses KeenVisionEffect.
    /// </summary>
    public static Effect BlockEffect, CounterEffect, DistractionEffect, TauntEffect, ThornsEffect, KeenVisionEffect, PathModifierEffect;
    public static List<Effect> Blessings = new List<Effect>();
    public static Card CurseCard, GiftCard;
    public static List<Card> EnemyCards = new List<Card>();
    /// <summary>
    /// Set in BuildEnemyCards but not added to EnemyCards.
    /// </summary>
    public static Card HeavyBlowCard;
    public static AdventureItemEncounterTestAll TestAllEncounter;

    public static void Build(Transform root, MenuControl mc)
    {
        Root = root;
        // The lists are replaced rather than cleared, so a repeated Build starts empty while lists
        // handed out earlier keep their contents.
        AllCards = new List<Card>();
        PermanentEffects = new List<Effect>();
        Blessings = new List<Effect>();
        EnemyCards = new List<Card>();

        // BuildEffects must run first, because the Distraction, Keen Vision and Crossroads effects
        // it stores are used by Taunt, Scout and Knight.
        BuildEffects();
        BuildLoot();
        BuildEnemyCards();
        HeroMenu hero = mc.heroMenu;
        hero.heroClasses.Add(Warrior());
        hero.heroClasses.Add(Mage());
        hero.heroRaces.Add(Race("Human", "Human", 5, 0, Cards.Heal("HumanRations", "Rations", 1, 4, 0, 1, CardTag.Action)));
        hero.heroRaces.Add(Race("Elf", "Elf", 0, 1, Cards.Draw("ElfFocus", "Elven Focus", 1, 1, 0, 1, CardTag.Spell)));
        hero.heroPaths.Add(Knight());
        hero.heroPaths.Add(Scout());
        mc.levelUpMenu.extraLevelUpCards.AddRange(Cards.LevelUpCards());

        AdventureContent.Build(mc);

        // This runs after AdventureContent.Build, so it copies whatever AllCards holds by then,
        // including anything the calls above added.
        hero.allCards.AddRange(AllCards);
        hero.allPermanentEffects.AddRange(PermanentEffects);
    }

    /// <summary>
    /// Each content object is a new GameObject with the given name, parented under Root; if Root is
    /// not yet set the object lands at the scene root instead.
    /// </summary>
    public static GameObject Item(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(Root);
        return go;
    }

    /// <summary>
    /// Puts an effect component of type T on a new object, with one name and one description.
    /// Permanent effects are also registered in PermanentEffects: for example, Keen Vision and
    /// Crossroads are registered, while Block and Counter are not.
    /// </summary>
    public static T NewEffect<T>(string id, string name, string description, bool beneficial, bool permanent) where T : Effect
    {
        T effect = Item(id).AddComponent<T>();
        effect.uniqueID = id;
        effect.cardNames.Add(name);
        effect.descriptions.Add(description);
        effect.isBeneficial = beneficial;
        effect.isPermanent = permanent;
        if (permanent)
        {
            PermanentEffects.Add(effect);
        }
        return effect;
    }

    /// <summary>
    /// Adds a damage trigger with Necrotic damage that matches any card tag. Because affectsEnemy
    /// is the negation of affectsSelf, exactly one side takes the damage. Spiked Hide, Blessing of
    /// Wrath and Battle Fury pass false, so the opponent is hit; Frailty passes true.
    /// </summary>
    static DamageOnPlayACard AddThorns(Effect effect, int damage, bool affectsSelf)
    {
        DamageOnPlayACard thorns = effect.gameObject.AddComponent<DamageOnPlayACard>();
        thorns.cardTagToMatch = CardTag.Any;
        thorns.affectsEnemy = !affectsSelf;
        thorns.affectsSelf = affectsSelf;
        thorns.damageAmount = damage;
        thorns.damageType = DamageType.Necrotic;
        return thorns;
    }

    static void BuildEffects()
    {
        BlockEffect = NewEffect<EffectBlock>("Block", "Block", "Absorbs damage before hit points.", true, false);
        CounterEffect = NewEffect<EffectCounter>("Counter", "Counter", "Counters the next card the opponent plays.", true, false);
        // Distraction is built as a Counter effect plus a Distraction component, and it is marked
        // not beneficial.
        DistractionEffect = NewEffect<EffectCounter>("Distraction", "Distraction", "The first card played each turn is countered.", false, false);
        DistractionEffect.gameObject.AddComponent<Distraction>();
        TauntEffect = NewEffect<Effect>("Taunt", "Taunt", "At the start of the battle the opponent is distracted.", true, false);
        // Taunt pairs a start-of-game trigger with an ApplyEffectBasedOnCharges aimed at the
        // opponent, whose template is DistractionEffect, so DistractionEffect must already exist
        // here.
        TauntEffect.gameObject.AddComponent<StartOfGamePerformOtherAbilities>();
        ApplyEffectBasedOnCharges distract = TauntEffect.gameObject.AddComponent<ApplyEffectBasedOnCharges>();
        distract.ToOpponent = true;
        distract.effectTemplate = DistractionEffect;
        ThornsEffect = NewEffect<Effect>("Thorns", "Spiked Hide", "Whenever the opponent plays a card, they take 1 damage.", true, false);
        AddThorns(ThornsEffect, 1, false);
        KeenVisionEffect = NewEffect<Effect>("KeenVision", "Keen Vision", "You may escape ambushes.", true, true);
        // Crossroads lists levels 4 and 8 in levelsToChange; it is kept in PathModifierEffect and
        // given to Knight as a starting effect.
        EffectPathModifier modifier = NewEffect<EffectPathModifier>("Crossroads", "Crossroads", "You may change your path at levels 4 and 8.", true, true);
        modifier.levelsToChange.Add(4);
        modifier.levelsToChange.Add(8);
        PathModifierEffect = modifier;

        // Blessings are permanent, so each one lands both in Blessings and in PermanentEffects.
        Effect wrath = NewEffect<Effect>("BlessingOfWrath", "Blessing of Wrath", "Whenever the enemy plays a card, it takes 2 damage.", true, true);
        AddThorns(wrath, 2, false);
        Blessings.Add(wrath);
        Effect fortune = NewEffect<Effect>("BlessingOfFortune", "Blessing of Fortune", "At the start of your turn, draw a card.", true, true);
        // Same pattern as Taunt: a start-of-turn trigger next to a DrawCards component that draws
        // one card.
        fortune.gameObject.AddComponent<StartOfPlayersTurnPerformOtherAbilities>();
        fortune.gameObject.AddComponent<DrawCards>().cardsToDraw = 1;
        Blessings.Add(fortune);
    }

    // The Mage's hexes. Hexcraft's charges go back to one each turn and grow by two for each Spell played;
    // at the end of the turn the enemy gains half of them (one for each Spell) of each hex.
    static Effect Hexcraft()
    {
        // The three hexes are non-permanent templates made only here; they stay out of
        // PermanentEffects and are reached through Hexcraft's apply components.
        Effect poison = NewEffect<Effect>("Poison", "Poison", "At the start of its turn, it takes 1 damage for each charge.", false, false);
        poison.gameObject.AddComponent<StartOfPlayersTurnPerformOtherAbilities>();
        // Poison damages its own holder by its charge count, so 3 charges deal 3 damage when the
        // start-of-turn trigger beside it fires.
        poison.gameObject.AddComponent<DamageEqualToCharges>().selfDamage = true;
        Effect frailty = NewEffect<Effect>("Frailty", "Frailty", "Whenever it plays a card, it takes 1 damage.", false, false);
        AddThorns(frailty, 1, true);
        Effect confusion = NewEffect<Effect>("Confusion", "Confusion", "At the start of its turn, it discards a card at random.", false, false);
        confusion.gameObject.AddComponent<StartOfPlayersTurnPerformOtherAbilities>();
        DiscardCards discard = confusion.gameObject.AddComponent<DiscardCards>();
        discard.cardsToDiscard = 1;
        discard.selfDiscard = true;

        Effect hexcraft = NewEffect<Effect>("Hexcraft", "Hexcraft", "At the end of your turn, the enemy gains Poison, Frailty and Confusion, a charge of each for every Spell you played this turn.", true, true);
        AlterChargesOnPlayCards spells = hexcraft.gameObject.AddComponent<AlterChargesOnPlayCards>();
        spells.tagToMatch = CardTag.Spell;
        spells.chargesToChange = 2;
        spells.resetToOneStartOfTurn = true;
        hexcraft.gameObject.AddComponent<EndOfPlayersTurnPerformOtherAbilities>();
        // There is one ApplyEffectBasedOnCharges per hex, each aimed at the opponent with
        // multiplier 0.5, so all three read the same Hexcraft charge count.
        foreach (Effect hex in new[] { poison, frailty, confusion })
        {
            ApplyEffectBasedOnCharges apply = hexcraft.gameObject.AddComponent<ApplyEffectBasedOnCharges>();
            apply.ToOpponent = true;
            apply.effectTemplate = hex;
            apply.multiplier = 0.5f;
        }
        return hexcraft;
    }

    /// <summary>
    /// A card reference is kept only where a component or a description change follows; War Horn is
    /// created and not stored here.
    /// </summary>
    static void BuildLoot()
    {
        Card potion = Cards.New("HealingPotion", "Healing Potion", "Heal 30% of your max HP. Consumed.", 1, 0, 0, CardTag.Loot, CardTag.Potion);
        HealPercentage heal = potion.gameObject.AddComponent<HealPercentage>();
        heal.healPercentage = 0.3f;
        potion.gameObject.AddComponent<Consume>();

        Card firePotion = Cards.Damage("FirePotion", "Fire Potion", 1, 8, 0, 0, CardTag.Loot, CardTag.Potion);
        // The Consumed note is appended to the description Cards.Damage produced, to match the
        // Consume component added next.
        firePotion.descriptions[0] += " Consumed.";
        firePotion.gameObject.AddComponent<Consume>();

        Card charm = Cards.Draw("LuckyCharm", "Lucky Charm", 1, 2, 0, 0, CardTag.Loot, CardTag.Artifact);
        charm.descriptions[0] += " Exhausted.";
        charm.gameObject.AddComponent<Exhaust>();
        Cards.Damage("WarHorn", "War Horn", 1, 3, 1, 0, CardTag.Loot, CardTag.Artifact);

        // CurseCard and GiftCard are kept in statics and are not added to any list here.
        CurseCard = Cards.New("CurseOfGreed", "Curse of Greed", "Does nothing.", 1, 0, 1, CardTag.Curse);
        GiftCard = Cards.Draw("OldMap", "Old Map", 1, 2, 0, 1, CardTag.Quest);
        GiftCard.descriptions[0] += " Exhausted.";
        GiftCard.gameObject.AddComponent<Exhaust>();
    }

    static void BuildEnemyCards()
    {
        EnemyCards.Add(Cards.Damage("EnemyClaw", "Claw", 1, 2, 0, 1, CardTag.Attack));
        EnemyCards.Add(Cards.Damage("EnemyBite", "Bite", 1, 3, 1, 0, CardTag.Attack));
        EnemyCards.Add(Cards.Draw("EnemyHowl", "Howl", 1, 1, 0, 1, CardTag.Action));
        Card mend = Cards.Heal("EnemyMend", "Mend", 1, 4, 1, 0, CardTag.Spell);
        ConditionalPlayerHasMaxLife hurt = mend.gameObject.AddComponent<ConditionalPlayerHasMaxLife>();
        hurt.playerLife = true;
        hurt.negative = true;
        EnemyCards.Add(mend);
        HeavyBlowCard = Cards.Damage("EnemyHeavyBlow", "Heavy Blow", 2, 6, 2, 0, CardTag.Attack);
    }

    /// <summary>
    /// Every class starts with 2 actions and 3 draws per turn, gains an action at level 5 and a
    /// draw at level 7. Its description is built from the lowercased name, for example "The warrior
    /// class."
    /// </summary>
    static HeroClass NewClass(string id, string name, int hp, int mana, int hpPerLevel, int manaPerLevel)
    {
        HeroClass heroClass = Item(id).AddComponent<HeroClass>();
        heroClass.uniqueID = id;
        heroClass.classNames.Add(name);
        heroClass.descriptions.Add("The " + name.ToLower() + " class.");
        heroClass.maxHP = hp;
        heroClass.initialMana = mana;
        heroClass.initialActions = 2;
        heroClass.initialCardsDrawnPerTurn = 3;
        heroClass.levelHPGained = hpPerLevel;
        heroClass.levelManaGained = manaPerLevel;
        heroClass.actionsGainedAtLevels.Add(5);
        heroClass.drawsGainedAtLevels.Add(7);
        return heroClass;
    }

    /// <summary>
    /// Builds nine cards per class, three kinds over levels 1 to 3, so ids, names and kinds need at
    /// least three entries each. For the Warrior's first kind at level 2, the id is
    /// "WarriorSlash2", the name is "Slash II" and the last argument to Cards.OfKind is 3. Only
    /// level-1 cards get an upgrade, with suffix "Plus" or "+" and a last argument of 4 instead of
    /// 2. Those cards also go into startingCards, each added twice, so a class starts with six
    /// entries for three card objects.
    /// </summary>
    static void AddClassCards(HeroClass heroClass, string[] ids, string[] names, int[] kinds)
    {
        for (int level = 1; level <= 3; level++)
        {
            for (int i = 0; i < 3; i++)
            {
                string id = heroClass.uniqueID + ids[i] + level;
                string name = names[i] + " " + Roman[level - 1];
                Card card = Cards.OfKind(kinds[i], id, name, level, 1 + level);
                heroClass.classCards.Add(card);
                if (level == 1)
                {
                    card.upgradeCard = Cards.OfKind(kinds[i], id + "Plus", name + "+", level, 3 + level);
                    heroClass.startingCards.Add(card);
                    heroClass.startingCards.Add(card);
                }
            }
        }
    }

    static HeroClass Warrior()
    {
        HeroClass warrior = NewClass("Warrior", "Warrior", 40, 2, 5, 0);
        AddClassCards(warrior, new[] { "Slash", "SecondWind", "BattleCry" }, new[] { "Slash", "Second Wind", "Battle Cry" }, new[] { 0, 1, 2 });
        warrior.levelCards.Add(Cards.Damage("WarriorBerserk", "Berserk", 4, 10, 2, 0, CardTag.Attack, CardTag.Red));
        Effect fury = NewEffect<Effect>("BattleFury", "Battle Fury", "Whenever the enemy plays a card, it takes 1 damage.", true, true);
        AddThorns(fury, 1, false);
        // levelEffects and levelEffectLevels are matched by position, so every Add to one needs an
        // Add to the other; the same holds for skills and skillLevels.
        warrior.levelEffects.Add(fury);
        warrior.levelEffectLevels.Add(4);
        warrior.skills.Add(Skills.Battle("Whirlwind", "Whirlwind", 5, 2));
        warrior.skillLevels.Add(1);
        warrior.skills.Add(Skills.Map("FirstAid", "First Aid", 10, 1));
        warrior.skillLevels.Add(1);
        warrior.skills.Add(Skills.Map("Bandage", "Bandage", 15, 2));
        warrior.skillLevels.Add(4);
        return warrior;
    }

    static HeroClass Mage()
    {
        HeroClass mage = NewClass("Mage", "Mage", 30, 4, 3, 1);
        AddClassCards(mage, new[] { "Firebolt", "ManaTap", "Insight" }, new[] { "Firebolt", "Mana Tap", "Arcane Insight" }, new[] { 3, 4, 2 });
        mage.levelCards.Add(Cards.Damage("MageMeteor", "Meteor", 4, 12, 3, 0, CardTag.Spell, CardTag.Blue));
        // Hexcraft and its three hexes are created at this point, during the Mage build.
        mage.levelEffects.Add(Hexcraft());
        mage.levelEffectLevels.Add(3);
        mage.skills.Add(Skills.Battle("ArcaneBlast", "Arcane Blast", 6, 2));
        mage.skillLevels.Add(1);
        mage.skills.Add(Skills.Map("Meditate", "Meditate", 8, 1));
        mage.skillLevels.Add(1);
        return mage;
    }

    /// <summary>
    /// A race adds bonus HP, bonus mana and one starting card, which the caller builds inline.
    /// </summary>
    static HeroRace Race(string id, string name, int hp, int mana, Card startingCard)
    {
        HeroRace race = Item(id).AddComponent<HeroRace>();
        race.uniqueID = id;
        race.raceNames.Add(name);
        race.descriptions.Add("The " + name.ToLower() + " race.");
        race.bonusHP = hp;
        race.bonusMana = mana;
        race.startingCards.Add(startingCard);
        return race;
    }

    static HeroPath NewPath(string id, string name)
    {
        HeroPath path = Item(id).AddComponent<HeroPath>();
        path.uniqueID = id;
        path.pathNames.Add(name);
        path.descriptions.Add("The path of the " + name.ToLower() + ".");
        return path;
    }

    static HeroPath Knight()
    {
        HeroPath knight = NewPath("Knight", "Knight");
        // pathCards alternates per level, Shield Bash then Rally, so index 0 is Shield Bash I.
        // Shield Bash uses 1 + 2 * level (3, 5, 7) and Rally uses 3 * level (3, 6, 9).
        for (int level = 1; level <= 3; level++)
        {
            knight.pathCards.Add(Cards.Damage("KnightShieldBash" + level, "Shield Bash " + Roman[level - 1], level, 1 + 2 * level, 0, 1, CardTag.Attack, CardTag.White));
            knight.pathCards.Add(Cards.Heal("KnightRally" + level, "Rally " + Roman[level - 1], level, 3 * level, 1, 0, CardTag.Spell, CardTag.White));
        }
        knight.startingCards.Add(knight.pathCards[0]);
        knight.startingEffects.Add(PathModifierEffect);
        return knight;
    }

    static HeroPath Scout()
    {
        HeroPath scout = NewPath("Scout", "Scout");
        for (int level = 1; level <= 3; level++)
        {
            // The same alternation applies here: even indexes hold Quick Shot and odd ones hold
            // Scout Ahead, so pathCards[1] below is Scout Ahead I.
            scout.pathCards.Add(Cards.Damage("ScoutQuickShot" + level, "Quick Shot " + Roman[level - 1], level, 2 * level, 0, 1, CardTag.Attack, CardTag.Green));
            Card scouting = Cards.Draw("ScoutAhead" + level, "Scout Ahead " + Roman[level - 1], level, level, 0, 1, CardTag.Action, CardTag.Green);
            // The appended text names the level's count, for example " The enemy discards 2
            // card(s)." at level 2, and the DiscardCards count is set to the same level.
            scouting.descriptions[0] += " The enemy discards " + level + " card(s).";
            DiscardCards discard = scouting.gameObject.AddComponent<DiscardCards>();
            discard.cardsToDiscard = level;
            discard.selfDiscard = false;
            scout.pathCards.Add(scouting);
        }
        scout.startingCards.Add(scout.pathCards[1]);
        scout.startingEffects.Add(KeenVisionEffect);
        return scout;
    }
}
