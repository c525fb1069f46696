// The on-screen stick that src/ uses (BikeAndroid, PlayerAttackColliderAndroid): a small working
// replacement written from its callers. Its position follows a touch inside its GUITexture.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	/// <summary>Each axis -1..1, measured from the rectangle's centre; zero with no touch on it.</summary>
	public Vector2 position;

	public virtual void Update ()
	{
		position = Vector2.zero;
		Rect r = guiTexture.pixelInset;
		float cx = transform.position.x * Screen.width + r.x + r.width / 2;
		float cy = transform.position.y * Screen.height + r.y + r.height / 2;
		foreach (Touch touch in Input.touches) {
			if (guiTexture.HitTest (touch.position)) {
				position = new Vector2 (Mathf.Clamp ((touch.position.x - cx) / (r.width / 2), -1, 1),
					Mathf.Clamp ((touch.position.y - cy) / (r.height / 2), -1, 1));
				break;
			}
		}
	}
}
