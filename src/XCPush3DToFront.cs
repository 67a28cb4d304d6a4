using UnityEngine;

// Pushes the renderer of this object into the specified sorting layer on Start().
public class XCPush3DToFront : MonoBehaviour
{
    // The name of the layer we want to push the renderer onto
    public string m_layerToPushTo;

    /// <summary>
    /// Needs a Renderer on this GameObject. The layer is applied once, so later field edits have no
    /// effect.
    /// </summary>
    void Start()
    {
        // set the sorting layer name for the renderer
        GetComponent<Renderer>().sortingLayerName = m_layerToPushTo;
    }

    void Update()
    {
    }
}
