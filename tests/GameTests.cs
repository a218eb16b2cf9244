// One test a job of the game, through the example's scenes as a player plays them, then the rules the jobs rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// The engine is one for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Most facts start from Load, so they share one seeded random stream and a freshly loaded Fight
/// scene, and time moves only through Game.Wait; Calm is used wherever a heal has to be measured on
/// its own.
/// </summary>
public class GameTests
{
    static void Load(int seed = 1)
    {
        // Seeding first makes the random part choices and mini game draws repeat from run to run
        // for a given seed.
        Random.InitState(seed);
        Scenes.Register();
        SceneManager.LoadScene("Fight");
        // Gives the loaded scene a tenth of a second of game time before any test inspects it.
        Game.Wait(.1f);
    }

    static BaseBody[] Parts(string builder)
    {
        var t = GameObject.Find(builder).transform;
        // Children are read in sibling order, so index 0 is the chest and the limbs follow in the
        // order the assembly test checks.
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<BaseBody>()).ToArray();
    }

    static float Hp() => Parts("Monster1").Sum(p => p.hp);

    /// <summary>How much player one's monster gained while act ran.</summary>
    static float Gain(Action act)
    {
        float before = Hp();
        act();
        // Can come out negative while the other monster's limbs still hit, which is why heal tests
        // call Calm first.
        return Hp() - before;
    }

    /// <summary>A heal of that fraction of one of player one's limbs' base hp.</summary>
    static void AssertHeals(float fraction, float gain) =>
        Assert.Contains(Parts("Monster1").Skip(1), limb => Math.Abs(limb.baseHp * fraction - gain) < 1e-3);

    // With the other monster's limbs broken, nothing hits player one and only heals change its hp.
    static void Calm()
    {
        // Skip(1) spares the chest and strikes only the limbs.
        foreach (var part in Parts("Monster2").Skip(1)) part.reciveDmg(1000);
    }

    static GameObject Spawn(string game)
    {
        // First throws if no part of player one carries a mini game of that name.
        var part = Parts("Monster1").First(p => p.miniGame.name == game);
        Assert.Null(Game.Press(part.name, "activateMiniGame"));
        Game.Wait(Game.Step);
        // Instantiated copies get the prefab's name with "(Clone)" appended, which is how the
        // spawned game is found.
        return GameObject.Find(game + "(Clone)");
    }

    /// <summary>
    /// Only x and y are passed on, so the target's depth plays no part in the click.
    /// </summary>
    static void Click(Component target) => Click(target.transform.position.x, target.transform.position.y);

    static void Click(float x, float y)
    {
        Engine.Click(x, y);
        // One step after the click lets the clicked object's handlers run before the caller checks
        // the result.
        Game.Wait(Game.Step);
    }

    /// <summary>
    /// Single throws unless exactly one enabled collider has the tag, so callers rely on one
    /// visible point of that kind.
    /// </summary>
    static Collider Shown(string tag) => Object.FindObjectsOfType<Collider>().Single(c => c.enabled && c.tag == tag);

    [Fact]
    public void Assembly_builds_each_monster_from_its_own_random_prefabs_joined_at_the_chest()
    {
        var chests = new HashSet<string>();
        for (int seed = 0; seed < 6; seed++)
        {
            Load(seed);
            foreach (var side in new[] { 1, 2 })
            {
                var parts = Parts("Monster" + side);
                // The slice drops the two-character side prefix and the last eight characters,
                // leaving the part's kind, which must come in this order.
                Assert.Equal(new[] { "Chest", "LeftArm", "RightArm", "LeftLeg", "RightLeg" }, parts.Select(p => p.name[2..^8]));
                Assert.All(parts, p => Assert.StartsWith("P" + side, p.name));
                chests.Add(parts[0].name);
                Transform neck = parts[0].transform.GetChild(0), pelvis = parts[0].transform.GetChild(1);
                // The neck's and pelvis's first child hold the right-hand limb and the second the
                // left-hand one, so parts[2] and parts[4] go first.
                foreach (var (limb, point) in new[] { (parts[2], neck.GetChild(0)), (parts[1], neck.GetChild(1)), (parts[4], pelvis.GetChild(0)), (parts[3], pelvis.GetChild(1)) })
                {
                    Assert.Equal(point.position, limb.transform.position);
                    Assert.Same(point.GetComponent<Rigidbody2D>(), limb.joint.connectedBody);
                }
            }
        }
        // Twelve builds over six seeds must use exactly four different chest prefabs between them.
        Assert.Equal(4, chests.Count);
    }

    [Fact]
    public void Fight_every_unbroken_limb_hits_the_other_monster_each_second()
    {
        Load();
        var before = new[] { 1, 2 }.Select(side => Parts("Monster" + side).Sum(p => p.hp)).ToArray();
        Game.Wait(1);
        // Each side loses exactly the summed dmg of the other side's Extremity parts, compared to
        // three decimal places.
        Assert.Equal(before[1] - Parts("Monster1").OfType<Extremity>().Sum(l => l.dmg), Parts("Monster2").Sum(p => p.hp), 3);
        Assert.Equal(before[0] - Parts("Monster2").OfType<Extremity>().Sum(l => l.dmg), Hp(), 3);
        var hit = Parts("Monster2").OfType<Extremity>().Where(l => l.hp < l.baseHp).ToList();
        Assert.All(hit, l => Assert.Equal(BaseBody.StatePart.Damaged, l.statePart));
        Assert.All(hit, l => Assert.Contains(l.scream, l.audio.played));
    }

    [Fact]
    public void Broken_part_drops_off_takes_no_more_hits_and_deals_none()
    {
        Load();
        var broken = new[] { Parts("Monster1")[1], Parts("Monster2")[1] };
        // Dealing a part its whole current hp is enough to break it.
        foreach (var limb in broken) limb.reciveDmg(limb.hp);
        Assert.Equal(BaseBody.StatePart.Broken, broken[1].statePart);
        Assert.False(broken[1].joint.enabled);
        // A disabled joint and a non-kinematic body let the broken limb fall away under physics.
        Assert.False(broken[1].rb.isKinematic);
        var screams = broken.Select(l => l.audio.played.Count).ToArray();
        Game.Wait(3);
        // An unchanged scream count over three seconds shows no hit landed on either broken limb.
        Assert.Equal(screams, broken.Select(l => l.audio.played.Count));
        Calm();
        float hp = Hp();
        Game.Wait(2);
        // With every limb of monster two broken, player one's hp stays flat, so broken limbs deal
        // no damage.
        Assert.Equal(hp, Hp());
    }

    [Fact]
    public void Rounds_alternate_fight_and_mini_games_and_the_music_goes_round()
    {
        Load();
        var rounds = GameObject.Find("Round").GetComponent<AdminGameFight>();
        var fight = GameObject.Find("Fight");
        Game.Wait(1);
        Assert.NotNull(GameObject.Find("FightBanner"));
        Game.Wait(3.5f);
        // At 4.5 seconds the bell counter already reads 9.
        Assert.Equal("9", rounds.bellText.text);
        Game.Wait(10);
        // At 14.5 seconds the mini game round has begun and the fight is hidden.
        Assert.True(rounds.animator.GetBool("Games"));
        Assert.False(fight.activeSelf);
        Assert.NotNull(GameObject.Find("MiniGames"));
        Game.Wait(20);
        Assert.False(rounds.animator.GetBool("Games"));
        // By 34.5 seconds the fight is back and the mini games are gone again.
        Assert.True(fight.activeSelf);
        Assert.Null(GameObject.Find("MiniGames"));
        Assert.Equal("9", rounds.bellText.text);
        Game.Wait(60);
        // After sixty more seconds the music has run through all three tracks and started over,
        // each preceded by the start clip.
        Assert.Equal("start music1 start music2 start music3 start music1",
            string.Join(" ", fight.GetComponent<AudioSource>().played.Select(c => c.name)));
    }

    [Fact]
    public void Mini_games_show_one_at_a_time_change_behind_the_curtain_and_come_fresh()
    {
        Load();
        // At 14.5 seconds the mini game round is showing, matching the timing checked in the
        // rounds test.
        Game.Wait(14.5f);
        var change = GameObject.Find("MiniGames").GetComponent<ChangeGame>();
        // Single also proves that exactly one of the candidate games is active at a time.
        GameObject Showing() => change.randomNext.Single(s => s.activeSelf);
        var first = Showing();
        Assert.Equal(first.GetComponent<CreateObject>().objectToSpwn.name + "(Clone)", first.transform.GetChild(0).name);
        Game.Wait(6);
        Assert.True(change.animatorCortina.GetBool("cort"));
        Assert.Same(first, Showing());
        // At 20.5 seconds the curtain is closed but the old game still shows; two seconds later it
        // has been swapped and the curtain reopened.
        Game.Wait(2);
        Assert.NotSame(first, Showing());
        Assert.False(change.animatorCortina.GetBool("cort"));
        Game.Wait(11);
        var last = Showing();
        var copy = last.transform.GetChild(0).gameObject;
        Game.Wait(11);
        Assert.Same(last, Showing());
        // The copy taken at 33.5 seconds has been destroyed by 44.5 seconds, which Unity reports
        // as false, and a new active copy has taken its place.
        Assert.False(copy);
        Assert.True(last.transform.GetChild(0).gameObject.activeInHierarchy);
    }

    [Fact]
    public void Needle_stopped_inside_its_range_heals_a_limb_once()
    {
        Load();
        Calm();
        var needle = Spawn("Needle").GetComponent<AcertMax>();
        while (needle.actualValue <= needle.minAngle || needle.actualValue > needle.maxAngle) Game.Wait(Game.Step);
        AssertHeals(needle.hpHealth, Gain(() => Game.Press("Needle(Clone)", "tryToAcert")));
        Game.Wait(Game.Step);
        // A second press right after a hit gains nothing, so a needle heals once.
        Assert.Equal(0, Gain(() => Game.Press("Needle(Clone)", "tryToAcert")));
    }

    [Fact]
    public void Needle_missed_heals_nothing()
    {
        Load();
        Calm();
        var needle = Spawn("Needle").GetComponent<AcertMax>();
        while (needle.actualValue > needle.minAngle && needle.actualValue <= needle.maxAngle) Game.Wait(Game.Step);
        Assert.Equal(0, Gain(() => Game.Press("Needle(Clone)", "tryToAcert")));
        // A miss also stops the needle.
        Assert.True(needle.stop);
    }

    [Fact]
    public void Clicker_heals_by_its_clicks_five_seconds_after_it_starts()
    {
        Load();
        Calm();
        Spawn("Clicker");
        for (int i = 0; i < 30; i++) Assert.Null(Game.Press("Clicker(Clone)", "OnClick"));
        // Thirty clicks heal nothing during the first 4.8 seconds; the heal lands within the next
        // 0.2 seconds.
        Assert.Equal(0, Gain(() => Game.Wait(4.8f)));
        AssertHeals(.3f, Gain(() => Game.Wait(.2f)));
    }

    [Fact]
    public void Pipes_heal_while_every_checked_piece_is_in_an_allowed_state()
    {
        Load();
        Calm();
        var path = Spawn("Pipes").GetComponent<PathPipeline>();
        for (int i = 0; i < path.pieces.Count; i++)
            for (int k = 0; k < 5 && path.correctPath[i].possibilities.Count > 0 && !path.correctPath[i].possibilities.Contains(path.pieces[i].state); k++)
                Game.Press(path.pieces[i].name, "OnClick");
        float gain = 0;
        // Steps until the first nonzero gain, giving up after twenty steps.
        for (int f = 0; gain == 0 && f < 20; f++) gain = Gain(() => Game.Wait(Game.Step));
        AssertHeals(.2f, gain);
        Game.Press("Piece3", "OnClick");
        // One press leaves Piece3 in state 2, which ends the heal for the next second.
        Assert.Equal(2, path.pieces[3].state);
        Assert.Equal(0, Gain(() => Game.Wait(1)));
    }

    [Fact]
    public void Sewing_shows_the_other_side_stitches_pairs_and_heals_each_click()
    {
        Load();
        Calm();
        var sew = Spawn("Sew").GetComponent<SewGAME>();
        var up = Shown("Up").transform;
        AssertHeals(.02f, Gain(() => Click(up)));
        var down = Shown("Down").transform;
        // An up stitch heals 2% of a limb's base hp and the matching down stitch 3%.
        AssertHeals(.03f, Gain(() => Click(down)));
        Assert.Equal(2, sew.line.positionCount);
        Assert.Equal(down.position, sew.line.GetPosition(0));
        // The drawn line runs from the down point to the up point.
        Assert.Equal(up.position, sew.line.GetPosition(1));
        Assert.NotSame(up, Shown("Up").transform);
        // Clicking empty space at (10, 10) hits no point and heals nothing.
        Assert.Equal(0, Gain(() => Click(10, 10)));
    }

    [Fact]
    public void Sewing_draws_among_all_remaining_points()
    {
        Load();
        var leg = Parts("Monster1").First(p => p.miniGame.name == "Sew");
        // Twenty copies of the Sew game give enough random draws for every up point to turn up.
        for (int i = 0; i < 20; i++) leg.activateMiniGame();
        Game.Wait(Game.Step);
        // Names are collected from all copies, so the test passes only if each of the three up
        // points was drawn at least once.
        Assert.Equal(new[] { "Up0", "Up1", "Up2" }, Object.FindObjectsOfType<Collider>().Where(c => c.tag == "Up").Select(c => c.name).Distinct().OrderBy(n => n));
    }

    [Fact]
    public void Smasher_kills_clicked_worms_and_heals_by_the_kills()
    {
        Load();
        Calm();
        Spawn("Smasher");
        var worm = GameObject.Find("Worm1");
        var head = GameObject.Find("Head1").GetComponent<DestroyWorm>();
        Click(head);
        Assert.True(head.rb.isKinematic);
        // A clicked head freezes and can no longer be clicked.
        Assert.False(head.GetComponent<Collider>().enabled);
        Assert.NotNull(GameObject.Find("WormDeath(Clone)"));
        Game.Wait(1.1f);
        Assert.Null(GameObject.Find("WormDeath(Clone)"));
        // The death effect is gone after 1.1 seconds while the worm itself still exists.
        Assert.True(worm);
        // Within four more seconds the kill heals 2% of a limb's base hp and removes the worm.
        AssertHeals(.02f, Gain(() => Game.Wait(4)));
        Assert.False(worm);
    }

    [Fact]
    public void Part_repairs_up_to_its_base_hp_and_spawns_its_mini_game()
    {
        Load();
        var limb = Parts("Monster1")[1];
        limb.reciveDmg(10);
        Assert.Null(Game.Press(limb.name, "repairPart", "20"));
        // Repair stops at baseHp, so 20 on a part missing 10 fills it exactly.
        Assert.Equal(limb.baseHp, limb.hp);
        Assert.Equal(BaseBody.StatePart.Healty, limb.statePart);
        limb.reciveDmg(limb.hp);
        Game.Press(limb.name, "repairPart", "5");
        Assert.Equal(5, limb.hp);
        // Starting from a broken part, hp 5 stays below base, so the part counts as damaged, not
        // healthy.
        Assert.Equal(BaseBody.StatePart.Damaged, limb.statePart);
        Game.Press(limb.name, "activateMiniGame");
        Assert.NotNull(GameObject.Find(limb.miniGame.name + "(Clone)"));
    }

    [Fact]
    public void Chest_and_limbs_are_pushed_and_a_disabled_punch_stops()
    {
        Load();
        var chest = Parts("Monster1")[0].rb;
        var punch = Parts("Monster1")[1].GetComponent<ForcePunch>();
        Game.Wait(1);
        Assert.Equal(new Vector2(0, 2), chest.velocity);
        Game.Wait(1);
        // The chest moves upward during the first second and has come to rest by the end of the
        // second.
        Assert.Equal(new Vector2(0, 0), chest.velocity);
        Assert.True(punch.rb.velocity.x > 0);
        Assert.Equal(0, punch.rb.velocity.y);
        punch.enabled = false;
        var v = punch.rb.velocity;
        Game.Wait(2);
        // With ForcePunch disabled the limb's velocity no longer changes.
        Assert.Equal(v, punch.rb.velocity);
    }

    [Fact]
    public void Scenes_go_from_the_menu_to_a_fresh_fight_and_back()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Assert.Null(Game.Press("Play", "changeScene", "Fight"));
        Game.Wait(.1f);
        // Holds the parts registered on the static list so they can be checked after leaving the
        // scene.
        var old = ManageStein.stein1.ToList();
        Assert.Null(Game.Press("Menu", "changeScene", "Menu"));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        // Leaving the fight destroys every part that had been registered, and Unity reports each
        // one as false.
        Assert.All(old, part => Assert.False(part));
        Game.Press("Play", "changeScene", "Fight");
        Game.Wait(.1f);
        // Loading the fight again refills the static list with the new monster's parts instead of
        // the destroyed ones.
        Assert.Equal(Parts("Monster1"), ManageStein.stein1);
        Game.Press("Menu", "changeScene", "Nowhere");
        // An unknown scene name leaves the current fight loaded and in place.
        Assert.Equal("Fight", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Monster1"));
    }

    [Fact]
    public void Every_script_is_in_a_file_named_as_its_class()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "Monsters.slnx"))) dir = dir.Parent;
        foreach (var type in typeof(BaseBody).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour))))
            Assert.True(File.Exists(Path.Combine(dir.FullName, "src", type.Name + ".cs")), type.Name);
    }
}
