/*
 * A playable card that knows its owner, tags, level and current costs, and moves itself between
 * the owner's library, hand, discard and removed-from-game lists. Each move takes the card out of
 * its old lists, adds it to the target list, then notifies every game item from the battle menu.
 * Playing also pays costs and checks counter effects on the owner, then on the opponent. Abilities
 * run only if the card is not countered. Copies come from the template card and start at the
 * initial costs.
 */
using System.Collections.Generic;
using UnityEngine;

public class Card : CollectibleItem
{
    /// <summary>
    /// Player whose zone lists are used; it must be set before any zone method or CanAffordCost is
    /// called.
    /// </summary>
    public Player cardOwner;
    public List<CardTag> tags = new List<CardTag>();
    public int level = 1;
    public int initialManaCost;
    public int initialActionCost;
    public bool nonFusable;

    /// <summary>
    /// Costs checked and paid in play, which CopyThisCard resets to the initial values.
    /// </summary>
    public int currentManaCost;
    public int currentActionCost;
    /// <summary>
    /// Source a copy was made from. CopyThisCard copies from it when set, so copies of copies share
    /// one source, and ConsumeThisCard removes it from allOwnedCards.
    /// </summary>
    public Card templateCard;
    public Card upgradeCard;

    public int GetActionCost()
    {
        return currentActionCost;
    }

    public int GetManaCost()
    {
        return currentManaCost;
    }

    public bool CanAffordCost()
    {
        // Both costs must fit the owner's pools. For example, 1 action and 2 mana is affordable
        // with 1 action and 3 mana, but not with 0 actions.
        return (currentActionCost <= cardOwner.currentActions && currentManaCost <= cardOwner.currentMana);
    }

