/*
 * Fills one ranking-board row: it keeps the given entry and writes its rank and rank points into
 * the two labels.
 */
using UnityEngine;

// 랭킹보드의 한줄
public class RankingCell : MonoBehaviour
{
	public UILabel cp_labelOfRank;
	public UILabel cp_labelOfRankPoints;

	public HttpsReturnValue_RankingData.RankingData rankingData;

	public void InitRankingCell(HttpsReturnValue_RankingData.RankingData _rankingData)
	{
		rankingData = _rankingData;
		cp_labelOfRank.text = _rankingData.rank.ToString();
		cp_labelOfRankPoints.text = _rankingData.rankPoints.ToString();
	}
}
