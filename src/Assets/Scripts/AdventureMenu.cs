/*
 * Runs one area's sequence of adventure cards: it builds the item list for the current area, shows
 * it on a fixed set of buttons, and lets the player select, confirm or skip an item or use an
 * out-of-battle skill. ShowMenu chooses between offering a level-up, moving into the fourth and
 * final area, ending the run and recording progress, sending the player to area selection, or just
 * redrawing. GenerateItemsForArea seeds the random generator, fills adventureItems from
 * allAdventureItems and the current area's enemies, records initialItemsCount and saves.
 * RenderButtons redraws everything from adventureItems, selectedIndex and the player and hero
 * state, and selection, removal and skill use all redraw through it. Three shop card lists follow
 * the first three item slots and are shifted in RemoveItem when an earlier slot disappears.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class AdventureMenu : BasicMenu
{
    /// <summary>
    /// Template pool searched by type in the Get* lookups; each lookup returns the first match, so
    /// the same instance can fill several slots.
    /// </summary>
    public List<AdventureItem> allAdventureItems = new List<AdventureItem>();
    /// <summary>
    /// Items still to resolve in the current area, in play order; entry i is shown on buttons[i]
    /// and removed when resolved or skipped.
    /// </summary>
    public List<AdventureItem> adventureItems = new List<AdventureItem>();
    /// <summary>
    /// -1 means nothing is selected; RenderButtons enlarges and raises the button at this index.
    /// </summary>
    public int selectedIndex = -1;
    /// <summary>
    /// Always placed second in the final area's three-item list.
    /// </summary>
    public AdventureItemEncounter finalBossEncounter;
    /// <summary>
    /// Children read by RenderButtons: 0 name text, 1 selection marker, 2 shown only for a selected
    /// skippable item, 3 icon, 4 short description.
    /// </summary>
    public List<Button> buttons = new List<Button>();
    public Button skill1Button;
    public Button skill2Button;
    /// <summary>
    /// Non-battle skill picked in PlayerPressedSkill, held until it is played or cancelled; null
    /// when none is pending.
    /// </summary>
    public Skill selectedSkill = null;
    public GameObject useSkillPanel;
    /// <summary>
    /// Card lists for item slots 0, 1 and 2; GenerateItemsForArea clears them and RemoveItem shifts
    /// them left so each list stays beside its slot's item.
    /// </summary>
    public List<Card> shopCards0 = new List<Card>();
    public List<Card> shopCards1 = new List<Card>();
    public List<Card> shopCards2 = new List<Card>();

    public List<string> randomEventNames = new List<string>();

    public Sprite randomEventSprite;

    public Text goldText;
    public Image areaImage;
    public Text areaNameText;
    public Text manaText;
    public Text actionsText;
    public Text drawsText;
    public Text hPText;
    public Slider hPSlider;
    public Text xPText;
    public Slider xPSlider;
    public Text levelText;

    public Image selectedSkillImage;
    public Text selectedSkillNameText;
    public Text itemsRemainingText;

    /// <summary>
    /// Item count straight after generation, used as the denominator of the remaining/initial
    /// counters.
    /// </summary>
    public int initialItemsCount = 0;

    public override void ShowMenu()
    {
        base.ShowMenu();

        // Clearing any pending skill and selection makes a reopened menu start with no highlighted
        // card and no skill panel.
        useSkillPanel.SetActive(false);

        selectedSkill = null;
        selectedIndex = -1;

        // A level-up is offered first, except when the fourth area has just been completed; in
        // that case the run ends below without offering it.
        if (MenuControl.Instance.heroMenu.CanLevelUp() &&
            (MenuControl.Instance.areaMenu.currentAreaComplete == false ||
            MenuControl.Instance.areaMenu.areasVisited != 4))
        {
            MenuControl.Instance.levelUpMenu.ShowLevelUp();
        }
        else
        {
            // A completed area leads one of three ways: after area 3 the final area starts here,
            // after area 4 the run ends, and otherwise the player picks the next area.
            if (MenuControl.Instance.areaMenu.currentAreaComplete == true)
            {
                if (MenuControl.Instance.areaMenu.areasVisited == 3)
                {
                    // The completion flag is reset before generating so the next ShowMenu redraws
                    // the new list instead of coming back into this branch.
                    MenuControl.Instance.areaMenu.currentAreaComplete = false;
                    MenuControl.Instance.areaMenu.areasVisited = 4;
                    GenerateItemsForArea();
                    RenderButtons();

                    // The final area skips area selection, so its items are generated and the
                    // quest menu is opened directly from here.
                    MenuControl.Instance.questMenu.RandomisedMapIcons("");
                    MenuControl.Instance.questMenu.ShowMenu();

                }
                else if (MenuControl.Instance.areaMenu.areasVisited == 4)
                {
                    //Game complete
                    if (MenuControl.Instance.heroMenu.gold > MenuControl.Instance.progressMenu.highestGoldRemaining)
                    {
                        // Each record only replaces the stored value when this run beats it.
                        MenuControl.Instance.progressMenu.highestGoldRemaining = MenuControl.Instance.heroMenu.gold;
                    }
                    if (MenuControl.Instance.heroMenu.damageDealt > MenuControl.Instance.progressMenu.highestDamageDealt)
                    {
                        MenuControl.Instance.progressMenu.highestDamageDealt = MenuControl.Instance.heroMenu.damageDealt;
                    }
                    if (MenuControl.Instance.heroMenu.difficultyModifier > MenuControl.Instance.progressMenu.highestDifficultyModifier)
                    {
                        MenuControl.Instance.progressMenu.highestDifficultyModifier = MenuControl.Instance.heroMenu.difficultyModifier;
                    }
                    // A stored leastTurnsUsed of 0 counts as no record yet, so the first
                    // completion always sets it; after that only a lower count replaces it.
                    if (MenuControl.Instance.progressMenu.leastTurnsUsed == 0 || MenuControl.Instance.heroMenu.turnsUsed < MenuControl.Instance.progressMenu.leastTurnsUsed)
                    {
                        MenuControl.Instance.progressMenu.leastTurnsUsed = MenuControl.Instance.heroMenu.turnsUsed;
                    }
                    // Dropdown value 1 selects the daily-challenge streak bookkeeping.
                    if (MenuControl.Instance.heroMenu.gameModeDropdown.value == 1)
                    {
                        // The list holds day-of-year numbers of consecutive daily completions, and
                        // its last entry is compared with today. If the last entry is 120:
                        // completing on day 121 appends 121, completing again on day 120 changes
                        // nothing, and completing on day 125 resets the list to [125]. AddDays(-1)
                        // makes January 1 match December 31's number, so a streak continues into a
                        // new year.
                        int lastDailyCompletionDate = 0;
                        if (MenuControl.Instance.progressMenu.dailyChallengeCompletions.Count > 0)
                        {
                            lastDailyCompletionDate = MenuControl.Instance.progressMenu.dailyChallengeCompletions[MenuControl.Instance.progressMenu.dailyChallengeCompletions.Count - 1];
                        }
                        if (DateTime.Now.AddDays(-1).DayOfYear == lastDailyCompletionDate)
                        {
                            MenuControl.Instance.progressMenu.dailyChallengeCompletions.Add(DateTime.Now.DayOfYear);
                        }
                        else
                        {
                            if (DateTime.Now.DayOfYear != lastDailyCompletionDate)
                            {
                                MenuControl.Instance.progressMenu.dailyChallengeCompletions.Clear();
                                MenuControl.Instance.progressMenu.dailyChallengeCompletions.Add(DateTime.Now.DayOfYear);
                            }
                        }
                    }

                    // Counters are indexed by the hero's class, race and path positions in
                    // heroMenu's lists, so those arrays must share their order and length.
                    MenuControl.Instance.progressMenu.classCompletions[MenuControl.Instance.heroMenu.heroClasses.IndexOf(MenuControl.Instance.heroMenu.heroClass)]++;
                    MenuControl.Instance.progressMenu.raceCompletions[MenuControl.Instance.heroMenu.heroRaces.IndexOf(MenuControl.Instance.heroMenu.heroRace)]++;
                    MenuControl.Instance.progressMenu.pathCompletions[MenuControl.Instance.heroMenu.heroPaths.IndexOf(MenuControl.Instance.heroMenu.heroPath)]++;

                    // The hero is marked not alive before achievements are checked and data is
                    // saved, so the save records the run as finished.
                    MenuControl.Instance.heroMenu.isAlive = false;
                    MenuControl.Instance.achievementsMenu.CheckAchievements();

                    MenuControl.Instance.dataControl.SaveData();
                    HideMenu();
                    MenuControl.Instance.aftermathMenu.ShowMenu();

                    MenuControl.Instance.ReportLeaderboardScores();
                    // The event name is "Complete", then the class name, then the difficulty with
                    // two decimals; a modifier of 1.5 adds "1.50".
                    MenuControl.Instance.LogEvent("Complete" + MenuControl.Instance.heroMenu.heroClass.GetName() + MenuControl.Instance.heroMenu.difficultyModifier.ToString("F2"));
                }
                else
                {
                    MenuControl.Instance.areaMenu.ShowAreaSelection();
                }
            }
            else
            {
                // The area is still in progress, so only a redraw and the area's ambience are
                // needed.
                RenderButtons();
                MenuControl.Instance.SwapAmbience(MenuControl.Instance.areaMenu.currentArea.ambientClip);
            }
        }
    }

    public void GenerateItemsForArea()
    {
        // SetSeed runs before any UnityEngine.Random draw below, so every pick in this method
        // follows whatever state it sets.
        MenuControl.Instance.heroMenu.SetSeed();
        shopCards0.Clear();
        shopCards1.Clear();
        shopCards2.Clear();
        adventureItems.Clear();
        // Base level for the regular fights: 1, 4 and 7 for areas 1 to 3. The scheduled fights
        // below use levels base through base+3.
        int encounterLevel = 1;
        if (MenuControl.Instance.areaMenu.areasVisited == 1)
        {
            encounterLevel = 1;
            // Each event is drawn on its own, so the same event can appear more than once.
            // Random.Range with int arguments excludes the upper bound, so any index in the list
            // can be drawn.
            adventureItems.Add(GetRandomEvents()[UnityEngine.Random.Range(0, GetRandomEvents().Count)]);
            adventureItems.Add(GetRandomEvents()[UnityEngine.Random.Range(0, GetRandomEvents().Count)]);
            adventureItems.Add(GetRandomEvents()[UnityEngine.Random.Range(0, GetRandomEvents().Count)]);
            adventureItems.Add(GetRandomEvents()[UnityEngine.Random.Range(0, GetRandomEvents().Count)]);
            // These lookups return the single shared instance from allAdventureItems; area 1's two
            // treasure entries are the same object.
            adventureItems.Add(GetShop());
            adventureItems.Add(GetShrine());
            adventureItems.Add(GetTreasure());
            adventureItems.Add(GetTreasure());

            adventureItems.Add(GetBlacksmith());
            adventureItems.Add(GetMonastery());
            adventureItems.Add(GetCardFusion());
        }
        else if (MenuControl.Instance.areaMenu.areasVisited == 2)
        {
            // Area 2 has ten non-fight items, one treasure fewer than area 1.
            encounterLevel = 4;
            adventureItems.Add(GetRandomEvents()[UnityEngine.Random.Range(0, GetRandomEvents().Count)]);
            adventureItems.Add(GetRandomEvents()[UnityEngine.Random.Range(0, GetRandomEvents().Count)]);
            adventureItems.Add(GetRandomEvents()[UnityEngine.Random.Range(0, GetRandomEvents().Count)]);
            adventureItems.Add(GetRandomEvents()[UnityEngine.Random.Range(0, GetRandomEvents().Count)]);
            adventureItems.Add(GetShop());
            adventureItems.Add(GetShrine());
            adventureItems.Add(GetTreasure());

            adventureItems.Add(GetBlacksmith());
            adventureItems.Add(GetMonastery());
            adventureItems.Add(GetCardFusion());
        }
        else if (MenuControl.Instance.areaMenu.areasVisited == 3)
        {
            encounterLevel = 7;
            adventureItems.Add(GetRandomEvents()[UnityEngine.Random.Range(0, GetRandomEvents().Count)]);
            adventureItems.Add(GetRandomEvents()[UnityEngine.Random.Range(0, GetRandomEvents().Count)]);
            adventureItems.Add(GetRandomEvents()[UnityEngine.Random.Range(0, GetRandomEvents().Count)]);
            adventureItems.Add(GetRandomEvents()[UnityEngine.Random.Range(0, GetRandomEvents().Count)]);
            adventureItems.Add(GetShop());
            adventureItems.Add(GetShrine());
            adventureItems.Add(GetTreasure());

            adventureItems.Add(GetMonastery());
            adventureItems.Add(GetBlacksmith());
            adventureItems.Add(GetCardFusion());
        }
        else if (MenuControl.Instance.areaMenu.areasVisited == 4)
        {
            // The final area is three items in fixed order, never shuffled: a blacksmith or a
            // level-10 fight (50/50), the final boss, then a monastery or a level-10 fight.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                adventureItems.Add(GetBlacksmith());
            }
            else
            {
                adventureItems.Add(GetEncountersByLevel(10)[UnityEngine.Random.Range(0, GetEncountersByLevel(10).Count)]);
            }

            //The final boss.
            adventureItems.Add(finalBossEncounter);

            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                adventureItems.Add(GetMonastery());
            }
            else
            {
                adventureItems.Add(GetEncountersByLevel(10)[UnityEngine.Random.Range(0, GetEncountersByLevel(10).Count)]);
            }
        }
        // In areas 1 to 3 the non-fight items are shuffled first, and fights are then inserted
        // every second position so the two kinds alternate near the start.
        if (MenuControl.Instance.areaMenu.areasVisited != 4)
        {
            adventureItems.Shuffle();
            int encounterIndex = 0;
            // Inserts areasVisited fights at the base level: one in area 1, three in area 3.
            // encounterIndex advances by 2 and is capped at Count-1, so a fight is never appended
            // after the last item.
            for (int i = 0; i < MenuControl.Instance.areaMenu.areasVisited; i++)
            {
                adventureItems.Insert(encounterIndex, GetEncountersByLevel(encounterLevel)[UnityEngine.Random.Range(0, GetEncountersByLevel(encounterLevel).Count)]);
                encounterIndex = Mathf.Min(encounterIndex + 2, adventureItems.Count - 1);
            }

            if (MenuControl.Instance.battleMenu.battleTutorialFinished == false)
            {
                //Give an early fight in the tutorial.
                adventureItems.Insert(1, GetEncountersByLevel(encounterLevel)[UnityEngine.Random.Range(0, GetEncountersByLevel(encounterLevel).Count)]);
            }
            // Six more fights follow, two each at base+1, base+2 and base+3, with one more at base
            // level first. In area 1 without the tutorial fight, 11 items become fights at 0, 2,
            // 4, 6, 8, 10, 12 and 14, with 19 items in total.
            adventureItems.Insert(encounterIndex, GetEncountersByLevel(encounterLevel)[UnityEngine.Random.Range(0, GetEncountersByLevel(encounterLevel).Count)]);
            encounterIndex = Mathf.Min(encounterIndex + 2, adventureItems.Count - 1);

            adventureItems.Insert(encounterIndex, GetEncountersByLevel(encounterLevel + 1)[UnityEngine.Random.Range(0, GetEncountersByLevel(encounterLevel + 1).Count)]);
            encounterIndex = Mathf.Min(encounterIndex + 2, adventureItems.Count - 1);

            adventureItems.Insert(encounterIndex, GetEncountersByLevel(encounterLevel + 1)[UnityEngine.Random.Range(0, GetEncountersByLevel(encounterLevel + 1).Count)]);
            encounterIndex = Mathf.Min(encounterIndex + 2, adventureItems.Count - 1);

            adventureItems.Insert(encounterIndex, GetEncountersByLevel(encounterLevel + 2)[UnityEngine.Random.Range(0, GetEncountersByLevel(encounterLevel + 2).Count)]);
            encounterIndex = Mathf.Min(encounterIndex + 2, adventureItems.Count - 1);

            adventureItems.Insert(encounterIndex, GetEncountersByLevel(encounterLevel + 2)[UnityEngine.Random.Range(0, GetEncountersByLevel(encounterLevel + 2).Count)]);
            encounterIndex = Mathf.Min(encounterIndex + 2, adventureItems.Count - 1);

            adventureItems.Insert(encounterIndex, GetEncountersByLevel(encounterLevel + 3)[UnityEngine.Random.Range(0, GetEncountersByLevel(encounterLevel + 3).Count)]);
            encounterIndex = Mathf.Min(encounterIndex + 2, adventureItems.Count - 1);

            adventureItems.Insert(encounterIndex, GetEncountersByLevel(encounterLevel + 3)[UnityEngine.Random.Range(0, GetEncountersByLevel(encounterLevel + 3).Count)]);
            encounterIndex = Mathf.Min(encounterIndex + 2, adventureItems.Count - 1);
            // The boss goes in at the capped index and is not appended. In the area 1 example
            // encounterIndex is min(16, 18) = 16, so the boss sits at 16 of 20, with three
            // non-fight items after it.
            adventureItems.Insert(encounterIndex, MenuControl.Instance.areaMenu.currentArea.GetBoss());
        }

        // Recorded after every insertion so the counter starts full, for example 20/20.
        initialItemsCount = adventureItems.Count;

        MenuControl.Instance.dataControl.SaveData();
    }
    public void RenderGold()
    {
    	goldText.text = MenuControl.Instance.heroMenu.gold.ToString();
    }
    public void RenderButtons()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            Button button = buttons[i];
            // Only the first buttons.Count items can be shown; spare buttons are hidden.
            button.gameObject.SetActive(adventureItems.Count > i);
            // activeInHierarchy is also false when a parent is inactive; the texts are then left
            // as they were, but the handlers below are still assigned.
            if (button.gameObject.activeInHierarchy)
            {
                button.transform.GetChild(0).GetComponent<Text>().text = adventureItems[i].GetName();
                button.transform.GetChild(1).gameObject.SetActive(i == selectedIndex);
                button.transform.GetChild(2).gameObject.SetActive(i == selectedIndex && adventureItems[i].isSkippable);
                button.transform.GetChild(3).GetComponent<Image>().sprite = adventureItems[i].GetSprite();
                button.transform.GetChild(4).GetComponent<Text>().text = adventureItems[i].GetShortDescription();
            }

            if (adventureItems.Count > i)
            {
                // The item is copied into a local because each closure below needs its own item;
                // capturing the shared loop variable i would give every closure the value i ends
                // with.
                AdventureItem adv = adventureItems[i];

                // Pressing and holding a card shows its name and long description; releasing hides
                // them.
                button.GetComponent<ActionButton>().actionOnDown = () =>
                {
                    string description = "<b>" + adv.GetName() + "</b>\n";
                    description += adv.GetLongDescription();
                    MenuControl.Instance.infoMenu.ShowInfo(description, 0);
                    MenuControl.Instance.PlaySound("LiftCard");
                };
                button.GetComponent<ActionButton>().actionOnUp = () =>
                {
                    MenuControl.Instance.infoMenu.HideMenu();
                    MenuControl.Instance.PlaySound("DropCard");
                };
            }
        }

        // Both skill slots are emptied first so a slot with no skill shows no stale icon.
        // Non-battle skills fill slot 1 and then slot 2 in allOwnedSkills order, and any further
        // ones are not shown.
        int skillNumber = 0;

        skill1Button.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = null;
        skill1Button.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);

        skill2Button.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = null;
        skill2Button.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);

        skill1Button.transform.GetChild(2).gameObject.SetActive(false);
        skill2Button.transform.GetChild(2).gameObject.SetActive(false);

        foreach (Skill s in MenuControl.Instance.battleMenu.player.allOwnedSkills)
        {
            if (s.isBattleSkill == false)
            {
                if (skillNumber == 0)
                {
                    // Current Skill 1

                    skill1Button.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = s.sprite;
                    skill1Button.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
                    // A cooldown of 0 means ready: white tint and child 2 shown. Any other value
                    // greys the slot.
                    skill1Button.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = s.currentCooldown == 0 ? Color.white : Color.gray;
                    skill1Button.transform.GetChild(0).GetComponent<Image>().color = s.currentCooldown == 0 ? Color.white : Color.gray;
                    skill1Button.transform.GetChild(2).gameObject.SetActive(s.currentCooldown == 0);
                }
                else if (skillNumber == 1)
                {
                    // Current Skill 2

                    skill2Button.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = s.sprite;
                    skill2Button.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
                    skill2Button.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = s.currentCooldown == 0 ? Color.white : Color.gray;
                    skill2Button.transform.GetChild(0).GetComponent<Image>().color = s.currentCooldown == 0 ? Color.white : Color.gray;
                    skill2Button.transform.GetChild(2).gameObject.SetActive(s.currentCooldown == 0);
                }
                skillNumber++;
            }
        }
        

        areaImage.sprite = MenuControl.Instance.areaMenu.currentArea.sprite;
        areaNameText.text = MenuControl.Instance.areaMenu.currentArea.GetName();

        // The handler reads adventureItems.Count when pressed, so the popup shows the remaining
        // count at that moment, not the count at render time.
        areaImage.GetComponent<ActionButton>().actionOnDown = () =>
        {
            string description = "<b>" + MenuControl.Instance.areaMenu.currentArea.GetName() + "</b>\n" + MenuControl.Instance.areaMenu.currentArea.GetDescription();
            description += "\n" + MenuControl.Instance.GetLocalizedString("Event cards remaining") + ": " + adventureItems.Count.ToString() + "/" + initialItemsCount.ToString();
            MenuControl.Instance.infoMenu.ShowInfo(description, 0);
        };
        areaImage.GetComponent<ActionButton>().actionOnUp = () =>
        {
            MenuControl.Instance.infoMenu.HideMenu();
        };

        Player player = MenuControl.Instance.battleMenu.player;
        hPSlider.value = (float)player.currentHP / (float)player.maxHP;
        hPText.text = player.currentHP.ToString() + " / " + player.maxHP.ToString();
        // The bar shows progress within the current level. At level 10 only the text is cleared;
        // the slider is still set.
        xPSlider.value = (float)MenuControl.Instance.heroMenu.currentXPForLevel() / (float)MenuControl.Instance.heroMenu.xPForNextLevel();
        xPText.text = MenuControl.Instance.heroMenu.currentXPForLevel() + " / " + MenuControl.Instance.heroMenu.xPForNextLevel();
        if (MenuControl.Instance.heroMenu.currentLevel == 10)
        {
            xPText.text = "";
        }
        levelText.text = "Lv. " + MenuControl.Instance.heroMenu.currentLevel.ToString();
        manaText.text = MenuControl.Instance.battleMenu.player.initialMana.ToString();
        actionsText.text = MenuControl.Instance.battleMenu.player.initialActions.ToString();
        drawsText.text = MenuControl.Instance.battleMenu.player.initialCardsDrawnPerTurn.ToString();


        for (int i = 0; i < buttons.Count; i++)
        {
            // The selected card is scaled to 110% and moved three siblings past the gold text's
            // parent; UI elements later among their siblings draw on top, so it sits over its
            // neighbours.
            buttons[i].transform.localScale = Vector3.one * (selectedIndex == i ? 1.1f : 1f);
            if (selectedIndex == i)
            {
                buttons[i].transform.SetSiblingIndex(goldText.transform.parent.GetSiblingIndex() + 3);
            }
        }

        RenderGold();

        // If generation has not set the baseline, it stays 0 and the current count is used
        // instead, so the counter reads n/n.
        if (initialItemsCount == 0)
        {
            initialItemsCount = adventureItems.Count;
        }
        itemsRemainingText.text = adventureItems.Count.ToString()+ "/" + initialItemsCount.ToString();
    }

    public void SelectItem(int index)
    {
        // Any index is stored as given; RenderButtons only marks it if a visible button has that
        // index.
        selectedIndex = index;
        RenderButtons();
        MenuControl.Instance.PlaySound("LiftCard");
    }

    public void PlayerSkippedItem()
    {
        // Only slots 0 to 2 get the skip animation; a selected index outside that range does
        // nothing here.
        for (int i = 0; i < 3; i++)
        {
            if (i == selectedIndex)
            {
                // The index is copied into a local for the nested callbacks. Input stays blocked
                // from the start of the 0.2 s fade-out until the 0.3 s fade-in completes.
                int finalIndex = i;
                MenuControl.Instance.BlockInput();
                LeanTween.alphaCanvas(buttons[i].GetComponent<CanvasGroup>(), 0f, 0.2f).setOnComplete(() =>
                {

                    LeanTween.alphaCanvas(buttons[finalIndex].GetComponent<CanvasGroup>(), 1f, 0.3f).setOnComplete(() =>
                    {
                        MenuControl.Instance.AllowInput();
                    });
                    // The skip runs once the button is invisible, so the fade-in reveals the
                    // button redrawn with whichever item now fills that slot.
                    SkipCurrentItem();
                });
            }
        }
    }

    public void SkipCurrentItem()
    {
        MenuControl.Instance.PlaySound("ButtonSkip");
        // SkipItem must run before RemoveItem because RemoveItem sets selectedIndex to -1, after
        // which GetCurrentAdventureItem returns null.
        GetCurrentAdventureItem().SkipItem(selectedIndex);
        RemoveItem();
    }

    public void RemoveItem()
    {
        // CleanUpItem receives the slot index while it still points at this item.
        adventureItems[selectedIndex].CleanUpItem(selectedIndex);

        // Shop lists follow the items as they shift left. Removing slot 1 moves slot 2's cards
        // into slot 1 and empties slot 2; removing slot 2 only empties slot 2.
        if (selectedIndex == 0)
        {
            shopCards0.Clear();
            shopCards0.AddRange(shopCards1);
            shopCards1.Clear();
            shopCards1.AddRange(shopCards2);
            shopCards2.Clear();
        }
        else if (selectedIndex == 1)
        {
            shopCards1.Clear();
            shopCards1.AddRange(shopCards2);
            shopCards2.Clear();
        }
        else if (selectedIndex == 2)
        {
            shopCards2.Clear();
        }

        // The item is removed and the selection reset before redrawing, so no stale highlight is
        // shown; the save runs last and captures the new list.
        adventureItems.RemoveAt(selectedIndex);
        selectedIndex = -1;
        RenderButtons();
        MenuControl.Instance.dataControl.SaveData();
    }

    public void ConfirmItem()
    {
        // Only PerformItem and the sounds run here; this method neither removes the item nor
        // redraws.
        AdventureItem item = adventureItems[selectedIndex];
        item.PerformItem(selectedIndex);

        MenuControl.Instance.PlayClip(item.audioClip, 0.3f);

        MenuControl.Instance.PlaySound("ButtonClick");
    }

    public void PlayerPressedSkill(int skillNumber)
    {
        selectedSkill = null;

        // Counts down once per non-battle skill, matching the slot order used in RenderButtons.
        // With skillNumber 1, the first non-battle skill takes the counter to 0 and the second is
        // selected.
        int skillCount = skillNumber;
        foreach (Skill s in MenuControl.Instance.battleMenu.player.allOwnedSkills)
        {
            if (s.isBattleSkill == false)
            {
                if (skillCount == 0)
                {
                    selectedSkill = s;

                    string description = "<b>" + selectedSkill.GetCardName() + "</b>\n";
                    description += selectedSkill.GetDescription();
                    MenuControl.Instance.infoMenu.ShowInfo(description, 0);
                }
                skillCount--;
            }
        }

        // If no skill matches the slot, nothing opens and no info is shown.
        if (selectedSkill)
        {
            useSkillPanel.SetActive(true);
            // Child 1 of the panel is the use button, enabled only when CanUseSkill allows it.
            useSkillPanel.transform.GetChild(1).GetComponent<Button>().interactable = selectedSkill.CanUseSkill();

            selectedSkillImage.sprite = selectedSkill.sprite;
            selectedSkillNameText.text = selectedSkill.GetCardName();
        }
    }

    public void CancelSelectedSkill()
    {
        // Drops the pending skill and closes the panel and info popup without using the skill.
        selectedSkill = null;
        useSkillPanel.SetActive(false);

        MenuControl.Instance.infoMenu.HideMenu();
        MenuControl.Instance.PlaySound("ButtonSkip");
    }

    public void PlaySelectedSkill()
    {
        MenuControl.Instance.infoMenu.HideMenu();

        // A skill without its own clip gets the shared "PlaySkill" sound.
        if (selectedSkill.playAudioClip == null)
        {
            MenuControl.Instance.PlaySound("PlaySkill");
        }
        else
        {
            MenuControl.Instance.PlayClip(selectedSkill.playAudioClip);
        }
        // An exception from the skill is logged and not rethrown, so the panel still closes and
        // the save and redraw still happen.
        try
        {
            selectedSkill.UseThisSkill();
        }
        catch (Exception error)
        {
            Debug.LogError(error);
        }

        selectedSkill = null;
        useSkillPanel.SetActive(false);
        MenuControl.Instance.dataControl.SaveData();
        RenderButtons();
    }

    public AdventureItem GetCurrentAdventureItem()
    {
        // Returns null when nothing is selected (-1) or the index is past the end of the list.
        if (adventureItems.Count > selectedIndex && selectedIndex > -1)
        {
            return adventureItems[selectedIndex];
        }
        else
        {
            return null;
        }
    }
    
    /// <summary>
    /// Filters the current area's enemies by exact level; the list is empty when none match.
    /// </summary>
    public List<AdventureItemEncounter> GetEncountersByLevel(int level)
    {
        List<AdventureItemEncounter> encounters = new List<AdventureItemEncounter>();

        foreach (AdventureItemEncounter enc in MenuControl.Instance.areaMenu.currentArea.enemies)
        {
            if (enc.level == level)
            {
                encounters.Add(enc);
            }
        }

        return encounters;
    }
    /// <summary>
    /// Builds a new list on every call, in allAdventureItems order.
    /// </summary>
    public List<AdventureItemRandomEvent> GetRandomEvents()
    {
        List<AdventureItemRandomEvent> events = new List<AdventureItemRandomEvent>();

        foreach (AdventureItem act in allAdventureItems)
        {
            if (act is AdventureItemRandomEvent)
            {
                events.Add((AdventureItemRandomEvent)act);
            }
        }

        return events;
    }
    /// <summary>
    /// This lookup and the five below return the first entry of their type in allAdventureItems, or
    /// null when there is none.
    /// </summary>
    public AdventureItemPurchaseCards GetShop()
    {
        foreach (AdventureItem act in allAdventureItems)
        {
            if (act is AdventureItemPurchaseCards)
            {
                return (AdventureItemPurchaseCards)act;
            }
        }

        return null;
    }

    public AdventureItemUpgradeCards GetBlacksmith()
    {
        foreach (AdventureItem act in allAdventureItems)
        {
            if (act is AdventureItemUpgradeCards)
            {
                return (AdventureItemUpgradeCards)act;
            }
        }

        return null;
    }

    public AdventureItemHealingShrine GetShrine()
    {
        foreach (AdventureItem act in allAdventureItems)
        {
            if (act is AdventureItemHealingShrine)
            {
                return (AdventureItemHealingShrine)act;
            }
        }

        return null;
    }

    public AdventureItemTreasure GetTreasure()
    {
        foreach (AdventureItem act in allAdventureItems)
        {
            if (act is AdventureItemTreasure)
            {
                return (AdventureItemTreasure)act;
            }
        }

        return null;
    }

    public AdventureItemRemoveCards GetMonastery()
    {
        foreach (AdventureItem act in allAdventureItems)
        {
            if (act is AdventureItemRemoveCards)
            {
                return (AdventureItemRemoveCards)act;
            }
        }

        return null;
    }

    public AdventureItemCardFusion GetCardFusion()
    {
        foreach (AdventureItem act in allAdventureItems)
        {
            if (act is AdventureItemCardFusion)
            {
                return (AdventureItemCardFusion)act;
            }
        }

        return null;
    }

    public void ShowBottomRightStats()
    {
        // The same player values shown in the mana, actions and draws texts, given labels through
        // localized strings.
        string description = MenuControl.Instance.GetLocalizedString("Starting Mana") + ": " + MenuControl.Instance.battleMenu.player.initialMana;
        description += "\n" + MenuControl.Instance.GetLocalizedString("Actions per Turn") + ": " + MenuControl.Instance.battleMenu.player.initialActions;
        description += "\n" + MenuControl.Instance.GetLocalizedString("Cards Drawn per Turn") + ": " + MenuControl.Instance.battleMenu.player.initialCardsDrawnPerTurn;
        MenuControl.Instance.infoMenu.ShowInfo(description, 0);
    }

    public void HideInfo()
    {
        MenuControl.Instance.infoMenu.HideMenu();
    }

    public void ShowGoldInfo()
    {
        string description = MenuControl.Instance.GetLocalizedString("Current Gold") + ": " + MenuControl.Instance.heroMenu.gold;
        MenuControl.Instance.infoMenu.ShowInfo(description, 0);
    }
    public void ShowBottomMidStats()
    {
        // Labelled text for the HP and level area; as in RenderButtons, the XP line is left out at
        // level 10.
        string description = MenuControl.Instance.GetLocalizedString("Hit Points (HP)") + ": " + MenuControl.Instance.battleMenu.player.currentHP + " / " + MenuControl.Instance.battleMenu.player.maxHP;
        description += "\n" + MenuControl.Instance.GetLocalizedString("Hero Level") + ": " + MenuControl.Instance.heroMenu.currentLevel;
        if (MenuControl.Instance.heroMenu.currentLevel != 10)
        {
            description += "\n" + MenuControl.Instance.GetLocalizedString("Experience Points (XP) to next level") + ": " + MenuControl.Instance.heroMenu.currentXPForLevel() + " / " + MenuControl.Instance.heroMenu.xPForNextLevel();
        }
        MenuControl.Instance.infoMenu.ShowInfo(description, 0);
    }
}
