using UnityEngine;
using System.Collections.Generic;

namespace MagneticPuzzle
{

	/// <summary>
	/// What a special block breaks when it goes off (DoSpecialBlockAction) and shows while it is
	/// touched (PlayGridEffect): a row, a column, both, the 3x3 around it, every block of its colour,
	/// one target, or its neighbours painted in its colour. A mix of two specials is one of these
	/// with a MIX_* type, set on the first block of the pair by DoMixSpecialBlocksAction. The timings
	/// come from the Google2u.SpecialBlockEffectData row named after the type.
	/// </summary>
	public class SpecialBlockFunction : BlockFunctionDelegate
	{

		private SPECIAL_BLOCK_TYPE	m_specialBlockType;
		private BlockController		m_mixBlockA;
		private BlockController		m_mixBlockB;

		public SpecialBlockFunction( SPECIAL_BLOCK_TYPE specialBlockType )
		{
			m_specialBlockType = specialBlockType;
			m_blockFunctionType = ( specialBlockType >= SPECIAL_BLOCK_TYPE.MIX_BOMB_BOMB ) ? BLOCK_FUNCTION_TYPE.MIX_SPECIAL : BLOCK_FUNCTION_TYPE.SPECIAL;
		}

		public static SpecialBlockFunction CreateSpecialBlockFunction( SPECIAL_BLOCK_TYPE specialBlockType )
		{
			if( specialBlockType == SPECIAL_BLOCK_TYPE.BLOCK_NORMAL ) return null;
			return new SpecialBlockFunction( specialBlockType );
		}

		/// <summary>
		/// The pair's mix row: rainbow with rainbow, rainbow with any other, bomb with bomb, a line
		/// or a cross, two lines, or crosses with lines. A pair with no row of its own (a missile
		/// or colouring, or a normal block) goes off as the later type of the two.
		/// </summary>
		public static SpecialBlockFunction GetMixSpecialBlockFunction( SPECIAL_BLOCK_TYPE a, SPECIAL_BLOCK_TYPE b )
		{
			if( a == SPECIAL_BLOCK_TYPE.BLOCK_RAINBOW && b == SPECIAL_BLOCK_TYPE.BLOCK_RAINBOW ) return new SpecialBlockFunction( SPECIAL_BLOCK_TYPE.MIX_RAINBOW_RAINBOW );
			if( a == SPECIAL_BLOCK_TYPE.BLOCK_RAINBOW || b == SPECIAL_BLOCK_TYPE.BLOCK_RAINBOW )
			{
				if( a == SPECIAL_BLOCK_TYPE.BLOCK_NORMAL || b == SPECIAL_BLOCK_TYPE.BLOCK_NORMAL ) return new SpecialBlockFunction( SPECIAL_BLOCK_TYPE.BLOCK_RAINBOW );
				return new SpecialBlockFunction( SPECIAL_BLOCK_TYPE.MIX_RAINBOW_OTHERS );
			}

			bool isLineA = ( a == SPECIAL_BLOCK_TYPE.BLOCK_ROW_BOMB || a == SPECIAL_BLOCK_TYPE.BLOCK_COLUMN_BOMB );
			bool isLineB = ( b == SPECIAL_BLOCK_TYPE.BLOCK_ROW_BOMB || b == SPECIAL_BLOCK_TYPE.BLOCK_COLUMN_BOMB );

			if( a == SPECIAL_BLOCK_TYPE.BLOCK_BOMB || b == SPECIAL_BLOCK_TYPE.BLOCK_BOMB )
			{
				SPECIAL_BLOCK_TYPE other = ( a == SPECIAL_BLOCK_TYPE.BLOCK_BOMB ) ? b : a;
				switch( other )
				{
				case SPECIAL_BLOCK_TYPE.BLOCK_BOMB:			return new SpecialBlockFunction( SPECIAL_BLOCK_TYPE.MIX_BOMB_BOMB );
				case SPECIAL_BLOCK_TYPE.BLOCK_COLUMN_BOMB:	return new SpecialBlockFunction( SPECIAL_BLOCK_TYPE.MIX_BOMB_COLUMN );
				case SPECIAL_BLOCK_TYPE.BLOCK_ROW_BOMB:		return new SpecialBlockFunction( SPECIAL_BLOCK_TYPE.MIX_BOMB_ROW );
				case SPECIAL_BLOCK_TYPE.BLOCK_CROSS_BOMB:	return new SpecialBlockFunction( SPECIAL_BLOCK_TYPE.MIX_BOMB_CROSS );
				}
			}
			else if( isLineA && isLineB )
			{
				return new SpecialBlockFunction( SPECIAL_BLOCK_TYPE.MIX_COLUMN_ROW );
			}
			else if( ( a == SPECIAL_BLOCK_TYPE.BLOCK_CROSS_BOMB || isLineA ) && ( b == SPECIAL_BLOCK_TYPE.BLOCK_CROSS_BOMB || isLineB ) )
			{
				return new SpecialBlockFunction( SPECIAL_BLOCK_TYPE.MIX_CROSS_CORSS );
			}

			return new SpecialBlockFunction( ( a > b ) ? a : b );
		}

