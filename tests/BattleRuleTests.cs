/*
 * Tests each card ability, effect ability and AI conditional by attaching it to a fresh template
 * from BattleFixture, playing a copy, and reading HP, mana, card lists and effect charges off the
 * two Players. The expected numbers build up within a test, because each step starts from the
 * state the previous one left. One test instead runs the full game through GameDriver to reach
 * triggers that fire only in the real battle flow.
 */
using UnityEngine;
using Xunit;

// The rules battles rest on: the game's abilities and conditionals, played through Card and Player.
// The hero and the enemy start at 20/20 HP, 10 mana, 3 actions (BattleFixture).
public class BattleRuleTests
{
    /// <summary>
    /// Built anew for every test, because xUnit creates a new instance of the class per test.
    /// </summary>
    readonly BattleFixture f = new BattleFixture();

    /// <summary>
    /// Adds a component to the GameObject of the given card or effect and returns it for setting
    /// up.
    /// </summary>
    static T Ab<T>(Component item) where T : Component
    {
        return item.gameObject.AddComponent<T>();
    }

    Card New(params CardTag[] tags)
    {
        return f.CardTemplate(0, 0, tags);
    }

    /// <summary>
    /// Copies a fresh template for p and appends it to the end of the library without drawing it.
    /// </summary>
    Card Lib(Player p, params CardTag[] tags)
    {
        Card card = New(tags).CopyThisCard(p);
        p.cardsInLibrary.Add(card);
        return card;
    }

    Card Hand(Player p, params CardTag[] tags)
    {
        return BattleFixture.InHand(New(tags), p);
    }

    Card Play(Card template, Player p = null)
    {
        return BattleFixture.Play(template, p ?? f.hero);
    }

    /// <summary>
    /// Gains a non-permanent copy of the template with the given charges and returns the last entry
    /// of currentEffects, where the new effect is expected to land.
    /// </summary>
    Effect Gain(Player p, int charges, Effect template = null)
    {
        p.GainAnEffect(null, null, template ?? f.EffectTemplate<Effect>(), charges, false);
        return p.currentEffects[p.currentEffects.Count - 1];
    }

    [Fact]
    public void DamageAbilitiesCountWhatTheyNameFloorTheirMultipliersAndHitTheNamedPlayer()
    {
        // With two Attacks and one Spell in the library, 2 × 1.5 = 3 damage goes first to the
        // enemy and then, with selfDamage, to the hero, so both end at 17.
        Lib(f.hero, CardTag.Attack);
        Lib(f.hero, CardTag.Attack);
        Lib(f.hero, CardTag.Spell);
        Card t = New();
        DamageEqualToCardsInLibrary library = Ab<DamageEqualToCardsInLibrary>(t);
        library.tagToMatch = CardTag.Attack;
        library.multiplier = 1.5f;
        Play(t);
        library.selfDamage = true;
        Play(t);
        Assert.Equal((17, 17), (f.enemy.currentHP, f.hero.currentHP));

        t = New();
        // Each player is now missing 3 HP, so 3 × 0.5 = 1.5 is floored to 1, which takes the enemy
        // from 17 to 16.
        Ab<DamageEqualToMissingMaxHP>(t).multiplier = 0.5f;
        Play(t);
        Assert.Equal(16, f.enemy.currentHP);

        t = New();
        FinalBlow blow = Ab<FinalBlow>(t);
        blow.enemyHPThreshold = 0.5f;
        blow.damageAmount = 6;
        blow.alternativeDamage = 9;
        // At 16/20 and at exactly 10/20 the enemy is not below half, so it takes 6 each time (16 →
        // 10 → 4); at 4/20 it is below half and takes 9, reaching −5, which shows HP can go
        // negative.
        Play(t);
        Play(t);
        Assert.Equal(4, f.enemy.currentHP);
        Play(t);
        Assert.Equal(-5, f.enemy.currentHP);

        f.enemy.currentHP = 20;
        Card shock = New();
        Ab<GraveShock>(shock);
        // Played by the enemy, so it hits the hero.
        Play(shock, f.enemy);
        Assert.Equal(11, f.hero.currentHP); // the hero's 6 played cards

        // Level 3 plus the enemy's two effects (gained with 0 charges) make 5 damage, taking the
        // enemy from 20 to 15.
        MenuControl.Instance.heroMenu.currentLevel = 3;
        t = New();
        Ab<DamageEqualToPlayersLevel>(t);
        Ab<DamageEqualToEffectsOnPlayer>(t).countCpponentEffects = true;
        Gain(f.enemy, 0);
        Gain(f.enemy, 0);
        Play(t);
        Assert.Equal(15, f.enemy.currentHP);
    }

