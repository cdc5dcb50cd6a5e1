// The start: does Unity's part for BallController. Each scene is a level of four planes; each typed line is a swipe, the Space key or an empty frame.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Drives BallController without an engine. Open builds one object holding the ball and its texts,
// plus four planes laid out as a 2x2 grid. It then replays Awake, OnLevelWasLoaded, Start and a
// first collision. Each input line becomes one Frame, which sends Update and then slides the ball
// cell by cell along the sign of its velocity. A scene load requested during a frame rebuilds
// everything through Open.
BallController ball = null;
Dictionary<(int, int), GameObject> planes = null;
int x = 0, z = 0;
var middle = new Vector3(540, 960, 0);
SceneManager.sceneCountInBuildSettings = 8;
Camera.main.backgroundColor = new Color(1, 0, 0);
Open(0, false);
// The loop starts with an empty line, so one empty frame runs before any input is read; it stops
// at end of input.
for (var line = ""; line != null; line = Console.ReadLine())
{
    var d = line.Split(' ');
    // Two numbers make a swipe: a Began touch at the middle, then an Ended touch offset by dx and
    // dy.
    if (d.Length == 2 && float.TryParse(d[0], out var dx) && float.TryParse(d[1], out var dy))
    {
        Input.mousePosition = middle;
        Frame(TouchPhase.Began);
        Input.mousePosition = new Vector3(middle.x + dx, middle.y + dy, 0);
        Frame(TouchPhase.Ended);
    }
    else Frame(null, line == "space" ? KeyCode.Space : null);
    Console.WriteLine(string.Join(" | ", new[] { ball.levelNum, ball.levelTextComplet, ball.levelTextPerfect }.Where(t => t.enabled).Select(t => t.text)));
}

void Open(int index, bool loaded)
{
    SceneManager.activeScene = new(index);
    var go = new GameObject();
    go.AddComponent<Rigidbody>();
    go.AddComponent<Renderer>();
    ball = go.AddComponent<BallController>();
    ball.force = 5;
    ball.levelNum = go.AddComponent<Text>();
    ball.SwipeText = go.AddComponent<Text>();
    ball.levelTextComplet = go.AddComponent<Text>();
    ball.levelTextPerfect = go.AddComponent<Text>();
    ball.fadeImage = go.AddComponent<Image>();
    // Planes are keyed by grid cell, so a move can be checked by looking up the neighbouring cell.
    planes = new[] { (0, 0), (1, 0), (1, 1), (0, 1) }.ToDictionary(c => c, c => new GameObject());
    foreach (var plane in planes.Values) plane.AddComponent<Renderer>().material.color = new Color(1, 1, 1);
    ball.gameObjects.AddRange(planes.Values);
    x = z = 0;
    go.SendMessage("Awake");
    if (loaded) go.SendMessage("OnLevelWasLoaded", index);
    go.SendMessage("Start");
    Reach(planes[(0, 0)]);
}

void Frame(TouchPhase? phase, KeyCode? key = null)
{
    Input.touches = phase is TouchPhase p ? [new Touch { phase = p }] : [];
    Input.keyDown = key;
    ball.gameObject.SendMessage("Update");
    var rb = ball.GetComponent<Rigidbody>();
    int dx = Math.Sign(rb.velocity.x), dz = Math.Sign(rb.velocity.z);
    // Stepping halts at the grid edge or once a load is requested. For example, a positive x
    // velocity from (0,0) reaches (1,0), then stops because (2,0) has no plane.
    while ((dx, dz) != (0, 0) && SceneManager.requested == null && planes.TryGetValue((x + dx, z + dz), out var plane))
    {
        x += dx;
        z += dz;
        Reach(plane);
    }
    // Velocity is cleared so each swipe moves the ball for one frame only.
    rb.velocity = default;
    // The requested index is cleared before Open, so the new level does not reload itself on the
    // next frame.
    if (SceneManager.requested is int index)
    {
        SceneManager.requested = null;
        Open(index, true);
    }
}

void Reach(GameObject plane) => ball.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = plane });
