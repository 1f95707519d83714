/*
 * Shows an enemy card either face down, with its back visible and no name, or face up with its
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

public class VisibleEnemyCard : MonoBehaviour
{
    public GameObject cardBack;
    public Text nameText;

    public void RenderCard(Card card, bool showBack)
    {
        cardBack.SetActive(showBack);
        nameText.text = showBack ? "" : card.GetCardName();
    }
}
