/*
 * Builds the template objects the menus clone at run time and stores each one in the matching
 * prefab field of the battle, fused-card, hero, deck-list and single-effects menus. Every template
 * is created under the given root, which the caller keeps inactive, so none of them shows or runs
 * on its own. Child objects get fixed names such as Label, Selected and Highlight, and
 * ScreenPrinter looks them up by those names when it prints the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public static class PrefabBuilder
{
    /// <summary>
    /// Requires mc and all its menus to be built already. The two indicators are appended to the
    /// VFX lists rather than replacing what they hold.
    /// </summary>
    public static void Build(Transform root, MenuControl mc)
    {
        BattleMenu battle = mc.battleMenu;
        battle.visibleCardPrefab = VisibleCard(root);
        battle.visibleEffectPrefab = VisibleEffect(root);
        battle.enemyCardPrefab = EnemyCard(root);
        battle.cardHistoryPrefab = CardHistory(root);
        battle.damageVFXPrefabs.Add(Indicator("DamageIndicator", root));
        battle.otherVFXPrefabs.Add(Indicator("HealIndicator", root));

        FusedCard fused = Ui.Add<FusedCard>("FusedCard", root);
        fused.uniqueID = "FusedCard";
        mc.fusedCardsMenu.fusedCardPrefab = fused;
        mc.heroMenu.buttonPrefab = HeroButton(root);
        mc.deckListMenu.visibleEnhancerPrefab = VisibleEnhancer(root);
        // Both menus share one enhancer template object.
        mc.singleEffectsMenu.visibleEnhancerPrefab = mc.deckListMenu.visibleEnhancerPrefab;
    }

    static VisibleCard VisibleCard(Transform root)
    {
        GameObject go = Ui.Obj("VisibleCard", root);
        Image bg = go.AddComponent<Image>();
        // A CanvasGroup at alpha 1 counts as shown for ScreenPrinter; fading it to 0 hides the
        // card from the printed screen.
        go.AddComponent<CanvasGroup>().alpha = 1f;
        VisibleCard card = go.AddComponent<VisibleCard>();
        card.cardBGImage = bg;
        card.cardImage = Ui.Image("CardImage", go.transform);
        card.nameText = Ui.Text("NameText", go.transform);
        card.manaCostText = Ui.Text("ManaCostText", go.transform);
        card.actionCostText = Ui.Text("ActionCostText", go.transform);
        card.descriptionText = Ui.Text("DescriptionText", go.transform);
        card.highlight = Ui.Image("Highlight", go.transform).gameObject;
        // Highlight starts off, and ScreenPrinter adds [highlighted] only while it is active.
        card.highlight.SetActive(false);
        return card;
    }

    static VisibleEffect VisibleEffect(Transform root)
    {
        VisibleEffect effect = Ui.Add<VisibleEffect>("VisibleEffect", root);
        effect.effectImage = Ui.Image("EffectImage", effect.transform);
        effect.nameText = Ui.Text("NameText", effect.transform);
        effect.chargesText = Ui.Text("ChargesText", effect.transform);
        return effect;
    }

    /// <summary>
    /// The enemy card template is typed as its Image, with VisibleEnemyCard beside it. Its CardBack
    /// child decides whether the printed line hides the card's name.
    /// </summary>
    static Image EnemyCard(Transform root)
    {
        Image image = Ui.Image("EnemyCard", root);
        VisibleEnemyCard card = image.gameObject.AddComponent<VisibleEnemyCard>();
        card.cardBack = Ui.Image("CardBack", image.transform).gameObject;
        card.nameText = Ui.Text("NameText", image.transform);
        return image;
    }

    static CardHistory CardHistory(Transform root)
    {
        GameObject go = Ui.Obj("CardHistory", root);
        Image bg = go.AddComponent<Image>();
        CardHistory history = go.AddComponent<CardHistory>();
        history.cardBGImage = bg;
        history.cardImage = Ui.Image("CardImage", go.transform);
        history.playerPlayedIndicator = Ui.Image("PlayerPlayedIndicator", go.transform).gameObject;
        history.playerDiscardedIndicator = Ui.Image("PlayerDiscardedIndicator", go.transform).gameObject;
        history.enemyPlayedIndicator = Ui.Image("EnemyPlayedIndicator", go.transform).gameObject;
        history.enemyDiscardedIndicator = Ui.Image("EnemyDiscardedIndicator", go.transform).gameObject;
        return history;
    }

    static GameObject Indicator(string name, Transform root)
    {
        Text text = Ui.Text(name, root);
        text.gameObject.AddComponent<CanvasGroup>().alpha = 1f;
        return text.gameObject;
    }

    static GameObject HeroButton(Transform root)
    {
        Button button = Ui.Button("HeroButton", root, null);
        // Selected and Label are the child names ScreenPrinter.Label reads to print a hero
        // button's caption and selection.
        Ui.Image("Selected", button.transform).gameObject.SetActive(false);
        Ui.Text("Label", button.transform);
        return button.gameObject;
    }

    static VisibleEnhancer VisibleEnhancer(Transform root)
    {
        VisibleEnhancer enhancer = Ui.Add<VisibleEnhancer>("VisibleEnhancer", root);
        enhancer.effectImage = Ui.Image("EffectImage", enhancer.transform);
        enhancer.nameText = Ui.Text("NameText", enhancer.transform);
        enhancer.descriptionText = Ui.Text("DescriptionText", enhancer.transform);
        return enhancer;
    }
}
