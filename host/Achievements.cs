/*
 * Creates nine achievements in memory, sets the one threshold, flag or tag each needs, and appends
 * them to the achievements menu's list in the order shown. Every achievement passes through the
 * generic helper, which uses one string as both the object name and the unique ID and adds a
 * single name and a single description. The type-specific fields are set on the returned instance
 * before it is added to the list.
 */
using UnityEngine;

public static class Achievements
{
    public static void Build(AchievementsMenu menu)
    {
        // Each block follows the same pattern: create through New, set the field that defines the
        // goal, then add. The description text is fixed and does not read the field, so the two
        // must be changed together.
        AchievementConsecutiveDailyChallenges daily = New<AchievementConsecutiveDailyChallenges>("Daily3", "Regular", "Complete 3 daily challenges in a row.");
        daily.consecutiveWins = 3;
        menu.achievements.Add(daily);

        AchievementEnemyNegativeEffects effects = New<AchievementEnemyNegativeEffects>("Hexer", "Hexer", "Defeat the final boss while it suffers more than 2 negative effects.");
        effects.numberOfEffectsToBeOver = 2;
        menu.achievements.Add(effects);

        AchievementEnemyNoCards noCards = New<AchievementEnemyNoCards>("EmptyHanded", "Empty Handed", "Defeat the final boss while its hand is empty.");
        noCards.inHand = true;
        menu.achievements.Add(noCards);

        AchievementHeroCombinations combinations = New<AchievementHeroCombinations>("AllClasses", "Versatile", "Win with every class.");
        combinations.classes = true;
        menu.achievements.Add(combinations);

        AchievementLessThanLevel lowLevel = New<AchievementLessThanLevel>("LowLevel", "Underdog", "Win below level 8.");
        lowLevel.level = 8;
        menu.achievements.Add(lowLevel);

        AchievementNoCardTag pacifist = New<AchievementNoCardTag>("NoAttacks", "Pacifist", "Win without attack cards in your deck.");
        pacifist.tagToMatch = CardTag.Attack;
        menu.achievements.Add(pacifist);

        // This achievement uses three fields together: the flag picks current life as the stat,
        // over picks the comparison direction, and amount is the threshold, here 50.
        AchievementPlayerStats healthy = New<AchievementPlayerStats>("Healthy", "Healthy", "Win with more than 50 HP.");
        healthy.currentLife = true;
        healthy.over = true;
        healthy.amount = 50;
        menu.achievements.Add(healthy);

        AchievementTotalWins wins = New<AchievementTotalWins>("FirstWin", "Hero", "Win a game.");
        wins.totalWins = 1;
        menu.achievements.Add(wins);

        AchievementTurnCount turns = New<AchievementTurnCount>("Speedy", "Speedy", "Defeat the final boss within 10 rounds.");
        turns.turnCount = 10;
        menu.achievements.Add(turns);
    }

    /// <summary>
    /// The constraint to Achievement gives access to the shared ID, name and description fields.
    /// CreateInstance builds the object in memory with no GameObject behind it. The name is set
    /// from the ID, so the object shows under its ID.
    /// </summary>
    static T New<T>(string id, string name, string description) where T : Achievement
    {
        T achievement = ScriptableObject.CreateInstance<T>();
        achievement.name = id;
        achievement.uniqueID = id;
        achievement.achievementNames.Add(name);
        achievement.descriptions.Add(description);
        return achievement;
    }
}
