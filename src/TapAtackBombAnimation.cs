using UnityEngine;

/// <summary>
/// The tap bomb: it bursts at the touch point, growing and fading, then hides its object. TapAttack
/// counts an active bomb as busy.
/// </summary>
public class TapAtackBombAnimation : MonoBehaviour
{
    private const float animationTime = 0.3f;

    private float time;

    public void Init()
    {
        Vector3 touch = com.dornetro.unityLibraries.LS.Input.GetMousePosition();
        transform.localPosition = new Vector3(touch.x + Random.Range(-30, 30), touch.y + Random.Range(-30, 30), 0f);
        transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        GetComponent<UISprite>().alpha = 1f;
        time = 0;
        gameObject.SetActive(true);
    }

    void Update()
    {
        time += Time.deltaTime;
        float r = time < animationTime ? time / animationTime : 1f;
        transform.localScale = new Vector3(0.5f + r, 0.5f + r, 1f);
        GetComponent<UISprite>().alpha = 1f - r;
        if (time < animationTime) return;
        gameObject.SetActive(false);
    }
}
