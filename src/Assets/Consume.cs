/*
 * Ability that consumes its card when every conditional on the object passes.
 */
using UnityEngine;

public class Consume : Ability
{
    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            GetCard().ConsumeThisCard();
        }
    }
}
