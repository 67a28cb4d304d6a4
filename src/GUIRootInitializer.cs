/*
 * In Awake, calls OnInitialize on every IGUISingleton beneath this object, including inactive ones
 * whose own Awake has not run yet.
 */
using UnityEngine;

public class GUIRootInitializer : MonoBehaviour
{
    void Awake()
    {
        IGUISingleton[] initializers = transform.GetComponentsInChildren<IGUISingleton>(true);
        for (int i = 0; i < initializers.Length; i++)
        {
            initializers[i].OnInitialize();
        }
    }
}
