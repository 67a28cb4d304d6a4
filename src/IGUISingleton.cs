/*
 * Contract with a single parameterless OnInitialize hook for GUI singleton implementers.
 */
using UnityEngine;

public interface IGUISingleton
{
    void OnInitialize();
}
