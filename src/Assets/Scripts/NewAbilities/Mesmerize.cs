/// <summary>
/// Uses the charges on the owner's first effect matching effectWithChargesTemplate to weaken the
/// opponent. That many charges are consumed from the opponent's first EffectBlock, if there is one.
/// The opponent also loses the same number of actions and mana. Nothing happens unless a matching
/// effect holds positive charges.
/// </summary>
public class Mesmerize : Ability
{
	public Effect effectWithChargesTemplate;

	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;

		if (GetPlayer().GetEffectsLikeTemplate(effectWithChargesTemplate).Count > 0)
		{
			Effect effect = GetPlayer().GetEffectsLikeTemplate(effectWithChargesTemplate)[0];
			if (effect != null)
			{
				if (effect.charges > 0)
				{
					int charges = effect.charges;
					if (GetPlayer().GetOpponent().GetEffectsOfType<EffectBlock>().Count > 0)
					{
						GetPlayer().GetOpponent().GetEffectsOfType<EffectBlock>()[0].ConsumeCharges(charges);
					}				
					GetPlayer().GetOpponent().LoseActions(charges);
					GetPlayer().GetOpponent().LoseMana(charges);
				}
			}
		}
	}
}
