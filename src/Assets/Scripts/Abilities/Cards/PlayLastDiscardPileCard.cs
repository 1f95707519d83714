/*
 * Plays one card from the owner's discard pile, the one nearest the end of the list whose tags
 * include tagToMatch, or any card when tagToMatch is Any; an Exhaust component is required
 * alongside.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Exhaust))]
public class PlayLastDiscardPileCard : Ability
{
    public CardTag tagToMatch = CardTag.Any;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            if (GetPlayer().cardsInDiscard.Count > 0)
            {
                // Scans from the end backward and stops at the first match, so at most one card is
                // played; an empty pile or no match plays nothing.
                for (int i = GetPlayer().cardsInDiscard.Count - 1; i >= 0; i--)
                {
                    Card cardToPlay = GetPlayer().cardsInDiscard[i];
                    if (cardToPlay != null && (cardToPlay.tags.Contains(tagToMatch) || tagToMatch == CardTag.Any))
                    {
                        MenuControl.Instance.battleMenu.DisplayCard(cardToPlay);
                        cardToPlay.PlayThisCard(false, true);
                        break;
                    }
                }
            }
        }
    }
}
