/*
 * Plays each game feature through the Play helpers: load a scene, run frames with held input names
 * such as "Horizontal=1", then assert on the objects, colours, velocities and console output that
 * result. Play.Frames releases all input before setting its list, so a call with no names is a
 * frame with nothing held. The stub Input reads that as an up edge for anything held the frame
 * before. Frame counts map to time at 0.02 s a frame, so 50 frames are one second. RuleTests also
 * uses Pick and BlowFireIntoBeacon.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the game does, played in its scene as the example builds it.</summary>
public class GameTests
{
    /// <summary>
    /// Fully transparent black, the colour expected on a wing with no note or a control icon not in
    /// use.
    /// </summary>
    static readonly Color Clear = new Color(0, 0, 0, 0);

    [Fact]
    public void Walk()
    {
        Play.Load("Overworld");
        var player = Play.Find("Player");
        var sprite = player.GetComponent<SpriteRenderer>();
        var dust = player.GetComponent<ParticleSystem>();
        // Thirteen frames of Vertical=1: 4.8 is 20 units a second × 0.02 s × 12 steps, and the
        // dust is expected only after two more frames of walking.
        Play.Frames(13, "Vertical=1");
        Assert.Equal(new Vector3(0, 4.8f, 0), player.transform.position);
        Assert.Equal("walking", sprite.sprite.name);
        Assert.False(dust.isPlaying);
        Play.Frames(2, "Vertical=1");
        Assert.True(dust.isPlaying);

        // With both axes held the velocity is expected to be (-14, 14) rather than (-20, 20).
        // flipX stays false facing left and turns true after frames holding Horizontal=1.
        Play.Frames(2, "Horizontal=-1", "Vertical=1");
        Assert.Equal(new Vector2(-14, 14), player.GetComponent<Rigidbody2D>().velocity);
        Assert.False(sprite.flipX);
        Play.Frames(2, "Horizontal=1");
        Assert.True(sprite.flipX);
        // No names are given, so every axis is released and the sprite is expected to go back to
        // standing.
        Play.Frames(2);
        Assert.Equal("standing", sprite.sprite.name);
    }

    [Fact]
    public void PickUpScents()
    {
        Play.Load("Overworld");
        var player = Play.Find("Player");
        // Output collects what these 7 frames write to the console, which must include "plays
        // pickup". Citrus is expected to be gone, its note on the stack, Wing 1 yellow and the
        // camera shaken off zero.
        var output = Play.Output(() => Play.Frames(7, "Horizontal=1"));
        Assert.Null(Play.Find("Citrus"));
        Assert.Equal(new[] { SmellObject.Note_Category.Citrus }, player.GetComponent<Inventory>().NoteStack);
        Assert.Equal(Color.yellow, Play.Find("Wing 1").GetComponent<Image>().color);
        Assert.Equal(Clear, Play.Find("Wing 2").GetComponent<Image>().color);
        Assert.NotEqual(Vector3.zero, Camera.main.transform.localPosition);
        Assert.Contains("plays pickup", output);
        Assert.InRange(player.GetComponent<AudioSource>().pitch, 0.5f, 1.5f);

        // Fifteen more frames to the right pass Wooded as well, after which a candle can be
        // crafted.
        Play.Frames(15, "Horizontal=1");
        Assert.Null(Play.Find("Wooded"));
        Assert.True(player.GetComponent<Character>().CanCraftCandle());
    }

    [Fact]
    public void CraftAndThrowACandle()
    {
        Play.CollectThree();
        var player = Play.Find("Player");
        // Fire2 is held one frame and released the next, which the stub Input reports as
        // GetButtonUp. The candle is expected at the player's position, moving right at 20 units a
        // second, with the stack and wings emptied.
        Play.Frames(1, "Fire2");
        Play.Frames(1);
        var candle = Object.FindObjectOfType<Candle>();
        Assert.Equal(player.transform.position, candle.transform.position);
        Assert.Equal(new Vector2(20, 0), candle.GetComponent<Rigidbody2D>().velocity);
        Assert.Empty(player.GetComponent<Inventory>().NoteStack);
        Assert.Equal(Clear, Play.Find("Wing 3").GetComponent<Image>().color);
        Assert.False(player.GetComponent<Character>().CanCraftCandle());

        // Crafting with one note held clears its wing too.
        Play.Load("Overworld");
        // Seven frames right reach only Citrus, as in PickUpScents, and CraftCandle is then called
        // directly rather than through Fire2.
        Play.Frames(7, "Horizontal=1");
        Play.Find("Player").GetComponent<Inventory>().CraftCandle();
        Assert.Equal(Clear, Play.Find("Wing 1").GetComponent<Image>().color);
    }

    [Fact]
    public void Vacuum()
    {
        Play.Load("Overworld");
        var player = Play.Find("Player");
        var harv = Play.Find("Harv").GetComponent<Rigidbody2D>();
        // Three frames holding Fire1 are expected to pull Harv along +x, light Ctrl red and show
        // the sucking sprite. Holding Fire2 then slows Harv and moves the red to Alt.
        Play.Frames(3, "Fire1");
        Assert.True(harv.velocity.x > 0);
        Assert.Equal(Color.red, Play.Find("Ctrl").GetComponent<Image>().color);
        Assert.Equal("sucking", player.GetComponent<SpriteRenderer>().sprite.name);
        var pulled = harv.velocity.x;
        Play.Frames(2, "Fire2");
        Assert.True(harv.velocity.x < pulled);
        Assert.Equal(Clear, Play.Find("Ctrl").GetComponent<Image>().color);
        Assert.Equal(Color.red, Play.Find("Alt").GetComponent<Image>().color);
    }

    /// <summary>Steps down so that the vacuum faces the fire, then blows it into the beacon.</summary>
    internal static void BlowFireIntoBeacon()
    {
        // Two frames holding down, then one frame with nothing held, then 20 frames of Fire2.
        Play.Frames(2, "Vertical=-1");
        Play.Frames(1);
        Play.Frames(20, "Fire2");
    }

    [Fact]
    public void LightTheBeacon()
    {
        Play.Load("Overworld");
        var fire = Play.Find("Fire");
        BlowFireIntoBeacon();
        // Blowing the fire in is expected to stop its particles, remove the Flame child, retag it
        // Collectable, whiten it and switch the beacon sprite to lit.
        Assert.False(fire.GetComponent<ParticleSystem>().isPlaying);
        Assert.Null(Play.Find("Flame"));
        Assert.Equal("Collectable", fire.tag);
        Assert.Equal(Color.white, fire.GetComponent<SpriteRenderer>().color);
        Assert.Equal("lit beacon", Play.Find("Beacon").GetComponent<SpriteRenderer>().sprite.name);
        var area = Play.Find("Light Area");
        // 200 frames are 4 s at 0.02 s a frame, so the light area has started growing but not
        // reached 100. After 450 frames in all (9 s) it is expected at exactly 100.
        Play.Frames(200);
        Assert.InRange(area.transform.localScale.x, 1, 99.9f);
        Play.Frames(250);
        Assert.Equal(Vector3.one * 100, area.transform.localScale);
    }

    [Fact]
    public void WanderingEnemies()
    {
        Play.CollectThree();
        var cletus = Play.Find("Dark Cletus");
        // After the three pickups Dark Cletus is red and moving at 3, checked to three decimal
        // places. A thrown candle and 20 frames are expected to turn it white.
        Assert.Equal(Color.red, cletus.GetComponent<SpriteRenderer>().color);
        Assert.Equal(3, cletus.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
        Play.Frames(1, "Fire2");
        Play.Frames(20);
        Assert.Equal(Color.white, cletus.GetComponent<SpriteRenderer>().color);

        Play.Load("Overworld");
        var harv = Play.Find("Harv").GetComponent<Rigidbody2D>();
        // Harv keeps still for the first 50 frames and moves at 2 on the 51st. Zeroing its
        // velocity shows that the next push comes 200 frames, 4 s, later.
        Play.Frames(50);
        Assert.Equal(Vector2.zero, harv.velocity);
        Play.Frames(1);
        Assert.Equal(2, harv.velocity.magnitude, 3);
        harv.velocity = Vector2.zero;
        Play.Frames(199);
        Assert.Equal(Vector2.zero, harv.velocity);
        Play.Frames(1);
        Assert.Equal(2, harv.velocity.magnitude, 3);
    }

    /// <summary>Waits until the option lights, then picks it with Space.</summary>
    internal static void Pick(NotePyramidRoulette wheel, int option)
    {
        // Gives up after 500 frames. The frames before hold nothing, so the Space frame is a fresh
        // key-down edge for GetKeyDown.
        for (int i = 0; i < 500 && !wheel.Options[option].activeSelf; i++)
        {
            Play.Frames(1);
        }
        Play.Frames(1, "Space");
    }

    [Fact]
    public void NoteRouletteCombat()
    {
        Play.Load("Overworld");
        var player = Play.Find("Player");
        // After 24 frames left, the wheel is expected 10 units above the player. Two more frames
        // show the player held still and only option 0 lit.
        Play.Frames(24, "Horizontal=-1");
        var wheel = Object.FindObjectOfType<NotePyramidRoulette>();
        Assert.Equal(player.transform.position + Vector3.up * 10, wheel.transform.position);
        Play.Frames(2, "Horizontal=-1");
        Assert.Equal(Vector2.zero, player.GetComponent<Rigidbody2D>().velocity);
        Assert.True(wheel.Options[0].activeSelf);
        Assert.False(wheel.Options[1].activeSelf);

        // A picked option turns half-transparent green and the camera shakes. Picks 0, 2 and 6 are
        // expected to end the fight within 26 frames, removing Harv and the wheel and freeing
        // movement at 20 units a second.
        Pick(wheel, 0);
        Assert.Equal(new Color(0, 1, 0, 0.5f), wheel.Options[0].GetComponent<SpriteRenderer>().color);
        Assert.NotEqual(Vector3.zero, Camera.main.transform.localPosition);
        Play.Frames(22);
        Assert.False(wheel.Options[2].activeSelf);
        Pick(wheel, 2);
        Pick(wheel, 6);
        Play.Frames(26);
        Assert.Null(Play.Find("Harv"));
        Assert.Null(Object.FindObjectOfType<NotePyramidRoulette>());
        Play.Frames(2, "Horizontal=1");
        Assert.Equal(new Vector2(20, 0), player.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void CardCombat()
    {
        Play.Load("CardCombatDemo");
        Play.Frames(2);
        var cauldron = Play.Find("Cauldron");
        var cards = Object.FindObjectsOfType<ScentCard>();
        // The three cards lie at x -4, 0 and 4. Each Drag below starts at one of those x values at
        // y -4 and ends at (0, 0).
        Assert.Equal(new[] { -4f, 0, 4 }, cards.Select(c => c.transform.position.x));
        Play.Drag(-4, -4, 0, 0);
        // The first card tints the cauldron and removes Scent Card Top. The second leaves no Big
        // Candle yet, and the third puts one at the cauldron.
        Assert.Equal(new Color(2, 2, 2, 2), cauldron.GetComponent<SpriteRenderer>().color);
        Assert.Null(Play.Find("Scent Card Top"));
        Play.Drag(0, -4, 0, 0);
        Assert.Null(Play.Find("Big Candle"));
        Play.Drag(4, -4, 0, 0);
        Assert.Equal(cauldron.transform.position, Play.Find("Big Candle").transform.position);

        // Ending the turn is expected to finish the enemy: the HP text reads stankquished, the
        // meter reads 4, and three cards are in the scene again.
        Object.FindObjectOfType<CardCombatManager>().EndTurn();
        Play.Frames(1);
        Assert.Equal("stankquished", Play.Find("Enemy HP").GetComponent<Text>().text);
        Assert.Equal("4", Play.Find("Stank Meter").GetComponent<Text>().text);
        Assert.Null(Play.Find("Enemy"));
        Assert.Equal(3, Object.FindObjectsOfType<ScentCard>().Length);

        // ResetScene is expected to bring the enemy back at 30 HP. A frame holding Escape is
        // expected to clear Application.isPlaying.
        CardCombatManager.ResetScene();
        Play.Frames(1);
        Assert.Equal("30", Play.Find("Enemy HP").GetComponent<Text>().text);
        Assert.NotNull(Play.Find("Enemy"));
        Play.Frames(1, "Escape");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void TheEnemyFiresBack()
    {
        // With altPlay the scene is built differently and the enemy answers EndTurn with a Stank
        // Bullet. 80 frames later (1.6 s) there are two card spawners and four cards.
        Play.Load("CardCombatDemo", altPlay: true);
        Play.Frames(2);
        Object.FindObjectOfType<CardCombatManager>().EndTurn();
        Assert.NotNull(Play.Find("Stank Bullet"));
        Play.Frames(80);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("CardSpawner").Length);
        Assert.Equal(4, Object.FindObjectsOfType<ScentCard>().Length);
    }

    static void Spin()
    {
        // Mouse0 stays held for 11 frames while the pointer jumps between x 0 and 100, so only the
        // first of those frames is a button-down edge.
        Input.mousePosition = Vector3.zero;
        Play.Frames(1, "Mouse0");
        for (int i = 1; i <= 10; i++)
        {
            Input.mousePosition = new Vector3(i % 2 * 100, 0, 0);
            Play.Frames(1, "Mouse0");
        }
    }

    [Fact]
    public void SpinTheCauldron()
    {
        Play.Load("CardCombatDemo");
        Play.Frames(2);
        Spin();
        // Spinning is expected to drive the cauldron's angular velocity below -1000 and leave the
        // Big Candle at the origin. In CauldronDemo it turns Goop into a Big Candle.
        Assert.True(Play.Find("Cauldron").GetComponent<Rigidbody2D>().angularVelocity < -1000);
        Assert.Equal(Vector3.zero, Play.Find("Big Candle").transform.position);

        Play.Load("CauldronDemo");
        Play.Frames(1);
        Spin();
        Assert.Null(Play.Find("Goop"));
        Assert.NotNull(Play.Find("Big Candle"));
    }

    [Fact]
    public void ScentItems()
    {
        Play.Load("CauldronDemo");
        Play.Frames(1);
        // The drag from x -4 is expected to use up Red Scent and tint the cauldron. The throw from
        // x 4 to y 6 uses up Blue Scent, halves the enemy's scale and sets it spinning.
        Play.Drag(-4, -4, 0, 0);
        Assert.Null(Play.Find("Red Scent"));
        Assert.Equal(new Color(2, 1, 1, 2), Play.Find("Cauldron").GetComponent<SpriteRenderer>().color);
        Play.Drag(4, -4, 0, 6);
        Assert.Null(Play.Find("Blue Scent"));
        var enemy = Play.Find("Enemy");
        Assert.Equal(Vector3.one / 2, enemy.transform.localScale);
        Assert.True(enemy.GetComponent<Rigidbody2D>().angularVelocity > 0);
    }

    [Fact]
    public void OldVacuum()
    {
        Play.Load("SuckDemo");
        // Of the two rigidbodies named Dust, after 10 frames of Fire1 the first is expected inside
        // x 5 and moving toward -x. The second stays at (-7, 0, 0).
        var dust = Object.FindObjectsOfType<Rigidbody>().Where(b => b.gameObject.name == "Dust").ToArray();
        Play.Frames(10, "Fire1");
        Assert.True(dust[0].transform.position.x < 5 && dust[0].velocity.x < 0);
        Assert.Equal(new Vector3(-7, 0, 0), dust[1].transform.position);
        var vacuum = Play.Find("Vacuum");
        // OnDrawGizmosSelected is sent by hand. Its sphere shows in the output after Fire1 frames
        // but not after a released frame, unless ShowBubble is set.
        Assert.Contains("DrawWireSphere", Play.Output(() => vacuum.SendMessage("OnDrawGizmosSelected")));
        Play.Frames(1);
        Assert.Equal("", Play.Output(() => vacuum.SendMessage("OnDrawGizmosSelected")));
        vacuum.GetComponent<SuckObjects>().ShowBubble = true;
        Assert.Contains("DrawWireSphere", Play.Output(() => vacuum.SendMessage("OnDrawGizmosSelected")));
    }

    [Fact]
    public void BillboardFacesTheCamera()
    {
        Play.Load("Overworld");
        Play.Frames(1);
        // After one frame the label's forward is expected to be the unit vector (0, 0.6, 0.8).
        Assert.Equal(new Vector3(0, 0.6f, 0.8f), Play.Find("Beacon Label").transform.forward);
    }

    [Fact]
    public void CameraShakesAndReturns()
    {
        Play.Load("Overworld");
        Play.Frames(1);
        var camera = Camera.main.transform;
        // Right after HitShake(0.1f, 1f) the camera is off zero by at most 0.5 in x. Six frames
        // later, 0.12 s, it is expected back at (0, 0, -10).
        camera.GetComponent<CameraShake>().HitShake(0.1f, 1f);
        Assert.NotEqual(Vector3.zero, camera.localPosition);
        Assert.InRange(camera.localPosition.x, -0.5f, 0.5f);
        Play.Frames(6);
        Assert.Equal(new Vector3(0, 0, -10), camera.position);
    }

    [Fact]
    public void AddANoteFromACaller()
    {
        Play.Load("Overworld");
        Play.Frames(1);
        var inventory = Play.Find("Player").GetComponent<Inventory>();
        var citrus = Play.Find("Citrus").GetComponent<SmellObject>();
        // Adding the same Citrus twice from code is expected to count 6 for its category and push
        // two stack entries.
        inventory.AddNote(citrus);
        inventory.AddNote(citrus);
        Assert.Equal(6, inventory.ObtainedNotes[SmellObject.Note_Category.Citrus]);
        Assert.Equal(2, inventory.NoteStack.Count);
    }

    [Fact]
    public void ScentColours()
    {
        Play.Load("Overworld");
        Play.Frames(1);
        foreach (var name in new[] { "Citrus", "Floral", "Wooded" })
        {
            var scent = Play.Find(name);
            Assert.Equal(scent.GetComponent<SmellObject>().GetColor(), scent.GetComponent<SpriteRenderer>().color);
        }
        Assert.Equal(Color.yellow, Play.Find("Citrus").GetComponent<SpriteRenderer>().color);
        // Floral's green and blue are 138 and 245 out of 255.
        Assert.Equal(new Color(1, 138f / 255f, 245f / 255f, 1), Play.Find("Floral").GetComponent<SpriteRenderer>().color);
    }
}
