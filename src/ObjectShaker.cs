using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectShaker : MonoBehaviour
{
    public float duration = 1f;
    public float amount = 0.5f;

    private Vector3 _originalPos;
    private float durationTime;
    private bool shaking;

    void Awake()
    {
    }

    public void shake(){
        // During a shake the position is displaced, so the rest position taken at its start is kept.
        if (!shaking) _originalPos = transform.localPosition;
        // Stopping the running shake keeps a single coroutine moving the transform.
        StopAllCoroutines();
        shaking = true;
        durationTime = duration;
        StartCoroutine(cShake());
    }

    public IEnumerator cShake()
    {
        float endTime = Time.time + duration;

        while (Time.time < endTime)
        {
            transform.localPosition = _originalPos + Random.insideUnitSphere * amount;
            durationTime -= Time.deltaTime;
            yield return null;

        }
        // Puts the object back at the rest position captured when the shaking began.
        transform.localPosition = _originalPos;
        shaking = false;
    }
}