    [Fact]
    public void HealAbilitiesHealTheNamedPlayerByWhatTheyCountUpToMaxHp()
    {
        f.hero.currentHP = 5;
        f.enemy.currentHP = 5;
        Card t = New();
        Heal heal = Ab<Heal>(t);
        heal.healAmount = 3;
        heal.healEnemy = true;
        // With healEnemy set, the 3 HP go to the enemy only, 5 → 8.
        Play(t);
        Assert.Equal((5, 8), (f.hero.currentHP, f.enemy.currentHP));

        t = New();
        // 0.33 of the 20 max HP is 6.6, floored to 6, taking the hero from 5 to 11.
        Ab<HealPercentage>(t).healPercentage = 0.33f;
        Play(t);
        Assert.Equal(11, f.hero.currentHP);

        Hand(f.enemy);
        Hand(f.enemy);
        t = New();
        Ab<HealBasedOnHandCards>(t);
        HealBasedOnDiscardCards discards = Ab<HealBasedOnDiscardCards>(t);
        discards.yourDiscardCards = true;
        Play(t);
        Assert.Equal(15, f.hero.currentHP); // 2 enemy hand cards + 2 played cards

        Effect charged = f.EffectTemplate<Effect>();
        // 4 charges plus the extra 2 would heal 6, but the hero at 15 stops at the 20 max.
        Gain(f.hero, 4, charged);
        t = New();
        HealBasedOnChargesOfEffectTemplate byCharges = Ab<HealBasedOnChargesOfEffectTemplate>(t);
        byCharges.effectWithChargesTemplate = charged;
        byCharges.extraHealAmount = 2;
        Play(t);
        Assert.Equal(20, f.hero.currentHP);
    }

    [Fact]
    public void DrawDiscardAndExhaustAbilitiesMoveTheMatchingCardsOfTheNamedPlayer()
    {
        Card spell = Lib(f.hero, CardTag.Spell);
        Card attack = Lib(f.hero, CardTag.Attack);
        Card t = New();
        DrawNextCardTag next = Ab<DrawNextCardTag>(t);
        next.cardsToDraw = 1;
        next.tagToMatch = CardTag.Attack;
        // Only the Attack is drawn, although the Spell sits earlier in the library.
        Play(t);
        Assert.Equal(new[] { attack }, f.hero.cardsInHand);

        Card minion = Hand(f.hero, CardTag.Minion);
        t = New();
        DiscardCards discard = Ab<DiscardCards>(t);
        // Two discards are asked for, but the only Minion in hand is the one card that goes, and
        // the Attack stays.
        discard.cardsToDiscard = 2;
        discard.selfDiscard = true;
        discard.tagToMatch = CardTag.Minion;
        Play(t);
        Assert.Equal(new[] { attack }, f.hero.cardsInHand);
        Assert.Contains(minion, f.hero.cardsInDiscard);

        t = New();
        DrawCards draw = Ab<DrawCards>(t);
        draw.cardsToDraw = 2;
        // The enemy has one library card and nothing in its discard, so asking for two draws
        // leaves it with one hand card.
        draw.enemyDraws = true;
        Lib(f.enemy);
        Play(t);
        Assert.Single(f.enemy.cardsInHand);

        t = New();
        ExhaustRandomCard exhaust = Ab<ExhaustRandomCard>(t);
        exhaust.cardsToExhaust = 1;
        // The exhausted card leaves the hand for cardsRemovedFromGame rather than the discard.
        exhaust.fromEnemyHand = true;
        Play(t);
        Assert.Empty(f.enemy.cardsInHand);
        Assert.Single(f.enemy.cardsRemovedFromGame);

        t = New();
        // RemoveCardsFromDeck takes the Spell out of the library, and RedrawHand then turns six
        // cards (the Attack in hand and five discards) into one in hand and five in the library;
        // the expected discard shows that the played card lands there only after its abilities
        // have run.
        Ab<RemoveCardsFromDeck>(t).tagToMatch = CardTag.Spell;
        Ab<RedrawHand>(t);
        Card played = Play(t);
        Assert.Equal(new[] { spell }, f.hero.cardsRemovedFromGame);
        Assert.Equal(new[] { played }, f.hero.cardsInDiscard); // the rest was shuffled back to draw
        Assert.Equal((1, 5), (f.hero.cardsInHand.Count, f.hero.cardsInLibrary.Count));
    }

