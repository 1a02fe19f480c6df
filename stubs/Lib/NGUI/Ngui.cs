// Stand-in for NGUI (global namespace): widgets, sprites, labels, textures, atlas, slider, button message,
// event listener, UI camera, UI root, grid and the alpha tween. Nothing is drawn; a click is simulated by
// go.SendMessage("OnClick"), which UIButtonMessage and UIEventListener answer unless the object's collider is off.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get => color.a;
		set { var c = color; c.a = value; color = c; }
	}

	/// <summary>Would snap the widget to its native pixel size; nothing to do here.</summary>
	public virtual void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour { }

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

/// <summary>On a click sends functionName(gameObject) to target (or to its own GameObject).</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || !UICamera.Hits(gameObject) || string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick() { if (onClick != null && UICamera.Hits(gameObject)) onClick(gameObject); }

	public static UIEventListener Get(GameObject go)
	{
		var l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}
}

public class UICamera : MonoBehaviour
{
	static Camera _mainCamera;

	/// <summary>Settable; else the Camera beside the first live UICamera.</summary>
	public static Camera mainCamera
	{
		get
		{
			if (_mainCamera != null) return _mainCamera;
			var ui = FindObjectOfType<UICamera>();
			return ui != null ? ui.GetComponent<Camera>() : null;
		}
		set => _mainCamera = value;
	}

	public static GameObject hoveredObject;

	/// <summary>A click's ray hits an object unless its collider is off.</summary>
	internal static bool Hits(GameObject go) { var c = go.GetComponent<Collider>(); return c == null || c.enabled; }
}

/// <summary>Scales itself to 2/Screen.height, so that under a UI camera of orthographic size 1 a unit of its children is a pixel.</summary>
public class UIRoot : MonoBehaviour
{
	void Awake() { Scale(); }
	void Update() { Scale(); }
	void Scale() { float s = 2f / Screen.height; transform.localScale = new Vector3(s, s, s); }
}

public class UIGrid : MonoBehaviour
{
	/// <summary>Would lay the children out in cells; the layout is not simulated.</summary>
	public void Reposition() { }
}

/// <summary>Runs from 0 to 1 over duration (after delay) on Time.deltaTime, then disables itself and sends callWhenFinished to eventReceiver.</summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Method method = Method.Linear;
	public float delay;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float elapsed;

	public void Reset() { elapsed = 0; }

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float t = duration > 0 ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
		OnUpdate(Ease(t));
		if (t < 1f) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this);
	}

	float Ease(float t)
	{
		switch (method)
		{
			case Method.EaseIn: return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
			case Method.EaseOut: return Mathf.Sin(t * Mathf.PI * 0.5f);
			case Method.EaseInOut: return t - Mathf.Sin(t * 2f * Mathf.PI) / (2f * Mathf.PI);
			default: return t;
		}
	}

	protected abstract void OnUpdate(float factor);
}

/// <summary>Fades the UIWidget on its GameObject from its alpha to a target alpha.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	UIWidget Widget => GetComponent<UIWidget>();

	public float alpha
	{
		get { var w = Widget; return w != null ? w.alpha : 1f; }
		set { var w = Widget; if (w != null) w.alpha = value; }
	}

	protected override void OnUpdate(float factor) { alpha = from + (to - from) * factor; }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		var t = go.GetComponent<TweenAlpha>();
		if (t == null) t = go.AddComponent<TweenAlpha>();
		t.from = t.alpha;
		t.to = alpha;
		t.duration = duration;
		t.Reset();
		t.enabled = true;
		return t;
	}
}
