using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part of the start: what a person does (click, toggle, key, wait) and what is on screen.
/// </summary>
public static class Host {

	public static void Start(string scene) {
		Engine.QuitRequested = false;
		Engine.LayScene = Scenes.Lay;
		Engine.Load(scene);
		Engine.Frame();
	}

	static GameObject Find(string name) { return GameObject.Find(name); }

	// The button of the active object of that name, else a GUI button by its caption.
	public static void Click(string name) {
		GameObject go = Find(name);
		if (go != null && go.GetComponent<UIButton>() != null)
			Engine.Send(name, "OnClick", null);
		else
			GUI.clicked = name;
		Engine.Frame();
	}

	public static void Toggle(string name) {
		Find(name).GetComponent<UIToggle>().value = true;
		Engine.Frame();
	}

	public static string Screen() {
		var live = Engine.objects.Where(o => o.activeInHierarchy).ToList();
		var components = live.SelectMany(o => o.components).ToList();
		var text = new StringBuilder();
		text.AppendLine("windows: " + string.Join(", ", components.OfType<BaseWindow>().Where(w => w.IsShowing).Select(w => w.name)));
		text.AppendLine("labels: " + string.Join(" | ", components.OfType<UILabel>().Where(l => !string.IsNullOrEmpty(l.text)).Select(l => l.text)));
		text.AppendLine("buttons: " + string.Join(", ", components.OfType<UIButton>().Select(b => b.name)));
		text.AppendLine("toggles: " + string.Join(", ", components.OfType<UIToggle>().Select(t => t.name + (t.value ? " [x]" : " [ ]"))));
		if (GUI.labels.Count + GUI.buttons.Count > 0)
			text.AppendLine("GUI: " + string.Join(" | ", GUI.labels) + " | buttons: " + string.Join(", ", GUI.buttons.Select(b => b.Trim())));
		return text.ToString();
	}
}
