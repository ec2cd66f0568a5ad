// The example host: starts the main screen on the engine stand-in and reads typed commands in place of the mouse.
using System;
using System.Globalization;
using System.Linq;
using Dranonor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            MainScreen.Start();
            // The loop steps the engine up to 600 frames until N_SceneManager.IsIn is true. The
            // state is printed whether or not that happens.
            for (int i = 0; i < 600 && !N_SceneManager.IsIn; i++) EngineHost.Step();
            PrintState();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Blank lines are skipped and "quit" ends the session. The state is printed only
                // after a command actually ran.
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                if (words[0] == "quit") break;
                if (Run(words)) PrintState();
            }
            EngineHost.Quit();
        }

        private static bool Run(string[] words)
        {
            switch (words[0])
            {
                // The click lands at the object's world centre. One frame is stepped so the click
                // is handled before the state is printed.
                case "click" when words.Length == 2:
                    var target = Find(words[1]);
                    if (target == null) return false;
                    EngineHost.Click(Centre(target));
                    EngineHost.Step();
                    return true;
                // The value is mapped along the slider's width. For example, on a 0..100 slider
                // 400 wide, 25 gives InverseLerp 0.25, so x = -200 + 0.25 * 400 = -100.
                // InverseLerp clamps, so 150 lands at the right end.
                case "slide" when words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var value):
                    var slider = Find(words[1])?.GetComponent<Slider>();
                    if (slider == null)
                    {
                        Console.WriteLine($"'{words[1]}' is not a slider");
                        return false;
                    }
                    var r = slider.GetComponent<RectTransform>().rect;
                    var at = new Vector3(r.xMin + r.width * Mathf.InverseLerp(slider.minValue, slider.maxValue, value), r.center.y);
                    // The drag starts at the slider's centre and ends at that local point
                    // converted to world space.
                    EngineHost.Drag(Centre(slider.GetComponent<RectTransform>()), slider.transform.TransformPoint(at));
                    EngineHost.Step();
                    return true;
                // wait advances the engine by the given number of seconds.
                case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                    EngineHost.Run(seconds);
                    return true;
                // Unknown words, a wrong word count or an unparsable number all end here, printing
                // the usage line.
                default:
                    Console.WriteLine("Commands: click NAME | slide NAME VALUE | wait SECONDS | quit");
                    return false;
            }
        }

        private static RectTransform Find(string name)
        {
            // The search runs over every loaded scene, including inactive children. When several
            // objects share a name, the first found wins.
            var found = Enumerable.Range(0, SceneManager.sceneCount)
                .SelectMany(i => SceneManager.GetSceneAt(i).GetRootGameObjects())
                .SelectMany(root => root.GetComponentsInChildren<RectTransform>(true))
                .FirstOrDefault(t => t.name == name);
            if (found == null) Console.WriteLine($"No UI object named '{name}'");
            return found;
        }

        private static Vector2 Centre(RectTransform rect) => rect.TransformPoint(rect.rect.center);

        /// <summary>What a player would see.</summary>
        private static void PrintState()
        {
            // PrintState prints nothing until the Main scene exists.
            var main = UnityEngine.Object.FindObjectOfType<MainSceneBase>();
            if (main == null) return;
            // Only players whose GameObject is itself active are listed.
            foreach (var player in main.videoPlayers.Where(p => p.gameObject.activeSelf))
                Console.WriteLine($"video: {player.name} shown, {(player.clip != null ? player.clip.name : "no clip")} at {player.time:0.00} s{(player.isPlaying ? ", playing" : "")}");
            Console.WriteLine("buttons: " + string.Join(" | ", main.uiButtons.Select(b =>
                $"{b.name} {(b.Button.image.sprite != null ? b.Button.image.sprite.name : "none")} {(b.TextLabel.color == main.playBtnTextColor ? "play" : "off")} colour")));
            Console.WriteLine($"sliders: BGM {main.bgmSlider.value:0}, SE {main.seSlider.value:0}");
            Console.WriteLine($"blocker: {(main._クリック禁止UI.gameObject.activeSelf ? "shown" : "hidden")}, loading: {(main.loadingObject.activeSelf ? "shown" : "hidden")}");
            // The BGM is taken to be the first AudioSource that is both playing and looping.
            var bgm = UnityEngine.Object.FindObjectsOfType<AudioSource>().FirstOrDefault(s => s.isPlaying && s.loop);
            Console.WriteLine(bgm == null
                ? "bgm: none playing"
                : $"bgm: {bgm.clip.name} at {bgm.time:0.00} s, volume {N_AudioManager.Instance.BGMVolume:0.00}");
        }
    }
}
