/*
 * Central hub that every menu reaches through Instance. It holds references to all menus and the
 * data control, and on Start it loads saved data before showing the main menu. It also provides
 * shared helpers for input blocking, sound and ambience playback, localization with fallbacks,
 * card type and color lookup, and leaderboard reporting.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can use it from their own Start onward; if several
    /// MenuControls wake, the last one is kept.
    /// </summary>
    public static MenuControl Instance;

    public MainMenu mainMenu;
    public IntroMenu introMenu;
    public HeroMenu heroMenu;
    public AreaMenu areaMenu;
    public AdventureMenu adventureMenu;
    public BattleMenu battleMenu;
    public VictoryMenu victoryMenu;
    public DefeatMenu defeatMenu;
    public LevelUpMenu levelUpMenu;
    public ChangePathMenu changePathMenu;
    public ShopMenu shopMenu;
    public ChoiceMenu choiceMenu;
    public SingleChoiceMenu singleChoiceMenu;
    public SingleEffectsMenu singleEffectsMenu;
    public FusedCardsMenu fusedCardsMenu;
    public DeckListMenu deckListMenu;
    public BlackBorderCardsMenu blackBorderCardsMenu;
    public QuestMenu questMenu;
    public AftermathMenu aftermathMenu;
    public ProgressMenu progressMenu;
    public AchievementsMenu achievementsMenu;
    public SettingsMenu settingsMenu;
    public InfoMenu infoMenu;
    public NotificationMenu notificationMenu;
    public DataControl dataControl;

    public List<Card> specialBorderCards = new List<Card>();

    public GameObject inputBlocker;
    public AudioSource soundSource;
    public AudioSource ambienceSource;
    public List<AudioClip> soundClips = new List<AudioClip>();

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Loading comes before any menu is shown.
        dataControl.LoadData();
        ShowMainMenu();
    }

    public void ShowMainMenu()
    {
        HideSubMenus();
        AllowInput();
        mainMenu.ShowMenu();
    }

    public void HideSubMenus()
    {
        // GetComponentsInChildren skips inactive objects by default, so this only touches menus
        // that are currently shown; the main menu is left as it is.
        foreach (BasicMenu menu in GetComponentsInChildren<BasicMenu>())
        {
            if (menu != mainMenu)
            {
                menu.HideMenu();
            }
        }
    }

    public void BlockInput()
    {
        inputBlocker.SetActive(true);
    }

    public void AllowInput()
    {
        inputBlocker.SetActive(false);
    }

    /// <summary>
    /// Linear search by clip name: the first match plays, and an unknown name plays nothing.
    /// </summary>
    public void PlaySound(string soundName, float delay = 0)
    {
        foreach (AudioClip clip in soundClips)
        {
            if (clip.name == soundName)
            {
                PlayClip(clip, delay);
                return;
            }
        }
    }

    public void PlayClip(AudioClip clip, float delay = 0, float volume = 1)
    {
        if (clip == null)
        {
            return;
        }

        if (delay > 0)
        {
            // LeanTween plays the clip after delay seconds; PlayOneShot lets overlapping sounds
            // share one source.
            LeanTween.delayedCall(delay, () => soundSource.PlayOneShot(clip, volume));
        }
        else
        {
            soundSource.PlayOneShot(clip, volume);
        }
    }

    public void SwapAmbience(AudioClip clip)
    {
        ambienceSource.clip = clip;
        ambienceSource.Play();
    }

    /// <summary>
    /// Tries the translation first, then the fallback, then the key itself; an empty translation
    /// counts as missing.
    /// </summary>
    public string GetLocalizedString(string key, string fallback = null)
    {
        string translation = I2.Loc.LocalizationManager.GetTranslation(key);
        if (!string.IsNullOrEmpty(translation))
        {
            return translation;
        }
        if (fallback != null)
        {
            return fallback;
        }
        return key;
    }

    public string GetCardTypeStringForTags(List<CardTag> tags)
    {
        // Array order sets priority, so a card tagged both Attack and Spell reads as Attack; with
        // no type tag the result is an empty string.
        CardTag[] typeTags = { CardTag.Attack, CardTag.Block, CardTag.Spell, CardTag.Mana, CardTag.Minion, CardTag.Equipment, CardTag.Artifact, CardTag.Potion, CardTag.Action, CardTag.Curse, CardTag.Quest };
        foreach (CardTag tag in typeTags)
        {
            if (tags.Contains(tag))
            {
                return GetLocalizedString(tag.ToString());
            }
        }
        return "";
    }

    public Color GetColorForTags(List<CardTag> tags)
    {
        // Checked in order, so a card tagged both Red and Blue is red; with no color tag it is
        // white.
        if (tags.Contains(CardTag.Red))
        {
            return new Color(0.8f, 0.2f, 0.2f, 1f);
        }
        if (tags.Contains(CardTag.Green))
        {
            return new Color(0.2f, 0.7f, 0.3f, 1f);
        }
        if (tags.Contains(CardTag.Blue))
        {
            return new Color(0.2f, 0.4f, 0.8f, 1f);
        }
        if (tags.Contains(CardTag.Black))
        {
            return new Color(0.15f, 0.15f, 0.15f, 1f);
        }
        if (tags.Contains(CardTag.Grey))
        {
            return Color.gray;
        }
        return Color.white;
    }

    public void LogEvent(string eventName)
    {
        Debug.Log("Event: " + eventName);
    }

    public void ReportLeaderboardScores()
    {
        // Submits the bests stored in ProgressMenu; the success callbacks ignore their results.
        Social.ReportScore(progressMenu.highestGoldRemaining, "HighestGoldRemaining", (bool success) => { });
        Social.ReportScore(progressMenu.highestDamageDealt, "HighestDamageDealt", (bool success) => { });
        Social.ReportScore(progressMenu.leastTurnsUsed, "LeastTurnsUsed", (bool success) => { });
    }
}