		/// <summary>
		/// The mix goes off from a, the block it is added to; b's colour is the one a rainbow mix
		/// takes.
		/// </summary>
		public void InitMixSpecialBlocksAction( BlockController a, BlockController b )
		{
			m_mixBlockA = a;
			m_mixBlockB = b;
			Init( a );
		}

		public Google2u.SpecialBlockEffectDataRow GetSpecialBlockEffectData()
		{
			return Google2u.SpecialBlockEffectData.Instance.GetRow( m_specialBlockType.ToString() );
		}

		public override void DoSpecialBlockAction( bool isBomb, QUAD_8DIRECTION direction )
		{
			GameManager gameManager = XCSingleton<GameManager>.instance;
			BlockData blockData = this.blockController.GetBlockData();

			if( m_specialBlockType == SPECIAL_BLOCK_TYPE.MIX_RAINBOW_OTHERS )
			{
				// Every block of the other's colour turns into the other's special and goes off.
				BlockController other = ( m_mixBlockA != null && m_mixBlockA.SpecialBlockType != SPECIAL_BLOCK_TYPE.BLOCK_RAINBOW ) ? m_mixBlockA : m_mixBlockB;
				List<BlockController> sameColor = GetBlocksOfColor( other.BlockType );
				for( int i = 0; i < sameColor.Count; ++i )
				{
					if( !sameColor[i].IsSpecial )
						sameColor[i].ChangeBlockData( XCSingleton<ResourceManager>.instance.GetSpecialBlockData( other.BlockType, other.SpecialBlockType ) );
				}
			}

			if( m_specialBlockType == SPECIAL_BLOCK_TYPE.BLOCK_COLORING )
			{
				List<GameManager.BombingInfo> near = GetBombingInfos();
				for( int i = 0; i < near.Count; ++i )
				{
					BlockController block = gameManager.GetBlockByIndex( near[i].Index.Index );
					if( block != null && block.IsNormalBlock && !block.IsSpecial && block.BlockType != this.blockController.BlockType )
						block.ChangeDefaultBlockColor( this.blockController.BlockType );
				}
				return;
			}

			List<GameManager.BombingInfo> bombingInfos = GetBombingInfos();
			string effectID = ( m_blockFunctionType == BLOCK_FUNCTION_TYPE.MIX_SPECIAL ) ? m_specialBlockType.ToString() : string.Empty;
			for( int i = 0; i < bombingInfos.Count; ++i )
			{
				gameManager.BombingBlock( blockData, bombingInfos[i].Damage, bombingInfos[i].Index.Index, bombingInfos[i].Direction,
					this.blockController.DeletingTag, i + 1, effectID );
			}
		}

		public override void PlayGridEffect( bool isBomb, QUAD_8DIRECTION direction )
		{
			List<GameManager.BombingInfo> bombingInfos = GetBombingInfos();
			for( int i = 0; i < bombingInfos.Count; ++i )
			{
				BlockController block = XCSingleton<GameManager>.instance.GetBlockByIndex( bombingInfos[i].Index.Index );
				if( block != null )
					block.PlayGridEffect( true, bombingInfos[i].Direction );
				else
					XCSingleton<GameManager>.instance.OnExplosionMark( bombingInfos[i].Index.Index );
			}
		}

