/*
 * Moves the object up at 0.2 units per second and snaps y back to 0 once it passes 0.48, a cycle
 * of about 2.4 seconds.
 */
using UnityEngine;

[System.Serializable]
public class ScrollInterlace : MonoBehaviour
{
    public virtual void LateUpdate ()
    {
		if (transform.position.y > 0.48f)
		{
		Vector3 pos = transform.position;			
		pos.y = 0;
		transform.position = pos;
		}
		else
		{
		Vector3 pos2 = transform.position;
		
		pos2.y = transform.position.y + Time.deltaTime * 0.2f;
		transform.position = pos2;
		}
	}
}
