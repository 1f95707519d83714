/*
 * At game start, when conditionals pass, this queues a triggered ability that plays this ability's
 * own card.
 */
using UnityEngine;

public class StartOfGamePlayThisCard : Ability
{
    public override void GameStarted()
    {
        base.GameStarted();

        if (CheckConditionals())
        {
            MenuControl.Instance.battleMenu.AddTriggeredAbility(GetCard(), GetEffect(), delegate
            {
                GetCard().PlayThisCard(false, false);
            });
        }
    }
}
