namespace MagneticPuzzle
{
/// <summary>
/// Observers receive phase start, update and end with the GAME_PHASE, plus per-block events. The
/// OnUpdate methods hand a bool back to whatever runs the phases.
/// </summary>
public interface IGameObserver
{
	void InitGame();
	bool OnUpdateUseReadyBoosterPhase();	// 미리 선점해서 사용했던 아이템 활용한 페이즈
	bool OnUpdateWaitForStartPhase();		// 게임 시작 후 대기
	void OnStartPhase(GAME_PHASE gamePhase);

	void OnUpdatePhae(GAME_PHASE gamePhase);
	void OnEndPhase(GAME_PHASE gamePhase);

	void OnDamageToBlock (BlockController block, DamageToBlockInfo dmg);
	void OnExplosionBlock (BlockController block);
	void OnDestroyBlock (BlockController block);
	void OnBlockLosing(BlockController block);
	void OnExitBlock(BlockController block);


	void EndGame();


	void OnTurnStart();
	bool OnUpdateTurnStartPhase();
	bool OnUpdateCharacterSkillPhase();

    bool OnUpdateDeleteBlocksPhase();       // 블록 삭제를 위한 페이즈

	void OnTurnEnd();
	bool OnUpdateTurnEndPhase();

	void OnContinueGame(int addTurn);
    bool OnUpdateGameClear();               // 게임 클리어시

	bool OnUpdateAfterDrop();               // 블록 나열 완료 단계
    bool OnUpdateAfterDropMoving();         // 블록 이동중
    bool OnFinishAfterDrop();               // 블록 나열이 끝났을 때
}
}
