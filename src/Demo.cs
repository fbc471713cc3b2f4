/*
 * Plays the FadeIn or FadeOut state on the assigned Animator when MoveIn or MoveOut is called.
 */
using UnityEngine;
using UnityEngine.UI;


public class Demo : MonoBehaviour
{
    public Animator _Panel;
    public void MoveIn()
    {
        _Panel.Play("FadeIn");
    }
    public void MoveOut()
    {
        _Panel.Play("FadeOut");
    }
    void MyTimer()
    {

    }
}
