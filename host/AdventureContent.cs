/*
 * Builds the adventure content: sound clips, intro localization terms, three areas with their
 * enemies and bosses, the final boss and a test encounter, then hands off to the item and
 * achievement builders. Area contents come from fixed name tables combined with per-level formulas
 * for HP, XP, mana, decks and starting effects. Encounters draw their cards and effects from
 * ContentBuilder's shared fields, so ContentBuilder must have created those before Build runs.
 * Starting effects sit in two parallel lists, an effect list and a charge list, which
 * AddStartingEffect keeps aligned.
 */
using I2.Loc;
using UnityEngine;

public static class AdventureContent
{
    static readonly string[] SoundNames =
    {
        "Battle", "BookSlide", "ButtonClick", "ButtonSkip", "CannotPlayCard", "Defeat", "Draw", "DropCard", "EndTurn",
        "LevelUp", "LiftCard", "OpenBook", "PlayArtifact", "PlayAttack", "PlayBlock", "PlayCard", "PlayCardCountered",
        "PlayDiscard", "PlayEquipment", "PlayMana", "PlayMinion", "PlayPotion", "PlaySkill", "PlaySpell", "TurnPage", "YourTurn"
    };
    static readonly string[] AreaNames = { "Dark Forest", "Frozen Peaks", "Ashen Wastes" };
    static readonly string[] MonsterNames = { "Rat", "Wolf", "Goblin", "Bandit", "Skeleton", "Orc", "Troll", "Wraith", "Ogre", "Wyvern" };
    static readonly string[] BossNames = { "Warlord", "Lich", "Dragon" };
    static readonly string[] IntroTexts =
    {
        "The kingdom has fallen into darkness.",
        "Monsters roam the forests, the mountains and the wastes.",
        "A lone adventurer sets out to end the Dark Lord's reign."
    };

    public static void Build(MenuControl mc)
    {
        foreach (string sound in SoundNames)
        {
            // Clips are appended in SoundNames order, so each clip's position in soundClips
            // follows its position in the table.
            mc.soundClips.Add(Clip(sound));
        }
        mc.mainMenu.ambientClip = Clip("MainMenuAmbience");
        for (int i = 0; i < IntroTexts.Length; i++)
        {
            // Produces the keys Intro1KeywordDescription to Intro3KeywordDescription, numbered
            // from 1 while the array index starts at 0.
            LocalizationManager.Terms["Intro" + (i + 1) + "KeywordDescription"] = IntroTexts[i];
        }

        AdventureMenu adventure = mc.adventureMenu;
        adventure.randomEventNames.Add("Random Event");
        for (int i = 0; i < AreaNames.Length; i++)
        {
            mc.areaMenu.areas.Add(BuildArea(i));
        }
        // The final boss is level 10 with 80 HP and 200 XP and cannot be skipped. SetupEncounter
        // gives it 1 + 10 / 3 = 4 initial mana. It starts with 10 block and 1 counter.
        adventure.finalBossEncounter = Encounter("FinalBoss", "Dark Lord", 10, 80, 200, true);
        AddStartingEffect(adventure.finalBossEncounter, ContentBuilder.BlockEffect, 10);
        AddStartingEffect(adventure.finalBossEncounter, ContentBuilder.CounterEffect, 1);

        // The test encounter goes through SetupEncounter directly rather than Encounter. Its deck
        // therefore gets none of the enemy cards Encounter adds. The curse card is placed in its
        // ignored list.
        ContentBuilder.TestAllEncounter = ContentBuilder.Item("TestAllEncounter").AddComponent<AdventureItemEncounterTestAll>();
        SetupEncounter(ContentBuilder.TestAllEncounter, "TestAll", "Test Dummy", 1, 200, 10, false);
        ContentBuilder.TestAllEncounter.ignoredCards.Add(ContentBuilder.CurseCard);

        AdventureItems.Build(adventure);
        Achievements.Build(mc.achievementsMenu);
    }

    public static AudioClip Clip(string name)
    {
        // 44100 samples at 44100 Hz, one channel and not streamed, gives a one-second mono clip
        // that is created in memory with no sample data set.
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }

