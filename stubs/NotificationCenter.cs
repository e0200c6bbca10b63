// Replacement for the third-party NotificationCenter script (not the original): observers register for
// a name, and a post calls the method of that name on every observer still alive.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NotificationCenter
{
	public static readonly NotificationCenter DefaultCenter = new NotificationCenter();

	private readonly List<KeyValuePair<Component, string>> observers = new List<KeyValuePair<Component, string>>();

	public void AddObserver(Component observer, string name)
	{
		observers.Add(new KeyValuePair<Component, string>(observer, name));
	}

	public void PostNotification(Component sender, string name)
	{
		observers.RemoveAll(o => o.Key == null);
		foreach (KeyValuePair<Component, string> o in observers.Where(o => o.Value == name).ToList())
			if (o.Key != null) o.Key.SendMessage(name);
	}
}
