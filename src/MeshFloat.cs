/*
 * Bobs the object on a sine wave around its starting world height and keeps it at its parent's
 * world x and z, but only after two seconds of accumulated frame time.
 */
using UnityEngine;

public class MeshFloat : MonoBehaviour
{
    private const float Height = 0.02f;
    private const float Speed = 5.0f;

    private Transform m_MeshTransform;
    private Vector3 m_Position;
    private float m_ActiveTime;
    float yOffset;

    void Start()
    {
        m_MeshTransform = this.transform;
        yOffset = m_MeshTransform.position.y;
    }

    void Update()
    {
        m_ActiveTime += Time.deltaTime;
       
        if (m_ActiveTime > 2.0f)
        {
            // Peak-to-peak swing is 0.04; at 2.1 s, sin(10.5) is about -0.88, so y is about
            // yOffset minus 0.0176.
            m_Position.y = yOffset + Mathf.Sin(m_ActiveTime * Speed) * Height;
            m_Position.x = m_MeshTransform.parent.transform.position.x;
            m_Position.z = m_MeshTransform.parent.transform.position.z;
            m_MeshTransform.position = m_Position;
        }
    }
}
