/*
 * At game start, when conditionals pass, this queues a triggered ability. It performs every other
 * Ability component on the same object, whatever its position relative to this one, with no cap on
 * how many.
 */
using UnityEngine;

public class StartOfGamePerformOtherAbilities : Ability
{
    public override void GameStarted()
    {
        base.GameStarted();

        if (CheckConditionals())
        {
            MenuControl.Instance.battleMenu.AddTriggeredAbility(GetCard(), GetEffect(), delegate
            {
                foreach (Ability ability in GetComponents<Ability>())
                {
                    if (ability != this)
                    {
                        ability.PerformAbility();
                    }
                }
            });
        }
    }
}
