using UnityEngine;

/// <summary>
/// Moves the object up 0.2 units/s and snaps y to 0 past 0.48, a loop of about 2.4 s.
/// </summary>
[System.Serializable]
public class ScrollInterlace : MonoBehaviour
{
    public virtual void LateUpdate ()
    {
		if (transform.position.y > 0.48f)
		{
		Vector3 pos = transform.position;			
		int tempVar = 0;
		pos.y = tempVar;
		Vector3 tempVar1 = pos;
		transform.position = tempVar1;
		}
		else
		{
		float tempVar2 = transform.position.y + Time.deltaTime * 0.2f;			
		Vector3 pos2 = transform.position;
		
		pos2.y = tempVar2;
		Vector3 tempVar3 = pos2;
		transform.position = tempVar3;
		}
	}
}
