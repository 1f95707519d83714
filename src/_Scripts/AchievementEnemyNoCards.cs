/*
 * Achievement asset that is met when the current area is complete with areasVisited at exactly 4
 * and the enemy has no cards in each zone the flags select.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Achievement", menuName = "Game Data/Achievement/EnemyNoCards", order = 1)]
public class AchievementEnemyNoCards : Achievement
{
    /// <summary>
    /// Each true flag adds one empty-zone requirement. With all three false, the check passes as
    /// soon as the area condition holds.
    /// </summary>
    public bool inHand;
    public bool inDeck;
    public bool inDiscard;


    public override bool EvaluateAchievementCompleted()
    {
        if (MenuControl.Instance.areaMenu.currentAreaComplete == true
            && MenuControl.Instance.areaMenu.areasVisited == 4)
        {
            // A card in any selected zone fails the check at once, and the remaining zones are not
            // inspected.
            if(inHand == true)
            {
                if(MenuControl.Instance.battleMenu.enemyPlayer.cardsInHand.Count > 0)
                {
                    return false;
                }
            }

            if (inDeck == true)
            {
                if (MenuControl.Instance.battleMenu.enemyPlayer.cardsInLibrary.Count > 0)
                {
                    return false;
                }
            }

            if (inDiscard == true)
            {
                if (MenuControl.Instance.battleMenu.enemyPlayer.cardsInDiscard.Count > 0)
                {
                    return false;
                }
            }

            return true;
        }
        return false;
    }
}
