using UnityEngine;

/// <summary>
/// 초필살 중 HeroLaser 총구에서 나가는 탄. 움직임, 적 명중, 화면 밖 처리는 HeroBullet 그대로이고,
/// 적에게 주는 데미지는 충돌체 태그 "HeroLaser" 로 EnemyBase 가 정한다.
/// </summary>
public class HeroLaserBullet : HeroBullet {
}
