using UnityEngine;

public class RotatingElement : MonoBehaviour
{
    public float m_Speed;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0f, 0f, m_Speed*Time.deltaTime);
    }
}
