using UnityEngine;
using GALRALIX;

/// <summary>
/// Shared tuning values for battles; fields are static and mutable, so changes at runtime affect
/// every battle that follows.
/// </summary>
internal static class BattleConstValue {
	
	public static float ArenaTickTime = 1.0f;
	public static float Version = 0.96f;

	// 입력을 대기하는 시간 : 전투에 돌입하기 직전 누를 수 있는 시간을 결정
	public static float INPUT_WAITING_TIME = 3.5f;

	// 전사가 첫 타를 공격하고 두번짼 공격을 할 수 있는 쿨타임을 결정
	public static float DoubleAttackInterval = 0.2f;

	// 전사의 사망 패킷 인식 이펙팅
	public static float effectignore = 0.2f;

	// 보통 알림 메세지 시간
	public static float NormalNoticeTime = 3.0f;

	// 중요한 알림 메세지 시간
	public static float ImportantNoticeTime = 10.0f;

	// 아레나 점수 계산 
	public static float ArenaDamageRate = 1.0f;

	// 텀 방식의 아이템 체크시 차기 시점을 결정합니다.
	public static float ItemDelay = 2.0f;

	// 전사의 쿨타임 
	public static DSInt WarCooltime = new DSInt(3);

	// 도쿠타임
	public static DSInt RogCooltime = new DSInt(3);

	// 법사의 쿨타임 
	public static DSInt MagCooltime = new DSInt(12);

	// 전사의 흡혈 옵션 20% ~ 50% 의 값으로 계산합니다. 
	public static DSFloat WarAbsorb = new DSFloat(.25f);
}
