/*
 * Animation clip names, single and in lists, filled in the inspector; the component only stores
 * them.
 */
using UnityEngine;

public class PlayerAnimList : MonoBehaviour
{
	public string[] randomAnims;
	public string[] randomPlayerAnims;
	public string[] dodgeAnims;
	public string[] moveAnims;
	public string[] fallbackMoveAnims;
	public string idleAnim, introAnim, victoryAnim, failureAnim, enemyVictoryAnim, zoneEndVictoryAnim, deathAnim;
	public string reloadAnim, outOfAmmoAnim, swapOutAnim, swapInAnim;
}
