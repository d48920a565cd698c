using UnityEngine;
using System.Collections;

/// <summary>
/// Awake spider pattern: a maze falling from the top of the screen. Each row of slow bullets spans
/// the screen but leaves a gap, and the gap wanders a little from row to row, so the player has
/// to follow a winding path. Hard adds aimed shots from the boss.
/// </summary>
public class SEPatternMaze : SEPatternBase {

	private const float COLUMN_WIDTH = 0.45f;	//列の幅

	void Start () {
		InitPattern();
	}

	public override void StartPattern()
	{
		isStart = true;
		m_nowFrame = 0;
		StartCoroutine (ProcessPattern ());
	}

	IEnumerator ProcessPattern()
	{
		int rowFrame = 24;		//一列の間隔
		int gapWidth = 4;		//すき間の列数

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:
			rowFrame = 30;
			gapWidth = 6;
			break;
		case (int)DIFFICULT.NORMAL:
			break;
		case (int)DIFFICULT.HARD:
			rowFrame = 18;
			gapWidth = 3;
			break;
		}
		int columnCount = (int)((EnvValue.BULLET_END_POS_RIGHT - EnvValue.BULLET_END_POS_LEFT) / COLUMN_WIDTH);
		int gapIndex = (columnCount - gapWidth) / 2;

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			if (m_nowFrame % rowFrame == 0) {
				// The gap moves at most two columns a row and never touches the screen edges.
				gapIndex += Random.Range (-2, 3);
				if (gapIndex < 1) {
					gapIndex = 1;
				}
				if (gapIndex > columnCount - gapWidth - 1) {
					gapIndex = columnCount - gapWidth - 1;
				}
				for (int i = 0; i < columnCount; i++) {
					if (i >= gapIndex && i < gapIndex + gapWidth) {
						continue;
					}
					ke.x = EnvValue.BULLET_END_POS_LEFT + COLUMN_WIDTH * (i + 0.5f);
					ke.y = EnvValue.BULLET_END_POS_UP - 0.1f;
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo (0, 1, 270, 3, 0, 0.8f, 0, 0);
					m_bullet.ShootBullet (ke);
				}
			}

			//Hardのみ自機狙い
			if (m_difficult == (int)DIFFICULT.HARD && m_nowFrame % 60 == 0) {
				m_bullet = bulletManager.GetSEBullet ();
				m_bullet.AddBulletInfo (1, 4, 0, 8, 0, 1.2f, 0, 0);
				m_bullet.ShootBullet (transform.position);
			}

			m_nowFrame++;
		}
	}
}
