// The game's two scenes, built as their scene files would hold them: only the objects and fields that the scripts use.
// Art is left out and sound clips are named placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Smasher's mask is 1 &lt;&lt; 8 = 256, which selects only this layer.
    /// </summary>
    public const int WormLayer = 8;

    /// <summary>The build settings.</summary>
    public static void Register()
    {
        // Menu holds just one object, Play, with ChangeScene; Fight is rebuilt by the method below
        // each time it loads.
        SceneManager.AddScene("Menu", () => Obj("Play").AddComponent<ChangeScene>());
        SceneManager.AddScene("Fight", Fight);
    }

    /// <summary>
    /// Position is set before parenting, and SetParent keeps world position, so x and y are world
    /// coordinates, not offsets from the parent.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y);
        go.transform.SetParent(parent);
        return go;
    }

    static void Fight()
    {
        // With the camera at z = -10, a ray from a screen point reaches a collider at z 0 at
        // distance 0 - 0.5 + 10 = 9.5.
        Obj("Camera", null, 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

        // The prefabs: active objects under an inactive one run nothing.
        var prefabs = Obj("Prefabs");
        // While the scene loads, SetActive only records the flag, and Load afterwards wakes only
        // objects active in the hierarchy.
        prefabs.SetActive(false);
        var p = prefabs.transform;
        var death = Obj("WormDeath", p);
        death.AddComponent<DestroyInTime>().timer = 1;
        // The order matters: games[i] is paired with parts[i] below. So chests carry the needle,
        // left arms the clicker, right arms the pipes, left legs the sewing and right legs the
        // smasher. The same order gives the slot index under MiniGames.
        GameObject[] games = { Needle(p), Obj("Clicker", p).AddComponent<Clicker>().gameObject, Pipes(p), Sew(p), Smasher(p, death) };

        var random = Obj("RandomStein").AddComponent<RandomStein>();
        random.b1 = Obj("Monster1", null, -5).AddComponent<BuildMonster>();
        random.b2 = Obj("Monster2", null, 5).AddComponent<BuildMonster>();
        string[] parts = { "chest", "leftArm", "rightArm", "leftLeg", "rightLeg" };
        // Side 1 fills RandomStein's fields named after the part ("chest"), and side 2 fills the
        // ones with an "f" prefix ("fchest"), each with variants 0 and 1. ToArray runs the lambda
        // at once, so it reads the current i.
        for (int side = 1; side <= 2; side++)
            for (int i = 0; i < parts.Length; i++)
                typeof(RandomStein).GetField((side == 1 ? "" : "f") + parts[i]).SetValue(random,
                    new[] { 0, 1 }.Select(v => Part(p, side, parts[i], v, games[i])).ToArray());

        // One AudioSource on Fight is shared by AdminFight and FightMusicManager.
        var fight = Obj("Fight");
        var stein = fight.AddComponent<ManageStein>();
        stein.builder1 = random.b1.transform;
        stein.builder2 = random.b2.transform;
        var audio = fight.AddComponent<AudioSource>();
        var admin = fight.AddComponent<AdminFight>();
        admin.audio = audio;
        admin.start = new AudioClip("start");
        admin.timerActivate = 1;
        admin.fightObj = Obj("FightBanner", fight.transform);
        admin.fightObj.SetActive(false);
        var music = fight.AddComponent<FightMusicManager>();
        music.audio = audio;
        music.clips = new[] { new AudioClip("music1"), new AudioClip("music2"), new AudioClip("music3") };

        var miniGames = Obj("MiniGames");
        miniGames.SetActive(false);
        var change = miniGames.AddComponent<ChangeGame>();
        change.animatorCortina = Obj("Curtain", miniGames.transform).AddComponent<Animator>();
        // Five entries, as many as there are games and slots.
        change.timerByIndex = new float[] { 6, 6, 6, 6, 6 };
        // Each game gets an inactive slot whose CreateObject points at its prefab.
        // ActivateRandomObj and ChangeGame share this same array.
        change.randomNext = games.Select((game, i) =>
        {
            var slot = Obj("Slot" + i, miniGames.transform);
            slot.SetActive(false);
            slot.AddComponent<CreateObject>().objectToSpwn = game;
            return slot;
        }).ToArray();
        miniGames.AddComponent<ActivateRandomObj>().Objs = change.randomNext;

        var round = Obj("Round");
        var rounds = round.AddComponent<AdminGameFight>();
        rounds.timerRound = 10;
        rounds.timerGame = 20;
        // This text is what State reports as "bell=".
        rounds.bellText = Obj("Bell", round.transform).AddComponent<Text>();
        rounds.animator = round.AddComponent<Animator>();
        // The round animation: the mini-games show while "Games" is set, the fight otherwise.
        rounds.animator.changed = (flag, on) =>
        {
            // Other flags are ignored. SetBool invokes changed only when the value flips, so
            // setting "Games" true twice toggles the objects once.
            if (flag != "Games") return;
            fight.SetActive(!on);
            miniGames.SetActive(on);
        };

        // A second ChangeScene, on an object named Menu, apart from the one on Play in the Menu
        // scene.
        Obj("Menu").AddComponent<ChangeScene>();
    }

    /// <summary>A chest, or a limb whose hinge sits on a child tagged for its point, such as "LeftArmPoint".</summary>
    static GameObject Part(Transform prefabs, int side, string part, int variant, GameObject miniGame)
    {
        // Capitalises the first letter: "leftArm" becomes "LeftArm", giving names such as
        // P2LeftArmB and the tag LeftArmPoint.
        string kind = char.ToUpper(part[0]) + part.Substring(1);
        var go = Obj($"P{side}{kind}{"AB"[variant]}", prefabs);
        var rb = go.AddComponent<Rigidbody2D>();
        BaseBody body;
        if (part == "chest")
        {
            body = go.AddComponent<ChestBody>();
            // Variant 0 gives a 100 hp chest, variant 1 gives 120. Limbs likewise get 40 or 50 hp
            // and 3 or 4 dmg.
            body.hp = 100 + 20 * variant;
            var push = go.AddComponent<ForceChest>();
            push.rb = rb;
            push.force = 2;
            push.dir1 = new Vector2(0, 1);
            push.dir2 = new Vector2(0, -1);
            // NeckPoint sits one unit above the chest and pelvisPoint one below. Each has Right
            // and Left children at x = 1 and -1 carrying bodies, and each point's tag equals its
            // name, casing included.
            foreach (var (tag, y) in new[] { ("NeckPoint", 1f), ("pelvisPoint", -1f) })
            {
                var point = Obj(tag, go.transform, 0, y, tag);
                Obj(tag + "Right", point.transform, 1, y).AddComponent<Rigidbody2D>();
                Obj(tag + "Left", point.transform, -1, y).AddComponent<Rigidbody2D>();
            }
        }
        else
        {
            var limb = go.AddComponent<Extremity>();
            limb.hp = 40 + 10 * variant;
            limb.dmg = 3 + variant;
            // Limbs are kinematic; the chest's body is left non-kinematic.
            rb.isKinematic = true;
            limb.audio = go.AddComponent<AudioSource>();
            limb.scream = new AudioClip("scream");
            var punch = go.AddComponent<ForcePunch>();
            punch.rb = rb;
            punch.force = 3;
            punch.dir = new Vector2(1, 0);
            punch.timerInit = .5f;
            punch.randomInit = true;
            // The hinge child is created at world origin, and its connectedBody is left unset
            // here.
            limb.joint = Obj(kind + "Point", go.transform, tag: kind + "Point").AddComponent<HingeJoint2D>();
            body = limb;
        }
        // Both branches end here, so the rigidbody and mini-game are set on chests and limbs
        // alike.
        body.rb = rb;
        body.miniGame = miniGame;
        return go;
    }

    static GameObject Needle(Transform prefabs)
    {
        var go = Obj("Needle", prefabs);
        var needle = go.AddComponent<AcertMax>();
        needle.speed = 90;
        needle.minAngle = 60;
        needle.maxAngle = 120;
        needle.hpHealth = .2f;
        needle.Button = Obj("NeedleButton", go.transform);
        return go;
    }

    static GameObject Pipes(Transform prefabs)
    {
        var go = Obj("Pipes", prefabs);
        var path = go.AddComponent<PathPipeline>();
        // One list of allowed values per piece, and the third piece allows none. The pieces sit at
        // x = 2i - 3, that is -3, -1, 1 and 3.
        int[][] allowed = { new[] { 1, 3 }, new[] { 2, 4 }, new int[0], new[] { 1 } };
        for (int i = 0; i < allowed.Length; i++)
        {
            path.pieces.Add(Obj("Piece" + i, go.transform, 2 * i - 3).AddComponent<RotatePiece>());
            path.correctPath.Add(new correctPathLine { possibilities = allowed[i].ToList() });
        }
        return go;
    }

    static GameObject Sew(Transform prefabs)
    {
        var go = Obj("Sew", prefabs);
        var sew = go.AddComponent<SewGAME>();
        sew.line = go.AddComponent<LineRenderer>();
        sew.parentUpPoints = Obj("UpPoints", go.transform).transform;
        sew.parentDownPoints = Obj("DownPoints", go.transform).transform;
        // This makes three Up and three Down points at x = -2, 0 and 2 and y = 2 or -2. Each has a
        // collider and starts inactive.
        for (int i = 0; i < 3; i++)
            foreach (var (parent, tag, y) in new[] { (sew.parentUpPoints, "Up", 2f), (sew.parentDownPoints, "Down", -2f) })
            {
                var point = Obj(tag + i, parent, 2 * i - 2, y, tag);
                point.AddComponent<Collider>();
                point.SetActive(false);
            }
        return go;
    }

    static GameObject Smasher(Transform prefabs, GameObject death)
    {
        var go = Obj("Smasher", prefabs);
        go.AddComponent<Smasher>().mask = 1 << WormLayer;
        for (int i = 0; i < 3; i++)
        {
            var worm = Obj("Worm" + i, go.transform, 2 * i - 2);
            // Each worm nests Worm, Body, Head, and only the head has the collider and layer 8,
            // one unit up at y = 1.
            var head = Obj("Head" + i, Obj("Body" + i, worm.transform, 2 * i - 2).transform, 2 * i - 2, 1);
            head.layer = WormLayer;
            head.AddComponent<Collider>();
            var kill = head.AddComponent<DestroyWorm>();
            kill.rb = head.AddComponent<Rigidbody2D>();
            // All heads share the one WormDeath prefab, which sits inactive under Prefabs.
            kill.effectDeath = death;
        }
        return go;
    }
}
