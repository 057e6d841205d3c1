// The host's part, as Unity's scene and Inspector would hold it: builds the example scene in code,
// runs the frames and reads typed commands, one a line, printing the scene's state after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example scene and its commands.
/// </summary>
public class Game {
    public GameObject player, camera, follower, bird, tv, ui, backpack, panel;
    public TrackFollowerBrain track;

    /// <summary>
    /// Engine.objects is static and every Game builds into it, so Reset has to come before the
    /// first Make.
    /// </summary>
    public Game() {
        Engine.Reset();
        var floor = Make("floor", 0, -1);
        floor.layer = 8;
        floor.AddComponent<Collider2D>().size = new Vector2(100, 1);

        player = Make("player", 0, 0);
        player.tag = "player";
        Body(player);
        player.AddComponent<Animator>();
        var controller = player.AddComponent<PlayerController>();
        controller.Speed = 5;
        controller.JumpForce = 300;
        controller.whatIsGround = 1 << floor.layer;
        // The ground check sits 0.5 below the player's origin, halfway down to the floor's centre
        // at y = -1.
        controller.groungCheck = Make("groundCheck", 0, -0.5f, player).transform;

        camera = Make("camera", 0, 1);
        // Make always sets z to 0, so the camera's -10 has to be set afterwards. The camera test
        // expects this z and the y of 1 to be kept.
        camera.transform.position = new Vector3(0, 1, -10);
        camera.AddComponent<PlayerFollower>().Player = player;

        follower = Make("follower", -5, 2);
        Body(follower);
        follower.AddComponent<Animator>();
        var followerBrain = follower.AddComponent<folowerBrain>();
        followerBrain.Target = player;
        // With the player at x = 0 the tests expect the follower to stop at -1.5
        // (FollowingDistance short). It stays put while the gap is under 3.
        followerBrain.MaxDistance = 3;
        followerBrain.FollowingDistance = 1.5f;
        followerBrain.speed = 5;
        followerBrain.active = true;
        followerBrain.Turnable = true;

        bird = Make("bird", -3, 3);
        // No gravity, so a flyable brain can hold a target height. The tests expect it to reach
        // both x and y.
        bird.AddComponent<Rigidbody2D>().gravityScale = 0;
        var flyer = bird.AddComponent<Brain>();
        flyer.flyable = true;
        flyer.speed = 5;
        flyer.active = true;

        track = Make("track", 0, 5).AddComponent<TrackFollowerBrain>();

        tv = Make("tv", 8, 0.5f);
        var trigger = tv.AddComponent<Collider2D>();
        trigger.size = new Vector2(2, 2);
        trigger.isTrigger = true;
        tv.AddComponent<Animator>();
        ui = Make("tvui", 8, 2);
        var tvController = tv.AddComponent<TvController>();
        tvController.interact = ui.transform;
        var interact = tv.AddComponent<Interact>();
        interact.UInter = ui.transform;
        // Click looks buttons up by name, so "activate", "onoff", "backpack" and the pickables'
        // names must stay unique.
        MakeButton("activate", ui).onClick.AddListener(interact.Activate);
        interact.onOff = MakeButton("onoff", ui);
        interact.onOff.onClick.AddListener(tvController.TvToggle);

        backpack = Make("backpack", -6, 8);
        backpack.AddComponent<Rigidbody2D>().gravityScale = 0;
        backpack.AddComponent<Animator>();
        panel = Make("panel", 0, 8);
        panel.AddComponent<Animator>();
        panel.AddComponent<inventoryPanelController>().inventory = backpack.transform;
        var entry = new GameObject("entry");
        entry.AddComponent<RectTransform>();
        entry.AddComponent<Image>();
        entry.AddComponent<InventoryItem>();
        // The entry template starts inactive. The tests expect added entries to stay hidden until
        // the backpack is clicked.
        entry.SetActive(false);
        var inventory = backpack.AddComponent<Inventory>();
        inventory.inventoryPanel = panel.transform;
        inventory.inventoryItemPrefab = entry;
        backpack.AddComponent<Button>().onClick.AddListener(inventory.onClick);
        MakePickable("key", -8);
        MakePickable("coin", -10);
        // One frame runs before the first command. The jump test reads Grounded as true before
        // doing anything.
        Engine.Frame();
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null) {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0);
        // Position is set before parenting. Unity's SetParent keeps the world position, so (x, y)
        // stays in world space.
        made.transform.SetParent(parent?.transform);
        return made;
    }

    /// <summary>
    /// A pickable with its sprite, and the backpack's Item that its button adds to the inventory.
    /// </summary>
    void MakePickable(string name, float x) {
        var pickable = Make(name, x, 1);
        pickable.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        Body(pickable);
        // Each pickable gets a matching Item on the backpack that points at the pickable's own
        // Item. The pickable's button calls the backpack's one.
        var item = backpack.AddComponent<Item>();
        item.item = pickable.AddComponent<Item>();
        pickable.AddComponent<Button>().onClick.AddListener(item.onClick);
    }

    static Button MakeButton(string name, GameObject parent) => Make(name, 0, 0, parent).AddComponent<Button>();

    static void Body(GameObject made) {
        made.AddComponent<Rigidbody2D>();
        made.AddComponent<Collider2D>();
    }

    /// <summary>
    /// Applies one command, runs its frames (one, or N for run N) and returns the state line.
    /// </summary>
    public string Do(string line) {
        // Extra spaces are dropped. A missing word throws, and Main prints the throw as an error
        // line.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        switch (words[0]) {
            // Zero or a negative count runs no frames but still returns the state.
            case "run": frames = int.Parse(words[1]); break;
            case "target": bird.GetComponent<Brain>().setTarget(new Vector2(Number(words[1]), Number(words[2]))); break;
            case "track": track.addTrackPoint(int.Parse(words[1])); break;
            // The parse ignores case, so "space" matches KeyCode.Space.
            case "key": Input.Press(Enum.Parse<KeyCode>(words[1], true)); break;
            case "touch": Input.touches = new[] { new Touch { position = new Vector2(Number(words[1]), Number(words[2])), phase = Enum.Parse<TouchPhase>(words[3], true) } }; break;
            case "lift": Input.touches = new Touch[0]; break;
            // Unity's bool check skips objects without a Button. An unknown name makes First
            // throw.
            case "click": Engine.objects.Select(o => o.GetComponent<Button>()).First(b => b && b.name == words[1]).Press(); break;
            default: return "unknown command: " + line;
        }
        for (int i = 0; i < frames; i++) {
            Engine.Frame();
        }
        return State();
    }

    static float Number(string word) {
        // Numbers are parsed in the invariant culture, so "2.5" reads the same on any machine.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    public string State() {
        // A scale x of 0 counts as facing left.
        return $"player {player.transform.position} v {player.GetComponent<Rigidbody2D>().velocity} facing {(player.transform.localScale.x > 0 ? "right" : "left")} | camera {camera.transform.position} | follower {follower.transform.position}"
            + $" | bird {bird.transform.position} inTarget {bird.GetComponent<Brain>().inTarget} | track {track.TrackPoints.Length}"
            + $" | tv {(tv.GetComponent<TvController>().IsOn ? "on" : "off")} ui {(ui.activeSelf ? "shown" : "hidden")} onoff {(tv.GetComponent<Interact>().onOff.interactable ? "interactable" : "locked")}"
            + $" | entries [{string.Join(", ", panel.GetComponentsInChildren<InventoryItem>(true).Select(e => $"{e.name} {e.GetComponent<RectTransform>().anchorMax} {(e.gameObject.activeSelf ? "shown" : "hidden")}"))}]";
    }

    public static void Main() {
        var game = new Game();
        for (string line; (line = Console.ReadLine()) != null;) {
            // Blank lines print nothing. A failing command doesn't end the loop.
            if (line.Trim().Length > 0) {
                try {
                    Console.WriteLine(game.Do(line));
                } catch (Exception e) {
                    Console.WriteLine("error: " + e.Message);
                }
            }
        }
    }
}
