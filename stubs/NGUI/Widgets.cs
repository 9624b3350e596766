// Stand-in for NGUI's widgets, grid, sprite animation and helpers, on the engine stand-in.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1, 1, 1);
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIBasicSprite : UIWidget
{
	public float fillAmount = 1;
}

public class UISprite : UIBasicSprite
{
	public string spriteName;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
	public int height;
}

// Lays its children out in a column.
public class UIGrid : MonoBehaviour
{
	public float cellHeight = 100;

	public void AddChild(Transform child)
	{
		child.parent = transform;
		for(int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).localPosition = new Vector3(0, -i * cellHeight, 0);
		}
	}
}

// Steps its UISprite through the frames while playing.
public class UISpriteAnimation : MonoBehaviour
{
	public string[] frames = new string[0];
	public int framesPerSecond = 30;
	bool playing = true;
	float time;

	public void Play()
	{
		playing = true;
	}

	public void Pause()
	{
		playing = false;
	}

	public void ResetToBeginning()
	{
		time = 0;
	}

	void Update()
	{
		if(playing && frames.Length > 0)
		{
			GetComponent<UISprite>().spriteName = frames[(int)(time * framesPerSecond) % frames.Length];
			time += Time.unscaledDeltaTime;
		}
	}
}

public class EventDelegate
{
	public delegate void Callback();

	Callback callback;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	public void Execute()
	{
		callback();
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}
