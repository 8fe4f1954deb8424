// Stand-in for the iTween animation library: RotateBy (in whole turns) and ScaleTo, done for
// real over time by a component on the target, with "delay", "time" and "oncomplete".
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Quaternion fromRotation, toRotation;
    Vector3 fromScale, toScale;
    bool rotate;
    float delay, time = 1f, elapsed;
    string oncomplete;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    static float Number(Hashtable h, string key, float fallback)
    {
        return h.ContainsKey(key) ? System.Convert.ToSingle(h[key]) : fallback;
    }

    static iTween Begin(GameObject target, Hashtable h)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.delay = Number(h, "delay", 0f);
        tween.time = Number(h, "time", 1f);
        tween.oncomplete = h["oncomplete"] as string;
        return tween;
    }

    public static void RotateBy(GameObject target, Hashtable h)
    {
        iTween tween = Begin(target, h);
        tween.rotate = true;
        tween.fromRotation = target.transform.localRotation;
        // Apply takes the shortest arc to the end rotation, so a whole turn (x = 1) shows no
        // motion, unlike iTween, which spins through the full angle.
        tween.toRotation = tween.fromRotation * Quaternion.Euler(Number(h, "x", 0) * 360f, Number(h, "y", 0) * 360f, Number(h, "z", 0) * 360f);
        tween.Apply(0f);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    public static void ScaleTo(GameObject target, Hashtable h)
    {
        iTween tween = Begin(target, h);
        tween.fromScale = target.transform.localScale;
        tween.toScale = (Vector3)h["scale"];
    }

    void Update()
    {
        if (delay > 0) { delay -= Time.deltaTime; return; }
        elapsed += Time.deltaTime;
        // Progress is linear in time and any easetype is ignored, unlike iTween, which eases out
        // by default.
        float t = time <= 0 ? 1f : Mathf.Clamp01(elapsed / time);
        Apply(t);
        if (t < 1f) return;
        Destroy(this);
        if (oncomplete != null) gameObject.SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
    }

    void Apply(float t)
    {
        if (!rotate) { transform.localScale = Vector3.Lerp(fromScale, toScale, t); return; }
        if (t >= 1f) { transform.localRotation = toRotation; return; }
        Quaternion a = fromRotation, b = toRotation;
        float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        if (dot < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
        double angle = System.Math.Acos(System.Math.Min(1.0, dot));
        float wa = angle < 1e-6 ? 1 - t : (float)(System.Math.Sin((1 - t) * angle) / System.Math.Sin(angle));
        float wb = angle < 1e-6 ? t : (float)(System.Math.Sin(t * angle) / System.Math.Sin(angle));
        transform.localRotation = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
    }
}
