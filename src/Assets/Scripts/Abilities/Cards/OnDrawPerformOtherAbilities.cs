/*
 * When the card carrying this ability is drawn and its conditionals pass, this queues a triggered
 * ability. That ability performs the Ability components on the same object that come after this
 * one, up to numberOfAbilitiesAfterThis of them.
 */
using UnityEngine;

public class OnDrawPerformOtherAbilities : Ability
{
    public int numberOfAbilitiesAfterThis = 99;

    public override void CardDrawn(Card card)
    {
        base.CardDrawn(card);

        if ((card == GetCard()) && CheckConditionals())
        {
            MenuControl.Instance.battleMenu.AddTriggeredAbility(GetCard(), GetEffect(), delegate
            {
                bool foundThis = false;
                int abilitiesUsed = 0;
                // GetComponents returns components in their order on the object, so every ability
                // before this one is skipped until foundThis is set.
                foreach (Ability ability in GetComponents<Ability>())
                {
                    if (ability != this)
                    {
                        if (foundThis && abilitiesUsed < numberOfAbilitiesAfterThis)
                        {
                            ability.PerformAbility();
                            abilitiesUsed++;
                        }
                    }
                    else
                    {
                        foundThis = true;
                    }
                }
            });
        }
    }
}