    static Area BuildArea(int index)
    {
        // The ID is the area name with spaces removed, so "Dark Forest" becomes "DarkForest". It
        // also prefixes every enemy and boss ID in the area.
        string id = AreaNames[index].Replace(" ", "");
        Area area = ContentBuilder.Item(id).AddComponent<Area>();
        area.uniqueID = id;
        area.areaNames.Add(AreaNames[index]);
        area.descriptions.Add("Area " + (index + 1) + " of the journey.");
        area.ambientClip = Clip(id + "Ambience");
        for (int level = 1; level <= 10; level++)
        {
            // Levels 1 to 10 take MonsterNames[0] to [9]. HP is 8 + 4 * level, from 12 at level 1
            // to 48 at level 10, and XP is 10 * level.
            AdventureItemEncounter enemy = Encounter(id + MonsterNames[level - 1], MonsterNames[level - 1], level, 8 + 4 * level, 10 * level, false);
            // The effect cycles with level. Levels 2, 5 and 8 get block equal to level + 1 (3, 6
            // and 9). Levels 3, 6 and 9 get thorns with 0 charges. Levels 4, 7 and 10 get taunt 1,
            // and level 1 gets nothing.
            if (level % 3 == 2)
            {
                AddStartingEffect(enemy, ContentBuilder.BlockEffect, level + 1);
            }
            else if (level % 3 == 0)
            {
                AddStartingEffect(enemy, ContentBuilder.ThornsEffect, 0);
            }
            else if (level > 1)
            {
                AddStartingEffect(enemy, ContentBuilder.TauntEffect, 1);
            }
            area.enemies.Add(enemy);
        }
        for (int k = 0; k < 3; k++)
        {
            // Boss levels are 4, 7 and 10. HP is 20 + 8 * level, giving 52, 84 and 100, and XP is
            // 50, 100 and 150.
            int level = 3 * k + 4;
            // Takes the second word of the area name, so "Frozen Peaks" with the second boss
            // becomes "Peaks Lich". Any area name without a space would make index 1 throw.
            string bossName = AreaNames[index].Split(' ')[1] + " " + BossNames[k];
            AdventureItemEncounter boss = Encounter(id + BossNames[k], bossName, level, 20 + 8 * level, 50 * (k + 1), true);
            // Bosses start with block of 2 * level (8, 14 and 20) plus one counter.
            AddStartingEffect(boss, ContentBuilder.BlockEffect, 2 * level);
            AddStartingEffect(boss, ContentBuilder.CounterEffect, 1);
            area.bosses.Add(boss);
        }
        return area;
    }

    static AdventureItemEncounter Encounter(string id, string name, int level, int hp, int xp, bool boss)
    {
        AdventureItemEncounter encounter = ContentBuilder.Item(id).AddComponent<AdventureItemEncounter>();
        SetupEncounter(encounter, id, name, level, hp, xp, boss);
        // The deck is every shared enemy card plus a second copy of the first one. From level 5
        // the heavy blow card is added too.
        encounter.allOwnedCards.AddRange(ContentBuilder.EnemyCards);
        encounter.allOwnedCards.Add(ContentBuilder.EnemyCards[0]);
        if (level >= 5)
        {
            encounter.allOwnedCards.Add(ContentBuilder.HeavyBlowCard);
        }
        return encounter;
    }

    static void SetupEncounter(AdventureItemEncounter encounter, string id, string name, int level, int hp, int xp, bool boss)
    {
        encounter.uniqueID = id;
        encounter.nameStrings.Add(name);
        encounter.longDescriptions.Add("A level " + level + " " + name.ToLower() + ".");
        // Only non-boss encounters can be skipped.
        encounter.isSkippable = !boss;
        encounter.maxHP = hp;
        // Integer division: levels 1 and 2 give 1 mana, levels 3 to 5 give 2, levels 6 to 8 give
        // 3, and levels 9 and 10 give 4.
        encounter.initialMana = 1 + level / 3;
        encounter.initialActions = 2;
        encounter.initialCardsDrawnPerTurn = 3;
        encounter.level = level;
        encounter.xp = xp;
        encounter.isBoss = boss;
    }

    static void AddStartingEffect(AdventureItemEncounter encounter, Effect effect, int charges)
    {
        // The effect and its charge count are appended together, so index i in one list matches
        // index i in the other. Adding to either list elsewhere would pair effects with the wrong
        // charges.
        encounter.startingEffects.Add(effect);
        encounter.startingEffectCharges.Add(charges);
    }
}
