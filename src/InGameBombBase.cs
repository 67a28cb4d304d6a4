/*
 * Shared flow for in-game bomb boosters: pick a cell by mouse or touch, preview it, execute, play
 * a timed effect, then hand control to a subclass. Press and drag show a guide bubble, and release
 * executes only if IsValidTargetBlock accepts the block. After execution, input is ignored and
 * OnUpdatePhae spawns the effect once during the INPUTABLE phase. After m_boosterEffectTime it
 * calls UpdateExecuteBooster on every frame. Subclasses set their effect fields in
 * OnInitInGameBooster.
 */
using UnityEngine;
using MagneticPuzzle;

public class InGameBombBase : BoosterDelegate
{
	protected Sprite m_boosterSprite;
	protected string m_boosterEffectName = "InGameBooster_1";
	protected float m_boosterEffectTime = 2.0f;
	protected string m_boosterSoundName = "item_gogle";
	/// <summary>
	/// Set once the booster runs; it blocks further input and enables the phase update.
	/// </summary>
	bool m_isExecuted;

	protected bool m_isBoosterEffectFixedPosition;
	protected Vector3 m_boosterEffectFixedPosition;

	bool m_isEffectPlaying;
	float m_time;

	Vector3 m_inputPosition;
	/// <summary>
	/// The last cell under the pointer; after release it holds the released cell, which CurCell
	/// exposes as the booster's target.
	/// </summary>
	MagneticPuzzle.CellIndex2 m_prevCell;
	MagneticPuzzle.CellIndex2[] m_effectRange = new MagneticPuzzle.CellIndex2[] {
		new MagneticPuzzle.CellIndex2(0, 0),
	};

	protected override void OnInitBooster()
	{
		m_boosterSprite = XCSingleton<ResourceManager>.instance.GetBoosterIconSprite(m_boosterData.IconName);
		GUIBoosterInfo.instance.ShowBoosterInfo(m_boosterData, m_btnIndex);

		// Runs after the defaults above are in place, so subclasses can overwrite the effect name,
		// time and sound.
		OnInitInGameBooster();
	}

	protected virtual void OnInitInGameBooster()
	{
	}

	protected override void OnExecuteBooster()
	{
		m_isExecuted = true;
		XCSingleton<SoundManager>.instance.PlaySoundClip(m_boosterSoundName);
	}

	public override void OnUpdatePhae(GAME_PHASE gamePhase)
	{
		if (!m_isExecuted) {
			return;
		}

		if (gamePhase != GAME_PHASE.INPUTABLE) {
			return;
		}

		if (!m_isEffectPlaying) {
			XCSingleton<SoundManager>.instance.PlaySoundClip("booster_stage");
			// Created only once, on the first INPUTABLE frame after execution, under the tile
			// root.
			GameObject goInGameBooster = XCSingleton<XCObjectPool>.instance.CreateNGUIObject(m_boosterEffectName, XCSingleton<GameManager>.instance.tileRoot.gameObject);

			Vector3 pos = Vector3.zero;
			if (m_isBoosterEffectFixedPosition)
			{
				pos = m_boosterEffectFixedPosition;
				goInGameBooster.transform.localPosition = pos;
			}
			else
			{
				pos = XCSingleton<GameManager>.instance.GetBlockPosition(CurCell.x, CurCell.y, BLOCK_LAYER.UPPER_UPPER);
				
				// 월드카메라를 뷰포트 포인트로 변환 후 다시 GUI 카메라로 변경하는 호횐성 있는 코드를 사용해야 함.
				Camera cam = XCSingleton<MagneticPuzzle.GameManager>.instance.GameCamera;
				Camera guiCam = XCSingleton<MagneticPuzzle.GameGUIManager>.instance.GUICamera;
				pos = guiCam.ViewportToWorldPoint(cam.WorldToViewportPoint(pos));
				pos.z = 0.0f;
				goInGameBooster.transform.position = pos;
			}

			m_isEffectPlaying = true;
		}

		m_time += Time.deltaTime;
		// With the default 2.0, UpdateExecuteBooster starts on the first frame the total exceeds
		// 2.0 and then runs every frame, so subclasses guard their own one-time work.
		if (m_time > m_boosterEffectTime) {
			UpdateExecuteBooster();
		}
	}

	protected virtual void UpdateExecuteBooster()
	{
	}

	public override void UpdateMouseInput()
	{
		var pos = (Vector2)ConvertInputPositionToWorldPosition(Input.mousePosition);
		// Button-down is tested first, so the press frame sends only INPUT_START, held frames send
		// INPUT_PLAYING, and the release frame sends INPUT_END.
		if(Input.GetMouseButtonDown(0))
		{
			UpdateInput(INPUT_STATUS.INPUT_START, pos);
		}
		else if(Input.GetMouseButton(0))
		{
			UpdateInput(INPUT_STATUS.INPUT_PLAYING, pos);
		}
		else if(Input.GetMouseButtonUp(0))
		{
			UpdateInput(INPUT_STATUS.INPUT_END, pos);
		}
	}
	
