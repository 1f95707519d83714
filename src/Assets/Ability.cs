/*
 * Base for component abilities: subclasses override PerformAbility, and Skill.UseThisSkill calls
 * it for each Ability on the skill. CheckConditionals requires every Conditional on the same
 * GameObject to pass for the resolved card, effect, skill and player. Card lookup prefers an
 * enclosing FusedCard over the object's own Card.
 */
using UnityEngine;

public class Ability : GameItem
{
    public virtual void PerformAbility()
    {
    }

    public virtual void PerformDiscardAbility()
    {
    }

    public bool CanPlayCard()
    {
        return true;
    }

    public bool AIShouldPlay()
    {
        return CheckConditionals();
    }

    public bool CheckConditionals()
    {
        foreach (Conditional conditional in GetComponents<Conditional>())
        {
            if (!conditional.CheckConditional(GetCard(), GetEffect(), GetSkill(), GetPlayer()))
            {
                return false;
            }
        }

        return true;
    }

    public Card GetCard()
    {
        FusedCard fusedCard = GetComponentInParent<FusedCard>();
        if (fusedCard != null)
        {
            return fusedCard;
        }

        return GetComponent<Card>();
    }

    public Effect GetEffect()
    {
        return GetComponent<Effect>();
    }

    public Skill GetSkill()
    {
        return GetComponent<Skill>();
    }

    /// <summary>
    /// Falls back from the card's owner to the effect's affected player, and finally to the
    /// battle's human player.
    /// </summary>
    public Player GetPlayer()
    {
        Card card = GetCard();
        if (card != null && card.cardOwner != null)
        {
            return card.cardOwner;
        }

        Effect effect = GetEffect();
        if (effect != null && effect.playerEffected != null)
        {
            return effect.playerEffected;
        }

        return MenuControl.Instance.battleMenu.player;
    }
}
