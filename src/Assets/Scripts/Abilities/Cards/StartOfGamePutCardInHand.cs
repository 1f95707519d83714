/*
 * At game start, when conditionals pass, this queues a triggered ability that calls DrawThisCard
 * on this ability's own card.
 */
using UnityEngine;

public class StartOfGamePutCardInHand : Ability
{
    public override void GameStarted()
    {
        base.GameStarted();

        if (CheckConditionals())
        {
            MenuControl.Instance.battleMenu.AddTriggeredAbility(GetCard(), GetEffect(), delegate
            {
                GetCard().DrawThisCard();
            });
        }
    }
}
