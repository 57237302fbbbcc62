// The start: builds the scene, then plays the host, one command a line from standard input.
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// One simulated frame lasts a thirtieth of a second, so a wait of 1 second runs 30 engine
    /// steps.
    /// </summary>
    const float Frame = 1f / 30f;
    /// <summary>
    /// Keeps the text last printed for each key across calls to Wait, so each wait reports only
    /// what changed since the previous report; a key never printed is absent and reads as null.
    /// </summary>
    static readonly Dictionary<string, string> last = new Dictionary<string, string>();

    public static void Main()
    {
        Scene.Build();
        // This one frame lets every active script run Start, and because last is still empty each
        // key is measured against null, so this first wait prints the starting picture.
        Wait(Frame);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Every word after the command is read as an invariant-culture float, and a word that
            // does not parse becomes NaN, which Numbers rejects: "press 10 x" gives [10, NaN] and
            // ends at the usage line.
            float[] numbers = words.Skip(1).Select(p => float.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
            string command = words.Length > 0 ? words[0] : "";
            if (command == "click" && words.Length == 2)
            {
                // Find returns only active objects, so a hidden button, such as Play after it has
                // been clicked, is reported as not on screen.
                GameObject button = GameObject.Find(words[1]);
                if (button == null)
                {
                    Console.WriteLine("nothing named " + words[1] + " on screen");
                }
                else
                {
                    button.SendMessage("OnClick");
                }
            }
            else if ((command == "press" || command == "move") && Numbers(numbers, 2))
            {
                if (command == "press")
                {
                    Input.Press(numbers[0], numbers[1]);
                }
                else
                {
                    Input.Move(numbers[0], numbers[1]);
                }
            }
            else if (command == "release" && words.Length == 1)
            {
                Input.Release();
            }
            else if (command == "place" && words.Length == 5 && Numbers(numbers.Skip(1).ToArray(), 3) && GameObject.Find(words[1]) != null)
            {
                GameObject.Find(words[1]).transform.position = new Vector3(numbers[1], numbers[2], numbers[3]);
            }
            else if (command == "gyro" && Numbers(numbers, 3))
            {
                // The rate stays set, so the camera keeps turning every frame until another gyro
                // command changes it.
                Input.gyro.rotationRate = new Vector3(numbers[0], numbers[1], numbers[2]);
            }
            else if (command == "wait" && Numbers(numbers, 1))
            {
                Wait(numbers[0]);
            }
            else
            {
                Console.WriteLine("usage: click NAME | press X Y | move X Y | release | place NAME X Y Z | gyro X Y Z | wait SECONDS");
            }
        }
    }

    static bool Numbers(float[] numbers, int count)
    {
        // The count must match exactly, so "move 1 2 3" is refused rather than using the first
        // two.
        return numbers.Length == count && !numbers.Any(float.IsNaN);
    }

    // Runs the frames, then prints each thing seen or heard that changed, with the values it
    // went through; a moving thing shows where it ended.
    static void Wait(float seconds)
    {
        // For each key, the value it had before this wait, followed by each different value seen
        // during it.
        Dictionary<string, List<string>> trail = new Dictionary<string, List<string>>();
        // The step count is seconds / Frame rounded: 0.5 seconds gives 15 steps, and under about
        // 0.017 seconds gives none.
        for (int frame = 0; frame < Math.Round(seconds / Frame); frame++)
        {
            Engine.Step(Frame);
            foreach ((string key, string value, bool moving) in Seen())
            {
                if (!trail.TryGetValue(key, out List<string> values))
                {
                    // The first entry is the last printed value or null, so changes are measured
                    // against what the reader last saw.
                    trail[key] = values = new List<string> { last.GetValueOrDefault(key) };
                }
                if (values[^1] != value)
                {
                    // For a smoothly moving value, each change after the first overwrites the last
                    // entry, so a camera turning for 30 frames prints one end position instead of
                    // 30.
                    if (moving && values.Count > 1)
                    {
                        values[^1] = value;
                    }
                    else
                    {
                        values.Add(value);
                    }
                }
            }
        }
        // A key with one entry did not change and is neither printed nor recorded; the first entry
        // is skipped because it was printed before.
        foreach (KeyValuePair<string, List<string>> item in trail.Where(p => p.Value.Count > 1))
        {
            Console.WriteLine(item.Key + ": " + string.Join(" > ", item.Value.Skip(1)));
            last[item.Key] = item.Value[^1];
        }
    }

    /// <summary>
    /// Each tuple is a key, its current text and whether it moves smoothly; Wait enumerates this
    /// afresh every frame.
    /// </summary>
    static IEnumerable<(string, string, bool)> Seen()
    {
        Zombie zombie = Zombie.Instance;
        yield return ("state", BasicState.ToString(zombie.currentState.id), false);
        // Zombie.Ragdoll turns the Animation off, which is what marks the clip as ragdoll here.
        yield return ("clip", zombie.animation.CurrentClip + (zombie.animation.enabled ? "" : " (ragdoll)"), false);
        yield return ("sound", Sound(MusicController.Instance.Source), false);
        yield return ("sounds", Sound(GameObject.Find("Sounds").GetComponent<AudioSource>()), false);
        Camera camera = Camera.main;
        yield return ("camera", "angles " + camera.transform.eulerAngles + " fov " + camera.fieldOfView.ToString("0.#", CultureInfo.InvariantCulture), true);
        // Renderers are numbered from 1, so with the first two enabled this reads "1 2".
        yield return ("renderers shown", string.Join(" ", Enumerable.Range(0, 4).Where(i => zombie.ModelMeshRenderers[i].enabled).Select(i => i + 1)), false);
        yield return ("texture", zombie.ModelMR.sharedMaterial.mainTexture.name, false);
        yield return ("CamButton", zombie.CamButton.transform.localPosition.ToString(), true);
        yield return ("buttons", (zombie.PlayButton.activeInHierarchy ? "Play" : "") + (zombie.StopButton.activeInHierarchy ? " Stop" : ""), false);
        yield return ("dummy", zombie.dummy.gameObject.activeInHierarchy ? "at " + zombie.dummy.position : "hidden", true);
        yield return ("tools", zombie.Tools.All(p => p.activeInHierarchy) ? "shown" : "hidden", false);
        // Object.Instantiate appends (Clone) to a copy's name, so this finds a copy of Crowd and
        // not the template.
        GameObject crowd = GameObject.Find("Crowd(Clone)");
        yield return ("crowd", crowd == null ? "none" : string.Join(" ", crowd.GetComponentsInChildren<Animation>().Select(p => p.CurrentClip)), false);
        MenuItemResizer menu = GameObject.Find("Menu").GetComponent<MenuItemResizer>();
        yield return ("menu", "at " + menu.transform.localPosition.x.ToString("0.#", CultureInfo.InvariantCulture) + ", scales " + string.Join(" ", menu.Elements.Select(p => p.localScale.x.ToString("0.00", CultureInfo.InvariantCulture))), true);
        yield return ("locks", string.Join(" ", menu.Elements.Where(p => p.GetComponent<ButtonController>().Lock.activeInHierarchy).Select(p => p.name)), false);
        // Engine.Labels is cleared before OnGUI each step, so this holds only the last frame's
        // labels.
        yield return ("labels", string.Join(" | ", Engine.Labels), false);
    }

    static string Sound(AudioSource source)
    {
        // A looping clip named dance at pitch 1 reads "dance pitch 1.0 looped playing"; with
        // "0.0#" a pitch of 1.25 shows as 1.25, and one-shots are listed only while the source
        // counts as playing.
        string shots = string.Concat(source.OneShots.Select(p => " +" + p));
        return (source.clip == null ? "no clip" : source.clip.name) + " pitch " + source.pitch.ToString("0.0#", CultureInfo.InvariantCulture) + (source.loop ? " looped" : "") + (source.isPlaying ? " playing" + shots : " silent");
    }
}
