/*
 * Starting 2 seconds after Start and every 2 seconds after that, spawns a furBall copy here with
 * velocity (xPos, yPos) and destroys it 2 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class FurSpikGenerate : MonoBehaviour {

    public Rigidbody2D furBall; 
	public int xPos;
    public int yPos;

    void Start()
    {
        InvokeRepeating("CreateSpikBall", 2, 2);
    }

    void CreateSpikBall()
    {
        Rigidbody2D tempFurBall = Instantiate(furBall, transform.position, Quaternion.identity);
        tempFurBall.velocity = new Vector2(xPos, yPos);
        Destroy(tempFurBall.gameObject, 2);
    }
}
