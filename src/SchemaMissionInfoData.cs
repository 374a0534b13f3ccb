using System.Collections.Generic;

// 미션 스키마 한개: 미션그룹, 번호, 스테이지별 적 드론 정보
public class SchemaMissionInfoData
{
	public GlobalConfig.MissionZoneKindOf kindOfMissionZone;
	public int missionNumber;
	public int countOfStageThisMission;
	public List<EnymyDroneInfo> arrayOfEnymyDroneInfo = new List<EnymyDroneInfo>();
}
