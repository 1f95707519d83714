/*
 * Adventure item that turns its stored enemy definition into a battle. PerformItem resets the
 * battle, then copies stats, cards, starting effects and sprite onto the battle menu's enemy
 * player. After that it sets up the battle, plays a random intro clip if any exist, and logs start
 * events.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdventureItemEncounter : AdventureItem
{
    public List<Card> allOwnedCards = new List<Card>();
    public int maxHP;
    public int initialMana;
    public int initialActions;
    public int initialCardsDrawnPerTurn;
    public List<Effect> startingEffects = new List<Effect>();
    /// <summary>
    /// This list runs parallel to startingEffects by index. A missing entry means zero charges.
    /// </summary>
    public List<int> startingEffectCharges = new List<int>();
    public int level;
    public int xp;
    public List<AudioClip> introClips = new List<AudioClip>();
    public List<AudioClip> outroClips = new List<AudioClip>();
    public List<AudioClip> tauntClips = new List<AudioClip>();
    public bool isBoss;

    public override void PerformItem(int index)
    {
        MenuControl.Instance.battleMenu.ResetBattle();
        MenuControl.Instance.battleMenu.enemyNameText.text = GetName();
        MenuControl.Instance.battleMenu.enemyLevelText.text = "Lv. " + level;

        Player enemyPlayer = MenuControl.Instance.battleMenu.enemyPlayer;
        // Max HP scales with difficulty. For example, maxHP 40 with a modifier of 0.25 gives
        // RoundToInt(50) = 50.
        enemyPlayer.maxHP = Mathf.RoundToInt(maxHP * (1 + MenuControl.Instance.heroMenu.difficultyModifier));
        enemyPlayer.initialMana = initialMana;
        enemyPlayer.initialActions = initialActions;
        enemyPlayer.initialCardsDrawnPerTurn = initialCardsDrawnPerTurn;
        // Cards are appended to the enemy's owned list rather than replacing it.
        enemyPlayer.allOwnedCards.AddRange(allOwnedCards);
        for (int i = 0; i < startingEffects.Count; i++)
        {
            Effect effect = startingEffects[i];
            if(startingEffectCharges.Count > i)
            {
                enemyPlayer.GainAnEffect(null, null, effect, startingEffectCharges[i], true);
            }
            else
            {
                enemyPlayer.GainAnEffect(null, null, effect, 0, true);
            }
            
        }
        enemyPlayer.sprite = spriteImage;

        MenuControl.Instance.battleMenu.SetupBattle();
        if (introClips.Count > 0)
        {
            // The int Range excludes the maximum, so any clip index can be picked.
            MenuControl.Instance.PlayClip(introClips[UnityEngine.Random.Range(0, introClips.Count)], 1.5f, 1f);
        }

        // Event names embed the level. Level 3 logs StBattleLv3, and a boss also logs
        // StBattleBossLv3.
        MenuControl.Instance.LogEvent("StBattleLv" + level);
        if(isBoss == true)
        {
            MenuControl.Instance.LogEvent("StBattleBossLv" + level);
        }
    }

    public override string GetShortDescription()
    {
        if(isBoss == true)
        {
            // Bosses show only their XP reward, as in Boss 50 XP, while others read Lv. 3 - 50 XP.
            return "Boss " + xp + " XP";
        }
        return "Lv. " + level + " - " + xp + " XP";
    }
}
