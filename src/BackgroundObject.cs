/*
 * Moves the pieces of one background object along their local back axis each frame and fakes
 * perspective from their z. x, y and scale come from eased fractions of how far a piece sits
 * between the vanishing point and the end z. Its sprites fade in just past the vanishing point and
 * fade out just before the end. Init snapshots every transform in the hierarchy, this one
 * included, at matching list indexes. A piece that passes the end z is wrapped back using maxZ,
 * and the optional end handler is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundObject : MonoBehaviour
{
    /// <summary>
    /// Pairs one transform with every SpriteRenderer on it or below it, so a nested sprite appears
    /// in the list of each of its ancestors.
    /// </summary>
    public class ObjectTransform
    {
        public Transform objTransform;
        public List<SpriteRenderer> subSprites = new List<SpriteRenderer>();

        public ObjectTransform(Transform trn)
        {
            objTransform = trn;
        }
    }

    public delegate void EndHandler(BackgroundObject obj);

	Transform m_selfTransform = null;
	public Transform SelfTransform {
		get {
			if (m_selfTransform == null) {
				m_selfTransform = transform;
			}
			return m_selfTransform;
		}
	}

	private BackgroundPrefab m_backgroundPrefab;
	private BackgroundItem m_backgroundItem;

	private Transform m_vanishingPosition;

	private Vector3 m_endPosition;

	private bool m_fading;

	private float m_fadeInPositionZ = 0.0f;
	private float m_fadeOutPositionZ = 0.0f;

	private float m_scaleStartRatio;

	private EndHandler m_endHandler;

    private bool m_updateChildren = false;

    private bool m_inited = false;

    List<ObjectTransform> m_objectTransforms = new List<ObjectTransform>();
    List<Vector3> m_startPositions = new List<Vector3>();
    List<Vector3> m_startScales = new List<Vector3>();

    float m_alpha = 1f;

    public void Init(BackgroundPrefab backgroundPrefab, BackgroundItem backgroundItem, Transform vanishingPoint, bool updateChildren = false, EndHandler endHandler = null)
    {
        m_backgroundPrefab = backgroundPrefab;
        m_backgroundItem = backgroundItem;
        m_vanishingPosition = vanishingPoint;
		// Fade-in begins 30 units below the vanishing point's z, and fade-out ends 5 units above
		// the end z, which is read from the prefab's transform.
		m_fadeInPositionZ = m_vanishingPosition.transform.position.z - 30;
        m_endPosition = backgroundPrefab.SelfTransform.position;
        m_fadeOutPositionZ = m_endPosition.z + 5;
        m_updateChildren = updateChildren;
		m_endHandler = endHandler;

        m_objectTransforms.Clear();
        m_startPositions.Clear();
        m_startScales.Clear();
        Transform[] children = GetComponentsInChildren<Transform>();
        for (int i = 0; i < children.Length; ++i)
        {
            ObjectTransform objTransform = new ObjectTransform(children[i]);
            m_objectTransforms.Add(objTransform);

            SpriteRenderer[] spriteRenderers = children[i].GetComponentsInChildren<SpriteRenderer>();
            for (int j = 0; j < spriteRenderers.Length; ++j)
            {
                objTransform.subSprites.Add(spriteRenderers[j]);
            }

            m_startPositions.Add(children[i].position);
            m_startScales.Add(children[i].localScale);
        }
    }

	//이동함수
    public void UpdateScroll(float move, float maxZ)
    {
        // The first call always runs, even with zero movement, so positions, scales and colors are
        // applied once; after that, a zero move skips the frame.
        if (move == 0 && m_inited)
            return;
        m_inited = true;
        for (int i = 0; i < m_objectTransforms.Count; ++i)
        {
            // Exactly one side is processed: only the root when m_updateChildren is false, only
            // the descendants when it is true.
            if ((m_objectTransforms[i].objTransform == SelfTransform && !m_updateChildren) ||
                (m_objectTransforms[i].objTransform != SelfTransform && m_updateChildren))
            {
                Transform t = m_objectTransforms[i].objTransform;
                t.Translate((move) * Vector3.back * Time.deltaTime);
                Vector3 position = t.position;
                Color color = Color.white;
                if (t.position.z > m_fadeInPositionZ)
                {
                    // Alpha runs from 0 at the vanishing z to 1 at the fade-in z; for example,
                    // vanishing z 100, fade-in z 70 and a piece at 85 gives -15 / -30 = 0.5.
                    float d = m_fadeInPositionZ - m_vanishingPosition.position.z;
                    float d2 = t.position.z - m_vanishingPosition.position.z;
                    float v = d2 / d;
                    color = new Color(1f, 1f, 1f, v);
                }
                else if(t.position.z < m_endPosition.z)
                {
                    // Wraps the piece back by its overshoot: with maxZ 100, end z 0 and the piece
                    // at -2, the new z is 98; it is fully transparent for this frame.
                    position.z = maxZ + t.position.z - m_endPosition.z;
                    color = new Color(1f, 1f, 1f, 0f);
                    if (m_endHandler != null)
                    {
                        m_endHandler(this);
                    }
                }
                else if (t.position.z < m_fadeOutPositionZ)
                {                	
                    // Alpha runs from 0 at the end z to 1 at the fade-out z; for example, end z 0,
                    // fade-out z 5 and a piece at 2 gives 1 - 3/5 = 0.4.
                    float d = m_fadeOutPositionZ - m_endPosition.z;
                    float d2 = m_fadeOutPositionZ - t.position.z;
                    float v = 1f - (d2 / d);
                   color = new Color( 1f, 1f, 1f, v);
                }
                foreach (SpriteRenderer spriteRenderer in m_objectTransforms[i].subSprites)
                {
                    spriteRenderer.color= color;
                }
                // Fraction of the way from the vanishing point to the end: end z 0, vanishing z
                // 100 and a piece at 25 give 1 - 0.25 = 0.75.
                float v2 = 1f - Mathf.Abs((position.z - m_endPosition.z) / (m_vanishingPosition.position.z - m_endPosition.z));
                float v3 = EaseManager.easeOutQuad(v2, 0f, 1f, 1f);
                float v4 = EaseManager.easeInSine(v2, 0f, 1f, 1f);
                float v5 = 1f - Mathf.Abs((position.z - m_endPosition.z) / (m_fadeInPositionZ - m_endPosition.z));
                float v6 = EaseManager.easeInSine(v2, 0f, 1f, 1f);
                v3 = 0.2f + 0.8f * v3;
                v4 = 0.15f + 0.8f * v4;
                v6 = m_scaleStartRatio + (1f - m_scaleStartRatio) * v6;
                // x and y are scaled about the vanishing point; a factor of 1 restores the start
                // offset, and lower factors pull the piece in toward the vanishing point.
                position.x = m_vanishingPosition.position.x + (m_startPositions[i].x - m_vanishingPosition.position.x) * v3;
                position.y = m_vanishingPosition.position.y + (m_startPositions[i].y - m_vanishingPosition.position.y) * v4;
                t.localScale = m_startScales[i] * v6;
                t.position = position;
            }
        }
    }
}
