/*
 * Base component for game-event hooks, each an empty virtual for subclasses to override.
 * Player.GainAnEffect calls PlayerGainedEffect on every item from BattleMenu.GetAllGameItems after
 * an effect is added or stacked.
 */
using UnityEngine;

public class GameItem : MonoBehaviour
{
    public virtual void CardPlayed(Card card)
    {
    }

    public virtual void CardDiscarded(Card card)
    {
    }

    public virtual void CardDrawn(Card card)
    {
    }

    public virtual void CardExhausted(Card card)
    {
    }

    public virtual void CardConsumed(Card card)
    {
    }

    public virtual void CardPutIntoLibrary(Card card)
    {
    }

    public virtual void GameStarted()
    {
    }

    public virtual void PlayerStartedTurn(Player player)
    {
    }

    public virtual void PlayerEndedTurn(Player player)
    {
    }

    public virtual void PlayerGainedEffect(Player player, Effect effect)
    {
    }
}
