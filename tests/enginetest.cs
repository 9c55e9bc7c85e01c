using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine and drives the scenes as the example does.</summary>
public abstract class enginetest {

	protected enginetest() { Engine.Reset(); }

	protected static void Steps(int count) {
		for (int i = 0; i < count; i++) { scenes.Step(); }
	}

	/// <summary>Moves an axis to a value in ten steps, as a hand moves a stick.</summary>
	protected static void Move(string axis, float to) {
		for (int i = 1; i <= 10; i++) {
			Input.SetAxis(axis, to * i / 10);
			scenes.Step();
		}
	}

	/// <summary>The Text of the object, or of its child "Text".</summary>
	protected static Text Label(string name) {
		GameObject found = GameObject.Find(name);
		return found.GetComponent<Text>() ?? found.transform.FindChild("Text").GetComponent<Text>();
	}

	protected static float Alpha(string name) { return GameObject.Find(name).GetComponent<CanvasGroup>().alpha; }
	protected static string Sprite(string name) { return GameObject.Find(name).GetComponent<Image>().sprite.name; }
}
