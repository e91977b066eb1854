/*
 * Counts down eight blood marks: each release of the left mouse button hides the last normal mark
 * still shown and shows the burst mark at the same index.
 */
using UnityEngine;
using System.Collections.Generic;

public class BloodManager : MonoBehaviour
{
    public static BloodManager instance;
    public List<GameObject> bloodList;
    public List<GameObject> boomBloodList;
    private int bloodCount;
	// Use this for initialization
	void Start ()
	{
	    bloodCount = 8;
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (Input.GetMouseButtonUp(0))
        {
            DestroyBlood();
        }
	}

    public void DestroyBlood()
    {
        // Stops at zero, so both lists need eight entries.
        if (bloodCount <= 0)
        {
            return;
        }
        bloodList[bloodCount - 1].SetActive(false);
        boomBloodList[bloodCount-1].SetActive(true);
        bloodCount--;


    }
}
