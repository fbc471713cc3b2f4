/*
 * Turns the wheel with a hinge motor. A click flagged by SpinControllerNew sets a random start
 * speed, which drops by a random fixed step every frame. Once the speed reaches zero, a short
 * random delay stops the motor, and one more second re-enables the spin button and the point
 * collider flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SpinTheWheel : MonoBehaviour
{
    public static SpinTheWheel instance;
    public bool enablePointCollider;
    public JointMotor2D SpinMotor;
    public float  DecreasingSpeed;
   private  HingeJoint2D hj2D;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        hj2D = this.transform.GetComponent<HingeJoint2D>();
       // JointMotor2D is a struct, so every change to SpinMotor must be written back to hj2D.motor
       // to take effect.
       SpinMotor = this.transform.GetComponent<HingeJoint2D>().motor;
       SpinMotor.motorSpeed = 0;
        hj2D.motor = SpinMotor;
    }

    // Update is called once per frame
    void Update()
    {
       if(SpinControllerNew.instance.SpinClicked == true)
        {
            SpinControllerNew.instance.SpinClicked = false;
            SpinControllerNew.instance.ShouldSpinWheel = true;
            // Integer Range excludes the max, so the step is 5 to 7 and the speed is 1000 to 2000.
            // At 1500 with a step of 6, the speed reaches zero after 250 frames.
            DecreasingSpeed = Random.Range(5, 8);
            SpinMotor.motorSpeed = Random.Range(1000, 2001);
            hj2D.motor = SpinMotor;

        }

       if(SpinControllerNew.instance.ShouldSpinWheel == true)
        {
            SpinMotor.motorSpeed -= DecreasingSpeed;
            hj2D.motor = SpinMotor;

            if(SpinMotor.motorSpeed <= 0 && SpinControllerNew.instance.StopSpin == true)
            {
                // Clearing StopSpin starts the coroutine only once. Until it runs, the speed keeps
                // falling below zero.
                SpinControllerNew.instance.StopSpin = false;
                StartCoroutine(StopSpinning());
            }
           
        }
    }
    IEnumerator StopSpinning()
    {
        float RandomTime = Random.Range(1f, 2f);
        yield return new WaitForSeconds(RandomTime);
        SpinMotor.motorSpeed = 0;
        hj2D.motor = SpinMotor;
        SpinControllerNew.instance.ShouldSpinWheel = false;
        StartCoroutine( WaitToEnableCollider());

    }

    IEnumerator WaitToEnableCollider()
    {
        yield return new WaitForSeconds(1f);
        SpinControllerNew.instance.SpinButtonComponent.interactable = true;
        enablePointCollider = true;


    }
}
