/*
 * Picks a scripted flight path for an enemy from a pattern number, with one setter for mid-bosses
 * and one for small enemies. Each setter first calls the inherited InitMove, usually places the
 * transform at a fixed spawn point, and then calls the inherited AddMove several times in
 * sequence. Some cases also call AddRandMove. The private nextPos field is scratch space that is
 * reused for the spawn point and every waypoint. Its z is never assigned here, so it stays 0, and
 * each spawn position also gets z = 0. Float Random.Range includes both ends, so waypoints vary
 * inside small boxes from one spawn to the next.
 */
using UnityEngine;

/// <summary>
/// 敵の動きパターンを管理するクラス
/// </summary>
/// <seealso cref="EnemyMoverNew" />
public class EnemyMovePattern : EnemyMoverNew
{
	//================================================================================
	// メンバ変数宣言部
	//================================================================================
	private Vector3 nextPos;
	//================================================================================
	// メンバ関数宣言部
	//================================================================================
	
	/// <summary>
	/// 中ボス用の動きパターンを設定する関数
	/// </summary>
	/// <param name="index">設定する動きパターンの番号</param>
	public void SetMidTypeMovePattern(int index)
	{
		InitMove();
		// Index 0 and any value not listed, such as a negative number or one above 3, take the
		// default path: a single straight leg down from x = 2.73.
		switch(index){
		case 1:		//右から出てくるタイプ
			nextPos.x = -4.17f;
			nextPos.y = 7.72f;
			// The spawn point is written straight to the transform; nextPos is then reused for the
			// first waypoint.
			this.transform.position = nextPos;
			nextPos.x = Random.Range(-2.11f, -1.11f);
			nextPos.y = Random.Range(2.3f, 3.3f);
			AddMove(nextPos, 0.02f,0,-0.0005f);			//移動パターン

			// The second waypoint is drawn again from the same 1 x 1 box as the first, so the
			// enemy only shifts a little, e.g. from (-1.5, 2.8) to (-1.2, 2.4), before the last
			// leg.
			nextPos.x = Random.Range(-2.11f, -1.11f);
			nextPos.y = Random.Range(2.3f, 3.3f);
			AddMove(nextPos, 0.01f,180,0.0f);			//移動パターン
			
			// The last waypoint lies on the opposite side in x from the spawn at -4.17.
			nextPos.x = Random.Range(6.84f, 7.84f);
			nextPos.y = Random.Range(-2.33f, -2.13f);
			AddMove(nextPos, 0.01f,180,0.0f);			//移動パターン
			break; 
		case 2:		//左から出てくるタイプ
			nextPos.x = 3.78f;
			nextPos.y = 7.72f;
			this.transform.position = nextPos;
			nextPos.x = Random.Range(1.1f, 1.85f);
			nextPos.y = Random.Range(2.3f, 3.3f);
			// Same shape as case 1 mirrored in x, except that the first leg passes 0.03f instead
			// of 0.02f as its second argument.
			AddMove(nextPos, 0.03f,0,-0.0005f);			//移動パターン
			
			nextPos.x = Random.Range(1.1f, 1.85f);
			nextPos.y = Random.Range(2.3f, 3.3f);
			AddMove(nextPos, 0.01f,180,0.0f);			//移動パターン
			
			nextPos.x = Random.Range(-7.2f, -7.0f);
			nextPos.y = Random.Range(-2.33f, -2.13f);
			AddMove(nextPos, 0.01f,180,0.0f);			//移動パターン
			break; 
		// Cases 3 and 0 spawn at y = 11.61 and add one leg straight down to y = -7.4 at the same
		// x, using 0.001f, the smallest second argument in this file.
		case 3:
			nextPos.x = -3.69f;
			nextPos.y = 11.61f;
			this.transform.position = nextPos;
			nextPos.x = -3.69f;
			nextPos.y = -7.4f;
			AddMove(nextPos, 0.001f, 0, 0.0f);
			break;
		case 0:
		default:
			nextPos.x = 2.73f;
			nextPos.y = 11.61f;
			this.transform.position = nextPos;
			nextPos.x = 2.73f;
			nextPos.y = -7.4f;
			AddMove(nextPos, 0.001f, 0, 0.0f);
			break;
		}
	}
	
