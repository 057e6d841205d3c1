// The host's part, as Unity's scene and Inspector would hold it: builds the example scene in code,
// runs the frames and reads typed commands, one a line, printing the scene's state after each.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The example scene and its commands.
/// </summary>
public class Game {
    public GameObject player, camera, follower, bird;
    public TrackFollowerBrain track;

    public Game() {
        Engine.Reset();
        var floor = Make("floor", 0, -1);
        floor.layer = 8;
        floor.AddComponent<Collider2D>().size = new Vector2(100, 1);

        player = Make("player", 0, 0);
        Body(player);

        camera = Make("camera", 0, 1);
        camera.transform.position = new Vector3(0, 1, -10);
        camera.AddComponent<PlayerFollower>().Player = player;

        follower = Make("follower", -5, 2);
        Body(follower);
        follower.AddComponent<Animator>();
        var leader = follower.AddComponent<folowerBrain>();
        leader.Target = player;
        leader.MaxDistance = 3;
        leader.FollowingDistance = 1.5f;
        leader.speed = 5;
        leader.active = true;
        leader.Turnable = true;

        bird = Make("bird", -3, 3);
        bird.AddComponent<Rigidbody2D>().gravityScale = 0;
        var flyer = bird.AddComponent<Brain>();
        flyer.flyable = true;
        flyer.speed = 5;
        flyer.active = true;

        track = Make("track", 0, 5).AddComponent<TrackFollowerBrain>();
        Engine.Frame();
    }

    static GameObject Make(string name, float x, float y) {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    static void Body(GameObject made) {
        made.AddComponent<Rigidbody2D>();
        made.AddComponent<Collider2D>();
    }

    /// <summary>
    /// Applies one command, runs its frames (one, or N for run N) and returns the state line.
    /// </summary>
    public string Do(string line) {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        switch (words[0]) {
            case "run": frames = int.Parse(words[1]); break;
            case "target": bird.GetComponent<Brain>().setTarget(new Vector2(Number(words[1]), Number(words[2]))); break;
            case "track": track.addTrackPoint(int.Parse(words[1])); break;
            default: return "unknown command: " + line;
        }
        for (int i = 0; i < frames; i++) {
            Engine.Frame();
        }
        return State();
    }

    static float Number(string word) {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    public string State() {
        return $"player {player.transform.position} | camera {camera.transform.position} | follower {follower.transform.position}"
            + $" | bird {bird.transform.position} inTarget {bird.GetComponent<Brain>().inTarget} | track {track.TrackPoints.Length}";
    }

    public static void Main() {
        var game = new Game();
        for (string line; (line = Console.ReadLine()) != null;) {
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