		/// <summary>
		/// The preview of the mix a and b would make, shown from a's cell.
		/// </summary>
		public override void MixPlayGridEffect( BlockController blockA, BlockController blockB )
		{
			if( blockA != this.blockController ) return;

			SpecialBlockFunction mix = GetMixSpecialBlockFunction( blockA.SpecialBlockType, blockB.SpecialBlockType );
			mix.MixPlayGridEffect( null, blockA, blockB );
		}

		/// <summary>
		/// Same preview for a function not yet on a block (the in-game rainbow booster passes null).
		/// </summary>
		public void MixPlayGridEffect( BlockController center, BlockController blockA, BlockController blockB )
		{
			m_mixBlockA = blockA;
			m_mixBlockB = blockB;
			this.blockController = ( center != null ) ? center : blockA;
			PlayGridEffect( true, QUAD_8DIRECTION.CENTER );
		}

		/// <summary>
		/// The cells this special hits, each with the direction the blast travels into it, nearest
		/// first.
		/// </summary>
		private List<GameManager.BombingInfo> GetBombingInfos()
		{
			List<GameManager.BombingInfo> infos = new List<GameManager.BombingInfo>();
			CellIndex2 center = this.blockController.CellIndex;

			switch( m_specialBlockType )
			{
			case SPECIAL_BLOCK_TYPE.BLOCK_ROW_BOMB:			AddLines( infos, center, 0, true, false ); break;
			case SPECIAL_BLOCK_TYPE.BLOCK_COLUMN_BOMB:		AddLines( infos, center, 0, false, true ); break;
			case SPECIAL_BLOCK_TYPE.BLOCK_CROSS_BOMB:		AddLines( infos, center, 0, true, true ); break;
			case SPECIAL_BLOCK_TYPE.MIX_COLUMN_ROW:			AddLines( infos, center, 0, true, true ); break;
			case SPECIAL_BLOCK_TYPE.MIX_BOMB_ROW:			AddLines( infos, center, 1, true, false ); break;
			case SPECIAL_BLOCK_TYPE.MIX_BOMB_COLUMN:		AddLines( infos, center, 1, false, true ); break;
			case SPECIAL_BLOCK_TYPE.MIX_BOMB_CROSS:			AddLines( infos, center, 1, true, true ); break;
			case SPECIAL_BLOCK_TYPE.BLOCK_BOMB:				AddArea( infos, center, 1 ); break;
			case SPECIAL_BLOCK_TYPE.MIX_BOMB_BOMB:			AddArea( infos, center, 2 ); break;
			case SPECIAL_BLOCK_TYPE.BLOCK_COLORING:			AddArea( infos, center, 1 ); break;
			case SPECIAL_BLOCK_TYPE.MIX_CROSS_CORSS:
				AddLines( infos, center, 0, true, true );
				for( int i = ( int )QUAD_8DIRECTION.UPPER_RIGHT; i < GameManager.Quad8Direction.Length; ++i )
					AddRay( infos, center, GameManager.Quad8Direction[i], ( QUAD_8DIRECTION )i );
				break;
			case SPECIAL_BLOCK_TYPE.BLOCK_RAINBOW:
				{
					BLOCK_TYPE color = ( m_mixBlockB != null && m_mixBlockB != this.blockController ) ? m_mixBlockB.BlockType : this.blockController.BlockType;
					AddBlocks( infos, GetBlocksOfColor( color ) );
				}
				break;
			case SPECIAL_BLOCK_TYPE.MIX_RAINBOW_OTHERS:
				{
					BlockController other = ( m_mixBlockA != null && m_mixBlockA.SpecialBlockType != SPECIAL_BLOCK_TYPE.BLOCK_RAINBOW ) ? m_mixBlockA : m_mixBlockB;
					AddBlocks( infos, GetBlocksOfColor( other.BlockType ) );
				}
				break;
			case SPECIAL_BLOCK_TYPE.MIX_RAINBOW_RAINBOW:
				for( int i = 0; i < GameManager.MaxBlockNumber; ++i )
				{
					CellIndex2 cell = new CellIndex2( i, GameManager.MaxWidth, GameManager.MaxHeight );
					if( cell != center && XCSingleton<GameManager>.instance.IsValidTileXY( cell ) )
						infos.Add( new GameManager.BombingInfo( 1, cell, QUAD_8DIRECTION.CENTER ) );
				}
				break;
			case SPECIAL_BLOCK_TYPE.BLOCK_GUIDED_MISSILE:
				{
					// A missile flies to one obstacle, or to a random block when none is left.
					BlockController target = XCSingleton<GameManager>.instance.GetRandomDisturbBlock();
					if( target == null ) target = XCSingleton<GameManager>.instance.GetRandomNormalBlocks();
					if( target != null ) infos.Add( new GameManager.BombingInfo( 1, target.CellIndex, QUAD_8DIRECTION.CENTER ) );
				}
				break;
			}

			return infos;
		}

