/*
 * Holds a PvP result response: winner and loser attack and defence values, plus gold.
 */
using UnityEngine;

public class HttpsReturnValue_ProcessPvpResult 
{

	public int win_atk;
	public int lose_atk;

	public int win_def;
	public int lose_def;
	
	public int gold;
	
}
