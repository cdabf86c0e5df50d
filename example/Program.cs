// The host's part: loads scene 0, then plays it from stdin, a line at a time:
// <frames> [left|right] [space] [fire] [1|2|3] [mouse X Y]
// The named keys are held for that many frames; the mouse stays where it was last put.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Random.InitState(1);
        Level.Load();
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            var mouse = System.Array.IndexOf(words, "mouse");
            if (mouse > 0)
            {
                Input.mousePosition = new Vector3(float.Parse(words[mouse + 1]), float.Parse(words[mouse + 2]), 0);
                words = words[..mouse];
            }
            Input.axes["Horizontal"] = words.Contains("left") ? -1 : words.Contains("right") ? 1 : 0;
            Input.held = words.Skip(1).Select(w => w == "fire" ? "Fire1" : w).ToHashSet();
            for (int i = 0; i < int.Parse(words[0]); i++)
            {
                Engine.Step();
            }
            var hud = GameObject.Find("HUD").GetComponent<Texts>();
            System.Console.WriteLine($"time {Time.time:F2}  health {hud.Health.text}  gold {hud.Gold.text}");
            foreach (var o in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                var p = o.transform.position;
                System.Console.WriteLine($"  {o.name} ({p.x:F2}, {p.y:F2})");
            }
        }
    }
}
