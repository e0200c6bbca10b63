using UnityEngine;

/// <summary>
/// Any object that can be "Do"ed.
/// </summary>
public abstract class ActionHolder: MonoBehaviour
{
	/// <summary>
	/// Valve passes "rotate" and Mirror passes "default"; Door and Map ignore param.
	/// </summary>
	public abstract void Do(object param);
}
