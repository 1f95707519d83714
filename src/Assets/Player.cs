/*
 * Holds the stats, card zones and active effects of either the hero or the enemy. The side is
 * decided by comparing against BattleMenu.player, which drives GetOpponent, GetLevel and how
 * damage is reported. Drawing refills an empty library from the shuffled discard, effects with
 * charges stack onto an existing copy of the same template, and damage passes through block
 * effects before it reaches HP.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    public int maxHP;
    public int currentHP;
    public int initialMana;
    public int currentMana;
    public int initialActions;
    public int currentActions;
    public int initialCardsDrawnPerTurn;
    public int currentCardsDrawnPerTurn;
    public Sprite sprite;

    public List<Card> allOwnedCards = new List<Card>();
    public List<Card> cardsInLibrary = new List<Card>();
    public List<Card> cardsInHand = new List<Card>();
    public List<Card> cardsInDiscard = new List<Card>();
    public List<Card> cardsRemovedFromGame = new List<Card>();
    public List<Effect> currentEffects = new List<Effect>();
    public List<Skill> allOwnedSkills = new List<Skill>();

    public Player GetOpponent()
    {
        BattleMenu battleMenu = MenuControl.Instance.battleMenu;
        if (this == battleMenu.player)
        {
            return battleMenu.enemyPlayer;
        }
        return battleMenu.player;
    }

    /// <summary>
    /// The hero's level comes from the hero menu; any other player takes the current adventure
    /// item's level, which must be an AdventureItemEncounter for the cast to succeed.
    /// </summary>
    public int GetLevel()
    {
        if (this == MenuControl.Instance.battleMenu.player)
        {
            return MenuControl.Instance.heroMenu.currentLevel;
        }
        return ((AdventureItemEncounter)MenuControl.Instance.adventureMenu.GetCurrentAdventureItem()).level;
    }

    public void ShuffleLibrary()
    {
        cardsInLibrary.Shuffle();
    }

    /// <summary>
    /// With an empty library, the discard is moved in and shuffled first; with both piles empty,
    /// nothing is drawn. Example: library 0, discard 3 becomes library 3, discard 0, and then card
    /// 0 draws itself.
    /// </summary>
    public void DrawACard()
    {
        if (cardsInLibrary.Count == 0)
        {
            if (cardsInDiscard.Count == 0)
            {
                return;
            }
            cardsInLibrary.AddRange(cardsInDiscard);
            cardsInDiscard.Clear();
            ShuffleLibrary();
        }

        cardsInLibrary[0].DrawThisCard();
    }

    public void GainActions(int amount)
    {
        currentActions += amount;
    }

    public void LoseActions(int amount)
    {
        // Clamped at zero: 2 actions minus 5 leaves 0. LoseMana does the same.
        currentActions = Mathf.Max(0, currentActions - amount);
    }

    public void GainMana(int amount)
    {
        currentMana += amount;
    }

    public void LoseMana(int amount)
    {
        currentMana = Mathf.Max(0, currentMana - amount);
    }

    public void GainInitialActions(int amount)
    {
        initialActions += amount;
    }

    public void LoseInitialActions(int amount)
    {
        initialActions = Mathf.Max(0, initialActions - amount);
    }

    public void GainInitialCardDraws(int amount)
    {
        initialCardsDrawnPerTurn += amount;
    }

    public void GainMaxMana(int amount)
    {
        initialMana += amount;
    }

    public void GainMaxMana(float fraction)
    {
        // The fraction is applied to the current value and rounded to an int: initialMana 10 with
        // 0.3 gains 3, giving 13.
        initialMana += Mathf.RoundToInt(initialMana * fraction);
    }

    public void LoseMaxMana(float fraction)
    {
        initialMana -= Mathf.RoundToInt(initialMana * fraction);
    }

    /// <summary>
    /// currentHP is cut down to the new maximum: maxHP 40, currentHP 35 and fraction 0.25 give
    /// maxHP 30 and currentHP 30.
    /// </summary>
    public void LoseMaxHp(float fraction)
    {
        maxHP -= Mathf.RoundToInt(maxHP * fraction);
        currentHP = Mathf.Min(currentHP, maxHP);
    }

    /// <summary>
    /// Matches by runtime type, so subclasses of T are included. The result is a new list, so
    /// effects that leave currentEffects during a loop over it, as ConsumeCharges can cause, do not
    /// disturb that loop.
    /// </summary>
    public List<Effect> GetEffectsOfType<T>() where T : Effect
    {
        List<Effect> effects = new List<Effect>();
        foreach (Effect effect in currentEffects)
        {
            if (effect is T)
            {
                effects.Add(effect);
            }
        }
        return effects;
    }

    public List<Effect> GetEffectsLikeTemplate(Effect template)
    {
        List<Effect> effects = new List<Effect>();
        foreach (Effect effect in currentEffects)
        {
            if (effect.templateEffect == template)
            {
                effects.Add(effect);
            }
        }
        return effects;
    }

    /// <summary>
    /// A gain with charges adds them to the first existing instance made from the same template.
    /// Example: an existing 2-charge block plus 3 charges becomes one 5-charge block. Otherwise
    /// (zero charges, or no such instance), the template is cloned under this player and tagged
    /// with its template, owner and charges.
    /// </summary>
    public void GainAnEffect(Card sourceCard, Effect sourceEffect, Effect effectTemplate, int charges, bool permanent)
    {
        Effect effect = null;
        List<Effect> sameTemplate = GetEffectsLikeTemplate(effectTemplate);
        if (charges > 0 && sameTemplate.Count > 0)
        {
            effect = sameTemplate[0];
            effect.charges += charges;
        }
        else
        {
            effect = Instantiate(effectTemplate, transform);
            effect.templateEffect = effectTemplate;
            effect.playerEffected = this;
            effect.charges = charges;
            if (permanent)
            {
                effect.isPermanent = true;
            }
            currentEffects.Add(effect);
        }

        // Every game item hears of the gain, whether it was stacked or new, and receives the
        // instance that now holds the charges.
        foreach (GameItem gameItem in MenuControl.Instance.battleMenu.GetAllGameItems())
        {
            gameItem.PlayerGainedEffect(this, effect);
        }
    }

    public void LoseAnEffect(Effect effect)
    {
        currentEffects.Remove(effect);
        Destroy(effect.gameObject);
    }

    /// <summary>
    /// Blocks soak damage in currentEffects order, each one giving up min(charges, remaining).
    /// Example: 7 damage against blocks of 3 and 10 charges; the first absorbs 3 and is removed,
    /// the second absorbs 4 and keeps 6, and HP loses 0.
    /// </summary>
    public void TakeDamageFrom(Card sourceCard, Effect sourceEffect, Skill sourceSkill, DamageType damageType, int amount)
    {
        int damage = amount;
        foreach (Effect block in GetEffectsOfType<EffectBlock>())
        {
            if (damage <= 0)
            {
                break;
            }
            int absorbed = Mathf.Min(block.charges, damage);
            damage -= absorbed;
            block.ConsumeCharges(absorbed);
        }

        currentHP -= damage;

        BattleMenu battleMenu = MenuControl.Instance.battleMenu;
        battleMenu.ShowIndicator(damage, battleMenu.damageVFXPrefabs[(int)damageType], this);
        // Damage to the enemy adds to the hero's damageDealt; damage to the hero shakes the camera
        // instead. The indicator always shows the post-block amount, even 0.
        if (this == battleMenu.enemyPlayer)
        {
            MenuControl.Instance.heroMenu.damageDealt += damage;
        }
        else
        {
            battleMenu.gameCamera.GetComponent<CameraShake>().ShakeFromHit(damage);
        }
    }

    public void HealHP(Card sourceCard, Effect sourceEffect, int amount)
    {
        // Healing is capped at missing HP and is never negative: maxHP 30, currentHP 25 and amount
        // 10 heal 5.
        int healed = Mathf.Max(0, Mathf.Min(amount, maxHP - currentHP));
        currentHP += healed;

        BattleMenu battleMenu = MenuControl.Instance.battleMenu;
        // No indicator appears for zero healing or while the battle menu is inactive.
        if (healed > 0 && battleMenu.gameObject.activeInHierarchy)
        {
            battleMenu.ShowIndicator(healed, battleMenu.otherVFXPrefabs[0], this);
        }
    }
}
