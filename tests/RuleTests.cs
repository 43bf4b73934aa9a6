/*
 * Plays the rules the game rests on, each in a scene built through Play. The rules are card damage
 * per turn, a roulette pick that rolls again, a pickup refused with three notes held, a second
 * fire near a lit beacon, and a Fire2 release with one note.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the game rests on.</summary>
public class RuleTests
{
    /// <summary>
    /// Ends the card turn, runs one frame so the HP text updates, and returns that text.
    /// </summary>
    static string EndTurn()
    {
        Object.FindObjectOfType<CardCombatManager>().EndTurn();
        Play.Frames(1);
        return Play.Find("Enemy HP").GetComponent<Text>().text;
    }

    [Fact]
    public void CardDamageByTier()
    {
        Play.Load("CardCombatDemo");
        Play.Frames(2);
        Play.Drag(0, -4, 0, 0);
        // A card thrown at the enemy ends the turn too.
        Play.Drag(-4, -4, 0, 6);
        // After those two drags the enemy is still expected at 30 HP.
        Assert.Equal("30", Play.Find("Enemy HP").GetComponent<Text>().text);
        Play.Drag(-4, -4, 0, 0);
        // Across the four EndTurn calls HP goes 30, 17, 17, 17, 5: 13 points on the first, none
        // for two turns, then 12.
        Assert.Equal("17", EndTurn());
        Play.Drag(4, -4, 0, 0);
        Assert.Equal("17", EndTurn());
        Assert.Equal("17", EndTurn());
        Assert.Equal("5", EndTurn());
    }

    [Fact]
    public void ThreeNotesOfOneTierRollAgain()
    {
        Play.Load("Overworld");
        // 26 frames left reach Harv's wheel, as in NoteRouletteCombat.
        Play.Frames(26, "Horizontal=-1");
        var wheel = Object.FindObjectOfType<NotePyramidRoulette>();
        GameTests.Pick(wheel, 2);
        GameTests.Pick(wheel, 3);
        GameTests.Pick(wheel, 4);
        // Unlike picks 0, 2 and 6, picks 2, 3 and 4 are expected to leave Harv in the scene. The
        // selection is emptied and option 2 goes back to UnselectedColor.
        Play.Frames(26);
        Assert.NotNull(Play.Find("Harv"));
        Assert.Empty(wheel.SelectedNotes);
        Assert.Equal(wheel.UnselectedColor, wheel.Options[2].GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void AFourthPickupIsRefusedWhileACandleIsReady()
    {
        Play.Load("Overworld");
        // A copy of Citrus at x 12. After 30 frames right it is expected untouched, with three
        // notes held.
        var fourth = Object.Instantiate(Play.Find("Citrus"), new Vector3(12, 0, 0), Quaternion.identity);
        Play.Frames(30, "Horizontal=1");
        Assert.NotNull(Play.Find("Citrus"));
        Assert.Equal(new Vector3(12, 0, 0), fourth.transform.position);
        Assert.Equal(3, Play.Find("Player").GetComponent<Inventory>().NoteStack.Count);
    }

    [Fact]
    public void ALitBeaconLeavesMoreFireAlone()
    {
        Play.Load("Overworld");
        // The second fire starts at (8, -8), away from the first. Once the beacon is lit it is
        // moved to (0, -7.5) and is expected to keep burning, stay Untagged and keep its Flame
        // child.
        var second = Object.Instantiate(Play.Find("Fire"), new Vector3(8, -8, 0), Quaternion.identity);
        GameTests.BlowFireIntoBeacon();
        second.transform.position = new Vector3(0, -7.5f, 0);
        Play.Frames(2);
        Assert.True(second.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("Untagged", second.tag);
        Assert.Equal("Flame", second.transform.GetChild(0).gameObject.name);
    }

    [Fact]
    public void ReleasingFire2WithFewerThanThreeNotesCraftsNothing()
    {
        Play.Load("Overworld");
        // Eight frames right collect one note. A Fire2 press and release then leaves no Candle,
        // one note and Wing 1 still yellow.
        Play.Frames(8, "Horizontal=1");
        Play.Frames(1, "Fire2");
        Play.Frames(1);
        Assert.Null(Object.FindObjectOfType<Candle>());
        Assert.Single(Play.Find("Player").GetComponent<Inventory>().NoteStack);
        Assert.Equal(Color.yellow, Play.Find("Wing 1").GetComponent<Image>().color);
    }
}
