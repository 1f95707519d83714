/*
 * Shows the card at index 0 of the owner's library in the battle menu and plays it, but only when
 * playTopCard is set and the library isn't empty.
 */
using UnityEngine;

public class PlayLibraryCard : Ability
{
    public bool playTopCard = true;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            if (GetPlayer().cardsInLibrary.Count > 0 && playTopCard)
            {
                Card cardToPlay = GetPlayer().cardsInLibrary[0];
                if (cardToPlay != null)
                {
                    MenuControl.Instance.battleMenu.DisplayCard(cardToPlay);
                    cardToPlay.PlayThisCard(false, true);
                }
            }
        }
    }
}
