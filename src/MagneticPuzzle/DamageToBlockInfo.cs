/*
 * Describes one pending hit on a board block: the block, its target cell, the damage, whether it
 * comes from a bomb and in which direction, and either grouping values for deletion or replacement
 * timing values. Each constructor assigns every field, as a struct constructor must, and sets
 * NearDamageDirection to CENTER.
 */
using UnityEngine;

namespace MagneticPuzzle {
	public struct DamageToBlockInfo
	{
		public BlockData BlockData;
		public CellIndex2 TargetIndex;
		public int Damage;
		public QUAD_DIRECTION NearDamageDirection;
		public bool IsBomb;
		public QUAD_8DIRECTION BombDirection;
		public int DeletingTag;
		public int DeletingOrder;
		public bool IsForcedToBreak;
		public bool IsChangeDuration;
		public float WaitDeletingDuration_To;
		public float AfterDeletingDuration_To;
		public float AfterExplosionDuration_To;

		public DamageToBlockInfo(BlockData blockData, CellIndex2 targetIndex, int damage, bool isBomb, QUAD_8DIRECTION bombDirection, int deletingTag, int deletingOrder)
		{
			BlockData = blockData;
			TargetIndex = targetIndex;
			Damage = damage;
			NearDamageDirection = QUAD_DIRECTION.CENTER;
			IsBomb = isBomb;
			BombDirection = bombDirection;
			DeletingTag = deletingTag;
			DeletingOrder = deletingOrder;
			IsForcedToBreak = false;
			IsChangeDuration = false;
			WaitDeletingDuration_To = 0;
			AfterDeletingDuration_To = 0;
			AfterExplosionDuration_To = 0;
		}

		/// <summary>
		/// Same as the first constructor, except that IsForcedToBreak comes from the caller rather
		/// than being fixed at false.
		/// </summary>
		public DamageToBlockInfo(BlockData blockData, CellIndex2 targetIndex, int damage, bool isBomb, QUAD_8DIRECTION bombDirection, int deletingTag, int deletingOrder, bool isForcedToBreak)
		{
			BlockData = blockData;
			TargetIndex = targetIndex;
			Damage = damage;
			NearDamageDirection = QUAD_DIRECTION.CENTER;
			IsBomb = isBomb;
			BombDirection = bombDirection;
			DeletingTag = deletingTag;
			DeletingOrder = deletingOrder;
			IsForcedToBreak = isForcedToBreak;
			IsChangeDuration = false;
			WaitDeletingDuration_To = 0;
			AfterDeletingDuration_To = 0;
			AfterExplosionDuration_To = 0;
		}

		/// <summary>
		/// Timing variant: IsChangeDuration becomes true and the three durations are stored, while
		/// DeletingTag and DeletingOrder are zeroed. The other two constructors do the reverse,
		/// leaving IsChangeDuration false and every duration at 0.
		/// </summary>
		public DamageToBlockInfo(BlockData blockData, CellIndex2 targetIndex, int damage, bool isBomb, QUAD_8DIRECTION bombDirection, float waitDeletingDuration, float afterDeletingDuration, float afterExplosionDuration)
		{
			BlockData = blockData;
			TargetIndex = targetIndex;
			Damage = damage;
			NearDamageDirection = QUAD_DIRECTION.CENTER;
			IsBomb = isBomb;
			BombDirection = bombDirection;
			DeletingTag = 0;
			DeletingOrder = 0;
			IsForcedToBreak = false;
			IsChangeDuration = true;
			WaitDeletingDuration_To = waitDeletingDuration;
			AfterDeletingDuration_To = afterDeletingDuration;
			AfterExplosionDuration_To = afterExplosionDuration;
		}

	}
}
