/*
 * True when the battle's currentRound is within minRound to maxRound inclusive. For example, 2 to
 * 3 passes in rounds 2 and 3.
 */
using UnityEngine;

public class ConditionalRound : Conditional
{
    public int minRound;
    public int maxRound;

    public override bool CheckConditional(Card card, Effect effect, Skill skill, Player ownerPlayer)
    {
        return (MenuControl.Instance.battleMenu.currentRound >= minRound && MenuControl.Instance.battleMenu.currentRound <= maxRound);
    }
}
