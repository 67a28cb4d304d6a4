/*
 * Serializable pairing of a language code with a sprite, plus parameter kinds from INT to
 * TRIGGER_RESET.
 */
using System;
using UnityEngine;

[Serializable]
public struct LocalSprite
{
    public string languageCode;
    public Sprite sprite;
};

public enum PARAMETER_TYPE
{
    INT = 0,
    FLOAT,
    BOOL,
    TRIGGER,
    TRIGGER_RESET
}
