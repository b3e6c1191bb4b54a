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

        // The leftover after 205 is kept. Worked: 206 leaves 1 and one quadrant is recycled.
        if (m_distance >= 205f) // Dublicate Generated Planes everytime it reaches a new Plane Position
        {
            m_distance %= 205f;
            SpacePlane.SwitchQuadrant();
        }

        SpacePlane.Move(distanceMoved);
    }
}
