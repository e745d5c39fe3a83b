/*
 * Plays the lost loop clip on this object's Animation, or replays the lost clip together with a
 * camera animation.
 */
using UnityEngine;

public class GameOverAnimation : MonoBehaviour
{
    private Animation charAnim;
    public Animation animCameraAnimator;
    // Use this for initialization
    void Awake()
    {
        charAnim = this.gameObject.GetComponent<Animation>();
    }

    public void StartLoopLost()
    {
        charAnim.Play("UI_Lost1Loop");
    }
    public void StartLoopLostAgain()
    {
        charAnim.Play("UI_Lost1");
        animCameraAnimator.Play("CamAnimation");
    }
}
