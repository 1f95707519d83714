/*
 * Plain serializable record of everything DataControl writes to and reads from the save file,
 * grouped as hero, player, area and adventure state, then lasting progress.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Serializable with public fields so JsonUtility can write and read it.
/// </summary>
[Serializable]
public class GameSave
{
    public bool isAlive;
    public int heroClassIndex;
    public int heroRaceIndex;
    public int heroPathIndex;
    public int currentLevel;
    public int currentXP;
    public int gold;
    public int damageDealt;
    public int turnsUsed;
    public int gameMode;
    public int seed;
    public float difficultyModifier;

    public int maxHP;
    public int currentHP;
    public int initialMana;
    public int initialActions;
    public int initialCardsDrawnPerTurn;
    public List<string> deck = new List<string>();
    /// <summary>
    /// Consecutive pairs of card IDs, two per fused card.
    /// </summary>
    public List<string> fusedCardHalves = new List<string>();
    public List<string> skills = new List<string>();
    /// <summary>
    /// Same length and order as skills.
    /// </summary>
    public List<int> skillCooldowns = new List<int>();
    public List<string> effects = new List<string>();
    /// <summary>
    /// Same length and order as effects.
    /// </summary>
    public List<int> effectCharges = new List<int>();

    /// <summary>
    /// Position in the area menu's areas list, or -1 for no current area.
    /// </summary>
    public int currentAreaIndex;
    public List<int> visitedAreaIndexes = new List<int>();
    public int areasVisited;
    public bool currentAreaComplete;
    public List<string> adventureItems = new List<string>();
    public int initialItemsCount;
    public List<string> shopCards0 = new List<string>();
    public List<string> shopCards1 = new List<string>();
    public List<string> shopCards2 = new List<string>();
    public int fusions;
    public int shopPurchases;
    public int shopUpgrades;
    public int shopRemovals;

    public bool battleTutorialFinished;
    public bool introShown;
    public int actionsPlayed;
    public int potionsConsumed;
    public int spellsCast;
    public int highestDamageDealt;
    public int highestGoldRemaining;
    public float highestDifficultyModifier;
    public int leastTurnsUsed;
    /// <summary>
    /// One counter per class, race and path, by position in the hero menu's lists; LoadData pads
    /// them with zeros to the list lengths.
    /// </summary>
    public List<int> classCompletions = new List<int>();
    public List<int> raceCompletions = new List<int>();
    public List<int> pathCompletions = new List<int>();
    public List<int> dailyChallengeCompletions = new List<int>();
    public List<string> specialBorderCards = new List<string>();
    public List<string> achievementsEarned = new List<string>();
    /// <summary>
    /// Used as the play speed when no save file exists.
    /// </summary>
    public float playSpeed = 0.5f;
}
