/*
 * At the end of each of its owner's turns, advances a counter. Once everyXTurns is reached and the
 * conditionals pass, it queues a triggered ability that runs every other Ability on the same
 * object.
 */
using System;

public class EndOfPlayersTurnPerformOtherAbilities : Ability
{
	public int everyXTurns = 1;
	public int currentCounter;

	public override void PlayerEndedTurn(Player player)
	{
		base.PlayerEndedTurn(player);
		if (player == GetPlayer())
		{
			// The counter grows even on turns whose conditionals fail, and resets only when the
			// trigger fires. With everyXTurns 3 and conditionals always met, it fires on turns 3,
			// 6, 9; a failed check at 3 lets it fire at 4 instead.
			currentCounter ++;
			if (CheckConditionals() && currentCounter >= everyXTurns) 
			{
				currentCounter = 0;
				MenuControl.Instance.battleMenu.AddTriggeredAbility(
					GetCard(),
					GetEffect(),
					new Action (
				        delegate
				        {

							// no recursive loop possible!
							foreach (Ability ability in GetComponents<Ability>()) 
							{
								if (ability != this)
								{
									ability.PerformAbility();
								}
							}
						}
					)
				);
			}
		}
	}
}