    public void PlayThisCard(bool payForCard = true, bool countAsBeingPlayed = true)
    {
        MenuControl.Instance.settingsMenu.LogEntry((cardOwner == MenuControl.Instance.battleMenu.player ? "Player" : "Enemy") + " plays card: " + GetCardName());

        if (payForCard)
        {
            // Payment happens before counters are checked, so a countered card still spends its
            // costs.
            cardOwner.currentActions -= GetActionCost();
            cardOwner.currentMana -= GetManaCost();
        }

        if (cardOwner.cardsInLibrary.Contains(this))
        {
            cardOwner.cardsInLibrary.Remove(this);
        }

        if (cardOwner.cardsInHand.Contains(this))
        {
            cardOwner.cardsInHand.Remove(this);
        }

        if (cardOwner.cardsInDiscard.Contains(this))
        {
            cardOwner.cardsInDiscard.Remove(this);
        }

        if (cardOwner.cardsRemovedFromGame.Contains(this))
        {
            cardOwner.cardsRemovedFromGame.Remove(this);
        }

        // At most one counter charge is spent. The owner's counters are tried first, and the
        // opponent's only if none of the owner's match.
        bool wasCountered = false;
        foreach (EffectCounter counterIndex in cardOwner.GetEffectsOfType<EffectCounter>().ToArray())
        {
            if (counterIndex.CanCounterCard(this))
            {
                counterIndex.ConsumeCharges(1);
                wasCountered = true;
                break;
            }
        }
        if (wasCountered == false)
        {
            foreach (EffectCounter counterIndex in cardOwner.GetOpponent().GetEffectsOfType<EffectCounter>().ToArray())
            {
                if (counterIndex.CanCounterCard(this))
                {
                    counterIndex.ConsumeCharges(1);
                    wasCountered = true;
                    break;
                }
            }
        }

        // Game items are told about the play even when the card was countered.
        if (countAsBeingPlayed)
        {
            foreach (GameItem gameItem in MenuControl.Instance.battleMenu.GetAllGameItems())
            {
                gameItem.CardPlayed(this);
            }
        }

        if (wasCountered == false)
        {
            foreach (Ability ability in GetComponentsInChildren<Ability>())
            {
                // Each ability has its own try block, so a failing ability is logged and the
                // others still run.
                try
                {
                    ability.PerformAbility();
                }
                catch(System.Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }
        else
        {
            MenuControl.Instance.PlaySound("PlayCardCountered");
        }

        // Abilities may already have moved the card to removed-from-game or discard, so it goes to
        // discard only if it is in neither.
        if (!cardOwner.cardsRemovedFromGame.Contains(this) && !cardOwner.cardsInDiscard.Contains(this))
        {
            cardOwner.cardsInDiscard.Add(this);
        }

        // Progress counts only the battle player's cards, and a card with several of these tags
        // raises each matching counter.
        if (MenuControl.Instance.battleMenu.player == cardOwner)
        {
            if (tags.Contains(CardTag.Potion))
            {
                MenuControl.Instance.progressMenu.potionsConsumed += 1;
            }
            if (tags.Contains(CardTag.Spell))
            {
                MenuControl.Instance.progressMenu.spellsCast += 1;
            }
            if (tags.Contains(CardTag.Action))
            {
                MenuControl.Instance.progressMenu.actionsPlayed += 1;
            }
        }
    }

    public string GetMenuDescription()
    {
        return GetDescription();
    }

    public void DiscardThisCard()
    {
        MenuControl.Instance.settingsMenu.LogEntry((cardOwner == MenuControl.Instance.battleMenu.player ? "Player" : "Enemy") + " discards card: " + GetCardName());
        if (cardOwner.cardsInLibrary.Contains(this))
        {
            cardOwner.cardsInLibrary.Remove(this);
        }

        if (cardOwner.cardsInHand.Contains(this))
        {
            cardOwner.cardsInHand.Remove(this);
        }

        foreach (GameItem gameItem in MenuControl.Instance.battleMenu.GetAllGameItems())
        {
            gameItem.CardDiscarded(this);
        }

        // Discard abilities come from this object's own components only, while play gathers
        // abilities from children too.
        foreach (Ability ability in GetComponents<Ability>())
        {
            ability.PerformDiscardAbility();
        }

        // The card is added to discard only if a discard ability did not already place it there or
        // remove it from the game.
        if (!cardOwner.cardsRemovedFromGame.Contains(this) && !cardOwner.cardsInDiscard.Contains(this))
        {
            cardOwner.cardsInDiscard.Add(this);
        }

        MenuControl.Instance.battleMenu.ShowDiscarding(this);
    }

    /// <summary>
    /// Moves the card into cardsRemovedFromGame for the battle without touching allOwnedCards.
    /// </summary>
    public void ExhaustThisCard()
    {
        if (cardOwner.cardsInLibrary.Contains(this))
        {
            cardOwner.cardsInLibrary.Remove(this);
        }

        if (cardOwner.cardsInHand.Contains(this))
        {
            cardOwner.cardsInHand.Remove(this);
        }

        if (cardOwner.cardsInDiscard.Contains(this))
        {
            cardOwner.cardsInDiscard.Remove(this);
        }

        if (!cardOwner.cardsRemovedFromGame.Contains(this))
        {
            cardOwner.cardsRemovedFromGame.Add(this);
        }

        foreach (GameItem gameItem in MenuControl.Instance.battleMenu.GetAllGameItems())
        {
            gameItem.CardExhausted(this);
        }
    }

    /// <summary>
    /// Same moves as exhausting, but it also removes the template card from allOwnedCards, so the
    /// owned collection loses it.
    /// </summary>
    public void ConsumeThisCard()
    {
        if (cardOwner.cardsInLibrary.Contains(this))
        {
            cardOwner.cardsInLibrary.Remove(this);
        }

        if (cardOwner.cardsInHand.Contains(this))
        {
            cardOwner.cardsInHand.Remove(this);
        }

        if (cardOwner.cardsInDiscard.Contains(this))
        {
            cardOwner.cardsInDiscard.Remove(this);
        }

        if (!cardOwner.cardsRemovedFromGame.Contains(this))
        {
            cardOwner.cardsRemovedFromGame.Add(this);
        }

        if (cardOwner.allOwnedCards.Contains(templateCard))
        {
            cardOwner.allOwnedCards.Remove(templateCard);
        }

        foreach (GameItem gameItem in MenuControl.Instance.battleMenu.GetAllGameItems())
        {
            gameItem.CardConsumed(this);
        }
    }

    public void DrawThisCard()
    {
        // The Contains check keeps the hand free of duplicates before the card leaves library and
        // discard.
        if (!cardOwner.cardsInHand.Contains(this))
        {
            cardOwner.cardsInHand.Add(this);
        }

        if (cardOwner.cardsInLibrary.Contains(this))
        {
            cardOwner.cardsInLibrary.Remove(this);
        }

        if (cardOwner.cardsInDiscard.Contains(this))
        {
            cardOwner.cardsInDiscard.Remove(this);
        }

        foreach (GameItem gameItem in MenuControl.Instance.battleMenu.GetAllGameItems())
        {
            gameItem.CardDrawn(this);
        }
    }

    /// <summary>
    /// Index 0 is the entry ConditionalTopCardOfDeck reads as the top card.
    /// </summary>
    public void PutThisCardInLibrary(int index = -1)
    {
        if (cardOwner.cardsInHand.Contains(this))
        {
            cardOwner.cardsInHand.Remove(this);
        }

        if (cardOwner.cardsInLibrary.Contains(this))
        {
            cardOwner.cardsInLibrary.Remove(this);
        }

        if (cardOwner.cardsInDiscard.Contains(this))
        {
            cardOwner.cardsInDiscard.Remove(this);
        }

        // Always true after the removals above, so the insert runs every time.
        if (!cardOwner.cardsInLibrary.Contains(this))
        {
            if (index == -1)
            {
                // The int Random.Range excludes its upper bound, so with 4 cards left the position
                // is 0 to 3 and never the last slot. An empty library gives 0.
                index = Random.Range(0, cardOwner.cardsInLibrary.Count);
            }
            cardOwner.cardsInLibrary.Insert(index, this);
        }

        foreach (GameItem gameItem in MenuControl.Instance.battleMenu.GetAllGameItems())
        {
            gameItem.CardPutIntoLibrary(this);
        }
    }

    /// <summary>
    /// Instantiates under the given player's transform. The clone then gets its template, owner and
    /// initial costs set.
    /// </summary>
    public Card CopyThisCard(Player player)
    {
        Card sourceCard = this;

        if (templateCard != null)
        {
            sourceCard = templateCard;
        }

        Card copyCard = Instantiate(sourceCard, player.transform);
        copyCard.templateCard = sourceCard;
        copyCard.cardOwner = player;
        copyCard.currentActionCost = copyCard.initialActionCost;
        copyCard.currentManaCost = copyCard.initialManaCost;
        return copyCard;
    }

    /// <summary>
    /// Rejects unplayable cards, Curse or Quest cards, and any card with an ability that declines
    /// to be played by the AI.
    /// </summary>
    public virtual bool AIShouldPlay()
    {
        if (!CanPlayCard())
        {
            return false;
        }

        if (tags.Contains(CardTag.Curse) || tags.Contains(CardTag.Quest))
        {
            return false;
        }

        foreach (Ability ability in GetComponentsInChildren<Ability>())
        {
            if (!ability.AIShouldPlay())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True only if every ability on this object or its children allows play, so a card with no
    /// abilities is playable.
    /// </summary>
    public virtual bool CanPlayCard()
    {
        foreach (Ability ability in GetComponentsInChildren<Ability>())
        {
            if (!ability.CanPlayCard())
            {
                return false;
            }
        }

        return true;
    }
}