    [Fact]
    public void ManaAbilitiesGainDrainSwapAndTakeManaAsTheyName()
    {
        Hand(f.hero);
        Hand(f.hero);
        Hand(f.hero);
        Card t = New();
        // Three cards in hand × 0.5 = 1.5, floored to 1, so mana goes from 10 to 11.
        Ab<GainManaBasedOnCardsInHand>(t).multiplier = 0.5f;
        Play(t);
        Assert.Equal(11, f.hero.currentMana);

        t = New();
        // The hero's 3 actions become 3 × 2 = 6 mana and the enemy's 10 mana is drained, giving 11
        // + 6 + 10 = 27 and leaving the hero's actions and the enemy's mana at 0.
        Ab<ManaSwap>(t).multiplier = 2;
        Ab<ManaDrain>(t);
        Play(t);
        Assert.Equal((0, 27, 0), (f.hero.currentActions, f.hero.currentMana, f.enemy.currentMana));

        Effect focus = f.EffectTemplate<Effect>();
        Gain(f.enemy, 3, focus);
        f.hero.GainAnEffect(null, null, f.EffectTemplate<EffectBlock>(), 5, false);
        Card spell = f.CardTemplate(4, 0);
        Mesmerize mesmerize = Ab<Mesmerize>(spell);
        // The enemy plays the 4-mana spell with focus at 3 charges, and Mesmerize strips 3 from
        // the hero's block (5 → 2) and 3 from its mana (27 → 24).
        mesmerize.effectWithChargesTemplate = focus;
        GainManaBasedOnChargesOfEffectTemplate gain = Ab<GainManaBasedOnChargesOfEffectTemplate>(spell);
        gain.effectWithChargesTemplate = focus;
        gain.multiplier = 2;
        gain.baseAmount = 1;
        f.enemy.currentMana = 4;
        Play(spell, f.enemy);
        Assert.Equal((2, 24, 0), (f.hero.currentEffects[0].charges, f.hero.currentMana, f.hero.currentActions));
        Assert.Equal(7, f.enemy.currentMana); // 4 - 4 paid + 3 * 2 + 1

        t = New();
        Ab<GainManaBasedOnMultipleOfLastDiscard>(t).multiplier = 0.5f;
        Play(t, f.enemy);
        Assert.Equal(9, f.enemy.currentMana);

        t = New();
        RoundhouseKick kick = Ab<RoundhouseKick>(t);
        kick.damageAmount = 2;
        kick.bonusAmount = 3;
        // The two kicks deal 2 + 2 + 3 = 7 together; the hero's 2 remaining block absorbs 2, so HP
        // goes from 20 to 15, and losing 30 of 24 mana stops at 0.
        kick.manaLoss = 30;
        Play(t, f.enemy);
        Play(t, f.enemy);
        Assert.Equal((0, 15), (f.hero.currentMana, f.hero.currentHP)); // the block left took 2
    }

