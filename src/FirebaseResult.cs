/*
 * Holds a packet handler's reply; IsComplete becomes true once Complete stores it.
 */
using ProtoBuf;

public class FirebaseResult
{
	public bool IsComplete;
	public IExtensible Result;

	public FirebaseResult()
	{
		IsComplete = false;
	}
	
	public void Complete(IExtensible result)
	{
		IsComplete = true;
		Result = result;
	}
}
