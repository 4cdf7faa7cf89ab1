using UnityEngine;

/// <summary>
/// Floats a damage number up from basePosition, fading it in and out, then hides its object. It
/// starts on Init, or when its object is shown (or shown again at a new basePosition).
/// </summary>
public class DamageNumberAnimation : MonoBehaviour
{
    private const float animationTime = 0.8f;
    private const float fadeInTime = 0.1f;
    private const float fadeOutTime = 0.3f;
    private const float riseHeight = 60f;

    public Vector3 basePosition;

    private Vector3 startedPosition;
    private float time;
    private bool running = false;

    public void Init()
    {
        basePosition = transform.localPosition;
        Restart();
        gameObject.SetActive(true);
    }

    private void Restart()
    {
        startedPosition = basePosition;
        time = 0;
        running = true;
    }

    void Update()
    {
        if (!running || !basePosition.Equals(startedPosition))
        {
            Restart();
        }
        time += Time.deltaTime;
        float r = time < animationTime ? time / animationTime : 1f;
        transform.localPosition = new Vector3(basePosition.x, basePosition.y + riseHeight * r, basePosition.z);
        float alpha = 1f;
        if (time < fadeInTime) alpha = time / fadeInTime;
        if (animationTime - time < fadeOutTime) alpha = (animationTime - time) / fadeOutTime;
        GetComponent<UILabel>().alpha = alpha;
        if (time < animationTime) return;
        running = false;
        gameObject.SetActive(false);
    }
}
