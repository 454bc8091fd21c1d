// Stand-in for NGUI's interaction helpers: button messages, centring a scroll view on a child, and the panel spring.
using UnityEngine;

static public class NGUITools
{
	static public T FindInParents<T> (GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick ()
	{
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// Springs its panel so that one child sits at the panel's centre; the centre is where the panel's origin starts.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback (GameObject centeredObject);
	public OnCenterCallback onCenter;
	public float springStrength = 8f;

	void Start ()
	{
		Transform nearest = null;
		foreach (Transform child in transform.children)
			if (child.gameObject.activeSelf && (nearest == null || Offset(child) < Offset(nearest))) nearest = child;
		if (nearest != null) CenterOn(nearest);
	}

	float Offset (Transform child)
	{
		return (child.localPosition + transform.localPosition).magnitude;
	}

	public void CenterOn (Transform target)
	{
		SpringPanel.Begin(gameObject, -target.localPosition, springStrength);
		if (onCenter != null) onCenter(target.gameObject);
	}
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	static public SpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update ()
	{
		Vector3 left = target - transform.localPosition;
		if (left.magnitude < 0.01f)
		{
			transform.localPosition = target;
			enabled = false;
		}
		else
		{
			transform.localPosition += left * (1f - (float)System.Math.Exp(-strength * Time.deltaTime));
		}
	}
}
