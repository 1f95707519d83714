/*
 * Runs a turn-based card battle between the human player and an AI enemy on a Unity UI screen, and
 * keeps that screen in step with both sides' hands, effects and stats. SetupBattle builds shuffled
 * libraries, draws opening hands after timed delays and starts the turn cycle. Each turn step
 * notifies every GameItem under the menu, drains the triggered-ability queue one entry per
 * play-speed delay, then calls whichever continuation is stored in
 * afterProcessingTriggeredAbilities. The player drags hand cards to play or discard them; drops
 * are queued, and Update feeds that queue only while the end-turn button is interactable, which
 * doubles as the flag that the player may act. The enemy acts through AIControl, and when the
 * trigger queue empties with either side at zero hit points or less, CompleteBattle hands over to
 * the victory or defeat menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleMenu : BasicMenu
{
    /// <summary>
    /// When set, each player turn ends as soon as it opens and GetPlaySpeed returns a fixed 0.1
    /// seconds, so only the AI plays and battles run at high speed.
    /// </summary>
    public bool testMode = false;

    /// <summary>
    /// Converts the mouse position into world space while a hand card is dragged in Update.
    /// </summary>
    public Camera gameCamera;
    public AIControl aIControl;

    public Player player;
    public Text playerHPText, playerManaText, playerActionsText, playerCardsDrawnText;
    public Slider playerHPSlider, playerManaSlider;

    public Player enemyPlayer;
    public Text enemyNameText, enemyHPText, enemyManaText, enemyLevelText, enemyActionsText, enemyLibraryCardsText;
    public Image enemyImage;
    public Slider enemyHPSlider, enemyManaSlider;

    /// <summary>
    /// Parent of the player's hand card objects; RenderScreen lays cards out around its centre, and
    /// Update slides it sideways when the hand is too crowded to spread out.
    /// </summary>
    public Transform handPanel;
    public Transform playerEffectsPanel, enemyHandPanel, enemyEffectsPanel;
    public Button endTurnButton;

    public VisibleCard visibleCardPrefab;
    public VisibleEffect visibleEffectPrefab;
    /// <summary>
    /// Holds one entry per card in player.cardsInHand, in the same order; RenderScreen reconciles
    /// this list with the hand on every render.
    /// </summary>
    public List<VisibleCard> visibleCardsInHand = new List<VisibleCard>();
    public List<VisibleEffect> playerVisibleEffects = new List<VisibleEffect>();
    public List<VisibleEffect> enemyVisibleEffects = new List<VisibleEffect>();

    /// <summary>
    /// The hand card being dragged; set in SelectVisibleCard and cleared in DeSelectVisibleCard,
    /// and Update moves it only while it is non-null.
    /// </summary>
    public VisibleCard selectedVisibleCard;
    /// <summary>
    /// Instances are expected to carry a VisibleEnemyCard component, which RenderEnemyHand and
    /// ShowDiscarding look up on them.
    /// </summary>
    public Image enemyCardPrefab;

    public CardHistory cardHistoryPrefab;
    public Transform cardHistoryPanel;

    public Button skill1Button, skill2Button;
    public Skill selectedSkill;
    public GameObject useSkillPanel;

    public List<GameObject> damageVFXPrefabs = new List<GameObject>();
    public List<GameObject> otherVFXPrefabs = new List<GameObject>();

    /// <summary>
    /// Both groups are kept transparent and are faded in and out again by IndicatePlayersTurn and
    /// ProcessCardQueue respectively.
    /// </summary>
    public CanvasGroup yourTurnIndicator, notEnoughResourcesIndicator;

    public Image areaImage, selectedSkillImage;
    public Text selectedSkillNameText, cardsInLibraryText;

    /// <summary>
    /// True when the human player takes the first turn; it also decides whose turn starts a new
    /// round in NextPlayersTurn.
    /// </summary>
    public bool player1Starts = true;
    public bool battleTutorialFinished = false;

    /// <summary>
    /// Counts rounds from 1; NextPlayersTurn raises it only when the turn passes to the starting
    /// side, so one round covers one turn of each side.
    /// </summary>
    public int currentRound = 0;

    /// <summary>
    /// First-in, first-out queue filled by AddTriggeredAbility and drained by
    /// ProcessTriggeredAbilities, one entry per play-speed delay.
    /// </summary>
    List<TriggeredAbility> triggeredAbilities = new List<TriggeredAbility>();

    /// <summary>
    /// Whose turn it is; flipped only in NextPlayersTurn and read by Update,
    /// ProcessTriggeredAbilities and EndTurnDrawAndReset.
    /// </summary>
    public Player currentPlayer;

    public void Update()
    {
        //processing when the screen is displayed
        if (gameObject.activeInHierarchy)
        {
            //move cards being dragged (selected card moves up and down)
            if (selectedVisibleCard != null && Input.GetMouseButton(0) && currentPlayer == player)
            {
                // Dragging only happens on the player's own turn while the left mouse button is
                // held down.
                Vector3 pos = gameCamera.ScreenToWorldPoint(Input.mousePosition);
                //not enough space in panel to fit card in naturally, so move it instead
                if ((handPanel.parent.GetComponent<RectTransform>().rect.width - 200f) / (visibleCardsInHand.Count + 1) < 70f)
                {
                    // Uses the same spacing test as RenderScreen: with a parent 1000 units wide
                    // and 12 cards, (1000 - 200) / 13 is about 61.5, below 70, so the card follows
                    // the mouse only vertically while the whole hand panel shifts to keep it under
                    // the cursor horizontally.
                    selectedVisibleCard.transform.position = new Vector2(selectedVisibleCard.transform.position.x, pos.y);
                    // The panel keeps its offset from the card, which lets the player scroll
                    // through an overflowing hand; RenderScreen puts the panel back at x 0 once
                    // the hand fits again.
                    handPanel.position = new Vector3(pos.x + (handPanel.position.x - selectedVisibleCard.transform.position.x), handPanel.position.y, handPanel.position.z);
                }
                else
                {
                    selectedVisibleCard.transform.position = new Vector2(pos.x, pos.y);
                }
            }

            //process card queue
            if (endTurnButton.interactable)
            {
                // The end-turn button is interactable only while the player is free to act, so
                // queued card uses wait until any running play, discard or trigger chain has
                // finished and the button is enabled again.
                ProcessCardQueue();
            }
        }
    }

    /// <summary>
    /// Tears down what is left of a previous battle: queued card uses, pending triggers and the
    /// stored continuation are dropped first so later queue processing finds nothing from the old
    /// battle, then cards, effect icons and history entries are destroyed.
    /// </summary>
    public void ResetBattle()
    {
        //make sure nothing animating is still in progress
        cardsInUseQueue.Clear();
        cardUseQueueTimer = -1;
        afterProcessingTriggeredAbilities = null;
        triggeredAbilities.Clear();

        //destroy cards
        foreach (Transform child in handPanel)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in enemyHandPanel)
        {
            Destroy(child.gameObject);
        }
        // The player's allOwnedCards are kept, since SetupBattle copies them into a fresh library;
        // only the in-battle cards in library, hand, discard and removed zones are destroyed.
        foreach (Card card in player.cardsInLibrary.ToArray())
        {
            Destroy(card.gameObject);
        }
        player.cardsInLibrary.Clear();
        foreach (Card card in player.cardsInHand.ToArray())
        {
            Destroy(card.gameObject);
        }
        player.cardsInHand.Clear();
        foreach (Card card in player.cardsInDiscard.ToArray())
        {
            Destroy(card.gameObject);
        }
        player.cardsInDiscard.Clear();
        foreach (Card card in player.cardsRemovedFromGame.ToArray())
        {
            Destroy(card.gameObject);
        }
        player.cardsRemovedFromGame.Clear();
        // The enemy's owned card list is cleared here, so it has to be filled again before the
        // next SetupBattle, which builds the enemy library from it.
        enemyPlayer.allOwnedCards.Clear();
        foreach (Card card in enemyPlayer.cardsInLibrary.ToArray())
        {
            Destroy(card.gameObject);
        }
        enemyPlayer.cardsInLibrary.Clear();
        foreach (Card card in enemyPlayer.cardsInHand.ToArray())
        {
            Destroy(card.gameObject);
        }
        enemyPlayer.cardsInHand.Clear();
        foreach (Card card in enemyPlayer.cardsInDiscard.ToArray())
        {
            Destroy(card.gameObject);
        }
        enemyPlayer.cardsInDiscard.Clear();
        foreach (Card card in enemyPlayer.cardsRemovedFromGame.ToArray())
        {
            Destroy(card.gameObject);
        }
        enemyPlayer.cardsRemovedFromGame.Clear();
        // Only the enemy's current effects are destroyed here; the player's effects are left as
        // they are.
        foreach (Effect effect in enemyPlayer.currentEffects.ToArray())
        {
            Destroy(effect.gameObject);
        }
        enemyPlayer.currentEffects.Clear();

        //destroy card and effect UI
        foreach (VisibleCard visibleCard in visibleCardsInHand.ToArray())
        {
            // Entries may already have been destroyed elsewhere; Unity's null comparison is true
            // for destroyed objects, so those are skipped.
            if (visibleCard != null)
            {
                Destroy(visibleCard.gameObject);
            }
        }
        visibleCardsInHand.Clear();
        foreach (VisibleEffect visibleEffect in playerVisibleEffects.ToArray())
        {
            if (visibleEffect != null)
            {
                Destroy(visibleEffect.gameObject);
            }
        }
        playerVisibleEffects.Clear();
        foreach (VisibleEffect visibleEffect in enemyVisibleEffects.ToArray())
        {
            if (visibleEffect != null)
            {
                Destroy(visibleEffect.gameObject);
            }
        }
        enemyVisibleEffects.Clear();

        // Clears the recent-card history that LogCardInHistory keeps at five entries.
        foreach (Transform child in cardHistoryPanel)
        {
            Destroy(child.gameObject);
        }

        yourTurnIndicator.alpha = 0;
        notEnoughResourcesIndicator.alpha = 0;
    }

    /// <summary>
    /// Starts a battle against the current enemy and assumes ResetBattle has already emptied every
    /// zone, since libraries are appended to, not replaced. Control continues through two delayed
    /// calls: after 1.5 seconds both sides draw opening hands, and one second later every GameItem
    /// is told the game started and the first turn begins.
    /// </summary>
    public void SetupBattle()
    {
        MenuControl.Instance.PlaySound("Battle");

        MenuControl.Instance.HideSubMenus();
        ShowMenu();

        useSkillPanel.SetActive(false);
        // Keeps the player from acting, and ProcessCardQueue from running, until the player's
        // first turn enables the button.
        endTurnButton.interactable = false;

        areaImage.sprite = MenuControl.Instance.areaMenu.currentArea.sprite;

        currentRound = 0;

        // The side that should go first is set as the opposite one, because NextPlayersTurn flips
        // currentPlayer before opening the turn.
        if (player1Starts)
        {
            currentPlayer = enemyPlayer;
        }
        else
        {
            currentPlayer = player;
        }

        // Player hit points are not reset here, unlike the enemy's below.
        player.currentActions = player.initialActions;
        player.currentCardsDrawnPerTurn = player.initialCardsDrawnPerTurn;
        player.currentMana = player.initialMana;

        //setup library in a randomized order
        foreach (Card card in player.allOwnedCards)
        {
            // The library holds the results of CopyThisCard rather than the owned cards
            // themselves, so ResetBattle can destroy library cards while allOwnedCards stays in
            // use.
            Card newCard = card.CopyThisCard(player);
            player.cardsInLibrary.Add(newCard);
        }
        player.ShuffleLibrary();

        // Clears both skill buttons: the icon under child 1 is emptied and hidden, and the child 2
        // marker, which RenderScreen shows for ready skills, is hidden until RenderScreen fills
        // the buttons again.
        skill1Button.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = null;
        skill1Button.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        skill2Button.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = null;
        skill2Button.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        skill1Button.transform.GetChild(2).gameObject.SetActive(false);
        skill2Button.transform.GetChild(2).gameObject.SetActive(false);

        enemyPlayer.currentHP = enemyPlayer.maxHP;
        enemyPlayer.currentMana = enemyPlayer.initialMana;
        enemyPlayer.currentActions = enemyPlayer.initialActions;
        enemyPlayer.currentCardsDrawnPerTurn = enemyPlayer.initialCardsDrawnPerTurn;
        enemyImage.sprite = enemyPlayer.sprite;

        //setup library in a randomized order
        foreach (Card card in enemyPlayer.allOwnedCards)
        {
            Card newCard = card.CopyThisCard(enemyPlayer);
            enemyPlayer.cardsInLibrary.Add(newCard);
        }
        enemyPlayer.ShuffleLibrary();

        HideCardDescription();

        player.currentActions = player.initialActions;
        enemyPlayer.currentActions = enemyPlayer.initialActions;

        RenderScreen();

        // Opening hands use currentCardsDrawnPerTurn, the same count each side later draws at the
        // end of every one of its turns.
        LeanTween.delayedCall(1.5f, () => {

            MenuControl.Instance.PlaySound("Draw");

            //initial draw
            for (int i = 0; i < player.currentCardsDrawnPerTurn; i++)
            {
                player.DrawACard();
            }

            for (int i = 0; i < enemyPlayer.currentCardsDrawnPerTurn; i++)
            {
                enemyPlayer.DrawACard();
            }

            RenderScreen();

            LeanTween.delayedCall(1.0f, () => {

                //initial game started
                foreach (GameItem gameItem in GetAllGameItems())
                {
                    gameItem.GameStarted();
                }

                NextPlayersTurn();
            });
        });
    }

    /// <summary>
    /// Hands the turn to the other side, counts the round, notifies every GameItem, then drains
    /// triggers with a continuation that either opens the player's turn or lets the AI act. Example
    /// with player1Starts true: setup leaves the enemy current, so the first call switches to the
    /// player and raises currentRound from 0 to 1; the next call switches to the enemy without
    /// changing the round.
    /// </summary>
    private void NextPlayersTurn()
    {
        if (currentPlayer == player)
        {
            currentPlayer = enemyPlayer;
        }
        else
        {
            currentPlayer = player;
        }

        if ((player1Starts && currentPlayer == player) || (!player1Starts && currentPlayer == enemyPlayer))
        {
            currentRound++;
        }

        MenuControl.Instance.settingsMenu.LogEntry((currentPlayer == player ? "Player" : "Enemy") + " turn. Round: " + currentRound);

        //turn started
        foreach (GameItem gameItem in GetAllGameItems())
        {
            gameItem.PlayerStartedTurn(currentPlayer);
        }

        if (currentPlayer == player)
        {
            afterProcessingTriggeredAbilities = IndicatePlayersTurn;
            // Adds one to the hero's turn counter for each player turn opened, independent of
            // currentRound.
            MenuControl.Instance.heroMenu.turnsUsed++;
        }
        else
        {
            afterProcessingTriggeredAbilities = TakeAITurn;
        }
        ProcessTriggeredAbilities();
    }

    /// <summary>
    /// Continuation run by ProcessTriggeredAbilities once the queue is empty and neither side is
    /// defeated; null means the player's turn simply resumes. It is not cleared after use, so each
    /// caller sets it just before starting the queue.
    /// </summary>
    System.Action afterProcessingTriggeredAbilities = null;

    /// <summary>
    /// Opens the player's turn; enabling the end-turn button also lets Update start processing
    /// queued card uses. The banner fades in over 0.3 seconds, stays for one play-speed delay and
    /// fades out over 0.3 seconds, and cancelling first restarts it if a previous fade is still
    /// running.
    /// </summary>
    void IndicatePlayersTurn()
    {
        endTurnButton.interactable = true;

        yourTurnIndicator.alpha = 0;
        LeanTween.cancel(yourTurnIndicator.gameObject);
        LeanTween.alphaCanvas(yourTurnIndicator, 1f, 0.3f).setEaseOutSine().setOnComplete(() => {
            LeanTween.alphaCanvas(yourTurnIndicator, 0f, 0.3f).setEaseInSine().setDelay(GetPlaySpeed());
        });

        MenuControl.Instance.PlaySound("YourTurn");

        // Prompts appear on rounds 1 and 2 until the round 2 chain is closed, the only place
        // battleTutorialFinished becomes true; leaving a battle earlier shows the round 1 prompts
        // again next time.
        if (currentRound == 1 && !battleTutorialFinished)
        {
            MenuControl.Instance.notificationMenu.ShowNotification(
                MenuControl.Instance.GetLocalizedString("TutorialPrompt1", "Welcome to battle, young adventurer!\n\nCards in your hand can be played or discarded by dragging them up or down."), () =>
                { MenuControl.Instance.notificationMenu.ShowNotification(
                    MenuControl.Instance.GetLocalizedString("TutorialPrompt2", "Playing a card costs either action points or mana points as indicated on the card.\n\nDiscarding a card regains 1 action point!"), () =>
                    { });
            });
        }
        else if (currentRound == 2 && !battleTutorialFinished)
        {
            MenuControl.Instance.notificationMenu.ShowNotification(
                MenuControl.Instance.GetLocalizedString("TutorialPrompt3", "When you run out of cards in your deck, your discard pile is shuffled back into it.\n\nDefeat the enemy by reducing their hit points to 0."), () =>
                {
                    MenuControl.Instance.notificationMenu.ShowNotification(
                    MenuControl.Instance.GetLocalizedString("TutorialPrompt4", "Tap and hold on anything to read its description.\n\nDon't forget you may discard a card to regain 1 action point!\n\nGood luck!"), () =>
                    {
                        battleTutorialFinished = true;
                    });
                });
        }

        // In test mode the player's turn is ended at once.
        if(testMode)
        {
            PlayerPressedEndTurn();
        }
    }

    /// <summary>
    /// Notifies every GameItem that the current side's turn ended, then drains triggers before the
    /// end-of-turn draw; both the end-turn button and the AI's TakeAITurn arrive here.
    /// </summary>
    void EndTurn()
    {
        MenuControl.Instance.PlaySound("EndTurn");

        //turn ended
        foreach (GameItem gameItem in GetAllGameItems())
        {
            gameItem.PlayerEndedTurn(currentPlayer);
        }

        afterProcessingTriggeredAbilities = EndTurnDrawAndReset;
        ProcessTriggeredAbilities();
    }

    /// <summary>
    /// Cards are drawn at the end of a side's own turn, not at the start of its next one, and
    /// actions are reset to initialActions while mana is left untouched. Example: with
    /// currentCardsDrawnPerTurn 3 the side draws three cards, then anything queued meanwhile is
    /// processed before NextPlayersTurn.
    /// </summary>
    void EndTurnDrawAndReset()
    {
        MenuControl.Instance.PlaySound("Draw");

        //draw cards for end of last turn
        currentPlayer.currentActions = currentPlayer.initialActions;
        for (int i = 0; i < currentPlayer.currentCardsDrawnPerTurn; i++)
        {
            currentPlayer.DrawACard();
        }

        afterProcessingTriggeredAbilities = NextPlayersTurn;
        ProcessTriggeredAbilities();
    }

    /// <summary>
    /// Drains the triggered-ability queue one entry at a time, recursing through a delayed call
    /// after each, and decides what happens next only once the queue is empty. An entry stays in
    /// the list until its delay ends, so entries added by a running action are handled after it, in
    /// order.
    /// </summary>
    private void ProcessTriggeredAbilities()
    {
        RenderScreen();

        // Defeat is tested before victory, so if both sides are at zero hit points or less in the
        // same step the battle counts as lost.
        if (triggeredAbilities.Count == 0)
        {
            if (player.currentHP <= 0)
            {
                CompleteBattle(false);
            }
            else if (enemyPlayer.currentHP <= 0)
            {
                CompleteBattle(true);
            }
            else
            {
                // A null continuation returns control to the player after a play, discard or
                // skill; when it is not the player's turn nothing further happens here.
                if (afterProcessingTriggeredAbilities == null)
                {
                    //automatically draw new cards
                    if (currentPlayer == player)
                    {
                        endTurnButton.interactable = true;

                        // An empty hand makes the end-turn button pulse between scale 1 and 1.3
                        // after a 0.3 second delay; PlayerPressedEndTurn cancels the tween and
                        // restores the scale.
                        if (player.cardsInHand.Count == 0)
                        {
                            endTurnButton.transform.localScale = Vector3.one;
                            LeanTween.scale(endTurnButton.gameObject, Vector3.one * 1.3f, 0.3f).setLoopPingPong(2).setEaseOutSine().setDelay(0.3f);
                        }
                    }
                }
                else
                {
                    afterProcessingTriggeredAbilities();
                }
            }
        }
        else
        {
            //remove the next triggered ability
            TriggeredAbility triggeredAbility = triggeredAbilities[0];

            // Logging and the highlight animation happen now, while the action itself runs only
            // after one play-speed delay so the triggering card or effect is on screen first.
            if (triggeredAbility.card != null)
            {
                MenuControl.Instance.settingsMenu.LogEntry((triggeredAbility.card.cardOwner == player ? "Player" : "Enemy") + " card triggers: " + triggeredAbility.card.GetCardName());
            }
            else if (triggeredAbility.effect != null)
            {
                MenuControl.Instance.settingsMenu.LogEntry((triggeredAbility.effect.playerEffected == player ? "Player" : "Enemy") + " effect triggers: " + triggeredAbility.effect.GetCardName());
            }
            else
            {
                MenuControl.Instance.settingsMenu.LogEntry("Processing unknown trigger action!");
            }

            if (triggeredAbility.card != null)
            {
                ShowCardTriggering(triggeredAbility.card);
            }
            if (triggeredAbility.effect != null)
            {
                ShowEffectTriggering(triggeredAbility.effect);
            }

            //perform action after a delay
            LeanTween.delayedCall(GetPlaySpeed(), () =>
            {
                // Removed just before the action runs; an exception from the action is logged and
                // the queue keeps going, so one failing ability does not stall the battle.
                triggeredAbilities.RemoveAt(0);
                try
                {
                    triggeredAbility.actionToPerform();
                }
                catch (System.Exception ex)
                {
                    Debug.LogError(ex);
                }
                ProcessTriggeredAbilities();
            });
        }
    }

    /// <summary>
    /// Plays an enemy card with the same show, wait, resolve pattern as the player's queue, then
    /// drains triggers and continues the AI turn through TakeAITurn.
    /// </summary>
    public void AIPlaysCard(Card card)
    {
        DisplayCard(card);

        LeanTween.delayedCall(GetPlaySpeed(), () => {
            
            card.PlayThisCard(true, true);

            afterProcessingTriggeredAbilities = TakeAITurn;
            ProcessTriggeredAbilities();
        });
    }

    /// <summary>
    /// Mirrors the player's discard: after the delay the card is discarded and the enemy gains one
    /// action, then the AI turn continues once triggers are done.
    /// </summary>
    public void AIDiscardsCard(Card card)
    {
        DisplayDiscard(card);

        LeanTween.delayedCall(GetPlaySpeed(), () => {
            
            card.DiscardThisCard();
            enemyPlayer.GainActions(1);

            afterProcessingTriggeredAbilities = TakeAITurn;
            ProcessTriggeredAbilities();
        });
    }

    /// <summary>
    /// Each AI step waits one play-speed delay before asking AIControl to act, and a true result
    /// ends the turn. AIPlaysCard and AIDiscardsCard both set TakeAITurn as their continuation, so
    /// each AI card use loops back here.
    /// </summary>
    public void TakeAITurn()
    {
        // Leaving the battle screen stops the AI loop here, as no further delayed step gets
        // scheduled.
        if (!gameObject.activeInHierarchy)
        {
            //battle screen hidden, exit!
            return;
        }

        LeanTween.delayedCall(GetPlaySpeed(), () => {

            if (aIControl.PlayTurn(enemyPlayer))
            {
                //can end turn now
                EndTurn();
            }
        });
    }

    /// <summary>
    /// Stops the empty-hand pulse, restores the button scale and disables it before the end-of-turn
    /// chain starts, so no queued card is processed during that chain.
    /// </summary>
    public void PlayerPressedEndTurn()
    {
        LeanTween.cancel(endTurnButton.gameObject);
        endTurnButton.transform.localScale = Vector3.one;

        endTurnButton.interactable = false;

        EndTurn();
    }

    public void PlayerSelectedEffect(VisibleEffect effect)
    {
        ShowEffectDescription(effect.effect);
    }

    public void PlayerDeSelectedEffect(VisibleEffect effect)
    {
        HideCardDescription();
    }

    /// <summary>
    /// Cards outside the player's hand, such as played-card copies, are ignored. The selected card
    /// is moved last among its siblings so it draws on top, straightened and described, and the
    /// player's effects panel fades to 30 percent opacity while it is held.
    /// </summary>
    public override void SelectVisibleCard(VisibleCard card)
    {
        //only allow to select cards in hand
        if (visibleCardsInHand.Contains(card))
        {
            selectedVisibleCard = card;
            card.transform.SetAsLastSibling();
            card.transform.localRotation = Quaternion.identity;
            ShowCardDescription(card.card);
            MenuControl.Instance.PlaySound("LiftCard");
            card.ShowHighlight();

            LeanTween.alphaCanvas(playerEffectsPanel.GetComponent<CanvasGroup>(), 0.3f, 0.3f);
        }
    }

    /// <summary>
    /// Resolves a drop by the card's anchored y position: above 150 it is queued for play, below
    /// -150 for discard, otherwise it returns to its place. Example: released at y 200 the card is
    /// played, at -180 discarded, at 60 it snaps back through RenderScreen.
    /// </summary>
    public override void DeSelectVisibleCard(VisibleCard card)
    {
        //do not trigger for random cards being deselected
        if(selectedVisibleCard == card)
        {
            LeanTween.alphaCanvas(playerEffectsPanel.GetComponent<CanvasGroup>(), 1f, 0.3f);
            card.StopHighlight();
            selectedVisibleCard = null;
            HideCardDescription();

            if (card.GetComponent<RectTransform>().anchoredPosition.y > 150)
            {
                // Interaction is switched off so the card cannot be picked up again while it waits
                // in the queue; ProcessCardQueue turns it back on for every hand card if the play
                // fails.
                card.disableInteraction = true;
                PlayerUsesCard(card.card, false);
            }
            else if(card.GetComponent<RectTransform>().anchoredPosition.y < -150)
            {
                card.disableInteraction = true;
                PlayerUsesCard(card.card, true);
            }
            else
            {
                MenuControl.Instance.PlaySound("DropCard");
                RenderScreen();
            }
        }
    }

    /// <summary>
    /// Rebuilds every part of the battle screen from the current game state and can be called at
    /// any point in the turn flow; errors are logged instead of thrown so a rendering problem does
    /// not break the calling chain.
    /// </summary>
    public void RenderScreen()
    {
        try
        {
            //render cards the player can see
            List<Card> cardsToDisplay = new List<Card>();
            cardsToDisplay.AddRange(player.cardsInHand);

            //remove cards that shouldn't display
            foreach (VisibleCard card in visibleCardsInHand.ToArray())
            {
                // Hand objects are matched to cards by reference: matched ones are re-rendered and
                // struck from the to-do list, unmatched ones destroyed, and leftover cards get new
                // objects at the end.
                if (!cardsToDisplay.Contains(card.card))
                {
                    visibleCardsInHand.Remove(card);
                    Destroy(card.gameObject);
                }
                else
                {
                    card.RenderCard(card.card);
                    cardsToDisplay.Remove(card.card);
                }
            }

            //create missing cards in order
            foreach (Card card in cardsToDisplay)
            {
                VisibleCard newCard = Instantiate(visibleCardPrefab, handPanel);
                newCard.RenderCard(card);
                visibleCardsInHand.Add(newCard);
            }

            //reposition cards
            foreach (VisibleCard visibleCard in visibleCardsInHand)
            {
                // Worked layout for a parent 1000 units wide with 5 cards: fullWidth is 800 and
                // xPosOffset 800 / 6 = 133.3, so the first card sits at x -266.7, y 20 - 0.667 *
                // 20 = 6.7, rotated 6.7 degrees, fanning the hand into an arc that is highest and
                // flattest in the middle.
                const float CardWidth = 200f;

                float fullWidth = handPanel.parent.GetComponent<RectTransform>().rect.width - CardWidth;

                float xPosOffset = fullWidth / (visibleCardsInHand.Count + 1);
                //too crowded, compress
                if (xPosOffset < 70f)
                {
                    // With 12 cards the offset would be 800 / 13 = 61.5, so it is raised to 70 and
                    // fullWidth grows to 910, wider than the panel; Update then scrolls the hand
                    // while a card is dragged.
                    xPosOffset = 70f;
                    fullWidth = xPosOffset * (visibleCardsInHand.Count + 1);
                }
                else
                {
                    // Once the hand fits, the panel is put back at world x 0, undoing any scroll
                    // left by dragging.
                    handPanel.position = new Vector3(0f, handPanel.position.y, handPanel.position.z);
                }

                int index = visibleCardsInHand.IndexOf(visibleCard);
                float xPos = (-fullWidth * 0.5f) + ((index + 1) * xPosOffset);

                // Sibling order follows list order, so later cards draw over earlier ones.
                visibleCard.transform.SetSiblingIndex(index);

                LeanTween.move(visibleCard.GetComponent<RectTransform>(), new Vector2(xPos, 20f - (Mathf.Abs(xPos / (fullWidth * 0.5f)) * 20f)), 0.35f).setEaseInOutSine();
                LeanTween.rotateLocal(visibleCard.gameObject, new Vector3(0, 0, -xPos / (fullWidth * 0.5f) * 10f), 0.35f).setEaseInOutSine();
            }

            //player owned battle skills
            int battleSkillIndex = 0;
            // Only the first two battle skills in allOwnedSkills get buttons, in list order;
            // further ones are not shown. A skill on cooldown is tinted gray and its child 2
            // marker hidden.
            foreach (Skill skill in player.allOwnedSkills)
            {
                if (skill.isBattleSkill)
                {
                    if (battleSkillIndex == 0)
                    {
                        skill1Button.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = skill.sprite;
                        skill1Button.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
                        skill1Button.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = (skill.currentCooldown == 0 ? Color.white : Color.gray);
                        skill1Button.transform.GetChild(0).GetComponent<Image>().color = (skill.currentCooldown == 0 ? Color.white : Color.gray);
                        skill1Button.transform.GetChild(2).gameObject.SetActive(skill.currentCooldown == 0);
                    }
                    else if (battleSkillIndex == 1)
                    {
                        skill2Button.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = skill.sprite;
                        skill2Button.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
                        skill2Button.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = (skill.currentCooldown == 0 ? Color.white : Color.gray);
                        skill2Button.transform.GetChild(0).GetComponent<Image>().color = (skill.currentCooldown == 0 ? Color.white : Color.gray);
                        skill2Button.transform.GetChild(2).gameObject.SetActive(skill.currentCooldown == 0);
                    }
                    battleSkillIndex++;
                }
            }

            //player owned effects
            List<Effect> effectsToDisplay = new List<Effect>();
            //special removal rule where stacked effects with 0 charges all display as one
            if (player.currentEffects.Count > 12)
            {
                // Above 12 effects, zero-charge effects sharing a templateEffect collapse into the
                // first of them, while effects with charges left keep their own icon. Example: 15
                // effects including four zero-charge copies of one template show 12 icons, the
                // kept copy carrying a stack count of 3.
                foreach (Effect effect in player.currentEffects)
                {
                    if (effect.charges == 0)
                    {
                        bool hasEffectWithSameTemplate = false;
                        foreach (Effect alreadyDisplayEffect in effectsToDisplay)
                        {
                            if (alreadyDisplayEffect.charges == 0 && alreadyDisplayEffect.templateEffect == effect.templateEffect && effect != alreadyDisplayEffect)
                            {
                                hasEffectWithSameTemplate = true;
                                break;
                            }
                        }
                        if (hasEffectWithSameTemplate)
                        {
                            continue;
                        }
                    }
                    effectsToDisplay.Add(effect);
                }
            }
            else
            {
                effectsToDisplay.AddRange(player.currentEffects);
            }

            //remove effects that shouldn't display
            if (effectsToDisplay.Count < playerVisibleEffects.Count)
            {
                //go backwards to destroy first not first in case later ones are added
                for (int i = playerVisibleEffects.Count - effectsToDisplay.Count - 1; i >= 0; i--)
                {
                    // This removes the first surplus entries, not the last: with 7 icons and 4
                    // effects, indices 2, 1 and 0 go, and the remaining icons are re-rendered by
                    // position below, so which objects survive does not change what is shown.
                    Destroy(playerVisibleEffects[i].gameObject);
                    playerVisibleEffects.RemoveAt(i);
                }
            }

            //create missing effects in order
            if (effectsToDisplay.Count > playerVisibleEffects.Count)
            {
                int missingCards = effectsToDisplay.Count - playerVisibleEffects.Count;
                for (int i = 0; i < missingCards; i++)
                {
                    VisibleEffect newVisibleEffect = Instantiate(visibleEffectPrefab, playerEffectsPanel);
                    playerVisibleEffects.Add(newVisibleEffect);
                }
            }

            //update effects
            for (int i = 0; i < playerVisibleEffects.Count; i++)
            {
                // After the trim and create steps, the icon list and effectsToDisplay have equal
                // length, so they are paired by index.
                VisibleEffect visibleEffect = playerVisibleEffects[i];

                //special removal rule
                if (player.currentEffects.Count > 12 && effectsToDisplay[i].charges == 0)
                {
                    // The stack count is the number of other zero-charge effects with the same
                    // template in the full effect list.
                    int stackedPlused = 0;
                    foreach (Effect alreadyShowingEffect in player.currentEffects)
                    {
                        if (alreadyShowingEffect.charges == 0 && alreadyShowingEffect.templateEffect == effectsToDisplay[i].templateEffect && alreadyShowingEffect != effectsToDisplay[i])
                        {
                            stackedPlused++;
                        }
                    }

                    visibleEffect.RenderEffect(effectsToDisplay[i], stackedPlused);
                }
                else
                {
                    visibleEffect.RenderEffect(effectsToDisplay[i], 0);
                }
            }

            //enemy owned effects
            List<Effect> enemyEffectsToDisplay = new List<Effect>();
            //special removal rule where stacked effects with 0 charges all display as one
            if (enemyPlayer.currentEffects.Count > 12)
            {
                // Enemy effects go through the same collapse, trim, create and render steps as the
                // player's effects above.
                foreach (Effect effect in enemyPlayer.currentEffects)
                {
                    if (effect.charges == 0)
                    {
                        bool hasEffectWithSameTemplate = false;
                        foreach (Effect alreadyDisplayEffect in enemyEffectsToDisplay)
                        {
                            if (alreadyDisplayEffect.charges == 0 && alreadyDisplayEffect.templateEffect == effect.templateEffect && effect != alreadyDisplayEffect)
                            {
                                hasEffectWithSameTemplate = true;
                                break;
                            }
                        }
                        if (hasEffectWithSameTemplate)
                        {
                            continue;
                        }
                    }
                    enemyEffectsToDisplay.Add(effect);
                }
            }
            else
            {
                enemyEffectsToDisplay.AddRange(enemyPlayer.currentEffects);
            }

            //remove effects that shouldn't display
            if (enemyEffectsToDisplay.Count < enemyVisibleEffects.Count)
            {
                //go backwards to destroy first not first in case later ones are added
                for (int i = enemyVisibleEffects.Count - enemyEffectsToDisplay.Count - 1; i >= 0; i--)
                {
                    Destroy(enemyVisibleEffects[i].gameObject);
                    enemyVisibleEffects.RemoveAt(i);
                }
            }

            //create missing effects in order
            if (enemyEffectsToDisplay.Count > enemyVisibleEffects.Count)
            {
                int missingCards = enemyEffectsToDisplay.Count - enemyVisibleEffects.Count;
                for (int i = 0; i < missingCards; i++)
                {
                    VisibleEffect newVisibleEffect = Instantiate(visibleEffectPrefab, enemyEffectsPanel);
                    enemyVisibleEffects.Add(newVisibleEffect);
                }
            }

            //update effects
            for (int i = 0; i < enemyVisibleEffects.Count; i++)
            {
                VisibleEffect visibleEffect = enemyVisibleEffects[i];
                //special removal rule
                if (enemyPlayer.currentEffects.Count > 12 && enemyEffectsToDisplay[i].charges == 0)
                {
                    int stackedPlused = 0;
                    foreach (Effect alreadyShowingEffect in enemyPlayer.currentEffects)
                    {
                        if (alreadyShowingEffect.charges == 0 && alreadyShowingEffect.templateEffect == enemyEffectsToDisplay[i].templateEffect && alreadyShowingEffect != enemyEffectsToDisplay[i])
                        {
                            stackedPlused++;
                        }
                    }

                    visibleEffect.RenderEffect(enemyEffectsToDisplay[i], stackedPlused);
                }
                else
                {
                    visibleEffect.RenderEffect(enemyEffectsToDisplay[i], 0);
                }
            }

            //display card backs for enemy hand
            RenderEnemyHand();

            //general stats
            playerHPText.text = player.currentHP + "/" + player.maxHP;
            playerHPSlider.value = (float)player.currentHP / (float)player.maxHP;
            playerManaText.text = player.currentMana.ToString();
            // Mana sliders measure against initialMana; with an initialMana of 0 they show full if
            // any mana is held and empty otherwise, avoiding a division by zero.
            playerManaSlider.value = player.initialMana == 0 ? (player.currentMana > 0 ? 1 : 0) : (float)player.currentMana / (float)player.initialMana;
            playerActionsText.text = player.currentActions.ToString();
            playerCardsDrawnText.text = player.currentCardsDrawnPerTurn.ToString();
            cardsInLibraryText.text = player.cardsInLibrary.Count.ToString();

            enemyHPText.text = enemyPlayer.currentHP + "/" + enemyPlayer.maxHP;
            enemyHPSlider.value = (float)enemyPlayer.currentHP / (float)enemyPlayer.maxHP;
            enemyManaText.text = enemyPlayer.currentMana.ToString();
            enemyManaSlider.value = enemyPlayer.initialMana == 0 ? (enemyPlayer.currentMana > 0 ? 1 : 0) : (float)enemyPlayer.currentMana / (float)enemyPlayer.initialMana;
            enemyActionsText.text = enemyPlayer.currentActions.ToString();
            enemyLibraryCardsText.text = enemyPlayer.cardsInLibrary.Count.ToString();
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Shows one card back per enemy hand card, reusing existing children by index, adding missing
    /// ones at the end and destroying surplus ones from the end. cardToRemove leaves out a card
    /// being played, so its back vanishes as DisplayCard spawns the face-up copy.
    /// </summary>
    void RenderEnemyHand(Card cardToRemove = null)
    {
        //render cards the player can see count as back of cards
        List<Card> cardsToDisplay = new List<Card>(enemyPlayer.cardsInHand);
        if(cardToRemove != null)
        {
            cardsToDisplay.Remove(cardToRemove);
        }

        //create missing cards in order
        if (enemyHandPanel.childCount < cardsToDisplay.Count)
        {
            int missingCards = cardsToDisplay.Count - enemyHandPanel.childCount;
            for (int i = 0; i < missingCards; i++)
            {
                GameObject newCard = Instantiate(enemyCardPrefab.gameObject, enemyHandPanel);
            }
        }

        //update cards
        int index = 0;
        foreach (Card card in cardsToDisplay)
        {
            VisibleEnemyCard visibleEnemyCard = enemyHandPanel.GetChild(index).GetComponent<VisibleEnemyCard>();
            // Children without a VisibleEnemyCard component are skipped rather than rendered.
            if (visibleEnemyCard != null)
            {
                visibleEnemyCard.RenderCard(card, true);
            }
            index++;
        }

        //remove extra cards
        if (enemyHandPanel.childCount > cardsToDisplay.Count)
        {
            for (int i = enemyHandPanel.childCount - 1; i > cardsToDisplay.Count - 1; i--)
            {
                Destroy(enemyHandPanel.GetChild(i).gameObject);
            }
        }
    }

    public void ShowSkillDescription(Skill skill)
    {
        // The three description helpers build the same bold name plus description message for the
        // shared info menu; HideCardDescription closes it again.
        string message = "<b>" + skill.GetCardName() + "</b>\n";
        message += skill.GetDescription();

        MenuControl.Instance.infoMenu.ShowInfo(message, 0);
    }

    public void ShowEffectDescription(Effect effect)
    {
        string message = "<b>" + effect.GetCardName() + "</b>\n";
        message += effect.GetDescription();

        MenuControl.Instance.infoMenu.ShowInfo(message, 0);
    }

    public void ShowCardDescription(Card card)
    {
        string message = "<b>" + card.GetCardName() + "</b>\n";
        message += card.GetDescription();

        MenuControl.Instance.infoMenu.ShowInfo(message, 0);
    }

    public void HideCardDescription()
    {
        MenuControl.Instance.infoMenu.HideMenu();
    }

    /// <summary>
    /// Collects every GameItem component on active objects at or under this menu, which is how turn
    /// and game events reach the pieces placed on the battle screen.
    /// </summary>
    public List<GameItem> GetAllGameItems()
    {
        List<GameItem> allGameItems = new List<GameItem>();

        //battle screen hidden, exit!
        if (!gameObject.activeInHierarchy)
        {
            return allGameItems;
        }

        allGameItems.AddRange(GetComponentsInChildren<GameItem>());

        return allGameItems;
    }

    public void ShowDiscarding(Card card)
    {
        // Only enemy-owned cards are animated: a copy is spawned at the enemy hand, re-parented to
        // the menu keeping its world position, flung 200 to 300 units right and 100 down while
        // spinning twice and fading, and destroyed after one play-speed delay.
        if(card.cardOwner == enemyPlayer)
        {
            //is enemy player
            GameObject cardAnim = Instantiate(enemyCardPrefab.gameObject, enemyHandPanel);
            cardAnim.transform.SetParent(transform);
            cardAnim.GetComponent<VisibleEnemyCard>().RenderCard(card, false);
            LeanTween.moveLocal(cardAnim, cardAnim.transform.localPosition + (Vector3.right * Random.Range(200f, 300f)) + (Vector3.down * 100), GetPlaySpeed()).setEaseOutSine();
            LeanTween.rotateAroundLocal(cardAnim, Vector3.forward, 720, GetPlaySpeed()).setEaseOutSine();
            LeanTween.color(cardAnim.GetComponent<RectTransform>(), new Color(1,1,1,0), GetPlaySpeed());
            Destroy(cardAnim, GetPlaySpeed());
        }
    }

    /// <summary>
    /// Only removes the player's hand object and records the discard in history; the card itself is
    /// discarded by the caller after a play-speed delay, and a card missing from the hand list is
    /// still logged.
    /// </summary>
    public void DisplayDiscard(Card card)
    {
        //remove the discarded card from the hand
        foreach (VisibleCard visibleCard in visibleCardsInHand.ToArray())
        {
            if (visibleCard.card == card)
            {
                Destroy(visibleCard.gameObject);
                visibleCardsInHand.Remove(visibleCard);
                break;
            }
        }

        MenuControl.Instance.PlaySound("PlayDiscard");
        LogCardInHistory(card, card.cardOwner, false);
    }

    /// <summary>
    /// Animates a card being played and logs it as played, also for triggered cards through
    /// ShowCardTriggering. The copy moves to the menu centre over 0.2 seconds and is destroyed
    /// after one play-speed delay, the same delay callers wait before resolving the card.
    /// </summary>
    public void DisplayCard(Card card)
    {
        VisibleCard playedCard = null;
        if (card.cardOwner == enemyPlayer)
        {
            // The enemy's hand backs are redrawn without this card, and a half-size face-up copy
            // starts from the enemy hand panel.
            RenderEnemyHand(card);
            playedCard = Instantiate(visibleCardPrefab, enemyHandPanel);
            playedCard.transform.localScale = Vector3.one * 0.5f;
        }
        else
        {
            playedCard = Instantiate(visibleCardPrefab, handPanel);
            playedCard.transform.localScale = Vector3.one * 0.5f;

            //start the animation from the card in hand
            foreach (VisibleCard visibleCard in visibleCardsInHand.ToArray())
            {
                // The copy takes over the hand card's position and scale and the hand object is
                // destroyed, so the card appears to fly out of the hand; without a match it starts
                // at half size inside the hand panel.
                if (visibleCard.card == card)
                {
                    playedCard.transform.localScale = visibleCard.transform.localScale;
                    playedCard.transform.position = visibleCard.transform.position;
                    Destroy(visibleCard.gameObject);
                    visibleCardsInHand.Remove(visibleCard);
                    break;
                }
            }
        }

        playedCard.RenderCard(card);
        playedCard.disableInteraction = true;
        LeanTween.move(playedCard.gameObject, transform.position, 0.2f).setEaseInOutSine();
        LeanTween.scale(playedCard.gameObject, Vector3.one, 0.2f).setEaseOutSine();
        Destroy(playedCard.gameObject, GetPlaySpeed());

        //sound by card type
        if (playedCard.card.tags.Contains(CardTag.Potion))
        {
            MenuControl.Instance.PlaySound("PlayPotion", 0.2f);
        }
        else if (playedCard.card.tags.Contains(CardTag.Block))
        {
            MenuControl.Instance.PlaySound("PlayBlock", 0.2f);
        }
        else if (playedCard.card.tags.Contains(CardTag.Attack))
        {
            MenuControl.Instance.PlaySound("PlayAttack", 0.2f);
        }
        else if (playedCard.card.tags.Contains(CardTag.Spell))
        {
            MenuControl.Instance.PlaySound("PlaySpell", 0.2f);
        }
        else if (playedCard.card.tags.Contains(CardTag.Mana))
        {
            MenuControl.Instance.PlaySound("PlayMana", 0.2f);
        }
        else if (playedCard.card.tags.Contains(CardTag.Equipment))
        {
            MenuControl.Instance.PlaySound("PlayEquipment", 0.2f);
        }
        else if (playedCard.card.tags.Contains(CardTag.Artifact))
        {
            MenuControl.Instance.PlaySound("PlayArtifact", 0.2f);
        }
        else if (playedCard.card.tags.Contains(CardTag.Minion))
        {
            MenuControl.Instance.PlaySound("PlayMinion", 0.2f);
        }
        else
        {
            MenuControl.Instance.PlaySound("PlayCard", 0.2f);
        }

        LogCardInHistory(card, card.cardOwner, true);
    }

    private void ShowCardTriggering(Card card)
    {
        DisplayCard(card);
    }

    private void ShowEffectTriggering(Effect effect)
    {
        // Pulses every icon linked to the effect in either panel from scale 1 to 1.2 and back
        // once.
        foreach (VisibleEffect visibleEffect in playerVisibleEffects)
        {
            if(visibleEffect.effect == effect)
            {
                visibleEffect.transform.localScale = Vector3.one;
                LeanTween.scale(visibleEffect.gameObject, Vector3.one * 1.2f, 0.3f).setLoopPingPong(1);
            }
        }
        foreach (VisibleEffect visibleEffect in enemyVisibleEffects)
        {
            if (visibleEffect.effect == effect)
            {
                visibleEffect.transform.localScale = Vector3.one;
                LeanTween.scale(visibleEffect.gameObject, Vector3.one * 1.2f, 0.3f).setLoopPingPong(1);
            }
        }
    }

    public void ShowEnemyStats()
    {
        // Name and level come from the on-screen texts rather than the enemy object, and mana is
        // shown against initialMana.
        string message = "<b>" + enemyNameText.text + "</b> - " + enemyLevelText.text;
        message += "\n" + MenuControl.Instance.GetLocalizedString("Hit Points (HP)") + ": " + enemyPlayer.currentHP + " / " + enemyPlayer.maxHP;
        message += "  " + MenuControl.Instance.GetLocalizedString("Mana") + ": " + enemyPlayer.currentMana + " / " + enemyPlayer.initialMana;
        message += "\n" + MenuControl.Instance.GetLocalizedString("Actions (this turn)") + ": " + enemyPlayer.currentActions + " / " + enemyPlayer.initialActions + "  " + MenuControl.Instance.GetLocalizedString("Cards Drawn per Turn") + ": " + enemyPlayer.currentCardsDrawnPerTurn;
        message += "\n" + MenuControl.Instance.GetLocalizedString("Deck / Discard Cards") + ": " + enemyPlayer.cardsInLibrary.Count + " / " + enemyPlayer.cardsInDiscard.Count;

        MenuControl.Instance.infoMenu.ShowInfo(message, 0);
    }

    public void HideInfo()
    {
        MenuControl.Instance.infoMenu.HideMenu();
    }

    public void ShowPlayerStats()
    {
        // Title is built from heroMenu's race, class and path names plus level, followed by the
        // same stat lines as ShowEnemyStats.
        string message = "<b>" + MenuControl.Instance.heroMenu.heroRace.GetName() + " " + MenuControl.Instance.heroMenu.heroClass.GetName() + " " + MenuControl.Instance.heroMenu.heroPath.GetName() + "</b> - Lv. " + MenuControl.Instance.heroMenu.currentLevel;
        message += "\n" + MenuControl.Instance.GetLocalizedString("Hit Points (HP)") + ": " + player.currentHP + " / " + player.maxHP;
        message += "  " + MenuControl.Instance.GetLocalizedString("Mana") + ": " + player.currentMana + " / " + player.initialMana;
        message += "\n" + MenuControl.Instance.GetLocalizedString("Actions (this turn)") + ": " + player.currentActions + " / " + player.initialActions + "  " + MenuControl.Instance.GetLocalizedString("Cards Drawn per Turn") + ": " + player.currentCardsDrawnPerTurn;
        message += "\n" + MenuControl.Instance.GetLocalizedString("Deck / Discard Cards") + ": " + player.cardsInLibrary.Count + " / " + player.cardsInDiscard.Count;

        MenuControl.Instance.infoMenu.ShowInfo(message, 0);
    }

    public void ShowIndicator(int number, GameObject prefab, Player whichPlayer)
    {
        // Spawns the prefab as a floating number, so it needs Text and CanvasGroup components. It
        // starts at that side's effects panel, 100 units lower for the enemy, shifted up to 100
        // units sideways at random, rises 200 units over 2 seconds, fades during the last 0.5 and
        // is destroyed at 2 seconds.
        GameObject indicator = Instantiate(prefab, transform);
        if (whichPlayer == player)
        {
            indicator.transform.position = playerEffectsPanel.transform.position;
        }
        else
        {
            indicator.transform.position = enemyEffectsPanel.transform.position;
            indicator.transform.localPosition += Vector3.down * 100;
        }
        indicator.transform.localPosition += Vector3.right * Random.Range(-100f, 100f);
        indicator.GetComponent<Text>().text = number.ToString();
        LeanTween.moveLocalY(indicator, indicator.transform.localPosition.y + 200f, 2f).setEaseOutSine();
        LeanTween.alphaCanvas(indicator.GetComponent<CanvasGroup>(), 0, 0.5f).setDelay(1.5f);
        Destroy(indicator, 2f);
    }

    public void LogCardInHistory(Card card, Player player, bool played)
    {
        // Keeps the panel at five entries by destroying the oldest, child 0, before adding the new
        // one at the end. The player parameter shadows the field, so the entry records whichever
        // owner the caller passes.
        if (cardHistoryPanel.childCount >= 5)
        {
            Destroy(cardHistoryPanel.GetChild(0).gameObject);
        }

        CardHistory cardHistoryInstance = Instantiate(cardHistoryPrefab, cardHistoryPanel);
        cardHistoryInstance.played = played;
        cardHistoryInstance.player = player;
        cardHistoryInstance.RenderCard(card);
    }

    public void AddTriggeredAbility(Card card, Effect effect, System.Action actionToPerform)
    {
        // Stores the action with the card or effect it came from, either of which may be null;
        // nothing runs until ProcessTriggeredAbilities reaches it, in the order added.
        TriggeredAbility triggeredAbility = new TriggeredAbility();
        triggeredAbility.actionToPerform = actionToPerform;
        triggeredAbility.card = card;
        triggeredAbility.effect = effect;
        triggeredAbilities.Add(triggeredAbility);
    }

    public void PlayerPressedSkill(int skillNumber)
    {
        // Works only while the end-turn button is interactable, that is while the player is free
        // to act. skillNumber counts battle skills only, lowered once per battle skill passed: 0
        // picks the first, 1 the second, and with no match the panel stays hidden.
        if(endTurnButton.interactable)
        {
            selectedSkill = null;
            int battleSkillIndex = skillNumber;
            foreach (Skill skill in player.allOwnedSkills)
            {
                if (skill.isBattleSkill)
                {
                    if(battleSkillIndex == 0)
                    {
                        selectedSkill = skill;
                        ShowSkillDescription(skill);
                    }
                    battleSkillIndex--;
                }
            }

            if (selectedSkill)
            {
                useSkillPanel.SetActive(true);
                // The button at child 1 of the panel is enabled only when CanUseSkill allows it;
                // PlaySelectedSkill and CancelSelectedSkill close the panel.
                useSkillPanel.transform.GetChild(1).GetComponent<Button>().interactable = selectedSkill.CanUseSkill();
                selectedSkillImage.sprite = selectedSkill.sprite;
                selectedSkillNameText.text = selectedSkill.GetCardName();
            }
        }
    }

    float cardUseQueueTimer;

    void PlayerUsesCard(Card card, bool isDiscard)
    {
        // Queues a dropped card for play or discard; Update hands the queue to ProcessCardQueue,
        // so the card acts on a later frame, not inside the drop handler.
        CardUsedByPlayer cardUsed = new CardUsedByPlayer();
        cardUsed.card = card;
        cardUsed.isDiscarding = isDiscard;
        cardsInUseQueue.Add(cardUsed);
    }

    /// <summary>
    /// Card uses waiting to resolve, oldest first; emptied by ResetBattle and whenever a queued
    /// play fails.
    /// </summary>
    List<CardUsedByPlayer> cardsInUseQueue = new List<CardUsedByPlayer>();

    void ProcessCardQueue()
    {
        // Resolves the oldest queued use. Disabling the end-turn button stops Update from calling
        // this again until the chain finishes and ProcessTriggeredAbilities, with a null
        // continuation, re-enables it on the player's turn.
        if (cardsInUseQueue.Count > 0)
        {
            Card nextCard = cardsInUseQueue[0].card;

            endTurnButton.interactable = false;

            if (!cardsInUseQueue[0].isDiscarding)
            {
                cardsInUseQueue.RemoveAt(0);

                // Cost and play conditions are checked at resolve time, so the state after any
                // earlier plays is what counts.
                if (nextCard.CanAffordCost() && nextCard.CanPlayCard())
                {
                    DisplayCard(nextCard);

                    LeanTween.delayedCall(GetPlaySpeed(), () => {

                        nextCard.PlayThisCard(true, true);

                        afterProcessingTriggeredAbilities = null;
                        ProcessTriggeredAbilities();
                    });
                }
                else
                {
                    MenuControl.Instance.PlaySound("CannotPlayCard");
                    // An affordable card that still cannot be played says so; a card with both
                    // mana and action costs gets the general resources message; otherwise mana or
                    // actions is named, with child 2 shown for a mana cost and child 1 for
                    // actions. Example: an unaffordable card costing 2 mana and 0 actions shows
                    // Not enough mana with child 2 visible.
                    if (nextCard.CanAffordCost())
                    {
                        notEnoughResourcesIndicator.GetComponentInChildren<Text>().text = MenuControl.Instance.GetLocalizedString("Cannot play this card");
                        notEnoughResourcesIndicator.transform.GetChild(1).gameObject.SetActive(false);
                        notEnoughResourcesIndicator.transform.GetChild(2).gameObject.SetActive(false);
                    }
                    else if (nextCard.GetManaCost() > 0 && nextCard.GetActionCost() > 0)
                    {
                        notEnoughResourcesIndicator.GetComponentInChildren<Text>().text = "Not enough resources";
                        notEnoughResourcesIndicator.transform.GetChild(1).gameObject.SetActive(false);
                        notEnoughResourcesIndicator.transform.GetChild(2).gameObject.SetActive(false);
                    }
                    else
                    {
                        if (nextCard.GetManaCost() > 0)
                        {
                            notEnoughResourcesIndicator.GetComponentInChildren<Text>().text = MenuControl.Instance.GetLocalizedString("Not enough mana");
                        }
                        else
                        {
                            notEnoughResourcesIndicator.GetComponentInChildren<Text>().text = MenuControl.Instance.GetLocalizedString("Not enough actions");
                        }

                        notEnoughResourcesIndicator.transform.GetChild(1).gameObject.SetActive(nextCard.GetManaCost() <= 0);
                        notEnoughResourcesIndicator.transform.GetChild(2).gameObject.SetActive(nextCard.GetManaCost() > 0);
                    }
                    notEnoughResourcesIndicator.alpha = 0;
                    LeanTween.cancel(notEnoughResourcesIndicator.gameObject);
                    LeanTween.alphaCanvas(notEnoughResourcesIndicator, 1f, 0.3f).setEaseOutSine().setOnComplete(() => {
                        LeanTween.alphaCanvas(notEnoughResourcesIndicator, 0f, 0.3f).setEaseInSine().setDelay(GetPlaySpeed());
                    });

                    //invalid card, restore hand to normal
                    RenderScreen();

                    // A failed play drops every other queued use too and re-enables all hand
                    // cards, so the player starts over from the restored hand.
                    cardsInUseQueue.Clear();
                    foreach (VisibleCard visibleCard in visibleCardsInHand)
                    {
                        visibleCard.disableInteraction = false;
                    }
                    endTurnButton.interactable = true;
                }
            }
            else
            {
                // Discards never fail: the card leaves the hand display at once and, after the
                // delay, is discarded and the player gains one action.
                cardsInUseQueue.RemoveAt(0);

                DisplayDiscard(nextCard);

                LeanTween.delayedCall(GetPlaySpeed(), () => {

                    nextCard.DiscardThisCard();

                    player.GainActions(1);

                    afterProcessingTriggeredAbilities = null;
                    ProcessTriggeredAbilities();
                });
            }
        }
    }

    public void CancelSelectedSkill()
    {
        HideCardDescription();
        selectedSkill = null;
        useSkillPanel.SetActive(false);
    }

    public void PlaySelectedSkill()
    {
        // Uses the skill chosen in PlayerPressedSkill, so selectedSkill must be set. Input is
        // blocked for the 0.7 second wind-up and allowed again right after trigger processing
        // starts, not when it ends; a failing skill is logged and the flow continues.
        if (selectedSkill.playAudioClip != null)
        {
            MenuControl.Instance.PlayClip(selectedSkill.playAudioClip, 0f, 1f);
        }
        else
        {
            MenuControl.Instance.PlaySound("PlaySkill");
        }

        //user can not progress while skill is playing
        MenuControl.Instance.BlockInput();

        useSkillPanel.SetActive(false);

        LeanTween.delayedCall(0.7f, () => {

            try
            {
                selectedSkill.UseThisSkill();
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex);
            }

            HideCardDescription();
            selectedSkill = null;

            afterProcessingTriggeredAbilities = null;
            ProcessTriggeredAbilities();

            MenuControl.Instance.AllowInput();
        });
    }

    public void ExitBattleToMainMenuTESTINGONLY()
    {
        //delete transient effects
        foreach(Effect effect in player.currentEffects.ToArray())
        {
            if(!effect.isPermanent)
            {
                player.currentEffects.Remove(effect);
                Destroy(effect.gameObject);
            }
        }
    }

    float GetPlaySpeed()
    {
        // Returns the delay in seconds between battle animation steps: 1.4 minus the playSpeed
        // setting, so a higher setting is faster. Example: playSpeed 0.5 gives 0.9 seconds and 1.0
        // gives 0.4; test mode always uses 0.1.
        float animSpeed = MenuControl.Instance.settingsMenu.playSpeed;
        if(testMode)
        {
            return 0.1f;
        }
        return 0.9f - (animSpeed - 0.5f);
    }

    public void CompleteBattle(bool victory)
    {
        // The closing delay is 0.5 seconds plus one play-speed delay, or the clip length plus one
        // play-speed delay when an outro or taunt clip plays, capped at 3 seconds. Example: a 4.2
        // second clip with a 0.9 second play-speed delay gives 5.1, cut to 3.
        float winLoseAnimationDelay = 0.5f + GetPlaySpeed();

        // The cast requires the current adventure item to be an AdventureItemEncounter; a non-null
        // item of another type throws InvalidCastException.
        AdventureItemEncounter encounter = (AdventureItemEncounter)MenuControl.Instance.adventureMenu.GetCurrentAdventureItem();
        if (victory)
        {
            // Victory picks a random outro clip and defeat a random taunt clip; when the list is
            // empty the default delay stands.
            if (encounter.outroClips.Count > 0)
            {
                AudioClip clip = encounter.outroClips[Random.Range(0, encounter.outroClips.Count)];
                MenuControl.Instance.PlayClip(clip, GetPlaySpeed(), 1f);
                winLoseAnimationDelay = clip.length + GetPlaySpeed();
            }
        }
        else
        {
            if (encounter.tauntClips.Count > 0)
            {
                AudioClip clip = encounter.tauntClips[Random.Range(0, encounter.tauntClips.Count)];
                MenuControl.Instance.PlayClip(clip, GetPlaySpeed(), 1f);
                winLoseAnimationDelay = clip.length + GetPlaySpeed();
            }
        }

        LeanTween.delayedCall(Mathf.Min(3f, winLoseAnimationDelay), () =>
        {
            if (victory)
            {
                // On victory every owned skill's cooldown drops by one and non-permanent effects
                // are removed before the victory menu takes over.
                foreach(Skill skill in player.allOwnedSkills)
                {
                    skill.ReduceCooldown(1);
                }

                //delete transient effects
                foreach (Effect effect in player.currentEffects.ToArray())
                {
                    if (!effect.isPermanent)
                    {
                        player.currentEffects.Remove(effect);
                        Destroy(effect.gameObject);
                    }
                }

                MenuControl.Instance.victoryMenu.BattleCompleted();
            }
            else
            {
                // On defeat the hero is marked dead and saved before the defeat menu opens; the
                // logged event name joins Defeated, the class name and the level with no
                // separators.
                MenuControl.Instance.heroMenu.isAlive = false;
                MenuControl.Instance.dataControl.SaveData();
                MenuControl.Instance.defeatMenu.ShowMenu();
                MenuControl.Instance.LogEvent("Defeated" + MenuControl.Instance.heroMenu.heroClass.GetName() + MenuControl.Instance.heroMenu.currentLevel);
            }
        });
    }
}
