/*
 * Builds a small in-memory battle for rule tests: a disabled MenuControl set as the singleton with
 * the menus the card code reads, a battle menu with an end turn button and a shaking camera, one
 * text prefab used for both VFX lists, and two Players. Tests then make card and effect templates
 * under the inactive root, and InHand or Play moves copies of them into play for a chosen owner.
 */
using UnityEngine;
using UnityEngine.UI;

// The least battle scene the card model reaches: MenuControl with its battle, settings, progress and
// hero menus; the two Players under the battle menu; templates under an inactive root (no lifecycle).
public class BattleFixture
{
    public readonly BattleMenu battle;
    public readonly Player hero, enemy;
    readonly Transform templates;

    public BattleFixture()
    {
        Engine.Reset();
        templates = new GameObject("Templates").transform;
        templates.gameObject.SetActive(false);
        GameObject root = new GameObject("MenuControl");
        MenuControl menu = MenuControl.Instance = root.AddComponent<MenuControl>();
        menu.enabled = false; // its Start loads the save and shows the main menu
        menu.soundSource = root.AddComponent<AudioSource>();
        menu.settingsMenu = Child<SettingsMenu>(root.transform);
        menu.progressMenu = Child<ProgressMenu>(root.transform);
        menu.heroMenu = Child<HeroMenu>(root.transform);
        battle = menu.battleMenu = Child<BattleMenu>(root.transform);
        // The button is made non-interactable before the lookup, and GetComponentInChildren then
        // finds it as the only Button under the battle menu at this point.
        Child<Button>(battle.transform).interactable = false;
        battle.endTurnButton = battle.GetComponentInChildren<Button>();
        battle.gameCamera = Child<Camera>(battle.transform);
        battle.gameCamera.gameObject.AddComponent<CameraShake>();
        battle.playerEffectsPanel = new GameObject("PlayerEffectsPanel").transform;
        battle.enemyEffectsPanel = new GameObject("EnemyEffectsPanel").transform;
        // One Text with a CanvasGroup serves as the only damage VFX prefab and the only other VFX
        // prefab, and it lives under the inactive templates.
        GameObject indicator = Child<Text>(templates).gameObject;
        indicator.AddComponent<CanvasGroup>();
        battle.damageVFXPrefabs.Add(indicator);
        battle.otherVFXPrefabs.Add(indicator);
        hero = battle.player = NewPlayer();
        enemy = battle.enemyPlayer = NewPlayer();
    }

    /// <summary>
    /// Creates a GameObject named after the component type, parents it and returns the added
    /// component; names repeat, so siblings cannot be told apart by name.
    /// </summary>
    static T Child<T>(Transform parent) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    Player NewPlayer()
    {
        Player p = Child<Player>(battle.transform);
        p.maxHP = p.currentHP = 20;
        p.initialMana = p.currentMana = 10;
        p.currentActions = 3;
        return p;
    }

    /// <summary>
    /// mana and actions set the initial costs, and every template gets the single name "X".
    /// </summary>
    public Card CardTemplate(int mana = 0, int actions = 0, params CardTag[] tags)
    {
        Card card = Child<Card>(templates);
        card.cardNames.Add("X");
        card.tags.AddRange(tags);
        card.initialManaCost = mana;
        card.initialActionCost = actions;
        return card;
    }

    public T EffectTemplate<T>() where T : Effect
    {
        T effect = Child<T>(templates);
        effect.cardNames.Add("E");
        return effect;
    }

    /// <summary>
    /// Copies the template for the owner and then draws the copy, so it reaches the hand the same
    /// way a drawn card does; Play then plays that copy from the hand.
    /// </summary>
    public static Card InHand(Card template, Player owner)
    {
        Card card = template.CopyThisCard(owner);
        card.DrawThisCard();
        return card;
    }

    public static Card Play(Card template, Player owner)
    {
        Card card = InHand(template, owner);
        card.PlayThisCard();
        return card;
    }
}
