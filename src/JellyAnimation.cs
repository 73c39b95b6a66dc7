/*
 * Squashes and stretches the object in a loop: offset ping-pongs between 0 and 1 at speed per
 * second, and X scale follows it from minScale to maxScale while Y scale runs the opposite way,
 * with Z fixed at 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JellyAnimation : MonoBehaviour
{

    public float minScale = 1.0f;
    public float maxScale = 1.05f;
    public float speed = 1.6f;


    [Space(10)]
    public bool autoPlay = true;

    private bool isRunning = true;
    private float offset = 0;
    private int direction = 1;
    private float scaleX = 0;
    private float scaleY = 0;

    // Use this for initialization
    void Awake()
    {
        isRunning = autoPlay;
    }

    // Update is called once per frame
    void Update()
    {
        if(!isRunning){
            return;
        }

        // At speed 1.6 each sweep from 0 to 1 takes 0.625 s; an overshoot is clamped to the end
        // and the direction flips.
        offset += Time.deltaTime * speed * direction;
        if (offset > 1.0f)
        {
            offset = 1.0f;
            direction = -1;
        }
        else if (offset < 0)
        {
            offset = 0.0f;
            direction = 1;
        }
        scaleX = Mathf.Lerp(minScale, maxScale, offset);
        scaleY = Mathf.Lerp(maxScale, minScale, offset);

        Vector3 finalScale = transform.localScale;
        finalScale.Set(scaleX, scaleY, 1.0f);
        transform.localScale = finalScale;
    }

    public void StartAnimation()
    {
        isRunning = true;
    }

    public void StartAnimation(float delay){
        StartCoroutine(RunDelay(delay));
    }


    public void StopAnimation(){
        // Offset and direction are kept, so a later start resumes mid-cycle, while scale snaps to
        // 1 rather than to minScale.
        isRunning = false;
        Vector3 finalScale = transform.localScale;
        finalScale.Set(1.0f, 1.0f, 1.0f);
        transform.localScale = finalScale;
    }

    IEnumerator RunDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        isRunning = true;
    }
}