    [Fact]
    public void DeckMovingAbilitiesPutCopiesAndHandCardsWhereTheyName()
    {
        Lib(f.hero);
        Card gift = New(CardTag.Curse);
        Card t = New();
        PutCardsIntoDeck put = Ab<PutCardsIntoDeck>(t);
        // Both abilities give copies to the opponent: two on top of the enemy's library and one
        // into its hand, each owned by the enemy.
        put.cardTemplate = gift;
        put.copies = 2;
        put.onTop = true;
        PutCardsIntoHand give = Ab<PutCardsIntoHand>(t);
        give.cardTemplate = gift;
        give.copies = 1;
        Play(t);
        Assert.Equal(2, f.enemy.cardsInLibrary.Count);
        Assert.True(f.enemy.cardsInLibrary.TrueForAll(c => c.templateCard == gift && c.cardOwner == f.enemy));
        Assert.Equal(gift, Assert.Single(f.enemy.cardsInHand).templateCard);

        Card mine = Hand(f.hero, CardTag.Minion);
        t = New();
        PutHandCardsIntoDeck back = Ab<PutHandCardsIntoDeck>(t);
        back.cardsToPutIntoDeck = 1;
        back.selfPutBack = true;
        // onTop puts the card at index 0 of the library.
        back.onTop = true;
        Play(t);
        Assert.Equal(mine, f.hero.cardsInLibrary[0]);

        t = New();
        // The hero's Minion is removed from the game, and the enemy gains one library copy of the
        // same template.
        Ab<MoveMinionsToEnemy>(t);
        Play(t);
        Assert.Equal(new[] { mine }, f.hero.cardsRemovedFromGame);
        Assert.Equal(1, f.enemy.cardsInLibrary.FindAll(c => c.templateCard == mine.templateCard).Count);

        Card own = Hand(f.hero);
        t = New();
        // The hands trade places: the enemy now holds the hero's card, and the gift copy now in
        // the hero's hand is owned by the hero.
        Ab<SwapHands>(t);
        Play(t);
        Assert.Equal(own.templateCard, Assert.Single(f.enemy.cardsInHand).templateCard);
        Assert.Equal(gift, Assert.Single(f.hero.cardsInHand).templateCard);
        Assert.Equal(f.hero, f.hero.cardsInHand[0].cardOwner);
    }

