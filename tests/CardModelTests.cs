/*
 * Drives Card's own methods on a small two-player battle fixture: each check builds card or effect
 * templates, adds ability components to them, and plays them for the hero or the enemy. It then
 * reads HP, mana, charges, piles and the game's progress counters. Each xUnit run of a check gets
 * a new instance and so a fresh BattleFixture, which puts the hero and the enemy at 20 HP.
 */
using UnityEngine;
using Xunit;

// The card model (Player, effects, abilities, skills) through Card's own methods and the game's abilities.
public class CardModelTests
{
    readonly BattleFixture f = new BattleFixture();

    /// <summary>
    /// Adds the component to the same GameObject as the given item and returns it, so a caller can
    /// set the new ability's field in one expression.
    /// </summary>
    static T With<T>(Component item) where T : Component
    {
        return item.gameObject.AddComponent<T>();
    }

    Card DamageCard(int amount)
    {
        Card card = f.CardTemplate();
        With<Damage>(card).damageAmount = amount;
        return card;
    }

    [Fact]
    public void PlayingACardPaysRunsItsAbilitiesTellsGameItemsAndDiscardsIt()
    {
        // An effect holding an AlterChargesOnPlayCards with a change of 1, gained with 1 charge,
        // ends at 2 charges once the card below is played.
        Effect counting = f.EffectTemplate<Effect>();
        With<AlterChargesOnPlayCards>(counting).chargesToChange = 1;
        f.hero.GainAnEffect(null, null, counting, 1, false);
        Card template = f.CardTemplate(2, 1, CardTag.Potion, CardTag.Spell, CardTag.Action);
        With<Damage>(template).damageAmount = 3;

        Card played = BattleFixture.Play(template, f.hero);

        // The card's damage of 3 takes the enemy from 20 to 17; the 8 and 2 are what the hero has
        // left after paying the template's costs.
        Assert.Equal((8, 2, 17), (f.hero.currentMana, f.hero.currentActions, f.enemy.currentHP));
        Assert.Equal(2, f.hero.currentEffects[0].charges);
        Assert.Equal(new[] { played }, f.hero.cardsInDiscard);
        Assert.Empty(f.hero.cardsInHand);
        ProgressMenu progress = MenuControl.Instance.progressMenu;
        // One card tagged Potion, Spell and Action adds one to each of the three counters.
        Assert.Equal((1, 1, 1), (progress.potionsConsumed, progress.spellsCast, progress.actionsPlayed));

        // a fused card's sub-cards act for the fused card's owner (here the enemy)
        FusedCard fused = f.CardTemplate().gameObject.AddComponent<FusedCard>();
        // The two sub-cards deal 2 each, so the hero falls from 20 to 16, and only the fused copy
        // lands in the enemy's discard pile.
        fused.cardNames.Add("F");
        for (int i = 0; i < 2; i++)
        {
            Card sub = DamageCard(2);
            sub.transform.SetParent(fused.transform);
            fused.subCards.Add(sub);
        }
        Card fusedCopy = BattleFixture.Play(fused, f.enemy);
        Assert.Equal(16, f.hero.currentHP);
        Assert.Equal(new[] { fusedCopy }, f.enemy.cardsInDiscard);
    }

    [Fact]
    public void ACounterSkipsACardAndADistractionOnlyTheFirstCardOfItsPlayer()
    {
        Card hit = DamageCard(3);
        f.enemy.GainAnEffect(null, null, f.EffectTemplate<EffectCounter>(), 1, false);
        Effect counter = f.enemy.currentEffects[0];

        // The enemy's counter with 1 charge takes the whole 3 damage, so the enemy stays at 20 and
        // the counter is removed.
        Card countered = BattleFixture.Play(hit, f.hero);
        // Advances a frame so the removed counter's destroyed object compares equal to null.
        Engine.Frame(0);
        Assert.Equal(20, f.enemy.currentHP);
        Assert.True(counter == null);
        Assert.Empty(f.enemy.currentEffects);
        Assert.Contains(countered, f.hero.cardsInDiscard);
        BattleFixture.Play(hit, f.hero);
        Assert.Equal(17, f.enemy.currentHP);

        // A counter that also holds a Distraction is gained by the hero with 2 charges. It stops
        // the hero's next card (17 stays 17), but the card after lands (17 to 14), leaving 1
        // charge.
        EffectCounter distraction = f.EffectTemplate<EffectCounter>();
        With<Distraction>(distraction);
        f.hero.GainAnEffect(null, null, distraction, 2, false);
        BattleFixture.Play(hit, f.hero);
        Assert.Equal(17, f.enemy.currentHP);
        BattleFixture.Play(hit, f.hero);
        Assert.Equal(14, f.enemy.currentHP);
        Assert.Equal(1, f.hero.currentEffects[0].charges);
    }