	/// <summary>
	/// ザコ敵用の動きパターンを設定する関数
	/// </summary>
	/// <param name="patternIndex">設定する動きパターンの番号</param>
	public void SetZacoTypePattenr(int patternIndex)
	{
		InitMove();
		// Unlike SetMidTypeMovePattern, this switch has no default case: an index outside 0..17
		// runs only InitMove and leaves the transform where it is.
		switch (patternIndex) {
			case 0:		//右から出てくるタイプ
				nextPos.x = -4.17f;
				nextPos.y = 7.72f;
				this.transform.position = nextPos;
				nextPos.x = UnityEngine.Random.Range(-2.11f, -1.11f);
				nextPos.y = UnityEngine.Random.Range(2.3f, 3.3f);
				// Cases 0 and 2 share the spawn point and the first two waypoint boxes. They
				// differ in the third AddMove argument (120 here, 180 in case 2) and in the final
				// leg.
				AddMove(nextPos, 0.03f, 120, -0.0005f);			//移動パターン

				nextPos.x = UnityEngine.Random.Range(-2.11f, -1.11f);
				nextPos.y = UnityEngine.Random.Range(2.3f, 3.3f);
				AddMove(nextPos, 0.01f, 120, 0.0f);			//移動パターン
	
				nextPos.x = 6.82f;
				nextPos.y = 6.32f;
				// Case 0 ends at a fixed point instead of a random one, so every spawn with this
				// pattern takes the same last leg.
				AddMove(nextPos, 0.01f, 0, 0.0f);			//移動パ

				break; 
			case 1:		//左から出てくるタイプ
				nextPos.x = 3.78f;
				nextPos.y = 7.72f;
				this.transform.position = nextPos;
				nextPos.x = UnityEngine.Random.Range(1.1f, 1.85f);
				nextPos.y = UnityEngine.Random.Range(2.3f, 3.3f);
				AddMove(nextPos, 0.03f, 120, -0.0005f);			//移動パターン

				nextPos.x = UnityEngine.Random.Range(1.1f, 1.85f);
				nextPos.y = UnityEngine.Random.Range(2.3f, 3.3f);
				AddMove(nextPos, 0.01f, 120, 0.0f);			//移動パターン
				// Case 1 adds only two legs, both inside its entry box, with no exit leg after
				// them.
				break; 
			case 2:		//右から出てくるタイプ
				nextPos.x = -4.17f;
				nextPos.y = 7.72f;
				this.transform.position = nextPos;
				nextPos.x = Random.Range(-2.11f, -1.11f);
				nextPos.y = Random.Range(2.3f, 3.3f);
				AddMove(nextPos, 0.03f, 180, -0.0005f);			//移動パターン

				nextPos.x = Random.Range(-2.11f, -1.11f);
				nextPos.y = Random.Range(2.3f, 3.3f);
				AddMove(nextPos, 0.01f, 180, 0.0f);			//移動パターン
	
				nextPos.x = Random.Range(6.84f, 7.84f);
				nextPos.y = Random.Range(-2.33f, -2.13f);
				AddMove(nextPos, 0.03f, 180, -0.0005f);			//移動パターン

			break; 
		case 3:		//左から出てくるタイプ
			nextPos.x = 3.78f;
			nextPos.y = 7.72f;
			this.transform.position = nextPos;
			nextPos.x = Random.Range(1.1f, 1.85f);
			nextPos.y = Random.Range(2.3f, 3.3f);
			AddMove(nextPos, 0.03f, 180, -0.0005f);			//移動パターン
			
			nextPos.x = Random.Range(1.1f, 1.85f);
			nextPos.y = Random.Range(2.3f, 3.3f);
			AddMove(nextPos, 0.01f, 180, 0.0f);			//移動パターン
	
			nextPos.x = Random.Range(-6.77f, -6.17f);
			nextPos.y = Random.Range(-2.33f, -2.13f);
			AddMove(nextPos, 0.03f, 180, -0.0005f);			//移動パターン
			
			break; 
		case 4:		//右から出てくるタイプ
			nextPos.x = -4.17f;
			nextPos.y = 7.72f;
			this.transform.position = nextPos;
			// Cases 4 to 13 use the other AddMove overload, which takes two ints first instead of
			// a Vector3, and place AddRandMove(300) between the entry leg and the exit leg. Cases
			// 4 to 8 raise the first int by 15 (15, 30, ... 75) and exit with 110. Cases 9 to 13
			// lower it by 15 (85, 70, ... 25) and exit with -10.
			AddMove(15, 80, 0.02f, 0, 0.0f);			//移動パターン
			AddRandMove(300);
			AddMove(110, 0, 0.002f, 120, 0.0f);			//移動パターン
			break; 
		case 5:		//右から出てくるタイプ
			nextPos.x = -4.17f;
			nextPos.y = 7.72f;
			this.transform.position = nextPos;
			AddMove(30, 80, 0.015f, 0,0.0f);			//移動パターン
			AddRandMove(300);
			AddMove(110, 0, 0.0015f, 120, 0.0f);			//移動パターン
			break; 
		case 6:		//右から出てくるタイプ
			nextPos.x = -4.17f;
			nextPos.y = 7.72f;
			this.transform.position = nextPos;
			AddMove(45, 80, 0.015f, 0, 0.0f);			//移動パターン
			AddRandMove(300);
			AddMove(110, 0, 0.0015f, 120, 0.0f);			//移動パターン
			break; 
		case 7:		//右から出てくるタイプ
			nextPos.x = -4.17f;
			nextPos.y = 7.72f;
			this.transform.position = nextPos;
			AddMove(60, 80, 0.015f, 0, 0.0f);			//移動パターン
			AddRandMove(300);
			AddMove(110, 0, 0.0015f, 120, 0.0f);			//移動パターン
			break; 
		case 8:		//右から出てくるタイプ
			nextPos.x = -4.17f;
			nextPos.y = 7.72f;
			this.transform.position = nextPos;
			AddMove(75, 80, 0.015f, 0, 0.0f);			//移動パターン
			AddRandMove(300);
			AddMove(110, 0, 0.0015f, 120, 0.0f);			//移動パターン
			break; 
		case 9:		//左から出てくるタイプ
			nextPos.x = 3.78f;
			nextPos.y = 7.72f;
			this.transform.position = nextPos;
			AddMove(85, 80, 0.02f,0,0.0f);			//移動パターン
			AddRandMove(300);
			AddMove(-10, 0, 0.002f, 120, 0.0f);			//移動パターン
			break; 
		case 10:		//左から出てくるタイプ
			nextPos.x = 3.78f;
			nextPos.y = 7.72f;
			this.transform.position = nextPos;
			AddMove(70, 80, 0.015f,0, 0.0f);			//移動パターン
			AddRandMove(300);
			AddMove(-10, 0, 0.0015f, 120, 0.0f);			//移動パターン
			break; 
		case 11:		//左から出てくるタイプ
			nextPos.x = 3.78f;
			nextPos.y = 7.72f;
			this.transform.position = nextPos;
			AddMove(55, 80, 0.015f,0, 0.0f);			//移動パターン
			AddRandMove(300);
			AddMove(-10, 0, 0.0015f, 120, 0.0f);			//移動パターン
			break; 
		case 12:		//左から出てくるタイプ
			nextPos.x = 3.78f;
			nextPos.y = 7.72f;
			this.transform.position = nextPos;
			AddMove(40, 80, 0.015f,0, 0.0f);			//移動パターン
			AddRandMove(300);
			AddMove(-10, 0, 0.0015f, 120, 0.0f);			//移動パターン
			break; 
		case 13:		//進行方向に対して左から出てくるタイプ
			nextPos.x = 3.78f;
			nextPos.y = 7.72f;
			this.transform.position = nextPos;
			AddMove(25, 80, 0.015f,0, 0.0f);			//移動パターン
			AddRandMove(300);
			AddMove(-10, 0, 0.0015f, 120, 0.0f);			//移動パターン
			break; 
		case 14:
			// Cases 14 to 17 never set the transform, so the path starts wherever the object
			// already is. Their first leg passes 1 as its third argument, against 0.02f or less
			// for the later legs.
			AddMove(-5, 60, 1, 0, 0.0f);
			AddMove(60, 65, 0.02f, 0, 0.0f);
			AddMove(50, 110, 0.005f, 0, 0.0f);
			break;
		case 15:
			AddMove(-5, 65, 1, 0, 0.0f);
			AddMove(60, 70, 0.01f, 0, 0.0f);
			AddMove(40, 110, 0.005f, 0, 0.0f);
			break;
		case 16:
			AddMove(105, 60, 1, 0, 0.0f);
			AddMove(40, 65, 0.02f, 0, 0.0f);
			AddMove(50, 110, 0.005f, 0, 0.0f);
			break;
		case 17:
			AddMove(105, 65, 1, 0, 0.0f);
			AddMove(40, 70, 0.01f, 0, 0.0f);
			AddMove(60, 110, 0.005f, 0, 0.0f);
			break;
				
		}
	}
}
