/*
 * Destroys the object once its renderer is no longer seen by any camera.
 */
using UnityEngine;

[System.Serializable]
public class Destroy_Prefabs1 : MonoBehaviour {

   public virtual void  OnBecameInvisible (){
        Destroy(gameObject);
    }

}
