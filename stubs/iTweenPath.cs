// Replacement for the third-party iTweenPath script (not the original): a named list of nodes that
// iTween's MoveTo can follow.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	private static readonly List<iTweenPath> paths = new List<iTweenPath>();

	public string pathName = "";
	public Vector3[] nodes = new Vector3[0];

	public iTweenPath()
	{
		paths.Add(this);
	}

	/// <summary>The nodes of the live path of that name.</summary>
	public static Vector3[] GetPath(string requestedName)
	{
		paths.RemoveAll(p => p == null);
		return paths.Where(p => p.pathName == requestedName).Select(p => p.nodes).FirstOrDefault();
	}
}
