/*
 * Kinds of stage clear goals, from BLOCK_REQUIRED = 0 to TAG_REQUIRED = 6.
 */
using UnityEngine;

namespace MagneticPuzzle
{
public enum GAME_CLEAR_CONDITION
{
	BLOCK_REQUIRED = 0,
	SCORE_REQUIRED,
	ONOFF_REQUIRED,
	FORM_REQUIRED,
    HP_REQUIRED,
    DESTROY_REQUIRED,
    TAG_REQUIRED,
}
}
