using UnityEngine;

public class ResetBuzzer : MonoBehaviour
{

    [SerializeField]
    private GameObject[] Buzzer;
    [SerializeField]
    private GameObject[] ScriptObject;

    // Update is called once per frame
    void Update()
    {
        // Reset when obstacles should be reset

        if (GamePlayController.instance != null && GamePlayController.instance.ShouldResetObstaclePosition)
        {
            // Assumes at least two entries: a reset always leaves the first buzzer shown and the
            // second hidden.
            Buzzer[0].SetActive(true);
            Buzzer[1].SetActive(false);

            // Every listed script object is switched off on each frame the reset flag is up.
            for (int i = 0; i < ScriptObject.Length; i++)
            {
                ScriptObject[i].SetActive(false);
            }
        }

    }
}
