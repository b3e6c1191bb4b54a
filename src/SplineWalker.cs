/*
 * Moves this object along a Bézier curve, taking duration seconds per pass, and can face along the
 * curve.
 */
using UnityEngine;

public class SplineWalker : MonoBehaviour
{
    public BezierCurve spline;
    public float duration;
    public bool lookForward;
    public SplineWalkerMode mode;

    private bool goingForward = true;
    private float progress;

    private void Update()
    {
        if (goingForward)
        {
            progress += Time.deltaTime / duration;
            if (progress > 1f)
            {
                if (mode == SplineWalkerMode.Once)
                {
                    // Once holds at the end point for all later frames.
                    progress = 1f;
                }
                else if (mode == SplineWalkerMode.Loop)
                {
                    // Loop wraps the overshoot, so 1.1 becomes 0.1.
                    progress -= 1f; // Back To Start 
                }
                else
                {
                    // Any other mode reflects off the end: 1.1 becomes 0.9 and the walker turns
                    // back. At the start, -0.1 becomes 0.1 and it goes forward again.
                    progress = 2f - progress; 
                    goingForward = false;
                }
            }
        }
        else
        {
            progress -= Time.deltaTime / duration;
            if (progress < 0f)
            {
                progress = -progress;
                goingForward = true;
            }
        }

        Vector3 position = spline.GetPoint(progress);
        transform.position = position;
        if (lookForward)
        {
            transform.LookAt(position + spline.GetDirection(progress));
        }
    }
}
