using UnityEngine;

public class MoveTowardsBonus : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // Looks up the tagged object every frame, moving at 5 units per second toward it.
        transform.position = Vector3.MoveTowards(transform.position, GameObject.FindGameObjectWithTag("StartBonusLevel").transform.position, Time.deltaTime * 5);
    }
}
