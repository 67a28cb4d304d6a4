/*
 * Serializable struct wrapping a list of SpriteRenderer references as one field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MagneticPuzzle
{
    [Serializable]
    public struct DirectionSprite {
        public List<SpriteRenderer> sprites;
    }
}
