/*
 * Achievement asset that is met when the current area is complete with areasVisited at exactly 4
 * and none of the player's owned cards carries the configured tag.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Achievement", menuName = "Game Data/Achievement/NoCardTag", order = 1)]
public class AchievementNoCardTag : Achievement
{
    public CardTag tagToMatch;

    public override bool EvaluateAchievementCompleted()
    {
        if (MenuControl.Instance.areaMenu.currentAreaComplete == true
            && MenuControl.Instance.areaMenu.areasVisited == 4)
        {
            foreach (Card card in MenuControl.Instance.battleMenu.player.allOwnedCards)
            {
                // One matching card is enough to fail, and an empty card collection passes.
                if (card.tags.Contains(tagToMatch))
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }
}
