using UnityEngine;

/// <summary>
/// "GameManager" オブジェクトに付ける計算用クラス。角度はすべて度(0 = 右、90 = 上、反時計回り)。
/// cos/sin は 1 度刻みの表を引くので、角度は int で渡す(負の値や 360 以上も回して使える)。
/// 主人公の位置は "Hero" オブジェクトから取る。
/// </summary>
public class Util : MonoBehaviour {

	//1度刻みの cos/sin 表(全インスタンス共通)
	private static float[] m_cosTable = CreateTable(true);
	private static float[] m_sinTable = CreateTable(false);

	private Transform m_hero;

	private static float[] CreateTable(bool isCos){
		float[] table = new float[360];
		for(int i = 0; i < 360; i++){
			if(isCos){
				table[i] = Mathf.Cos(i * Mathf.PI / 180f);
			}else{
				table[i] = Mathf.Sin(i * Mathf.PI / 180f);
			}
		}
		return table;
	}

	//0～359 に丸める
	private int GetTableIndex(int deg){
		deg = deg % 360;
		if(deg < 0){
			deg += 360;
		}
		return deg;
	}

	public float GetCosValue(int deg){
		return m_cosTable[GetTableIndex(deg)];
	}

	public float GetSinValue(int deg){
		return m_sinTable[GetTableIndex(deg)];
	}

	/// <summary>
	/// dir 方向へ speed(1/100 単位)だけ進む1フレーム分の移動量。speed 10 なら 0.1。
	/// </summary>
	public Vector3 GetNextPos(int dir, int speed){
		Vector3 nextPos = new Vector3(0, 0, 0);
		nextPos.x = GetCosValue(dir) * speed * 0.01f;
		nextPos.y = GetSinValue(dir) * speed * 0.01f;
		return nextPos;
	}

	/// <summary>
	/// (x1,y1) から (x2,y2) を見た角度。0 以上 360 未満。
	/// </summary>
	public float GetMoveDir(float x1, float y1, float x2, float y2){
		float dir = Mathf.Atan2(y2 - y1, x2 - x1) * 180f / Mathf.PI;
		if(dir < 0){
			dir += 360f;
		}
		return dir;
	}

	public float GetDistance(float x1, float y1, float x2, float y2){
		float dx = x2 - x1;
		float dy = y2 - y1;
		return Mathf.Sqrt(dx * dx + dy * dy);
	}

	public float GetLinear(float v0, float v1, float t){
		return EnvValue.GetLinear(v0, v1, t);
	}

	/// <summary>
	/// 中心 (x,y)、半径 radius の円周上で dir 度の位置。
	/// </summary>
	public Vector3 GetCirclePosition(float x, float y, float radius, int dir){
		Vector3 pos = new Vector3(0, 0, 0);
		pos.x = x + GetCosValue(dir) * radius;
		pos.y = y + GetSinValue(dir) * radius;
		return pos;
	}

	//主人公(初めて使うときに探す。Start の順番に関係なく使えるように)
	private Transform GetHero(){
		if(m_hero == null){
			m_hero = GameObject.Find("Hero").transform;
		}
		return m_hero;
	}

	/// <summary>
	/// (x,y) から主人公を見た角度。
	/// </summary>
	public float GetHeroDir(float x, float y){
		return GetMoveDir(x, y, GetHero().position.x, GetHero().position.y);
	}

	public float GetHeroDistance(float x, float y){
		return GetDistance(x, y, GetHero().position.x, GetHero().position.y);
	}

	public float GetHeroPosX(){
		return GetHero().position.x;
	}

	public float GetHeroPosY(){
		return GetHero().position.y;
	}
}
