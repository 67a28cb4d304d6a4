/*
 * Serializable data pairing a start distance with a list of background entries, each holding a
 * sprite name, position and scale.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class BackgroundSequences
{
	public float startDistance;
	public List<BackgroundSequenceItem> bgSequenceItems = new List<BackgroundSequenceItem>();

}

[Serializable]
public class BackgroundSequenceItem
{
	public string bgSpriteName;

	public UnityEngine.Vector3 position;
	public UnityEngine.Vector3 scale;
}
