/*
 * Builds a new hero and holds the progress of the current run. ShowMenu rebuilds three button
 * grids for race, class and path; each pick updates the description and highlight, and the start
 * button unlocks only once all three are chosen. StartAdventure copies the picks into the hero
 * fields, resets the player's stats, deck, effects and skills plus other menus' run counters, then
 * opens area selection. Leveling and per-level rewards are read from the chosen class through
 * lists matched by index.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HeroMenu : BasicMenu
{
    public List<HeroClass> heroClasses = new List<HeroClass>();
    public List<HeroRace> heroRaces = new List<HeroRace>();
    public List<HeroPath> heroPaths = new List<HeroPath>();
    public HeroClass heroClass;
    public HeroRace heroRace;
    public HeroPath heroPath;
    public List<Card> allCards = new List<Card>();
    public List<Effect> allPermanentEffects = new List<Effect>();
    public GameObject buttonPrefab;
    public TMP_Dropdown gameModeDropdown;
    public Transform raceGrid;
    public Transform classGrid;
    public Transform pathGrid;
    public Text descriptionText;
    public Button startButton;

    public bool isAlive;
    public int currentLevel;
    public int currentXP;
    public int gold;
    public int damageDealt;
    public int turnsUsed;
    public float difficultyModifier;
    /// <summary>
    /// Run seed taken from Environment.TickCount when an adventure starts; SetSeed adds the area
    /// count to it.
    /// </summary>
    public int seed;

    /// <summary>
    /// Pending picks while the menu is open: ShowMenu clears them, and only StartAdventure copies
    /// them into heroClass, heroRace and heroPath.
    /// </summary>
    HeroClass chosenClass;
    HeroRace chosenRace;
    HeroPath chosenPath;

    public override void ShowMenu()
    {
        base.ShowMenu();

        chosenClass = null;
        chosenRace = null;
        chosenPath = null;
        descriptionText.text = "";

        // Each grid gets delegates that index into its own list, so button i always stands for
        // entry i of that list.
        RenderGrid(raceGrid, heroRaces.Count, "Race", (int i) => heroRaces[i].sprite, (int i) => heroRaces[i].GetName(), (int i) => SelectRace(heroRaces[i]));
        RenderGrid(classGrid, heroClasses.Count, "Class", (int i) => heroClasses[i].sprite, (int i) => heroClasses[i].GetName(), (int i) => SelectClass(heroClasses[i]));
        RenderGrid(pathGrid, heroPaths.Count, "Path", (int i) => heroPaths[i].sprite, (int i) => heroPaths[i].GetName(), (int i) => SelectPath(heroPaths[i]));
        startButton.interactable = false;
    }

    /// <summary>
    /// Replaces the grid's children with count buttons built from buttonPrefab. Child 0 of each
    /// button is its selection marker, hidden here and switched by RenderSelection.
    /// </summary>
    void RenderGrid(Transform grid, int count, string prefix, Func<int, Sprite> sprite, Func<int, string> label, Action<int> select)
    {
        foreach (Transform child in grid)
        {
            Destroy(child.gameObject);
        }

        for (int i = 0; i < count; i++)
        {
            // Copied on each pass so every listener calls select with its own position rather than
            // the final value of i.
            int index = i;
            GameObject buttonObject = Instantiate(buttonPrefab, grid);
            buttonObject.name = prefix + i;
            buttonObject.GetComponent<Image>().sprite = sprite(i);
            buttonObject.GetComponentInChildren<Text>().text = label(i);
            buttonObject.transform.GetChild(0).gameObject.SetActive(false);
            buttonObject.GetComponent<Button>().onClick.AddListener(() => select(index));
        }
    }

    /// <summary>
    /// Relies on child i of each grid matching entry i of its list, as RenderGrid built them. With
    /// three races and chosenRace equal to heroRaces[1], only the second race button shows its
    /// marker.
    /// </summary>
    void RenderSelection()
    {
        for (int i = 0; i < raceGrid.childCount; i++)
        {
            raceGrid.GetChild(i).GetChild(0).gameObject.SetActive(heroRaces[i] == chosenRace);
        }
        for (int i = 0; i < classGrid.childCount; i++)
        {
            classGrid.GetChild(i).GetChild(0).gameObject.SetActive(heroClasses[i] == chosenClass);
        }
        for (int i = 0; i < pathGrid.childCount; i++)
        {
            pathGrid.GetChild(i).GetChild(0).gameObject.SetActive(heroPaths[i] == chosenPath);
        }
        startButton.interactable = chosenRace != null && chosenClass != null && chosenPath != null;
    }

    public void SelectRace(HeroRace race)
    {
        chosenRace = race;
        descriptionText.text = "<b>" + race.GetName() + "</b>\n" + race.GetDescription();
        RenderSelection();
        MenuControl.Instance.PlaySound("ButtonClick");
    }

    public void SelectClass(HeroClass selectedClass)
    {
        chosenClass = selectedClass;
        descriptionText.text = "<b>" + selectedClass.GetName() + "</b>\n" + selectedClass.GetDescription();
        RenderSelection();
        MenuControl.Instance.PlaySound("ButtonClick");
    }

    public void SelectPath(HeroPath path)
    {
        chosenPath = path;
        descriptionText.text = "<b>" + path.GetName() + "</b>\n" + path.GetDescription();
        RenderSelection();
        MenuControl.Instance.PlaySound("ButtonClick");
    }

    public void StartAdventure()
    {
        // TickCount gives each run a different seed; SetSeed combines it with areasVisited before
        // content is generated.
        seed = Environment.TickCount;
        heroClass = chosenClass;
        heroRace = chosenRace;
        heroPath = chosenPath;

        Player player = MenuControl.Instance.battleMenu.player;
        // For example, class maxHP 50 plus race bonusHP 10 gives 60, and the hero starts at full
        // HP.
        player.maxHP = heroClass.maxHP + heroRace.bonusHP;
        player.currentHP = player.maxHP;
        player.initialMana = heroClass.initialMana + heroRace.bonusMana;
        player.initialActions = heroClass.initialActions;
        player.initialCardsDrawnPerTurn = heroClass.initialCardsDrawnPerTurn;

        player.allOwnedCards.Clear();
        player.allOwnedCards.AddRange(heroClass.startingCards);
        player.allOwnedCards.AddRange(heroRace.startingCards);
        player.allOwnedCards.AddRange(heroPath.startingCards);

        // Iterating a copy lets LoseAnEffect remove entries from currentEffects without breaking
        // the enumeration.
        foreach (Effect effect in player.currentEffects.ToArray())
        {
            player.LoseAnEffect(effect);
        }
        foreach (Effect effect in heroPath.startingEffects)
        {
            player.GainAnEffect(null, null, effect, 0, true);
        }

        // Skills are object instances under the player, so the old ones are destroyed, not just
        // dropped from the list, before the level-1 skills are added.
        foreach (Skill skill in player.allOwnedSkills)
        {
            Destroy(skill.gameObject);
        }
        player.allOwnedSkills.Clear();
        foreach (Skill skill in GetSkillsForLevel(1))
        {
            AddSkill(skill);
        }

        currentLevel = 1;
        currentXP = 0;
        gold = 0;
        damageDealt = 0;
        turnsUsed = 0;
        isAlive = true;

        // Resets run counters held by other menus: fusions start over, shop prices fall back to
        // their base, and areasVisited returns to 0, which also resets the per-area seed offset.
        foreach (FusedCard fusedCard in MenuControl.Instance.fusedCardsMenu.fusedCards)
        {
            Destroy(fusedCard.gameObject);
        }
        MenuControl.Instance.fusedCardsMenu.fusedCards.Clear();
        MenuControl.Instance.fusedCardsMenu.fusions = 0;
        MenuControl.Instance.shopMenu.purchases = 0;
        MenuControl.Instance.shopMenu.upgrades = 0;
        MenuControl.Instance.shopMenu.removals = 0;
        MenuControl.Instance.areaMenu.visitedAreas.Clear();
        MenuControl.Instance.areaMenu.areasVisited = 0;
        MenuControl.Instance.areaMenu.currentAreaComplete = false;

        HideMenu();
        MenuControl.Instance.areaMenu.ShowAreaSelection();
        MenuControl.Instance.PlaySound("ButtonClick");
    }

    public void AddSkill(Skill skill)
    {
        // Each skill asset is cloned under the player's transform and its cooldown set on the
        // clone, so every run starts from fresh copies.
        Skill newSkill = Instantiate(skill, MenuControl.Instance.battleMenu.player.transform);
        newSkill.currentCooldown = 0;
        MenuControl.Instance.battleMenu.player.allOwnedSkills.Add(newSkill);
    }

    /// <summary>
    /// Reseeds Unity's global Random. Dropdown value 1 builds a seed from the current year and day
    /// of year, so the same day and area count always give the same seed; any other value uses the
    /// run seed. Adding areasVisited gives each area its own sequence: with day 45 and 2 areas
    /// visited, the seed is year*1000 + 47.
    /// </summary>
    public void SetSeed()
    {
        if (gameModeDropdown.value == 1)
        {
            UnityEngine.Random.InitState(DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear + MenuControl.Instance.areaMenu.areasVisited);
        }
        else
        {
            UnityEngine.Random.InitState(seed + MenuControl.Instance.areaMenu.areasVisited);
        }
    }

    public bool CanLevelUp()
    {
        // Level is capped at 10; at level 3 the hero needs 300 XP.
        return currentLevel < 10 && currentXP >= xPForNextLevel();
    }

    /// <summary>
    /// Returns raw currentXP; LevelUp subtracts the cost of each level, so this is already progress
    /// toward the next one.
    /// </summary>
    public int currentXPForLevel()
    {
        return currentXP;
    }

    public int xPForNextLevel()
    {
        return 100 * currentLevel;
    }

    public void AddXP(int amount)
    {
        currentXP += amount;
    }

    public void AddGold(int amount)
    {
        gold += amount;
    }

    public void SpendGold(int amount)
    {
        gold -= amount;
    }

    public void AddCardToDeck(Card card)
    {
        MenuControl.Instance.battleMenu.player.allOwnedCards.Add(card);
    }

    /// <summary>
    /// Spends the XP for the current level before incrementing, so extra XP carries over: 250 XP at
    /// level 2 leaves 50 at level 3. Stat gains, cards, effects and skills are then looked up for
    /// the new level, and the save comes last, after every change is applied.
    /// </summary>
    public void LevelUp()
    {
        currentXP -= xPForNextLevel();
        currentLevel++;

        Player player = MenuControl.Instance.battleMenu.player;
        // The race's HP and mana bonuses are added on every level-up as well as at the start.
        player.maxHP += heroClass.levelHPGained + heroRace.bonusHP;
        player.currentHP = player.maxHP;
        player.initialMana += heroClass.levelManaGained + heroRace.bonusMana;
        player.initialActions += ActionsGainedAtLevel(currentLevel);
        player.initialCardsDrawnPerTurn += DrawsGainedAtLevel(currentLevel);

        foreach (Card card in GetCardsForLevel(currentLevel))
        {
            AddCardToDeck(card);
        }
        foreach (Effect effect in GetEffectsForLevel(currentLevel))
        {
            player.GainAnEffect(null, null, effect, 0, true);
        }
        foreach (Skill skill in GetSkillsForLevel(currentLevel))
        {
            AddSkill(skill);
        }
        MenuControl.Instance.dataControl.SaveData();
    }

    public int ActionsGainedAtLevel(int level)
    {
        // A level may appear several times in the list, and each occurrence grants one; a list of
        // [3, 3, 5] gives 2 at level 3.
        return CountLevel(heroClass.actionsGainedAtLevels, level);
    }

    public int DrawsGainedAtLevel(int level)
    {
        return CountLevel(heroClass.drawsGainedAtLevels, level);
    }

    int CountLevel(List<int> levels, int level)
    {
        int count = 0;
        foreach (int l in levels)
        {
            if (l == level)
            {
                count++;
            }
        }
        return count;
    }

    public List<Card> GetCardsForLevel(int level)
    {
        return FilterCardsOfLevel(heroClass.levelCards, level);
    }

    /// <summary>
    /// levelEffectLevels[i] is the level of levelEffects[i]; the two lists are parallel, and
    /// levelEffectLevels must be at least as long.
    /// </summary>
    public List<Effect> GetEffectsForLevel(int level)
    {
        List<Effect> effects = new List<Effect>();
        for (int i = 0; i < heroClass.levelEffects.Count; i++)
        {
            if (heroClass.levelEffectLevels[i] == level)
            {
                effects.Add(heroClass.levelEffects[i]);
            }
        }
        return effects;
    }

    /// <summary>
    /// Parallel lists as for effects: skillLevels[i] is the level at which skills[i] is granted, so
    /// level 1 gives the starting skills.
    /// </summary>
    public List<Skill> GetSkillsForLevel(int level)
    {
        List<Skill> skills = new List<Skill>();
        for (int i = 0; i < heroClass.skills.Count; i++)
        {
            if (heroClass.skillLevels[i] == level)
            {
                skills.Add(heroClass.skills[i]);
            }
        }
        return skills;
    }

    /// <summary>
    /// Builds a new list and leaves the input untouched; an empty input or no match gives an empty
    /// list.
    /// </summary>
    public List<Card> FilterCardsOfLevel(List<Card> cards, int level)
    {
        List<Card> filtered = new List<Card>();
        foreach (Card card in cards)
        {
            if (card.level == level)
            {
                filtered.Add(card);
            }
        }
        return filtered;
    }

    public List<Card> FilterCardsWithTag(List<Card> cards, CardTag tag)
    {
        List<Card> filtered = new List<Card>();
        foreach (Card card in cards)
        {
            if (card.tags.Contains(tag))
            {
                filtered.Add(card);
            }
        }
        return filtered;
    }
}
