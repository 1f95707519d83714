/*
 * Sets this effect's charges to chargesAmount whenever a player other than the owner ends a turn
 * and conditionals pass.
 */
using UnityEngine;

public class EndOfEnemyTurnResetCharges : Ability
{
    public int chargesAmount;

    public override void PlayerEndedTurn(Player player)
    {
        base.PlayerEndedTurn(player);

        if (player != GetPlayer() && CheckConditionals())
        {
            GetEffect().charges = chargesAmount;
        }
    }
}
