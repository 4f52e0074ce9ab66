using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start. It does the engine's part: builds a level's scene, presses Play, and plays the
/// physics and the driver from commands read one a line.
/// </summary>
public static class Program
{
	public static void Main()
	{
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Run(line);
			} catch (Exception e) {
				Console.WriteLine("Error: " + line + ": " + e.Message);
			}
		}
	}

	public static void Run(string line)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		Player car = a[0] == "level" ? null : ReferenceManager.I.player;
		switch (a[0]) {
			case "level": Scenes.Load(a[1]); break;
			case "drive": Drive(car, float.Parse(a[1]), float.Parse(a[2]), a.Length > 3 ? a[3] : null); break;
			case "wait": Wait(float.Parse(a[1])); break;
			case "hit":
				Vector3 speed = car.transform.forward * float.Parse(a[2]);
				GameObject other = Find(a[1]);
				car.gameObject.SendMessage("OnCollisionEnter", new Collision(other, speed));
				other.SendMessage("OnCollisionEnter", new Collision(car.gameObject, speed));
				break;
			case "trigger": car.gameObject.SendMessage("OnTriggerEnter", Find(a[1]).GetComponent<Collider>()); break;
			case "offroad":
				AudioSource sound = car.GetComponent<CarSound>().OffroadAudio;
				sound.Play();
				Wait(float.Parse(a[1]));
				sound.Stop();
				break;
			case "touch":
				Input.touches = a.Length < 3 ? new Touch[0] : new[] { new Touch { position = new Vector2(float.Parse(a[1]), float.Parse(a[2])), phase = TouchPhase.Stationary } };
				break;
			case "restart": GameManager.I.RestartGame(); break;
			case "show":
				GameObject shown = Find(a[1]);
				if (shown == null) Console.WriteLine("No object named " + a[1] + ".");
				else Show(shown);
				break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	static GameObject Find(string name)
	{
		return GameObject.All().FirstOrDefault(g => g.name == name);
	}

	static void Wait(float seconds)
	{
		for (int i = 0; i < Mathf.FloorToInt(seconds / Time.deltaTime + 0.5f); i++) MonoBehaviour.RunFrame();
	}

	static void Drive(Player car, float x, float z, string heading)
	{
		CarControl control = car.GetComponent<CarControl>();
		if (!control.enabled) {
			Console.WriteLine("The car is not started.");
			return;
		}
		Vector3 target = new Vector3(x, car.transform.position.y, z);
		Vector3 way = (target - car.transform.position).normalized;
		if (way != Vector3.zero) car.transform.rotation = Quaternion.LookRotation(way);
		while (car.transform.position != target && control.enabled) {
			car.rigidbody.velocity = way * 10;
			car.transform.position = Vector3.MoveTowards(car.transform.position, target, 10 * Time.deltaTime);
			MonoBehaviour.RunFrame();
		}
		if (car.transform.position != target) return;
		if (heading != null) car.transform.rotation = Quaternion.Euler(0, float.Parse(heading), 0);
		GameManager.StopObject(car.rigidbody, true);
	}

	static void Show(GameObject go)
	{
		Console.WriteLine(go.name + ": active " + go.activeSelf + ", in hierarchy " + go.activeInHierarchy + ", at " + go.transform.position
			+ (go.renderer ? ", renderer " + go.renderer.enabled + ", alpha " + go.renderer.material.color.a.ToString("0.00") : ""));
		foreach (Component c in go.components) {
			var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
				.Select(f => f.Name + "=" + (f.GetValue(c) is Array list ? "[" + string.Join(", ", list.Cast<object>()) + "]" : f.GetValue(c)));
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", fields));
		}
	}
}
