using UnityEngine;

/// <summary>
/// 단일 바인딩 기본
/// </summary>
public class XCSingleton<T> : MonoBehaviour  where T : Component
{
	
	/// <summary>
	/// A static field on a generic class, so each T keeps its own instance.
	/// </summary>
	private static T s_instance; // 이미 지방 전용 변수 실례화에
	
	// 조각과 유형 전 개체의 경로로, 조각 경로 해쌍 경로로 인스턴스 리소스
	public static string PrefabPath
	{
		get { return string.Empty; }
	}

    public static bool isNull
    {
        get
        {
            if (s_instance == null)
                return true;

            return false;
        }
    }

    public static T instance
	{
		get
		{
            // Lookup order is a scene object, then the Resources prefab named after T, then a new
            // GameObject. The getter never returns null.
            if (s_instance == null)
            {
                // 시도 신을 찾을
                s_instance = FindObjectOfType(typeof(T)) as T;

                // 없다, 다른 리소스 불러오
                if (s_instance == null) {
                    // The prefab must carry T. Otherwise a bare object is still created below.
                    GameObject go = Resources.Load<GameObject>("MagneticPuzzle/Manager/" + typeof(T).Name);
                    if (go != null) {
                        var obj = GameObject.Instantiate(go) as GameObject;
                        s_instance = obj.GetComponent<T>();
                    }
                }

                // 시도리한 창조
                if (s_instance == null)
                {
                    var singleton = new GameObject(typeof(T).Name);
                    s_instance = singleton.AddComponent<T>();
                }
            }
            return s_instance;
		}		
	}

	public void SetInstance(T instance)
	{
		s_instance = instance;
	}

	protected virtual void Awake()
	{
		// A second copy destroys its whole GameObject, and OnAwake runs only for the kept one.
		if( s_instance != null && s_instance != this )
		{
			Destroy( this.gameObject );
			return ;
		}

		s_instance = this as T;
		OnAwake();
	}
	public virtual void OnAwake()
	{
	}



	/*	Will Be Destroyed  */

	/// <summary>
	/// s_sInstance는 OnDestroy 무효
	/// </summary>
	public void OnDestroy()
	{
		// Subclasses still see s_instance set inside WillBeDestroyed.
		WillBeDestroyed();
		if( s_instance == this )
		{
			s_instance = null;
		}
	}

	/// <summary>
	/// OnDestroy에서 s_instance 무효 전에 호출
	/// </summary>
	public virtual void WillBeDestroyed()
	{

	}
}
