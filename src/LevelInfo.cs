/*
 * Serializable per-level settings, editable in the Inspector. The field initializers supply
 * defaults for newly added levels.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfo
{
	public string Name;
	public Material[] bgMatArray;
	public float HorizontalStartSpeed = 2.5f;
	public float HorizontalSpeedMultiplier = 1f;
	public float VerticalSpeed = 8f;
	public int AlienFireChance = 25;
	public int MaxAlienProjectiles = 2;
	public int MysteryInvaderChance = 1;
	public float MoveDelayLowClamp = 1f;
}
