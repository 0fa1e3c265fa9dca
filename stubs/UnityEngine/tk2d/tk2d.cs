// Stand-in for 2D Toolkit (tk2d): sprites, sliced sprites, animated sprites, text meshes and
// buttons. There is no renderer, so colour, sprite id, size and text are plain state.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public int spriteId;
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50, 50);
}

/// <summary>
/// Play starts the clip clipId. A clip that plays once (clipLength seconds) ends by itself after
/// its length; a looping clip (clipLength 0) plays until Stop.
/// </summary>
public class tk2dAnimatedSprite : tk2dSprite
{
	public int clipId;
	public float clipLength;
	bool playing;
	float startedAt;

	public void Play() { playing = true; startedAt = Engine.time; }
	public void PlayFromFrame(int frame) { Play(); }
	public void Stop() { playing = false; }
	public bool isPlaying() { return playing && (clipLength == 0 || Engine.time < startedAt + clipLength); }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public void Commit() { }
}

/// <summary>
/// Raises ButtonPressedEvent when a press that began on this button's collider is lifted on it,
/// the collider being the nearest one under the touch or mouse point seen from the main camera.
/// </summary>
public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonPressedEvent;
	bool wasDown, pressedHere;

	void Update()
	{
		bool down = Input.touchCount > 0 || Input.GetMouseButton(0);
		if (down && !wasDown) pressedHere = UnderPointer();
		else if (!down && wasDown && pressedHere)
		{
			pressedHere = false;
			if (UnderPointer() && ButtonPressedEvent != null) ButtonPressedEvent(this);
		}
		wasDown = down;
	}

	bool UnderPointer()
	{
		Camera camera = Camera.main;
		if (camera == null) return false;
		Vector3 screen = Input.touchCount > 0 ? (Vector3)Input.touches[0].position : Input.mousePosition;
		Vector3 point = camera.ScreenToWorldPoint(screen);
		Vector3 from = new Vector3(point.x, point.y, camera.transform.position.z);
		RaycastHit hit;
		return Physics.Linecast(from, new Vector3(point.x, point.y, from.z + 1000), out hit) && hit.transform == transform;
	}
}
