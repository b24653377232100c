// Plays Unity's part for the two scripts: sets the screen and the frame time, makes one GameObject
// with a GUIText, a JavaScriptSetArabicText and a CMTransition, applies each name=value argument to the
// public field of that name as the Inspector would, calls Start, then runs frames and prints the draws.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// So decimal arguments such as duration=2.5 parse, and numbers print, with a dot whatever the
// machine's culture.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Screen.width = 320;
Screen.height = 200;
Time.deltaTime = 0.5f;
GameObject gameObject = new GameObject();
GUIText guiText = gameObject.AddComponent<GUIText>();
JavaScriptSetArabicText arabicText = gameObject.AddComponent<JavaScriptSetArabicText>();
CMTransition transition = gameObject.AddComponent<CMTransition>();
transition.customTexture = new Texture2D(64, 64) { name = "custom" };
transition.fillTexture = new Texture2D(1, 1) { name = "fill" };

foreach (string argument in args)
{
    // Two parts at most, so a value may itself contain '='; an argument without '=' has no pair[1]
    // and throws.
    string[] pair = argument.Split('=', 2);
    // JavaScriptSetArabicText is searched first, so a field name both scripts have is set on it
    // alone.
    MonoBehaviour script = new MonoBehaviour[] { arabicText, transition }.FirstOrDefault(s => s.GetType().GetField(pair[0]) != null)
        ?? throw new ArgumentException("no script has a public field " + pair[0]);
    var field = script.GetType().GetField(pair[0]);
    field.SetValue(script, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, pair[1]) : Convert.ChangeType(pair[1], field.FieldType));
}

arabicText.Start();
transition.Start();
float time = 0;
// A destroyed object compares equal to null, so the run also ends once the object is destroyed.
for (int frame = 0; frame < 100 && transition.enableTransition && gameObject != null; frame++)
{
    time += Time.deltaTime;
    arabicText.Update();
    transition.Update();
    GUI.draws.Clear();
    transition.OnGUI();
    var shown = GUI.draws.Take(8).Select(d => $"{d.image.name} ({d.position.x:0.##}, {d.position.y:0.##}, {d.position.width:0.##}, {d.position.height:0.##})" + (d.alpha.HasValue ? $" alpha {d.alpha:0.###}" : ""));
    Console.WriteLine($"{time:0.0}s: " + string.Join(", ", shown) + (GUI.draws.Count > 8 ? $", ... {GUI.draws.Count} draws in all" : ""));
}
Console.WriteLine("text: " + guiText.text);
Console.WriteLine("destroyed: " + (gameObject == null));
