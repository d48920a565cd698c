using UnityEngine;

/// <summary>
/// 강림의 초필살 레이져 총구(주인공의 자식 "KangrimLShootLeft1/Right1/Left2/Right2").
/// 켜져 있는 동안 보이는 레이져 그림이고, Hero 는 이 위치에서 HeroLaserBullet 을 쏜다.
/// 각도는 z 축 회전(도): 5 는 왼쪽 위(95도 탄), 355 는 오른쪽 위(85도 탄).
/// </summary>
public class HeroLaser : MonoBehaviour {

	/// <summary>
	/// 회전을 처음부터 다시 잡으므로 절대 각도. 꺼져 있는 동안에도 부를 수 있다.
	/// </summary>
	public void SetRotate(float angle){
		transform.rotation = Quaternion.Euler(0, 0, angle);
	}

	public void SetActiveObject(bool isActive){
		gameObject.SetActive(isActive);
	}

	public bool IsLaserActive(){
		return gameObject.active;
	}
}
