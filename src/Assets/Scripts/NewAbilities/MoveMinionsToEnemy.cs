/// <summary>
/// Exhausts every Minion card in the owner's library and discard pile. For each one, a copy owned
/// by the opponent is placed in the opponent's library with PutThisCardInLibrary(-1).
/// </summary>
public class MoveMinionsToEnemy : Ability
{
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		// Looping over a ToArray snapshot keeps the loop valid if exhausting a card changes the
		// list.
		foreach (Card card in GetPlayer().cardsInLibrary.ToArray())
		{
			if (card.tags.Contains(CardTag.Minion))
			{
				card.ExhaustThisCard();
				card.CopyThisCard(GetPlayer().GetOpponent()).PutThisCardInLibrary(-1);
			}
		}

		foreach (Card card in GetPlayer().cardsInDiscard.ToArray())
		{
			if (card.tags.Contains(CardTag.Minion))
			{
				card.ExhaustThisCard();
				card.CopyThisCard(GetPlayer().GetOpponent()).PutThisCardInLibrary(-1);
			}
		}	
	}
}
