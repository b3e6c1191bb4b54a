// Stand-in for Unity: the loop that reads typed commands, one a line, and prints what is shown.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        /// <summary>
        /// Runs the first frame, then the commands click NAME, press ACTION X [Y], wait SECONDS,
        /// screen and quit. The end of input quits too; PlayerPrefs are written on quitting.
        /// </summary>
        public static void Run(TextReader input, params Type[] watched)
        {
            Frame();
            string line;
            while (!Application.m_isQuitting && (line = input.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length > 0)
                {
                    Guard(() => Command(words, watched));
                }
            }
            PlayerPrefs.Save();
        }

        private static void Command(string[] words, Type[] watched)
        {
            float Number(int i) => words.Length > i ? float.Parse(words[i], CultureInfo.InvariantCulture) : 0;
            switch (words[0])
            {
                case "click" when words.Length == 2:
                    if (!Click(words[1]))
                    {
                        Console.WriteLine("No active button " + words[1]);
                    }
                    break;
                case "press" when words.Length >= 3:
                    InputAction.Press(words[1], new Vector2(Number(2), Number(3)));
                    break;
                case "wait" when words.Length == 2:
                    Wait(Number(1));
                    break;
                case "screen":
                    Console.Write(Screen(watched));
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("Commands: click NAME | press ACTION X [Y] | wait SECONDS | screen | quit");
                    break;
            }
        }

        /// <summary>Clicks the active button of that name; false when there is none.</summary>
        public static bool Click(string name)
        {
            // Only the button's enabled flag and name are checked before onClick is invoked,
            // whereas Unity's Button also ignores a click when it is not interactable.
            Button button = FindAll<Button>().FirstOrDefault(b => b.enabled && b.name == name);
            button?.onClick.Invoke();
            return button != null;
        }

        /// <summary>
        /// The active texts, buttons with their labels, images, the music playing, the mixer's
        /// parameters, and where each active object holding a watched type is.
        /// </summary>
        public static string Screen(params Type[] watched)
        {
            StringBuilder screen = new StringBuilder($"-- at {Time.time.ToString("0.00", CultureInfo.InvariantCulture)} s\n");
            foreach (TextMeshProUGUI text in FindAll<TextMeshProUGUI>().Where(t => t.enabled && t.GetComponentInParent<Button>() == null))
            {
                screen.Append($"text {text.name}: {text.text}\n");
            }
            foreach (Button button in FindAll<Button>().Where(b => b.enabled))
            {
                string label = button.GetComponentInChildren<TextMeshProUGUI>()?.text;
                screen.Append($"button {button.name}{(label == null ? "" : $" \"{label}\"")}{(button.IsSelected ? " (selected)" : "")}\n");
            }
            foreach (Image image in FindAll<Image>().Where(i => i.enabled))
            {
                screen.Append($"image {image.name}: {(image.sprite == null ? "no sprite" : image.sprite.name)}, colour {image.color}, fill {image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture)}\n");
            }
            foreach (AudioSource source in FindAll<AudioSource>().Where(s => s.isPlaying))
            {
                screen.Append($"playing {source.clip.name} on {source.outputAudioMixerGroup?.name}\n");
            }
            foreach (Audio.AudioMixer mixer in FindAll<AudioSource>().Select(s => s.outputAudioMixerGroup?.audioMixer).Where(m => m != null).Distinct())
            {
                screen.Append($"mixer {mixer.name}: {string.Join(", ", mixer.m_parameters.Select(p => p.Key + " " + p.Value.ToString(CultureInfo.InvariantCulture)))}\n");
            }
            foreach (Type type in watched)
            {
                foreach (Component component in FindAll<Component>().Where(type.IsInstanceOfType))
                {
                    screen.Append($"{type.Name} {component.name} at {component.transform.position}\n");
                }
            }
            return screen.ToString();
        }
    }
}
