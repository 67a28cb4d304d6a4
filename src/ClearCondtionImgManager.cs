/*
 * Declares a singleton type with no members beyond its XCSingleton base.
 */
using UnityEngine;

public class ClearCondtionImgManager : XCSingleton<ClearCondtionImgManager>
{
}
