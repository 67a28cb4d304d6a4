// Stand-in for the iTween animation library: MoveTo, ScaleTo, PunchScale and ShakePosition run over game time
// as a component on the target (a punch or shake ends where it started; a ping-pong loop runs until Stop).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutQuad,
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong,
    }

    enum Kind
    {
        Move,
        Scale,
        Punch,
        Shake,
    }

    Kind m_kind;
    Vector3 m_from;
    Vector3 m_to;
    float m_time = 1f;
    float m_elapsed;
    /// <summary>
    /// The default is linear; iTween's default ease is easeOutExpo.
    /// </summary>
    EaseType m_easeType = EaseType.linear;
    LoopType m_loopType = LoopType.none;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        // A Transform given as "position" throws on this cast, while iTween also accepts one.
        Launch(target, Kind.Move, target.transform.position, (Vector3)args["position"], args);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, Kind.Scale, target.transform.localScale, scale, Hash("time", time));
    }

    public static void PunchScale(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Punch, target.transform.localScale, (Vector3)args["amount"], args);
    }

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.Shake, target.transform.localPosition, amount, Hash("time", time));
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    static iTween Launch(GameObject target, Kind kind, Vector3 from, Vector3 to, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_kind = kind;
        tween.m_from = from;
        tween.m_to = to;
        // Only time, easetype and looptype are read; delay, speed, oncomplete and the other iTween
        // keys are ignored. An easetype given as a string throws on the cast, unlike iTween.
        if (args.ContainsKey("time")) tween.m_time = System.Convert.ToSingle(args["time"]);
        if (args.ContainsKey("easetype")) tween.m_easeType = (EaseType)args["easetype"];
        if (args.ContainsKey("looptype")) tween.m_loopType = (LoopType)args["looptype"];
        return tween;
    }

    void Update()
    {
        m_elapsed += Time.deltaTime;
        float t = (m_time > 0f) ? m_elapsed / m_time : 1f;
        bool done = false;
        if (m_loopType == LoopType.pingPong)
        {
            t = t % 2f;
            if (t > 1f) t = 2f - t;
        }
        else if (m_loopType == LoopType.loop)
        {
            t = t % 1f;
        }
        else if (t >= 1f)
        {
            t = 1f;
            done = true;
        }

        float eased = (m_easeType == EaseType.easeOutQuad) ? -t * (t - 2f) : t;
        float decay = 1f - t;
        switch (m_kind)
        {
            case Kind.Move:
                transform.position = m_from + (m_to - m_from) * eased;
                break;
            case Kind.Scale:
                transform.localScale = m_from + (m_to - m_from) * eased;
                break;
            case Kind.Punch:
                transform.localScale = m_from + m_to * ((float)System.Math.Sin(t * System.Math.PI * 6.0) * decay);
                break;
            case Kind.Shake:
                transform.localPosition = done ? m_from : m_from + new Vector3(Random.Range(-1f, 1f) * m_to.x, Random.Range(-1f, 1f) * m_to.y, Random.Range(-1f, 1f) * m_to.z) * decay;
                break;
        }
        if (done) Destroy(this);
    }
}
