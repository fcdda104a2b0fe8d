/*
 * Tilts a target transform with the device accelerometer while a round runs. Each frame it adds a
 * speed-scaled offset and clamps the position within symmetric bounds.
 */
using UnityEngine;

public class MoveBG : MonoBehaviour
{
    public Transform target;
    public float speedX = 5, speedY = 3;
    public float xBounds, yBounds;

    private Vector3 targetPos;
    public float inputX, inputY;
    public float newX, newY;
    
    private Main ms;

    void Start()
    {
        ms = Main.Instance;
    }

    void Update()
    {
        if(ms.isStart)
        {
            inputX = Input.acceleration.x;
            inputY = Input.acceleration.y;

            targetPos = target.localPosition;

            targetPos.x += -inputX * speedX * Time.deltaTime;
            // The 0.5 offset makes a device tilted to acceleration.y = -0.5 hold still. At -0.5
            // the term is -(0) * 2 * speedY = 0.
            targetPos.y += -(inputY + 0.5f) * 2f * speedY * Time.deltaTime;

            // Keeps the local position within [-xBounds, xBounds] and [-yBounds, yBounds].
            targetPos.x = Mathf.Clamp(targetPos.x, -xBounds, xBounds);
            targetPos.y = Mathf.Clamp(targetPos.y, -yBounds, yBounds);

            target.localPosition = targetPos;
        }    
    }
}