    [Fact]
    public void DamageGoesThroughBlockThenHpAndHealingStopsAtMaxHp()
    {
        f.enemy.GainAnEffect(null, null, f.EffectTemplate<EffectBlock>(), 3, false);
        Card hit = DamageCard(2);
        // Block of 3 absorbs the 2 damage in full, so HP stays at 20 and block drops to 1.
        BattleFixture.Play(hit, f.hero);
        Assert.Equal((20, 1), (f.enemy.currentHP, f.enemy.currentEffects[0].charges));
        // The remaining 1 block absorbs half of the next 2 damage, so only 1 reaches HP (20 to
        // 19). The empty block is removed, and only that 1 point counts as damage dealt.
        BattleFixture.Play(hit, f.hero);
        Assert.Equal(19, f.enemy.currentHP);
        Assert.Empty(f.enemy.currentEffects);
        Assert.Equal(1, MenuControl.Instance.heroMenu.damageDealt);

        // Damage from the enemy's card lowers the hero's HP but leaves the damage-dealt counter at
        // 1.
        BattleFixture.Play(hit, f.enemy);
        Assert.Equal(18, f.hero.currentHP);
        Assert.Equal(1, MenuControl.Instance.heroMenu.damageDealt);

        Card heal = f.CardTemplate();
        With<Heal>(heal).healAmount = 10;
        // Healing 10 from 18 is capped at the hero's maximum of 20.
        BattleFixture.Play(heal, f.hero);
        Assert.Equal(20, f.hero.currentHP);
    }

    [Fact]
    public void DrawingFromAnEmptyLibraryShufflesTheDiscardPileBackElseDrawsNothing()
    {
        Card discarded = BattleFixture.InHand(f.CardTemplate(), f.hero);
        discarded.DiscardThisCard();
        Card draw = f.CardTemplate();
        With<DrawCards>(draw).cardsToDraw = 2;

        // Both draws find the library empty. The first reshuffles the discarded card back and
        // draws it; the second finds nothing, since the played card only reaches the discard pile
        // afterwards.
        Card played = BattleFixture.Play(draw, f.hero);

        Assert.Equal(new[] { discarded }, f.hero.cardsInHand);
        Assert.Empty(f.hero.cardsInLibrary);
        Assert.Equal(new[] { played }, f.hero.cardsInDiscard);
    }

    [Fact]
    public void GainingEffectsStacksChargesByTemplateMarksPermanentTellsGameItemsAndLosingDestroys()
    {
        EffectBlock block = f.EffectTemplate<EffectBlock>();
        Effect relapse = f.EffectTemplate<Effect>();
        With<TimeRelapse>(relapse);
        Effect blessing = f.EffectTemplate<Effect>();
        // Two gains of one template stack into a single effect with 2 + 3 = 5 charges.
        f.hero.GainAnEffect(null, null, block, 2, false);
        f.hero.GainAnEffect(null, null, block, 3, false);
        f.hero.currentHP = 15;
        // The two TimeRelapse gains stay separate effects, each remembering the HP it was gained
        // at (15, then 12).
        f.hero.GainAnEffect(null, null, relapse, 0, false);
        f.hero.currentHP = 12;
        f.hero.GainAnEffect(null, null, relapse, 0, false);
        f.hero.GainAnEffect(null, null, blessing, 0, true);

        Effect stacked = Assert.Single(f.hero.GetEffectsLikeTemplate(block));
        Assert.Equal((5, f.hero), (stacked.charges, stacked.playerEffected));
        var relapses = f.hero.GetEffectsLikeTemplate(relapse);
        Assert.Equal(2, relapses.Count);
        relapses[0].GetComponent<TimeRelapse>().PerformAbility(); // back to the HP it was gained at
        Assert.Equal(15, f.hero.currentHP);

        Card cleanse = f.CardTemplate();
        With<RemoveAllNonPermanentEffects>(cleanse);
        // The cleanse removes every effect but the permanent blessing; the frame then lets the
        // removed effects' objects compare equal to null.
        BattleFixture.Play(cleanse, f.hero);
        Engine.Frame(0);
        Effect kept = Assert.Single(f.hero.currentEffects);
        Assert.True(kept.isPermanent && kept.templateEffect == blessing);
        Assert.True(stacked == null && relapses[0] == null && relapses[1] == null);
    }

    [Fact]
    public void FailingConditionalsStopAnAbilityAndTheAiFromPlayingIt()
    {
        Card template = DamageCard(3);
        // The damage only happens while the playing player is at maximum life.
        With<ConditionalPlayerHasMaxLife>(template).playerLife = true;
        Card card = BattleFixture.InHand(template, f.hero);
        Assert.True(card.AIShouldPlay());
        card.PlayThisCard();
        Assert.Equal(17, f.enemy.currentHP);

        // At 19 HP the condition fails, so the AI declines the card and playing it anyway leaves
        // the enemy at 17.
        f.hero.currentHP = 19;
        card = BattleFixture.InHand(template, f.hero);
        Assert.False(card.AIShouldPlay());
        card.PlayThisCard();
        Assert.Equal(17, f.enemy.currentHP);
    }

    [Fact]
    public void ConsumeRemovesTheTemplateFromTheDeckExhaustOnlyFromTheBattle()
    {
        Card potion = f.CardTemplate();
        With<Consume>(potion);
        Card tired = f.CardTemplate();
        With<Exhaust>(tired);
        f.hero.allOwnedCards.AddRange(new[] { potion, tired });

        // Both cards go to the removed-from-game pile rather than the discard pile. Only Consume
        // also takes its template out of the owned deck, so the exhausted template stays.
        Card consumed = BattleFixture.Play(potion, f.hero);
        Card exhausted = BattleFixture.Play(tired, f.hero);

        Assert.Equal(new[] { consumed, exhausted }, f.hero.cardsRemovedFromGame);
        Assert.Empty(f.hero.cardsInDiscard);
        Assert.Equal(new[] { tired }, f.hero.allOwnedCards);
    }
}
