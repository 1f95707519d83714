/*
 * Builds the level-up reward screen. ShowLevelUp lists the hero's gains for the next level, fills
 * cards with the offered choices and calls ShowMenu to lay them out as VisibleCards. Clicking a
 * card records its index, and ConfirmCard applies it, levels the hero up and moves on to the
 * adventure menu. The cards list is the shared state between these steps, and its order must match
 * visibleCards.
 */
using I2.Loc;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class LevelUpMenu : BasicMenu
{
    /// <summary>
    /// Filled in ShowMenu in the same order as cards, so one index names matching entries in both
    /// lists.
    /// </summary>
    public List<VisibleCard> visibleCards = new List<VisibleCard>();
    /// <summary>
    /// Generic rewards: the first two are each offered 40% of the time, and the rest share the
    /// remaining 20%. Confirming one runs its Ability instead of adding it to the deck.
    /// </summary>
    public List<Card> extraLevelUpCards = new List<Card>();
    public Text otherImprovementsText;
    public Text levelText;
    public Text classText;
    public Text hPText;
    public Slider hPSlider;
    public Text maxHPText;
    public Button confirmButton;
    public Transform holder;
    public List<Card> cards = new List<Card>();
    /// <summary>
    /// -1 means nothing is chosen; ShowMenu resets it, and the confirm button stays disabled until
    /// a click sets it.
    /// </summary>
    public int selectedCardIndex;
    public System.Action<Card> confirmAction;
    public override void ShowMenu()
    {
        base.ShowMenu();

        confirmButton.interactable = false;
        selectedCardIndex = -1;

        // Destroy takes effect at the end of the frame, so removing old card objects here does not
        // disturb the loop over holder.
        foreach (Transform card in holder)
        {
            Destroy(card.gameObject);
        }

        visibleCards.Clear();

        foreach (Card card in cards)
        {
            VisibleCard c = Instantiate(MenuControl.Instance.battleMenu.visibleCardPrefab, holder);
            c.RenderCardForMenu(card);
            visibleCards.Add(c);
        }
    }

    public void ShowLevelUp()
    {
        MenuControl.Instance.PlaySound("LevelUp");
        classText.text = MenuControl.Instance.heroMenu.heroClass.GetName();
        // Every lookup uses currentLevel + 1 because HeroMenu.LevelUp runs only later, in
        // ConfirmCard.
        levelText.text = (MenuControl.Instance.heroMenu.currentLevel + 1).ToString();

        Player player = MenuControl.Instance.battleMenu.player;
        // The bar starts at the current HP ratio and tweens up to full over three seconds; for 30
        // of 50 HP it moves from 0.6 to 1.0.
        hPSlider.value = (float)player.currentHP / player.maxHP;
        hPText.text = player.currentHP + " / " + player.maxHP.ToString();
        LeanTween.value(gameObject, (val) =>
        {
            hPSlider.value = val / player.maxHP;
            hPText.text = Mathf.RoundToInt(val) + " / " + player.maxHP.ToString();
        }, player.currentHP, player.maxHP, 3.0f).setEaseOutSine();

        maxHPText.text = string.Format("(max HP + {0})", MenuControl.Instance.heroMenu.heroClass.levelHPGained);

        otherImprovementsText.text = "";

        if (MenuControl.Instance.heroMenu.heroClass.levelManaGained > 0)
            otherImprovementsText.text += "+" + MenuControl.Instance.heroMenu.heroClass.levelManaGained + " " + MenuControl.Instance.GetLocalizedString("Mana") + "\n";

        if (MenuControl.Instance.heroMenu.ActionsGainedAtLevel(MenuControl.Instance.heroMenu.currentLevel + 1) > 0)
            otherImprovementsText.text += "+" + MenuControl.Instance.heroMenu.ActionsGainedAtLevel(MenuControl.Instance.heroMenu.currentLevel + 1) + " " + MenuControl.Instance.GetLocalizedString("Action per Turn") + "\n";

        if (MenuControl.Instance.heroMenu.DrawsGainedAtLevel(MenuControl.Instance.heroMenu.currentLevel + 1) > 0)
            otherImprovementsText.text += "+" + MenuControl.Instance.heroMenu.DrawsGainedAtLevel(MenuControl.Instance.heroMenu.currentLevel + 1) + " " + MenuControl.Instance.GetLocalizedString("Card Drawn per Turn") + "\n";

        List<Effect> effects = MenuControl.Instance.heroMenu.GetEffectsForLevel(MenuControl.Instance.heroMenu.currentLevel + 1);

        if (effects.Count > 0)
        {
            foreach (Effect effect in effects)
                otherImprovementsText.text += "+" + MenuControl.Instance.GetLocalizedString("Effect") + ": " + effect.GetCardName() + "\n";
        }

        List<Card> cardsAtLevel = MenuControl.Instance.heroMenu.GetCardsForLevel(MenuControl.Instance.heroMenu.currentLevel + 1);

        if (cardsAtLevel.Count > 0)
        {
            foreach (Card c in cardsAtLevel)
                otherImprovementsText.text += "+" + MenuControl.Instance.GetLocalizedString("Card") + ": " + c.GetCardName() + "\n";
        }

        List<Skill> skillsAtLevel = MenuControl.Instance.heroMenu.GetSkillsForLevel(MenuControl.Instance.heroMenu.currentLevel + 1);

        if (skillsAtLevel.Count > 0)
        {
            foreach (Skill s in skillsAtLevel)
                otherImprovementsText.text += "+" + MenuControl.Instance.GetLocalizedString("Skill") + ": " + s.GetCardName() + "\n";
        }

        // Race bonuses get a plus sign only when positive, since negative values already print
        // their minus sign; zero is skipped.
        if (MenuControl.Instance.heroMenu.heroRace.bonusHP != 0)
            otherImprovementsText.text += (MenuControl.Instance.heroMenu.heroRace.bonusHP > 0 ? "+" : "") + MenuControl.Instance.heroMenu.heroRace.bonusHP + " HP (" + MenuControl.Instance.heroMenu.heroRace.GetName() + ")\n";
        if (MenuControl.Instance.heroMenu.heroRace.bonusMana != 0)
            otherImprovementsText.text += (MenuControl.Instance.heroMenu.heroRace.bonusMana > 0 ? "+" : "") + MenuControl.Instance.heroMenu.heroRace.bonusMana + " " + MenuControl.Instance.GetLocalizedString("Mana") + " (" + MenuControl.Instance.heroMenu.heroRace.GetName() + ")\n";

        cards.Clear();
        // At most one class card and one path card are offered, each drawn at random from what
        // FilterCardsOfLevel returns for areasVisited. An empty result leaves that slot out.
        List<Card> classCards = MenuControl.Instance.heroMenu.FilterCardsOfLevel(MenuControl.Instance.heroMenu.heroClass.classCards, MenuControl.Instance.areaMenu.areasVisited);
        if (classCards.Count > 0)
            cards.Add(classCards[Random.Range(0, classCards.Count)]);
        List<Card> pathCards = MenuControl.Instance.heroMenu.FilterCardsOfLevel(MenuControl.Instance.heroMenu.heroPath.pathCards, MenuControl.Instance.areaMenu.areasVisited);
        if (pathCards.Count > 0)
            cards.Add(pathCards[Random.Range(0, pathCards.Count)]);

        // Integer Random.Range excludes its upper bound, so rng runs 1 to 100. 1 to 40 gives the
        // first extra card, 41 to 80 the second, and 81 to 100 a random one from index 2 onward.
        int rng = Random.Range(1, 100 + 1);

        if (rng <= 40)
            cards.Add(extraLevelUpCards[0]);
        else if (rng <= 80)
            cards.Add(extraLevelUpCards[1]);
        else
            cards.Add(extraLevelUpCards[Random.Range(2, extraLevelUpCards.Count)]);

        // Called last because it builds the VisibleCards from the cards list just filled.
        ShowMenu();
    }

    public override void SelectVisibleCard(VisibleCard card)
    {
        base.SelectVisibleCard(card);
        string info = "<b>" + card.card.GetCardName() + "</b>\n";
        info += card.card.GetDescription();

        MenuControl.Instance.infoMenu.ShowInfo(info);
        MenuControl.Instance.PlaySound("LiftCard");
    }
    public override void DeSelectVisibleCard(VisibleCard card)
    {
        base.DeSelectVisibleCard(card);

        MenuControl.Instance.infoMenu.HideMenu();
        MenuControl.Instance.PlaySound("DropCard");
    }

    public override void ClickVisibleCard(VisibleCard card)
    {
        // If the same Card appears twice in cards, IndexOf returns the first, so that copy is the
        // one highlighted.
        selectedCardIndex = cards.IndexOf(card.card);

        for (int i = 0; i < visibleCards.Count; i++)
        {
            VisibleCard vc = visibleCards[i];
            if (i == selectedCardIndex)
                vc.ShowHighlight();
            else
                vc.StopHighlight();
        }

        confirmButton.interactable = true;
    }

    public void ConfirmCard()
    {
        // Reached only after ClickVisibleCard has set selectedCardIndex and enabled the confirm
        // button.
        Card cpItem = cards[selectedCardIndex];

        if (extraLevelUpCards.Contains(cpItem))
            cpItem.GetComponent<Ability>().PerformAbility();
        else
            MenuControl.Instance.heroMenu.AddCardToDeck(cpItem);

        MenuControl.Instance.heroMenu.LevelUp();

        // Path modifiers are checked after LevelUp, so they are compared with the level the hero
        // now holds. The first match opens the path-change menu, and the adventure menu is still
        // shown afterwards.
        List<Effect> changeEntries = MenuControl.Instance.battleMenu.player.GetEffectsOfType<EffectPathModifier>();

        foreach (EffectPathModifier changeEntry in changeEntries)
        {
            if (changeEntry.levelsToChange.Contains(MenuControl.Instance.heroMenu.currentLevel))
            {
                MenuControl.Instance.changePathMenu.ShowMenu();
                break;
            }
        }

        HideMenu();
        MenuControl.Instance.adventureMenu.ShowMenu();
        MenuControl.Instance.PlaySound("ButtonClick");
    }
}
