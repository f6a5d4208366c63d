// The short example: loads the scene, presses Start, lands the ball on the road, steers it with A/D toward what
// it should take, reports the ball's contacts as it meets things, and prints what the game says until game over.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// Seeds Random from the first argument, or 7, so runs repeat, then drives the game in fixed 1/30 s
// frames. Each loop pass picks a target among colliders ahead, holds A or D, runs one frame, then
// measures every collider against the ball's last step. touching reports each contact once per
// approach, and seen gathers the kinds met so steering can turn to ending the round.
Random.InitState(args.Length > 0 ? int.Parse(args[0]) : 7);
Scene.Load();
var game = MainGameController.Instance;
var touching = new HashSet<Collider>();
var seen = new HashSet<string>();
int frames = 0;

void Say(string what)
{
    var mark = game.player.GetComponent<PlayerColorMark>().ColorMark.colorMark;
    Console.WriteLine(string.Format("{0,6:0.00}s {1,-28} state {2}, score {3}, money {4}, best {5}, ball {6}", Time.time, what,
        game.State, game.gameHUD.Score, PlayerWarehouse.PlayerMoney, PlayerWarehouse.BestScoreRecord, mark));
}

void Run(int count)
{
    // frames counts every frame run, so the loop's cap of 30 * 120 = 3600 frames is 120 simulated
    // seconds.
    for (int i = 0; i < count; i++, frames++) Engine.Frame(1 / 30f);
}

Run(30);
Say("home screen");
Object.FindObjectsOfType<HomePanel>()[0].StartGame();
Run(10);
Say("Start pressed: tips " + (Object.FindObjectsOfType<TipsPanel>().Length > 0 ? "shown" : "not shown"));
Engine.SetInput(true, null);
Run(10);
Say("tips closed: gravity " + (game.player.GetComponent<Rigidbody>().useGravity ? "on" : "off"));
Engine.Contact(game.player.GetComponent<Collider>(), Object.FindObjectsOfType<Collider>().First(c => c.CompareTag("Road")));
Say("ball lands on the road");

Vector3 last = game.player.transform.position;
while (game.IsGaming && frames < 30 * 120)
{
    var ball = game.player;
    Vector3 pos = ball.transform.position, ahead = pos - last;
    last = pos;
    string mark = ball.GetComponent<PlayerColorMark>().ColorMark.colorMark;
    // && binds tighter than ||, so ending starts once four kinds are seen with a score of at least
    // 5, or after 2700 frames (90 s).
    bool endIt = seen.Count >= 4 && game.gameHUD.Score >= 5 || frames > 30 * 90;
    Func<Vector3, float> flat = p => (float)Math.Sqrt((p.x - pos.x) * (p.x - pos.x) + (p.z - pos.z) * (p.z - pos.z));
    // Seeks the door centre of the ball's colour while playing on, and a door of another colour
    // once ending; coins, bonus doors and other-coloured exchange balls that can still be used are
    // always wanted.
    Func<Collider, bool> wanted = c =>
        c.GetComponent<DoorCenter>() != null && c.transform.parent.name == mark && !endIt
        || c.GetComponent<ColorDoor>() != null && c.name != mark && endIt
        || c.GetComponent<ExchangeBall>() != null && c.name != mark && c.GetComponent<ExchangeBall>().exchangable
        || c.GetComponent<Coin>() != null || c.GetComponent<BonusDoor>() != null;
    var target = Object.FindObjectsOfType<Collider>()
        .Where(c => c.enabled && wanted(c) && Dot(c.transform.position - pos, ahead) > 0 && flat(c.transform.position) < 40)
        .OrderBy(c => flat(c.transform.position)).FirstOrDefault();
    float dx = target == null ? game.playerSplineController.transform.position.x - pos.x
        : target.transform.position.x + (endIt ? 0.65f : 0) - pos.x;
    // A 0.1 dead zone: dx = 0.05 holds no key, dx = -0.3 holds A, and dx = 0.3 holds D.
    Engine.SetInput(false, Math.Abs(dx) < 0.1f ? null : new[] { dx < 0 ? KeyCode.A : KeyCode.D });
    Run(1);

    float step = flat(pos + ahead);
    foreach (var c in Object.FindObjectsOfType<Collider>().Where(c => c.gameObject != ball.gameObject && !c.CompareTag("Road") && step > 0))
    {
        // along is the collider's offset projected on the step, and side is its horizontal
        // distance across the step. For example, distance 0.5 and along 0.3 give side 0.4.
        float along = Dot(c.transform.position - pos, ahead) / step, distance = flat(c.transform.position);
        float side = (float)Math.Sqrt(Math.Max(0, distance * distance - along * along));
        bool ring = c.GetComponent<ColorDoor>() != null;
        // Out of reach at half a unit or more along the step, or too far across (0.4 for door
        // centres, 0.9 otherwise); a door ring also misses when passed within 0.4 of its middle.
        // Leaving clears touching, so a later approach counts again.
        if (Math.Abs(along) >= 0.5f || side >= (c.GetComponent<DoorCenter>() != null ? 0.4f : 0.9f) || ring && side < 0.4f)
        {
            touching.Remove(c);
            continue;
        }
        // Add is false while the contact lasts, so each approach is reported once; disabled
        // colliders are recorded but not reported.
        if (!touching.Add(c) || !c.enabled) continue;
        var bonus = c.GetComponent<BonusDoor>();
        string kind = c.GetComponent<DoorCenter>() != null ? "door centre" : ring ? "door"
            : c.GetComponent<ExchangeBall>() != null ? "exchange ball" : bonus != null ? "bonus door" : c.name;
        string what = bonus != null ? bonus.bonusType + " bonus door (" + bonus.bonus + ")" : kind == c.name ? kind
            : (kind == "door centre" ? c.transform.parent.name : c.name) + " " + kind;
        Engine.Contact(ball.GetComponent<Collider>(), c);
        seen.Add(kind);
        Say("meets " + what);
    }
}
Run(30);
Say("game over");

static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
