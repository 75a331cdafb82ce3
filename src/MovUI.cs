/*
 * Bobs an element around its starting local position along a sine wave set by amplitude and
 * frequency.
 */
using UnityEngine;

public class MovUI : MonoBehaviour
{
    public float amplitude = 0.1f;
    public float frequency = 1.0f;
    private Vector3 startPosition;

    void Start()
    {
        startPosition = transform.localPosition;
    }

    void Update()
    {
        float offset = Mathf.Sin(Time.time * frequency) * amplitude;
        // The offset is added to the stored start position, not to the current one, so drift
        // cannot build up.
        transform.localPosition = startPosition + new Vector3(0, offset, 0);
    }
}
