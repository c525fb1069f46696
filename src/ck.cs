/*
 * Adds one to Scorenum on each Score call and draws it as a label at labelPos with guiSkin on
 * every OnGUI pass.
 */
using UnityEngine;

[System.Serializable]
public class ck : MonoBehaviour
{
	public float Scorenum;
	public GUISkin guiSkin;
	public Rect labelPos = new Rect(150, 150, 150, 20);

    public virtual void Score ()
    {
		Scorenum += 1;
	}
	
    public virtual void OnGUI ()
    {
		GUI.skin = guiSkin;
		GUI.Label( labelPos , "Score:" + (Scorenum) );
	}
}
