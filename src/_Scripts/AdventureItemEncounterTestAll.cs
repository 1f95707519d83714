/*
 * Encounter variant whose enemy gets every card in the hero menu's catalogue except those in
 * ignoredCards, plus every permanent effect with zero charges, in place of the stored cards and
 * starting effects. Stat copying, difficulty scaling, level text and event logging match the base
 * encounter, but no intro clip is played.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdventureItemEncounterTestAll : AdventureItemEncounter
{
    public List<Card> ignoredCards = new List<Card>();

    public override void PerformItem(int index)
    {
        List<Card> allEnemyCards = new List<Card>();
        allEnemyCards.AddRange(MenuControl.Instance.heroMenu.allCards);
        foreach(Card card in ignoredCards)
        {
            // Remove deletes only the first occurrence per entry, so a card listed twice in the
            // catalogue keeps one copy.
            allEnemyCards.Remove(card);
        }
        
        MenuControl.Instance.battleMenu.ResetBattle();
        MenuControl.Instance.battleMenu.enemyPlayer.sprite = spriteImage;
        MenuControl.Instance.battleMenu.enemyNameText.text = GetName();
        MenuControl.Instance.battleMenu.enemyLevelText.text = "Lv. " + level;

        Player enemyPlayer = MenuControl.Instance.battleMenu.enemyPlayer;
        // The same scaling applies as in the base encounter. maxHP 40 with a modifier of 0.5 gives
        // 60.
        enemyPlayer.maxHP = Mathf.RoundToInt(maxHP * (1 + MenuControl.Instance.heroMenu.difficultyModifier));
        enemyPlayer.initialMana = initialMana;
        enemyPlayer.initialActions = initialActions;
        enemyPlayer.initialCardsDrawnPerTurn = initialCardsDrawnPerTurn;
        enemyPlayer.allOwnedCards.AddRange(allEnemyCards);
        for (int i = 0; i < MenuControl.Instance.heroMenu.allPermanentEffects.Count; i++)
        {
            Effect effect = MenuControl.Instance.heroMenu.allPermanentEffects[i];
            enemyPlayer.GainAnEffect(null, null, effect, 0, true);
        }
        enemyPlayer.sprite = spriteImage;

        MenuControl.Instance.battleMenu.SetupBattle();

        MenuControl.Instance.LogEvent("StBattleLv" + level);
        if (isBoss == true)
        {
            MenuControl.Instance.LogEvent("StBattleBossLv" + level);
        }
    }
}
