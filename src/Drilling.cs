/*
 * Triggers a drill effect once this object comes within 8 units of StarObj. The dust and drill
 * animation objects switch on, the dust switches off after the DrillAnimUp clip length, and the
 * drill object switches off 5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Drilling : MonoBehaviour 
{

    public GameObject StarObj;

    bool DrillingOnce = true;

    [SerializeField]
    GameObject ParticleDust, DrillAnim;

    [SerializeField]
    AnimationClip DrillAnimUp;

    void Update () 
	{
        // DrillingOnce blocks retriggering while the coroutine runs, and it is reset after the
        // clip length, so the effect can fire again while still in range.
        if (DrillingOnce)
        {
            if (Vector3.Distance(transform.position, StarObj.transform.position) <= 8)
            {
                ParticleDust.SetActive(true);
                DrillAnim.SetActive(true);
                StartCoroutine(FalseParticle());
                DrillingOnce = false;
            }
        }
    }

    IEnumerator FalseParticle()
    {
      
        yield return new WaitForSeconds(DrillAnimUp.length);
        DrillingOnce = true;
        ParticleDust.SetActive(false);
        StartCoroutine(waitToDefault());
    }

    IEnumerator waitToDefault()
    {
        yield return new WaitForSeconds(5);
        DrillAnim.SetActive(false); 
    }
}
