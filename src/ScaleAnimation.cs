/*
 * Pulses the object's scale on all three axes, each driven by its own offset that ping-pongs
 * between 0 and 1 at its own speed and is mapped linearly onto that axis's min-to-max range. The
 * axes run independently, so differing speeds drift them out of phase; with the default Z range of
 * 1 to 1, Z stays constant.
 */
using UnityEngine;

public class ScaleAnimation : MonoBehaviour
{

    [Header("X-Axis")]
    public float minScaleX = 1.0f;
    public float maxScaleX = 1.8f;
    public float vx = 0.5f;

    [Header("Y-AXIS")]
    public float minScaleY = 1.0f;
    public float maxScaleY = 1.8f;
    public float vy = 0.5f;

    [Header("Z-AXIS")]
    public float minScaleZ = 1f;
    public float maxScaleZ = 1f;
    public float vz = 0.5f;

    private float offsetX = 0;
    private float offsetY = 0;
    private float offsetZ = 0;
    private int xDirection = 1;
    private int yDirection = 1;
    private int zDirection = 1;

    private float scaleX = 0;
    private float scaleY = 0;
    private float scaleZ = 0;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.transform.localScale = new Vector3(100f, 100f, 100f);
    }

    // Update is called once per frame
    void Update()
    {
        // With vx 0.5, offsetX takes 2 s to climb from 0 to 1 and 2 s to fall back, so scaleX
        // cycles between 1 and 1.8 every 4 s.
        offsetX += Time.deltaTime * vx * xDirection;
        if (offsetX > 1.0f){
            // An overshoot past either end is clamped and the direction flipped.
            offsetX = 1.0f;
            xDirection = -1;
        } else if (offsetX < 0){
            offsetX = 0.0f;
            xDirection = 1;
        }
        scaleX = Mathf.Lerp(minScaleX, maxScaleX, offsetX);

        offsetY += Time.deltaTime * vy * yDirection;
        if (offsetY > 1.0f)
        {
            offsetY = 1.0f;
            yDirection = -1;
        }
        else if (offsetY < 0)
        {
            offsetY = 0.0f;
            yDirection = 1;
        }
        scaleY = Mathf.Lerp(minScaleY, maxScaleY, offsetY);

        offsetZ += Time.deltaTime * vz * zDirection;
        if (offsetZ > 1.0f)
        {
            offsetZ = 1.0f;
            zDirection = -1;
        }
        else if (offsetZ < 0)
        {
            offsetZ = 0.0f;
            zDirection = 1;
        }
        scaleZ = Mathf.Lerp(minScaleZ, maxScaleZ, offsetZ);

        Vector3 finalScale = transform.localScale;
        finalScale.Set(scaleX, scaleY, scaleZ);
        transform.localScale = finalScale;
    }
}
