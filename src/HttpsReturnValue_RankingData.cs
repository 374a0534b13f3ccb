using UnityEngine;

/// <summary>
/// Holds a ranking response: the player's own attack and defence points and ranks, plus one entry
/// list for each ranking type. The nested RankingData holds a single entry whose type field marks
/// it as ATK or DEF.
/// </summary>
public class HttpsReturnValue_RankingData {
	
	
	public enum Type {
		ATK,
		DEF
	}
	
	
	
	// 리턴받는 본인의 랭킹데이터
	public int	myAtkPoint		= 0;
	public int	myDefPoint		= 0;
	
	public int	myAtkRanking	= 0;
	public int	myDefRanking	= 0;
	
	
	
	
	public System.Collections.Generic.List<RankingData>	arrayOfAtkRankingData 	= new System.Collections.Generic.List<RankingData>();	
	public System.Collections.Generic.List<RankingData>	arrayOfDefRankingData 	= new System.Collections.Generic.List<RankingData>();	
	
	
	
	// 랭킹 한명의 데이터
	public class RankingData {
	
		
		/// <summary>
		/// Defaults to ATK, so an entry without a type reads as an attack ranking.
		/// </summary>
		public Type 	type 			= Type.ATK;
		public int 		rank 			= 0;
		public int 		rankPoints 		= 0;
		public string 	facebookAccount	= string.Empty;
		
		public int		atkPoint		= 0;
		public int		defPoint		= 0;
		
	}
}
