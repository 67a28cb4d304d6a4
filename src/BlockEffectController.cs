using UnityEngine;

/// <summary>
/// A moving effect (attack, stun, skill) that flies from a block to its target (the target block,
/// else the object it is parented to) in s_moveDuration seconds. On arrival an attack (amount
/// above 0) deals its amount to the boss, as a special attack when isSpecial; then the owner's
/// callback runs and the effect goes back to the pool a frame later. An attack holds the turn end
/// until that frame, so the turn's goals are judged after it has landed.
/// </summary>
public class BlockEffectController : MagneticPuzzle.GameObserverMonobehaviourClass
{
	public static float s_moveDuration = 0.5f;

	private Transform							m_transform;
	private MagneticPuzzle.BlockController		m_target;
	private int									m_amount;
	private bool								m_isSpecial;
	private System.Action<BlockEffectController> m_onArrived;
	private Vector3								m_startPosition;
	private float								m_time;
	private bool								m_isMoving;

	public Transform SelfTransform { get { if (m_transform == null) { m_transform = transform; } return m_transform; } }

	public void Init(MagneticPuzzle.BlockController block, MagneticPuzzle.BlockController target, int amount, bool isSpecial, System.Action<BlockEffectController> onArrived)
	{
		m_target	= target;
		m_amount	= amount;
		m_isSpecial	= isSpecial;
		m_onArrived	= onArrived;
		m_time		= 0.0f;
		m_isMoving	= true;

		if (block != null)
			SelfTransform.position = block.SelfTransform.position;
		m_startPosition = SelfTransform.position;

		if (m_amount > 0)
			XCSingleton<MagneticPuzzle.ObserverManager>.instance.AddGameObserver(this);
	}

	public override bool OnUpdateTurnEndPhase()
	{
		return false;
	}

	void Update()
	{
		if (!m_isMoving)
		{
			// Landed last frame: the turn end held one more frame, so the goals saw the hit.
			XCSingleton<MagneticPuzzle.ObserverManager>.instance.RemoveGameObserver(this);
			XCSingleton<XCObjectPool>.instance.Destroy(gameObject);
			return;
		}

		m_time += Time.deltaTime;
		Vector3 end = (m_target != null) ? m_target.SelfTransform.position : (SelfTransform.parent != null ? SelfTransform.parent.position : m_startPosition);
		SelfTransform.position = Vector3.Lerp(m_startPosition, end, Mathf.Clamp01(m_time / s_moveDuration));

		if (m_time < s_moveDuration)
			return;

		m_isMoving = false;

		BossBase boss = XCSingleton<MagneticPuzzle.GameManager>.instance.bossController;
		if (m_amount > 0 && boss != null)
			boss.DamageToBoss(m_amount, m_isSpecial);

		if (m_onArrived != null)
			m_onArrived(this);
	}
}