		/// <summary>
		/// The row and/or column through center, widened by halfWidth cells on each side.
		/// </summary>
		private void AddLines( List<GameManager.BombingInfo> infos, CellIndex2 center, int halfWidth, bool isRow, bool isColumn )
		{
			for( int w = -halfWidth; w <= halfWidth; ++w )
			{
				if( isRow )
				{
					CellIndex2 start = center + new CellIndex2( 0, w );
					if( w != 0 ) AddCell( infos, start, QUAD_8DIRECTION.CENTER );
					AddRay( infos, start, GameManager.Quad8Direction[( int )QUAD_8DIRECTION.LEFT], QUAD_8DIRECTION.LEFT );
					AddRay( infos, start, GameManager.Quad8Direction[( int )QUAD_8DIRECTION.RIGHT], QUAD_8DIRECTION.RIGHT );
				}
				if( isColumn )
				{
					CellIndex2 start = center + new CellIndex2( w, 0 );
					if( w != 0 && !isRow ) AddCell( infos, start, QUAD_8DIRECTION.CENTER );
					AddRay( infos, start, GameManager.Quad8Direction[( int )QUAD_8DIRECTION.UP], QUAD_8DIRECTION.UP );
					AddRay( infos, start, GameManager.Quad8Direction[( int )QUAD_8DIRECTION.DOWN], QUAD_8DIRECTION.DOWN );
				}
			}
		}

		private void AddRay( List<GameManager.BombingInfo> infos, CellIndex2 start, CellIndex2 step, QUAD_8DIRECTION direction )
		{
			for( CellIndex2 cell = start + step; XCSingleton<GameManager>.instance.IsValidTileXY( cell ); cell = cell + step )
				AddCell( infos, cell, direction );
		}

		private void AddArea( List<GameManager.BombingInfo> infos, CellIndex2 center, int radius )
		{
			for( int y = -radius; y <= radius; ++y )
			{
				for( int x = -radius; x <= radius; ++x )
				{
					if( x == 0 && y == 0 ) continue;
					int i = System.Array.IndexOf( GameManager.Quad8Direction, new CellIndex2( System.Math.Sign( x ), System.Math.Sign( y ) ) );
					AddCell( infos, center + new CellIndex2( x, y ), ( QUAD_8DIRECTION )i );
				}
			}
		}

		private void AddCell( List<GameManager.BombingInfo> infos, CellIndex2 cell, QUAD_8DIRECTION direction )
		{
			if( !XCSingleton<GameManager>.instance.IsValidTileXY( cell ) ) return;
			if( infos.Exists( x => x.Index == cell ) ) return;
			infos.Add( new GameManager.BombingInfo( 1, cell, direction ) );
		}

		private void AddBlocks( List<GameManager.BombingInfo> infos, List<BlockController> blocks )
		{
			for( int i = 0; i < blocks.Count; ++i )
			{
				if( blocks[i] != this.blockController )
					AddCell( infos, blocks[i].CellIndex, QUAD_8DIRECTION.CENTER );
			}
		}

		private List<BlockController> GetBlocksOfColor( BLOCK_TYPE color )
		{
			List<BlockController> blocks = new List<BlockController>();
			for( int i = 0; i < GameManager.MaxBlockNumber; ++i )
			{
				BlockController block = XCSingleton<GameManager>.instance.GetBlockByIndex( i );
				if( block != null && block.BlockType == color && color != BLOCK_TYPE.BLOCK_NO_COLOR )
					blocks.Add( block );
			}
			return blocks;
		}

	}

}