    [Fact]
    public void EffectChargeAbilitiesAlterStackApplyResetAndRemoveEffects()
    {
        Effect rage = f.EffectTemplate<Effect>();
        Ab<AlterCharges>(rage).chargesToChange = 2;
        AlterChargesOnPlayCards onAttack = Ab<AlterChargesOnPlayCards>(rage);
        onAttack.tagToMatch = CardTag.Attack;
        onAttack.chargesToChange = 1;
        onAttack.resetToOneStartOfTurn = true;
        Ab<EndOfEnemyTurnResetCharges>(rage).chargesAmount = 5;
        ApplyEffectBasedOnCharges apply = Ab<ApplyEffectBasedOnCharges>(rage);
        apply.effectTemplate = f.EffectTemplate<EffectBlock>();
        apply.ToOpponent = true;
        apply.multiplier = 0.5f;
        // Gained with 1 charge; the hero's Attack adds 1, while the hero's Spell and the enemy's
        // Attack add nothing, which leaves 2.
        Effect effect = Gain(f.hero, 1, rage);

        Play(New(CardTag.Attack));
        Play(New(CardTag.Spell));
        Play(New(CardTag.Attack), f.enemy);
        Assert.Equal(2, effect.charges);
        // The abilities are called directly: AlterCharges adds 2 (to 4), ApplyEffectBasedOnCharges
        // gives the enemy 4 × 0.5 = 2 block, the hero's turn start resets the charges to 1, and
        // only the end of the enemy's turn resets them to 5.
        effect.GetComponent<AlterCharges>().PerformAbility();
        Assert.Equal(4, effect.charges);
        effect.GetComponent<ApplyEffectBasedOnCharges>().PerformAbility();
        Assert.Equal(2, f.enemy.currentEffects[0].charges);
        effect.GetComponent<AlterChargesOnPlayCards>().PlayerStartedTurn(f.hero);
        Assert.Equal(1, effect.charges);
        effect.GetComponent<EndOfEnemyTurnResetCharges>().PlayerEndedTurn(f.hero);
        Assert.Equal(1, effect.charges);
        effect.GetComponent<EndOfEnemyTurnResetCharges>().PlayerEndedTurn(f.enemy);
        Assert.Equal(5, effect.charges);

        Effect permanent = f.EffectTemplate<Effect>();
        permanent.isBeneficial = false;
        // A permanent harmful effect and a temporary harmful one join the enemy's block.
        f.enemy.GainAnEffect(null, null, permanent, 0, true);
        Effect curse = Gain(f.enemy, 0);
        curse.isBeneficial = false;
        Card t = New();
        Ab<RemoveBlock>(t).blockAmountToRemove = 2;
        Ab<RemoveLastEffects>(t).numberToRemove = 2;
        Ab<RemoveTemplateEffect>(t).effectTemplate = rage;
        Play(t);
        // Object.Destroy in Unity takes effect after the current frame, so a frame runs before the
        // lists are read; only the permanent effect is left on the enemy, and the rage copy is
        // gone from the hero.
        Engine.Frame(0);
        Assert.Equal(new[] { permanent }, f.enemy.currentEffects.ConvertAll(e => e.templateEffect));
        Assert.Empty(f.hero.currentEffects);
    }

    [Fact]
    public void StartOfGameTurnAndDrawTriggersRunInTheBattleFlowOnlyWhenTheyName()
    {
        GameDriver.Start();
        GameDriver.StartRun();
        BattleMenu b = MenuControl.Instance.battleMenu;
        HeroMenu hero = MenuControl.Instance.heroMenu;
        // With the tutorial done, no notification sits between the taps and the battle.
        b.battleTutorialFinished = true;
        Card herald = Cards.Damage("Herald", "Herald", 1, 2, 9, 9);
        // The assertions below show that herald's damage was dealt at setup while herald stayed
        // out of the hand, and that ambusher reached the hand.
        Ab<StartOfGamePerformOtherAbilities>(herald);
        Card ambusher = Cards.New("Ambusher", "Ambusher", "", 1, 9, 9);
        Ab<StartOfGamePutCardInHand>(ambusher);
        b.player.allOwnedCards.AddRange(new[] { herald, ambusher });
        GameDriver.Do("tap Item0", "tap ConfirmItemButton");
        Assert.Equal(2, hero.damageDealt);
        Assert.Contains(b.player.cardsInHand, c => c.templateCard == ambusher);
        Assert.DoesNotContain(b.player.cardsInHand, c => c.templateCard == herald);

        b.enemyPlayer.currentHP = b.enemyPlayer.maxHP = 100;
        Effect pulse = ContentBuilder.NewEffect<Effect>("Pulse", "Pulse", "", true, false);
        // Pulse fires every second turn and runs only the one ability that follows its trigger, so
        // the 10-damage ability never counts.
        StartOfPlayersTurnPerformOtherAbilities everyOther = Ab<StartOfPlayersTurnPerformOtherAbilities>(pulse);
        everyOther.everyXTurns = 2;
        everyOther.numberOfAbilitiesAfterThis = 1;
        Cards.AddDamage(pulse.gameObject, 1);
        Cards.AddDamage(pulse.gameObject, 10);
        b.player.GainAnEffect(null, null, pulse, 0, false);
        Card spark = Cards.New("Spark", "Spark", "", 1, 9, 9);
        Ab<OnDrawPerformOtherAbilities>(spark);
        Cards.AddDamage(spark.gameObject, 3);
        // Spark goes on top of the library so that the next refill draws it, and echo goes second
        // so that it is still in the library when an Attack is played.
        spark.CopyThisCard(b.player).PutThisCardInLibrary(0);
        Card echo = Cards.New("Echo", "Echo", "", 1, 9, 9);
        Ab<MoveCardToHandOnPlayCardWithTag>(echo).tagToMatch = CardTag.Attack;
        echo.CopyThisCard(b.player).PutThisCardInLibrary(1);

        // Slash is found by its Attack tag, and the drag command uses a 1-based position.
        int slash = b.visibleCardsInHand.FindIndex(v => v.card.tags.Contains(CardTag.Attack));
        GameDriver.Do("drag card " + (slash + 1) + " up");
        Assert.Contains(b.player.cardsInHand, c => c.templateCard == echo);
        // On the first turn, 2 from setup, 4 from the Slash and 3 from drawing Spark make 9, and
        // Pulse stays silent.
        GameDriver.Do("tap EndTurnButton");
        Assert.Equal(9, hero.damageDealt); // + the attack and the drawn Spark
        GameDriver.Do("tap EndTurnButton");
        Assert.Equal(10, hero.damageDealt); // + Pulse's first ability, on every second turn
    }

