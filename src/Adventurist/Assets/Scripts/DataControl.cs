/*
 * Saves and restores the game state as JSON in save.json under the persistent data path. SaveData
 * copies fields from the menus and the player into a GameSave, turning object references into list
 * indexes or uniqueID strings. LoadData reverses that by looking the values up again in the menus'
 * own lists. Run data is only restored when the save says the hero is alive, while tutorial,
 * intro, progress, achievement and settings data are restored either way. LoadData appends to
 * lists such as allOwnedCards instead of replacing them, so anything already in them is kept.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DataControl : MonoBehaviour
{
    string GetSavePath()
    {
        return Path.Combine(Application.persistentDataPath, "save.json");
    }

    public void SaveData()
    {
        MenuControl menuControl = MenuControl.Instance;
        HeroMenu heroMenu = menuControl.heroMenu;
        Player player = menuControl.battleMenu.player;
        GameSave save = new GameSave();

        save.isAlive = heroMenu.isAlive;
        // Classes, races and paths are stored as positions in heroMenu's lists, so their order
        // must stay the same between saving and loading. A value missing from its list is stored
        // as -1.
        save.heroClassIndex = heroMenu.heroClasses.IndexOf(heroMenu.heroClass);
        save.heroRaceIndex = heroMenu.heroRaces.IndexOf(heroMenu.heroRace);
        save.heroPathIndex = heroMenu.heroPaths.IndexOf(heroMenu.heroPath);
        save.currentLevel = heroMenu.currentLevel;
        save.currentXP = heroMenu.currentXP;
        save.gold = heroMenu.gold;
        save.damageDealt = heroMenu.damageDealt;
        save.turnsUsed = heroMenu.turnsUsed;
        // The game mode is saved as the dropdown's selected index.
        save.gameMode = heroMenu.gameModeDropdown.value;
        save.seed = heroMenu.seed;
        save.difficultyModifier = heroMenu.difficultyModifier;

        save.maxHP = player.maxHP;
        save.currentHP = player.currentHP;
        save.initialMana = player.initialMana;
        save.initialActions = player.initialActions;
        save.initialCardsDrawnPerTurn = player.initialCardsDrawnPerTurn;
        // Each fused card is stored as its two halves' IDs, one pair per fused card in
        // fusedCardHalves. Every other card goes into deck.
        foreach (Card card in player.allOwnedCards)
        {
            if (card is FusedCard)
            {
                save.fusedCardHalves.Add(((FusedCard)card).subCards[0].uniqueID);
                save.fusedCardHalves.Add(((FusedCard)card).subCards[1].uniqueID);
            }
            else
            {
                save.deck.Add(card.uniqueID);
            }
        }
        foreach (Skill skill in player.allOwnedSkills)
        {
            save.skills.Add(skill.uniqueID);
            // skills and skillCooldowns are parallel lists: the cooldown at index i belongs to the
            // skill at index i.
            save.skillCooldowns.Add(skill.currentCooldown);
        }
        foreach (Effect effect in player.currentEffects)
        {
            // Only permanent effects are kept. Each is saved by the ID of the template it was made
            // from, with its charges at the same index.
            if (effect.isPermanent)
            {
                save.effects.Add(effect.templateEffect.uniqueID);
                save.effectCharges.Add(effect.charges);
            }
        }

        AreaMenu areaMenu = menuControl.areaMenu;
        // IndexOf gives -1 when currentArea is not in areas, for example when it is null. LoadData
        // turns a negative index back into null.
        save.currentAreaIndex = areaMenu.areas.IndexOf(areaMenu.currentArea);
        foreach (Area area in areaMenu.visitedAreas)
        {
            save.visitedAreaIndexes.Add(areaMenu.areas.IndexOf(area));
        }
        save.areasVisited = areaMenu.areasVisited;
        save.currentAreaComplete = areaMenu.currentAreaComplete;

        AdventureMenu adventureMenu = menuControl.adventureMenu;
        foreach (AdventureItem item in adventureMenu.adventureItems)
        {
            save.adventureItems.Add(item.uniqueID);
        }
        save.initialItemsCount = adventureMenu.initialItemsCount;
        save.shopCards0 = GetIDs(adventureMenu.shopCards0);
        save.shopCards1 = GetIDs(adventureMenu.shopCards1);
        save.shopCards2 = GetIDs(adventureMenu.shopCards2);
        save.fusions = menuControl.fusedCardsMenu.fusions;
        save.shopPurchases = menuControl.shopMenu.purchases;
        save.shopUpgrades = menuControl.shopMenu.upgrades;
        save.shopRemovals = menuControl.shopMenu.removals;

        save.battleTutorialFinished = menuControl.battleMenu.battleTutorialFinished;
        save.introShown = menuControl.introMenu.hasBeenShown;
        ProgressMenu progressMenu = menuControl.progressMenu;
        save.actionsPlayed = progressMenu.actionsPlayed;
        save.potionsConsumed = progressMenu.potionsConsumed;
        save.spellsCast = progressMenu.spellsCast;
        save.highestDamageDealt = progressMenu.highestDamageDealt;
        save.highestGoldRemaining = progressMenu.highestGoldRemaining;
        save.highestDifficultyModifier = progressMenu.highestDifficultyModifier;
        save.leastTurnsUsed = progressMenu.leastTurnsUsed;
        save.classCompletions = progressMenu.classCompletions;
        save.raceCompletions = progressMenu.raceCompletions;
        save.pathCompletions = progressMenu.pathCompletions;
        save.dailyChallengeCompletions = progressMenu.dailyChallengeCompletions;
        save.specialBorderCards = GetIDs(menuControl.specialBorderCards);
        foreach (Achievement achievement in menuControl.achievementsMenu.earnedAchievements)
        {
            save.achievementsEarned.Add(achievement.uniqueID);
        }
        save.playSpeed = menuControl.settingsMenu.playSpeed;

        // The whole file is overwritten on each save.
        File.WriteAllText(GetSavePath(), JsonUtility.ToJson(save));
    }

    public void LoadData()
    {
        // Without a file, GameSave's defaults apply: isAlive is false, so only the non-run fields
        // are set, with playSpeed 0.5 and empty lists.
        GameSave save = new GameSave();
        if (File.Exists(GetSavePath()))
        {
            save = JsonUtility.FromJson<GameSave>(File.ReadAllText(GetSavePath()));
        }

        MenuControl menuControl = MenuControl.Instance;
        HeroMenu heroMenu = menuControl.heroMenu;
        Player player = menuControl.battleMenu.player;

        heroMenu.isAlive = save.isAlive;
        if (save.isAlive)
        {
            // The stored indexes are used directly, so they must be valid positions in the current
            // lists.
            heroMenu.heroClass = heroMenu.heroClasses[save.heroClassIndex];
            heroMenu.heroRace = heroMenu.heroRaces[save.heroRaceIndex];
            heroMenu.heroPath = heroMenu.heroPaths[save.heroPathIndex];
            heroMenu.currentLevel = save.currentLevel;
            heroMenu.currentXP = save.currentXP;
            heroMenu.gold = save.gold;
            heroMenu.damageDealt = save.damageDealt;
            heroMenu.turnsUsed = save.turnsUsed;
            heroMenu.gameModeDropdown.value = save.gameMode;
            heroMenu.seed = save.seed;
            heroMenu.difficultyModifier = save.difficultyModifier;

            player.maxHP = save.maxHP;
            player.currentHP = save.currentHP;
            player.initialMana = save.initialMana;
            player.initialActions = save.initialActions;
            player.initialCardsDrawnPerTurn = save.initialCardsDrawnPerTurn;
            player.allOwnedCards.AddRange(GetCards(save.deck));
            // Halves are read two at a time, and with an odd count the last lone ID is ignored.
            // Each pair is rebuilt through CreateFusedCard rather than added to allOwnedCards
            // here.
            for (int i = 0; i + 1 < save.fusedCardHalves.Count; i += 2)
            {
                menuControl.fusedCardsMenu.CreateFusedCard(GetCard(save.fusedCardHalves[i]), GetCard(save.fusedCardHalves[i + 1]));
            }
            for (int i = 0; i < save.skills.Count; i++)
            {
                // A skill is looked up only among the hero class's skills. The cooldown is written
                // to the last entry of allOwnedSkills, so this relies on AddSkill having just
                // appended the skill there.
                foreach (Skill skill in heroMenu.heroClass.skills)
                {
                    if (skill.uniqueID == save.skills[i])
                    {
                        heroMenu.AddSkill(skill);
                        player.allOwnedSkills[player.allOwnedSkills.Count - 1].currentCooldown = save.skillCooldowns[i];
                    }
                }
            }
            for (int i = 0; i < save.effects.Count; i++)
            {
                foreach (Effect effect in heroMenu.allPermanentEffects)
                {
                    if (effect.uniqueID == save.effects[i])
                    {
                        // The saved template is re-applied with its saved charges, and the loop
                        // stops at the first matching ID.
                        player.GainAnEffect(null, null, effect, save.effectCharges[i], true);
                        break;
                    }
                }
            }

            AreaMenu areaMenu = menuControl.areaMenu;
            // Only a non-negative index selects an area; -1 restores no current area.
            areaMenu.currentArea = save.currentAreaIndex >= 0 ? areaMenu.areas[save.currentAreaIndex] : null;
            foreach (int index in save.visitedAreaIndexes)
            {
                areaMenu.visitedAreas.Add(areaMenu.areas[index]);
            }
            areaMenu.areasVisited = save.areasVisited;
            areaMenu.currentAreaComplete = save.currentAreaComplete;

            AdventureMenu adventureMenu = menuControl.adventureMenu;
            adventureMenu.adventureItems.AddRange(GetAdventureItems(save.adventureItems));
            adventureMenu.initialItemsCount = save.initialItemsCount;
            adventureMenu.shopCards0.AddRange(GetCards(save.shopCards0));
            adventureMenu.shopCards1.AddRange(GetCards(save.shopCards1));
            adventureMenu.shopCards2.AddRange(GetCards(save.shopCards2));
            menuControl.fusedCardsMenu.fusions = save.fusions;
            menuControl.shopMenu.purchases = save.shopPurchases;
            menuControl.shopMenu.upgrades = save.shopUpgrades;
            menuControl.shopMenu.removals = save.shopRemovals;
        }

        menuControl.battleMenu.battleTutorialFinished = save.battleTutorialFinished;
        menuControl.introMenu.hasBeenShown = save.introShown;
        ProgressMenu progressMenu = menuControl.progressMenu;
        progressMenu.actionsPlayed = save.actionsPlayed;
        progressMenu.potionsConsumed = save.potionsConsumed;
        progressMenu.spellsCast = save.spellsCast;
        progressMenu.highestDamageDealt = save.highestDamageDealt;
        progressMenu.highestGoldRemaining = save.highestGoldRemaining;
        progressMenu.highestDifficultyModifier = save.highestDifficultyModifier;
        progressMenu.leastTurnsUsed = save.leastTurnsUsed;
        // PadList fills shorter saved lists with zeros up to the current count. For example, a
        // save with 3 class entries and 5 classes gives [a, b, c, 0, 0]. Longer lists are kept as
        // they are.
        progressMenu.classCompletions = PadList(save.classCompletions, heroMenu.heroClasses.Count);
        progressMenu.raceCompletions = PadList(save.raceCompletions, heroMenu.heroRaces.Count);
        progressMenu.pathCompletions = PadList(save.pathCompletions, heroMenu.heroPaths.Count);
        progressMenu.dailyChallengeCompletions = save.dailyChallengeCompletions;
        menuControl.specialBorderCards.AddRange(GetCards(save.specialBorderCards));
        foreach (Achievement achievement in menuControl.achievementsMenu.achievements)
        {
            // Achievements are restored in the order of the achievements list, not the saved
            // order. Saved IDs with no match are dropped.
            if (save.achievementsEarned.Contains(achievement.uniqueID))
            {
                menuControl.achievementsMenu.earnedAchievements.Add(achievement);
            }
        }
        menuControl.settingsMenu.playSpeed = save.playSpeed;
    }

    /// <summary>
    /// Appends to the list it was given and returns that same instance.
    /// </summary>
    List<int> PadList(List<int> list, int count)
    {
        while (list.Count < count)
        {
            list.Add(0);
        }
        return list;
    }

    List<string> GetIDs(List<Card> cards)
    {
        List<string> ids = new List<string>();
        foreach (Card card in cards)
        {
            ids.Add(card.uniqueID);
        }
        return ids;
    }

    /// <summary>
    /// Searches heroMenu.allCards in order. An unknown ID gives null, and GetCards keeps that null
    /// in place so positions still line up.
    /// </summary>
    Card GetCard(string id)
    {
        foreach (Card card in MenuControl.Instance.heroMenu.allCards)
        {
            if (card.uniqueID == id)
            {
                return card;
            }
        }
        return null;
    }

    List<Card> GetCards(List<string> ids)
    {
        List<Card> cards = new List<Card>();
        foreach (string id in ids)
        {
            cards.Add(GetCard(id));
        }
        return cards;
    }

    List<AdventureItem> GetAdventureItems(List<string> ids)
    {
        // Adventure items are searched in the general list, the final boss, and every area's
        // enemies and bosses. List.Find returns null for an unknown ID.
        List<AdventureItem> allItems = new List<AdventureItem>();
        allItems.AddRange(MenuControl.Instance.adventureMenu.allAdventureItems);
        allItems.Add(MenuControl.Instance.adventureMenu.finalBossEncounter);
        foreach (Area area in MenuControl.Instance.areaMenu.areas)
        {
            allItems.AddRange(area.enemies);
            allItems.AddRange(area.bosses);
        }

        List<AdventureItem> items = new List<AdventureItem>();
        foreach (string id in ids)
        {
            items.Add(allItems.Find(item => item.uniqueID == id));
        }
        return items;
    }
}
