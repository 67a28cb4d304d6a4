/*
 * A turn-counted status: -1 means it lasts forever, a positive count gives the turns left, and 0
 * means it is inactive. OnTurnStart spends one turn per call.
 */
using UnityEngine;

namespace MagneticPuzzle{
	public class BlockSpecialStatus{
		public SPECIAL_STATUS_TYPE specialStatusType;
		public int specialStatusTurn;


		public BlockSpecialStatus(SPECIAL_STATUS_TYPE type, int turn){
			specialStatusType = type;
			specialStatusTurn = turn;
		}

		public bool IsActive{
			get
			{
				// Turn 2 is active; after two OnTurnStart calls it reaches 0 and is inactive.
				// Negatives other than -1 are neither infinite nor active.
				if(IsInfinite || specialStatusTurn > 0)
					return true;
				return false;
			}
		}

		public bool IsInfinite{
			get{
				if(specialStatusTurn == -1)
					return true;
				return false;
			}
		}

		public void OnTurnStart(){
			if(IsInfinite)
				return;
			if(!IsActive)
				return;
			
			specialStatusTurn--;
			// Clamps the count so it never drops below zero.
			if(specialStatusTurn < 0)
				specialStatusTurn = 0;
		}
	}
}
