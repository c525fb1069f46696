/*
 * Destroys its object timeOut seconds after Awake.
 */
using UnityEngine;

[System.Serializable]
public class Destroy_Prefabs : MonoBehaviour {
   public float timeOut = 1f;

   public virtual void  Awake (){
        // Invoke finds the method by its string name, so the string must match DestroyNow.
        Invoke("DestroyNow", timeOut);
    }
   public virtual void  DestroyNow (){
       DestroyObject(gameObject); 
    }

}
