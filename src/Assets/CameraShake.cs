/*
 * Jitters a transform around its starting local position while shakeDuration counts down, then
 * snaps it back. ShakeFromHit sets both duration and strength from a damage value.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public Transform camTransform;
    public float shakeDuration;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    /// <summary>
    /// Captured once in Awake, and every shake returns to it.
    /// </summary>
    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shakeDuration > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            // decreaseFactor scales how fast the timer runs out. At 2, a 0.35 s shake ends in
            // about 0.175 s.
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            camTransform.localPosition = originalPos;
        }
    }

    public void ShakeFromHit(int damage)
    {
        // Damage is clamped to 0 to 12. At 12, 1.05^12 is about 1.80, giving about 0.63 s and an
        // amount of about 4.49. At 0 it gives 0.35 s and 2.5.
        damage = Mathf.Clamp(damage, 0, 12);
        shakeDuration = 0.35f * Mathf.Pow(1.05f, damage);
        shakeAmount = 2.5f * Mathf.Pow(1.05f, damage);
    }
}
