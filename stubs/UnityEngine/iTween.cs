// Stand-in for the iTween plug-in: only Stop and ScaleFrom, on game time.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float duration, elapsed;
    bool stopped;

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.stopped = true;
            Destroy(tween);
        }
    }

    /// <summary>Sets the scale to <paramref name="amount"/> and brings it back to the original
    /// over <paramref name="time"/> seconds.</summary>
    public static void ScaleFrom(GameObject target, Vector3 amount, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.to = target.transform.localScale;
        tween.from = amount;
        tween.duration = time;
        target.transform.localScale = amount;
    }

    void Update()
    {
        if (stopped) return;
        elapsed += Engine.deltaTime;
        transform.localScale = Vector3.Lerp(from, to, System.Math.Min(1, elapsed / duration));
        if (elapsed >= duration) Stop(gameObject);
    }
}
