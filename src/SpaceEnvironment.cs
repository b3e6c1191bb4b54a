using UnityEngine;

public class SpaceEnvironment : MonoBehaviour
{
    [SerializeField] private float RotationSpeed;
    [SerializeField] private SpacePlane SpacePlane;

    private float m_distance;

    public void Init()
    {
        SpacePlane.Init();
    }

    public void UpdateWorld()
    {
        float distanceMoved = Time.deltaTime * RotationSpeed;
        m_distance += distanceMoved;

        // The leftover after 204.8 is kept. Worked: 205.8 leaves 1 and one quadrant is recycled.
        if (m_distance >= 204.8f) // Dublicate Generated Planes everytime it reaches a new Plane Position
        {
            m_distance %= 204.8f;
            SpacePlane.SwitchQuadrant();
        }

        SpacePlane.Move(distanceMoved);
    }
}
