/*
 * Random event that picks one random non-fused owned card and offers to copy it into the deck for
 * a fixed gold price. If every owned card is fused, or the player owns none, the item is removed
 * instead. The first button's label reflects whether the hero can afford the price when the prompt
 * opens.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdventureItemDuplicateACard : AdventureItemRandomEvent
{
    public List<string> prompts = new List<string>();
    public List<string> option1Prompt = new List<string>();
    public List<string> option2Prompt = new List<string>();
    public List<string> option1NoGoldPrompt = new List<string>();

    public override void PerformItem(int index)
    {
        List<Card> cardsToChoose = new List<Card>();
        foreach(Card card in MenuControl.Instance.battleMenu.player.allOwnedCards)
        {
            if(card is FusedCard == false)
            {
                cardsToChoose.Add(card);
            }
        }

        if(cardsToChoose.Count < 1)
        {
            MenuControl.Instance.adventureMenu.RemoveItem();
            return;
        }

        // The prompt text receives this price as its {0} argument through string.Format.
        int price = 10;

        int cardNum = UnityEngine.Random.Range(0, cardsToChoose.Count);
        Card card1 = cardsToChoose[cardNum];

        // Declining does nothing beyond closing the choice.
        Action<Card> skipActionToPerform =
            delegate (Card selectedCard)
            {

            };

        Action<Card> duplicateActionToPerform =
            delegate (Card selectedCard)
            {
                // Gold is checked again at the moment of choosing. The copy is added and 10 gold
                // spent only if gold is still at least 10; otherwise the choice has no effect.
                if(MenuControl.Instance.heroMenu.gold >= price)
                {
                    MenuControl.Instance.heroMenu.AddCardToDeck(selectedCard);
                    MenuControl.Instance.heroMenu.SpendGold(price);
                }
                
            };

        // The first label switches to the no-gold text when gold is below the price at display
        // time.
        MenuControl.Instance.singleChoiceMenu.ShowCustomChoices(string.Format(GetPrompt(), price), card1,
            duplicateActionToPerform, skipActionToPerform,
            MenuControl.Instance.heroMenu.gold >= price ? MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt1", option1Prompt[0]) : MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt3", option1NoGoldPrompt[0]),
            MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt2", option2Prompt[0]), true, true, true);
    }

    public string GetPrompt()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt0", prompts[0]);
    }
}
