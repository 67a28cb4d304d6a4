using UnityEngine;
using System.Collections;

// UIGrid에 붙이면 자동으로 Reposition 해준다.

public class UIGridAutoCleaner : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine(OnReposition());
    }

    IEnumerator OnReposition()
    {
        // Waits one second before repositioning so the grid sorts only after its contents have
        // settled.
        yield return new WaitForSeconds(1.0f); // NOTE : UITable이 1초 Delay를 갖는다... 이렇게 줘서 정렬시킴
        GetComponent<UIGrid>().Reposition();
    }
}
