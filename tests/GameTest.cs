using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is shared, so the tests run one at a time, each on an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest() { Engine.Reset(); }

	protected static GameObject Obj(string name, Vector3 position, Transform parent = null) { return RaceScene.Make(name, parent, position); }

	protected static Camera MainCamera(Vector3 position)
	{
		GameObject go = Obj("Main Camera", position);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	protected static void Click(Camera camera, GameObject target)
	{
		RaceScene.Press(camera, target);
		RaceScene.Release();
	}

	// A field the scene file sets, private to the script.
	protected static void SetSerialized(object script, string field, object value)
	{
		script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
	}

	protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + " but was " + actual);
	}
}
