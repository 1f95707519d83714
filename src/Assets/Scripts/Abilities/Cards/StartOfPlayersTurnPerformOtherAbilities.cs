/*
 * Counts the owner's turn starts and, every everyXTurns turns, queues a triggered ability. That
 * ability performs the Ability components after this one on the same object, up to
 * numberOfAbilitiesAfterThis of them.
 */
using UnityEngine;

public class StartOfPlayersTurnPerformOtherAbilities : Ability
{
    public int everyXTurns = 1;
    public int numberOfAbilitiesAfterThis = 99;

    /// <summary>
    /// Advances on each owner turn even when conditionals fail, and is reset only when the ability
    /// fires.
    /// </summary>
    public int currentCounter;
    public override void PlayerStartedTurn(Player player)
    {
        base.PlayerStartedTurn(player);

        if (player == GetPlayer())
        {
            currentCounter++;

            // With everyXTurns 3 the counter goes 1, 2, 3 and fires on the third turn, then
            // restarts at 0; a value of 1 or less fires every turn.
            if (CheckConditionals() && currentCounter >= everyXTurns)
            {
                currentCounter = 0;
                MenuControl.Instance.battleMenu.AddTriggeredAbility(GetCard(), GetEffect(), delegate
                {
                    bool foundThis = false;
                    int abilitiesUsed = 0;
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
}
