/*
 * Singleton that, once StartAnimation is called, waits one second and then hands control to
 * GameController.ReadyToStart.
 */
using UnityEngine;
using System.Collections;

public class IntroAnimation : MonoBehaviour
{
    public static IntroAnimation instance;

    void Awake()
    {
        instance = this;
    }

    public void StartAnimation()
    {
        StartCoroutine("DoStartAnimation");
    }

    IEnumerator DoStartAnimation()
    {
        Debug.LogError("Doing intro animation...");
        yield return new WaitForSeconds(1f);
        GameController.instance.ReadyToStart();
    }
}
