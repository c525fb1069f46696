/*
 * Shows the intro for seven seconds and then loads the menu scene; a tap or left click loads it
 * early.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Intro : MonoBehaviour
{

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(7);		//ob zagonu pocakamo 7 sekund
        Application.LoadLevel("BikePunk Android Menu");
        

    }
    public virtual void Update()
    {
        //skipamo intro ko tapnemo kamor koli
        if (Input.GetMouseButtonDown(0))
        {
            Application.LoadLevel("BikePunk Android Menu");
        }
    }
    public virtual void Main()
    {
    }

}
