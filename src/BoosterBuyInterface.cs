/*
 * Implementers open a booster purchase for the given BoosterData instance.
 */
using UnityEngine;

public interface BoosterBuyInterface
{
    void OpenBoosterBuy(BoosterData boosterData);
}
