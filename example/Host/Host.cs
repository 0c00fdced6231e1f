/*
 * Drives the simulated engine from text commands, one line per Execute call, and writes every
 * report to the given TextWriter. Start must come first: it resets the engine, registers both
 * scene builders, asks for the menu and runs one frame. Execute then feeds Input, advances frames,
 * or searches live objects through ActiveObjects to click, type into or describe them. Look and
 * LookAt place objects by floored world coordinates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the Unity player's part: registers the two scenes as their scene files would hold them,
/// runs frames of 1/60 s and delivers the player's input.
/// </summary>
public class Host
{
    public const float FrameTime = 1f / 60f;
    private readonly TextWriter output;

    public Host(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>A fresh engine with the main menu loaded.</summary>
    public void Start()
    {
        Engine.Reset();
        Engine.RegisterScene("Main_Menu", Scenes.MainMenu);
        Engine.RegisterScene("Main_Game", Scenes.MainGame);
        SceneManager.LoadScene("Main_Menu");
        // Engine.Frame carries out a requested scene load only at the end of a frame, so when
        // LoadScene waits for one, this frame is what builds the menu before the first command.
        Engine.Frame(FrameTime);
    }

    /// <summary>Runs one input line; false when the player quits.</summary>
    public bool Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        try
        {
            switch (words[0])
            {
                case "quit":
                    return false;
                case "frames":
                    Frames(int.Parse(words[1]));
                    break;
                case "key":
                    // 'key Space' presses and 'key Space up' releases; any third word but 'up'
                    // also means pressed. An unknown key name makes Enum.Parse throw
                    // ArgumentException, which is caught below.
                    Input.SetKey(Enum.Parse<KeyCode>(words[1]), words.Length < 3 || words[2] != "up");
                    break;
                case "mouse":
                    // Invariant culture makes '12.5' parse the same under every machine locale,
                    // while '12,5' does not mean twelve and a half.
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                    break;
                case "button":
                    Input.SetMouseButton(int.Parse(words[1]), words[2] == "down");
                    break;
                case "scroll":
                    Input.Scroll(Number(words[1]));
                    break;
                case "axis":
                    Input.SetAxis(words[1], Number(words[2]));
                    break;
                case "click":
                    // Object names may hold spaces: the remaining words are joined back with
                    // single spaces, so 'click Start   Game' looks for 'Start Game'.
                    Click(string.Join(" ", words.Skip(1)));
                    break;
                case "type":
                    // Only the second word names the field, so a field name cannot contain a
                    // space; all words after it form the text.
                    Type(words[1], string.Join(" ", words.Skip(2)));
                    break;
                case "look":
                    if (words.Length == 3)
                        LookAt(new Vector3Int(int.Parse(words[1]), int.Parse(words[2]), 0));
                    else
                        Look();
                    break;
                default:
                    output.WriteLine("unknown input: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            output.WriteLine("bad input: " + line);
        }
        return true;
    }

    public void Frames(int n)
    {
        for (int i = 0; i < n; i++)
            Engine.Frame(FrameTime);
    }

    private static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    private static IEnumerable<GameObject> ActiveObjects()
    {
        // Every GameObject that FindObjectsOfType returns, since each has a Transform; in Unity
        // that leaves inactive objects out, so hidden buttons are not found by name.
        return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject);
    }

    private void Click(string objectName)
    {
        // Objects sharing a name are tried in turn: when a component's Click returns false, the
        // next object is tried, and the message prints only when none returned true.
        foreach (GameObject go in ActiveObjects().Where(g => g.name == objectName))
        {
            Button button = go.GetComponent<Button>();
            if (button != null && button.Click())
                return;
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null && toggle.Click())
                return;
        }
        output.WriteLine("no active button or toggle named " + objectName);
    }

    private void Type(string objectName, string text)
    {
        foreach (GameObject go in ActiveObjects().Where(g => g.name == objectName))
        {
            InputField field = go.GetComponent<InputField>();
            if (field != null && field.Type(text))
                return;
        }
        output.WriteLine("no active input field named " + objectName);
    }

    /// <summary>Each active UI Text, then each active object with a sprite, with its cell.</summary>
    public void Look()
    {
        // Two passes, so every text line prints before any sprite line; disabled or empty Text is
        // skipped, and newlines become ' | ' to keep one entry per output line.
        foreach (GameObject go in ActiveObjects())
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && text.text.Length > 0)
                output.WriteLine("text " + go.name + ": " + text.text.Replace("\n", " | "));
        }
        foreach (GameObject go in ActiveObjects())
        {
            // A SpriteRenderer's sprite wins; the Image is checked only when there is no renderer
            // or its sprite is null.
            Sprite sprite = go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>()?.sprite;
            if (sprite == null)
                continue;
            Vector3 p = go.transform.position;
            // UI objects print 'ui' instead of a cell; others print floored coordinates, so a
            // sprite at (3.9, -0.1) shows as (3, -1).
            string place = go.transform is RectTransform ? "ui" : "(" + Mathf.FloorToInt(p.x) + ", " + Mathf.FloorToInt(p.y) + ")";
            output.WriteLine("sprite " + go.name + " " + place + ": " + sprite.name);
        }
    }

    /// <summary>What the map shows at one cell: each tilemap's tile, then the objects there.</summary>
    public void LookAt(Vector3Int cell)
    {
        foreach (Tilemap map in Object.FindObjectsOfType<Tilemap>())
        {
            TileBase tile = map.GetTile(cell);
            if (tile != null)
                output.WriteLine("tile " + map.name + ": " + tile.name + " (" + (map.GetSprite(cell)?.name ?? "no sprite") + ")");
        }
        foreach (GameObject go in ActiveObjects())
        {
            // What stands on the map: objects with a sprite, and the objects tiles put on their cells.
            bool onMap = go.GetComponent<SpriteRenderer>() != null || go.transform.parent?.GetComponent<Tilemap>() != null;
            Vector3 p = go.transform.position;
            // This is the same flooring as Look, so an object at (4.5, 2.0) is reported for cell
            // (4, 2).
            if (onMap && Mathf.FloorToInt(p.x) == cell.x && Mathf.FloorToInt(p.y) == cell.y)
                output.WriteLine("object " + go.name);
        }
    }
}
