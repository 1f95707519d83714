using UnityEngine;

/// <summary>
/// Passes when any enabled comparison of the owner's currentHP with the opponent's holds. Flags
/// combine, so aboveEnemy plus equalEnemy means at least as much life, and no flags gives false.
/// </summary>
public class ConditionalEffectLifeTotalCompare : Conditional
{
    public bool aboveEnemy;
    public bool belowEnemy;
    public bool equalEnemy;

    public override bool CheckConditional(Card card, Effect effect, Skill skill, Player ownerPlayer)
    {
        if (aboveEnemy && ownerPlayer.currentHP > ownerPlayer.GetOpponent().currentHP)
        {
            return true;
        }
        else if (belowEnemy && ownerPlayer.currentHP < ownerPlayer.GetOpponent().currentHP)
        {
            return true;
        }
        else if (equalEnemy && ownerPlayer.currentHP == ownerPlayer.GetOpponent().currentHP)
        {
            return true;
        }

        return false;
    }
}