	public override void UpdateTouchInput()
	{		
		// Only the first touch is read, and with no touches nothing happens.
		if (Input.touchCount == 0)
			return;
		
		var pos = (Vector2)ConvertInputPositionToWorldPosition(Input.GetTouch(0).position);
		if(Input.GetTouch(0).phase == TouchPhase.Began) {
			UpdateInput(INPUT_STATUS.INPUT_START, pos);
		}
		else if(Input.GetTouch(0).phase == TouchPhase.Moved ||
		        Input.GetTouch(0).phase == TouchPhase.Stationary)
		{
			UpdateInput(INPUT_STATUS.INPUT_PLAYING, pos);
		}
		else if(Input.GetTouch(0).phase == TouchPhase.Canceled ||
		        Input.GetTouch(0).phase == TouchPhase.Ended)
		{
			UpdateInput(INPUT_STATUS.INPUT_END, pos);
		}
	}

	public MagneticPuzzle.CellIndex2 CurCell
	{
		get {
			return m_prevCell;
		}
	}

	void UpdateInput(INPUT_STATUS status, Vector3 position)
	{
		if (m_isExecuted) {
			return;
		}

		m_inputPosition = position;
		MagneticPuzzle.CellIndex2 cellIndex = XCSingleton<GameManager>.instance.GetCellIndexWithWorldPosition(m_inputPosition);
		BlockController targetBlock = XCSingleton<GameManager>.instance.GetBlockByXY(cellIndex.x, cellIndex.y, BLOCK_LAYER.MIDDLE);

		switch(status)
		{
		case INPUT_STATUS.INPUT_START:
			{
				ShowBoosterGuide(targetBlock);
			}
			break;
			
		case INPUT_STATUS.INPUT_PLAYING:
			{
				// The guide is rebuilt only when the pointer enters a new cell; m_prevCell is
				// updated after this switch.
				if (cellIndex != m_prevCell)
				{
					ShowBoosterGuide(targetBlock);
				}
			}
			break;
			
		case INPUT_STATUS.INPUT_END:
			{
				// An invalid block on release cancels without executing; the preview is cleared
				// either way.
				if (IsValidTargetBlock(targetBlock))
				{
					ExecuteBooster();
					GUIBoosterInfo.instance.Close();
				}
				StopGridEffect();
			}
			break;
		}

		m_prevCell = cellIndex;
	}

	public void ShowBoosterGuide(BlockController targetBlock) {
		StopGridEffect();

		CellIndex2 cellIndex = XCSingleton<GameManager>.instance.GetCellIndexWithWorldPosition(m_inputPosition);
		Vector3 pos = XCSingleton<GameManager>.instance.GetBlockPosition(cellIndex.x, cellIndex.y, BLOCK_LAYER.MIDDLE) + new Vector3(0.5f, 1.4f, -10.0f);

		if (IsValidTargetBlock(targetBlock))
		{
			XCSingleton<GameManager>.instance.CurGUISpecialBlockGuidePlus.ActiveUseAvailable(m_boosterSprite, pos);
			PlayGridEffect(cellIndex);
		}
		else if (targetBlock != null)
		{
			// A non-null block that fails the check shows the unavailable bubble, while an empty
			// cell shows nothing.
			XCSingleton<GameManager>.instance.CurGUISpecialBlockGuidePlus.ActiveUseDisavailable(m_boosterSprite, pos);
		}
	}

	public virtual void PlayGridEffect(MagneticPuzzle.CellIndex2 center) {
		for (int i = 0; i < m_effectRange.Length; ++i) {
			MagneticPuzzle.CellIndex2 newPos = center + m_effectRange[i];
			// Off-board cells are skipped; the default range marks only the centre cell.
			if (XCSingleton<MagneticPuzzle.GameManager>.instance.IsValidTileXY(newPos)){
				XCSingleton<MagneticPuzzle.GameManager>.instance.OnExplosionMark(newPos.Index);
			}
		}
	}

	public void SetEffectRange(params MagneticPuzzle.CellIndex2[] list) {
		m_effectRange = list;
	}

	public void StopGridEffect()
	{
		XCSingleton<MagneticPuzzle.GameManager>.instance.CurGUISpecialBlockGuidePlus.DeactiveGuideBubble();
		XCSingleton<GameManager>.instance.OffAllExplosionMark();
	}

	public virtual bool IsValidTargetBlock(BlockController block) {
		if (block == null) {
			return false;
		}
		if (block.IsNormalBlock) {
			return true;
		}
		return false;
	}
}