    [Fact]
    public void ConditionalsAgreeOnlyWhenTheirStateHolds()
    {
        Card t = New();
        Ab<Damage>(t).damageAmount = 1;
        Card card = BattleFixture.InHand(t, f.hero);
        Effect focus = f.EffectTemplate<Effect>();
        // Each check reads AIShouldPlay with every conditional currently on the card, then
        // destroys the one just tested and runs a frame so that it no longer counts in the next
        // check.
        void Check(bool expected, Conditional conditional)
        {
            Assert.Equal(expected, card.AIShouldPlay());
            Object.Destroy(conditional);
            Engine.Frame(0);
        }

        // The hero holds only this card, which is below the minimum of 2.
        ConditionalCardsInHand inHand = Ab<ConditionalCardsInHand>(card);
        inHand.minCards = 2;
        inHand.maxCards = 3;
        Check(false, inHand);
        Hand(f.enemy);
        // With one card each, the default ThenEnemy condition holds, and haveMore fails because 1
        // is not more than 1.
        Check(true, Ab<ConditionalCardsInHandThenEnemy>(card));
        ConditionalCardsInHandThenEnemy more = Ab<ConditionalCardsInHandThenEnemy>(card);
        more.haveMore = true;
        Check(false, more);
        Gain(f.hero, 2, focus);
        // The 2 focus charges do not reach the amount of 3.
        ConditionalEffectChargesAboveAmount charges = Ab<ConditionalEffectChargesAboveAmount>(card);
        charges.effectWithChargesTemplate = focus;
        charges.minAmount = 3;
        Check(false, charges);
        ConditionalHasEffect has = Ab<ConditionalHasEffect>(card);
        has.effectTemplates.Add(focus);
        Check(true, has);
        // The hero at 20 is above the enemy at 19, and the enemy is not at max life, which
        // negative requires.
        f.enemy.currentHP = 19;
        ConditionalEffectLifeTotalCompare above = Ab<ConditionalEffectLifeTotalCompare>(card);
        above.aboveEnemy = true;
        Check(true, above);
        ConditionalPlayerHasMaxLife life = Ab<ConditionalPlayerHasMaxLife>(card);
        life.enemyLife = true;
        life.negative = true;
        Check(true, life);
        // Round 4 lies outside 1 to 3.
        f.battle.currentRound = 4;
        ConditionalRound round = Ab<ConditionalRound>(card);
        round.minRound = 1;
        round.maxRound = 3;
        Check(false, round);
        Lib(f.hero, CardTag.Spell);
        // This last conditional is not destroyed, and the Spell just added is the only card in the
        // hero's library, so it is the top card.
        Ab<ConditionalTopCardOfDeck>(card).tagToMatch = CardTag.Spell;
        Assert.True(card.AIShouldPlay());
    }
}
