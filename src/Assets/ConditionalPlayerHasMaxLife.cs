/*
 * Tests whether the owner, the opponent or both sit at exactly maxHP, or with negative set, at any
 * HP different from maxHP. Passing either enabled side is enough, and enabling neither gives
 * false.
 */
using UnityEngine;

public class ConditionalPlayerHasMaxLife : Conditional
{
    public bool playerLife;
    public bool enemyLife;
    public bool negative;

    public override bool CheckConditional(Card card, Effect effect, Skill skill, Player ownerPlayer)
    {
        if (playerLife)
        {
            if (!negative && ownerPlayer.maxHP == ownerPlayer.currentHP)
            {
                return true;
            }
            
            if (negative && ownerPlayer.maxHP != ownerPlayer.currentHP)
            {
                return true;
            }
        }

        // Reached only when the player check did not already pass.
        if (enemyLife)
        {
            if (!negative && ownerPlayer.GetOpponent().maxHP == ownerPlayer.GetOpponent().currentHP)
            {
                return true;
            }

            if (negative && ownerPlayer.GetOpponent().maxHP != ownerPlayer.GetOpponent().currentHP)
            {
                return true;
            }
        }

        return false;
    }
}
