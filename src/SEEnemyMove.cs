/*
 * Sets up one enemy's movement from an integer index. SetMovePattern calls InitMove, and the
 * chosen case may then place the enemy directly before calling the inherited AddMove and
 * AddRandMove in sequence. Some cases build Vector3 targets in the private nextPos, mixing fixed
 * coordinates with Unity Random.Range rolls. Others pass two floats straight to AddMove, on a
 * different, larger numeric scale. An index with no case gets only the InitMove call.
 */
using UnityEngine;
using UnityEngine.UI;


//敵移動パターンを記述したクラス
public class SEEnemyMove : EnemyMoverNew
{
    /// <summary>
    /// Only x and y are ever assigned, so z stays at its default of 0, and each assignment of
    /// transform.position from nextPos also puts the enemy at z = 0.
    /// </summary>
    private Vector3 nextPos;

    // キーによって敵の移動パターンを呼び分ける
    public void SetMovePattern(int moveIndex)
    {
        // This runs before the switch on every call, including calls whose index has no case.
        InitMove();
        switch (moveIndex)
        {
            //登場パターン
            // 0 上から下に移動
            case 0:
                // Start and target share x, so cases 0 and 3 are each one vertical step from y
                // 11.61 to -7.4; they differ only in x.
                nextPos.x = 2.73f; nextPos.y = 11.61f;
                transform.position = nextPos;
                nextPos.x = 2.73f; nextPos.y = -7.4f;//下へ
                AddMove(nextPos, 0.001F, 0, 0f);
                break;

            //行動パターン
            // 1 左斜めを通る
            case 1:
                nextPos.x = -4.17f; nextPos.y = 7.72f;
                transform.position = nextPos;
                // The float Random.Range includes both ends, so the point lands anywhere in the
                // box x -2.11 to -1.11, y 2.3 to 3.3. The next line rolls the same box again
                // independently, so the second target is a fresh point in that box.
                nextPos.x = Random.Range(-2.11f, -1.11f); nextPos.y = Random.Range(2.3f, 3.3f);//左に移動+ランダム移動する時間
                AddMove(nextPos, 0.02F, 0, -0.0005f);
                nextPos.x = Random.Range(-2.11f, -1.11f); nextPos.y = Random.Range(2.3f, 3.3f);//ランダム移動
                AddMove(nextPos, 0.01F, 180, 0f);
                // Case 2 mirrors this case from the right start, with its last target box on the
                // left.
                nextPos.x = Random.Range(6.84f, 7.84f); nextPos.y = Random.Range(-2.33f, -2.13f);//右に消える
                AddMove(nextPos, 0.01F, 180, 0f);
                break;

            // 2 右斜めを通る
            case 2:
                nextPos.x = 3.78f; nextPos.y = 7.72f;
                transform.position = nextPos;
                nextPos.x = Random.Range(1.1f, 1.85f); nextPos.y = Random.Range(2.3f, 3.3f);//右に移動+ランダム移動する時間
                AddMove(nextPos, 0.03F, 0, -0.0005f);
                nextPos.x = Random.Range(1.1f, 1.85f); nextPos.y = Random.Range(2.3f, 3.3f);//ランダム移動
                AddMove(nextPos, 0.01F, 180, 0f);
                nextPos.x = Random.Range(-7.2f, -7.0f); nextPos.y = Random.Range(-2.33f, -2.13f);//左に消える
                AddMove(nextPos, 0.01F, 180, 0f);
                break;

            // 3 そのまま下に移動 Z82
            case 3:
                nextPos.x = -3.69f; nextPos.y = 11.61f;
                transform.position = nextPos;
                nextPos.x = -3.69f; nextPos.y = -7.4f;//下へ
                AddMove(nextPos, 0.001F, 0, 0f);
                break;

            // 4 円を描く　B1左
            case 4:
                nextPos.x = -4.17f; nextPos.y = 7.72f;
                transform.position = nextPos;
                // Cases 4 to 13 share one shape: set the start, call AddMove, call
                // AddRandMove(300), then call AddMove for the last target. They differ in the
                // first x, which is 15, 30, 45, 60, 75 from the left start with last x 110, and
                // 85, 70, 55, 40, 25 from the right start with last x -10. Cases 4 and 9 pass 0.02
                // and 0.002 where the others pass 0.015 and 0.0015.
                AddMove(15f, 80f, 0.02f, 0, 0f);
                AddRandMove(300);
                AddMove(110f, 0f, 0.002f, 120, 0f);
                break;

            // 5 円を描く　B2左
            case 5:
                nextPos.x = -4.17f; nextPos.y = 7.72f;
                transform.position = nextPos;
                AddMove(30f, 80f, 0.015f, 0, 0f);
                AddRandMove(300);
                AddMove(110f, 0f, 0.0015f, 120, 0f);

                break;

            // 6 円を描く　B3左
            case 6:
                nextPos.x = -4.17f; nextPos.y = 7.72f;
                transform.position = nextPos;
                AddMove(45f, 80f, 0.015f, 0, 0f);
                AddRandMove(300);
                AddMove(110f, 0f, 0.0015f, 120, 0f);

                break;

            // 7 円を描く　B4左
            case 7:
                nextPos.x = -4.17f; nextPos.y = 7.72f;
                transform.position = nextPos;
                AddMove(60f, 80f, 0.015f, 0, 0f);
                AddRandMove(300);
                AddMove(110f, 0f, 0.0015f, 120, 0f);

                break;

            // 8 円を描く　B5左
            case 8:
                nextPos.x = -4.17f; nextPos.y = 7.72f;
                transform.position = nextPos;
                AddMove(75f, 80f, 0.015f, 0, 0f);
                AddRandMove(300);
                AddMove(110f, 0f, 0.0015f, 120, 0f);

                break;

            // 9 円を描く　B1右
            case 9:
                nextPos.x = 3.78f; nextPos.y = 7.72f;
                transform.position = nextPos;
                AddMove(85f, 80f, 0.02f, 0, 0f);
                AddRandMove(300);
                AddMove(-10f, 0f, 0.002f, 120, 0f);
                break;

            // 10 円を描く　B2右
            case 10:
                nextPos.x = 3.78f; nextPos.y = 7.72f;
                transform.position = nextPos;
                AddMove(70f, 80f, 0.015f, 0, 0f);
                AddRandMove(300);
                AddMove(-10f, 0f, 0.0015f, 120, 0f);

                break;

            // 11 円を描く　B3右
            case 11:
                nextPos.x = 3.78f; nextPos.y = 7.72f;
                transform.position = nextPos;
                AddMove(55f, 80f, 0.015f, 0, 0f);
                AddRandMove(300);
                AddMove(-10f, 0f, 0.0015f, 120, 0f);

                break;

            // 12 円を描く　B4右
            case 12:
                nextPos.x = 3.78f; nextPos.y = 7.72f;
                transform.position = nextPos;
                AddMove(40f, 80f, 0.015f, 0, 0f);
                AddRandMove(300);
                AddMove(-10f, 0f, 0.0015f, 120, 0f);

                break;

            // 13 円を描く　B5右
            case 13:
                nextPos.x = 3.78f; nextPos.y = 7.72f;
                transform.position = nextPos;
                AddMove(25f, 80f, 0.015f, 0, 0f);
                AddRandMove(300);
                AddMove(-10f, 0f, 0.0015f, 120, 0f);

                break;

            // 14 上2回
            case 14:
                // Cases 14 to 17 and 22 onward set no transform.position here, so the enemy starts
                // wherever it already is. Their first AddMove passes 1f where later calls pass
                // 0.002 to 0.03.
                AddMove(-5f, 60f, 1f, 0, 0f);
                AddMove(60f, 65f, 0.02f, 0, 0);
                AddMove(50f, 110f, 0.005f, 0, 0);
                break;

            // 15 上2回 改
            case 15:
                AddMove(-5f, 65f, 1f, 0, 0f);
                AddMove(60f, 70f, 0.01f, 0, 0);
                AddMove(40f, 110f, 0.005f, 0, 0);
                break;

            // 16 上2回 改
            case 16:
                AddMove(105f, 60f, 1f, 0, 0f);
                AddMove(40f, 65f, 0.02f, 0, 0);
                AddMove(50f, 110f, 0.005f, 0, 0);
                break;

            // 17 上2回 改
            case 17:
                AddMove(105f, 65f, 1f, 0, 0f);
                AddMove(40f, 70f, 0.01f, 0, 0);
                AddMove(60f, 110f, 0.005f, 0, 0);
                break;

            // 18 左斜め２回
            case 18:
                // Cases 18 and 19 reuse the boxes of cases 1 and 2, but their last targets are
                // fixed points at x 6.82 or -6.82, y 6.32.
                nextPos.x = -4.17f; nextPos.y = 7.72f;
                transform.position = nextPos;
                nextPos.x = Random.Range(-2.11f, -1.11f); nextPos.y = Random.Range(2.3f, 3.3f);//左に移動+ランダム移動する時間
                AddMove(nextPos, 0.03F, 120, -0.0005f);
                nextPos.x = Random.Range(-2.11f, -1.11f); nextPos.y = Random.Range(2.3f, 3.3f);//ランダム移動
                AddMove(nextPos, 0.01F, 120, 0f);
                nextPos.x = 6.82f; nextPos.y = 6.32f;//右上に消える
                AddMove(nextPos, 0.01F, 0, 0f);
                break;

            // 19 右斜め２回
            case 19:
                nextPos.x = 3.78f; nextPos.y = 7.72f;
                transform.position = nextPos;
                nextPos.x = Random.Range(1.1f, 1.85f); nextPos.y = Random.Range(2.3f, 3.3f);//右に移動+ランダム移動する時間
                AddMove(nextPos, 0.03F, 120, -0.0005f);
                nextPos.x = Random.Range(1.1f, 1.85f); nextPos.y = Random.Range(2.3f, 3.3f);//ランダム移動
				AddMove(nextPos, 0.01F, 120, 0f);
                nextPos.x = -6.82f; nextPos.y = 6.32f;//左上に消える
                AddMove(nextPos, 0.01F, 0, 0f);
				break;

            // 20 左斜めを通る 改
            case 20:
                nextPos.x = -4.17f; nextPos.y = 7.72f;
                transform.position = nextPos;
                nextPos.x = Random.Range(-2.11f, -1.11f); nextPos.y = Random.Range(2.3f, 3.3f);//左に移動+ランダム移動する時間
                // Unlike case 1, the first step here passes 0.03 and 180, and the last step
                // repeats 0.03 with -0.0005. Case 21 does the same from the right, with last x
                // rolled in -7.77 to -7.17.
                AddMove(nextPos, 0.03F, 180, -0.0005f);
                nextPos.x = Random.Range(-2.11f, -1.11f); nextPos.y = Random.Range(2.3f, 3.3f);//ランダム移動
                AddMove(nextPos, 0.01F, 180, 0f);
                nextPos.x = Random.Range(6.84f, 7.84f); nextPos.y = Random.Range(-2.33f, -2.13f);//右に消える
                AddMove(nextPos, 0.03F, 180, -0.0005f);
                break;

            // 21 右斜めを通る 改
            case 21:
                nextPos.x = 3.78f; nextPos.y = 7.72f;
                transform.position = nextPos;
                nextPos.x = Random.Range(1.1f, 1.85f); nextPos.y = Random.Range(2.3f, 3.3f);//右に移動+ランダム移動する時間
                AddMove(nextPos, 0.03F, 180, -0.0005f);
                nextPos.x = Random.Range(1.1f, 1.85f); nextPos.y = Random.Range(2.3f, 3.3f);//ランダム移動
                AddMove(nextPos, 0.01F, 180, 0f);
                nextPos.x = Random.Range(-7.77f, -7.17f); nextPos.y = Random.Range(-2.33f, -2.13f);//左に消える
                AddMove(nextPos, 0.03F, 180, -0.0005f);
                break;

            // 22 B1に帰る
            case 22:
                AddMove(-5, 60f, 1f, 0, 0);
                AddMove(70, 61, 0.02f, 0, 0);
                AddMove(70f, 110f, 0.005f, 0, 0);
                break;

            // 23 B5に帰る
            case 23:
                AddMove(115f, 60f, 1f, 0, 0);
                AddMove(30, 61, 0.02f, 0, 0);
                AddMove(30f, 110f, 0.005f, 0, 0);
                break;

            // 24 間を開けながらB4に帰る
            case 24:
                // Cases 24 and 25 mirror each other: first target y 110 at x 75 or 25, then y 70
                // with 120 as the fourth argument, then x -15 or 115.
                AddMove(75f, 110f, 1f, 0, 0);
                AddMove(75f, 70, 0.005f, 120, 0);
                AddMove(-15f, 75f, 0.005f, 0, 0);
                break;

            // 25 間を開けながらB2に帰る
            case 25:
                AddMove(25f, 110f, 1f, 0, 0);
                AddMove(25f, 70, 0.005f, 120, 0);
                AddMove(115f, 75f, 0.005f, 0, 0);
                break;

            // 26 間を開けながら右か左のどちらかのB帰る
            case 26:
                // Unity's int Random.Range excludes its maximum, so Random.Range(10, 70) gives 10
                // to 69 and Random.Range(60, 80) gives 60 to 79. The two x rolls are independent.
                // Case 27 is this case with last x -15 instead of 115.
                AddMove(Random.Range(10,70), 110f, 1f, 0, 0);
                AddMove(Random.Range(10, 70), Random.Range(65, 75), 0.01f, 60, 0);
                AddMove(115f, Random.Range(60,80), 0.01f, 0, 0);
                break;

            // 27 間を開けながら右か左のどちらかのB帰る
            case 27:
                AddMove(Random.Range(10, 70), 110f, 1f, 0, 0);
                AddMove(Random.Range(10, 70), Random.Range(65, 75), 0.01f, 60, 0);
                AddMove(-15, Random.Range(60, 80), 0.01f, 0, 0);
                break;

            // 28 間を開けながら真ん中のBに帰る
            case 28:
                // Cases 28 to 31 differ in x (45, 80, 55, 20) and in the second target y (70 for
                // case 28, 50 for the rest). Each passes 240 on that step, and each ends at y -15
                // with the same x.
                AddMove(45f, 110f, 1f, 0, 0);
                AddMove(45f, 70, 0.002f, 240, 0);
                AddMove(45f, -15, 0.002f, 0, 0);
                break;

            // 29 間を開けながら真ん中のBに帰る
            case 29:
                AddMove(80f, 110f, 1f, 0, 0);
                AddMove(80f, 50, 0.002f, 240, 0);
                AddMove(80f, -15, 0.002f, 0, 0);
                break;

            // 30 間を開けながら真ん中のBに帰る
            case 30:
                AddMove(55f, 110f, 1f, 0, 0);
                AddMove(55f, 50, 0.002f, 240, 0);
                AddMove(55f, -15, 0.002f, 0, 0);
                break;

            // 31 間を開けながら真ん中のBに帰る
            case 31:
                AddMove(20f, 110f, 1f, 0, 0);
                AddMove(20f, 50, 0.002f, 240, 0);
                AddMove(20f, -15, 0.002f, 0, 0);
                break;

            // 32 上側から帰る
            case 32:
                // Only two steps here: first target x 5 to 94 at y 110, then x 35 to 64 at y -15,
                // with the third argument rolled as a float between 0.005 and 0.007.
                AddMove(Random.Range(5, 95), 110f, 1f, 0, 0);
                AddMove(Random.Range(35, 65), -15, Random.Range(0.005f, 0.007f), 0, 0);
                break;

            // 33 Z7 上から戻る
            case 33:
                // This case ends on AddRandMove(100000) with no AddMove after it. Case 46 keeps
                // the first two steps with y 73 and has no AddRandMove.
                AddMove(45f, 110f, 1f, 0, 0f);
                AddMove(45f, 70, 0.02f, 240, -0.0003f);
                AddRandMove(100000);
                break;

            // 34 Z43 左から戻る
            case 34:
                // Cases 34 and 35 mirror each other: first target x -10 or 110 at y 65 to 74, then
                // x 5 to 34 or 65 to 94 with 500 as the fourth argument, then the far side. Cases
                // 36 and 37 replace the 500 with 0 and add AddRandMove(1000) before the last step.
                AddMove(-10f, Random.Range(65,75), 1f, 0, 0f);
                AddMove(Random.Range(5, 35), Random.Range(65, 75), 0.03f, 500, 0);
                AddMove(110f, Random.Range(60, 80), 0.01f, 0, 0);
                break;

            // 35 Z43 右から戻る
            case 35:
                AddMove(110f, Random.Range(65, 75), 1f, 0, 0f);
                AddMove(Random.Range(65, 95), Random.Range(65, 75), 0.03f, 500, 0);
                AddMove(-10f, Random.Range(60, 80), 0.01f, 0, 0);
                break;

            // 36 Z43 左から戻る ランダム変化あり
            case 36:
                AddMove(-10f, Random.Range(65, 75), 1f, 0, 0f);
                AddMove(Random.Range(5, 35), Random.Range(65, 75), 0.03f, 0, 0);
                AddRandMove(1000);
                AddMove(110f, Random.Range(60, 80), 0.01f, 0, 0);
                break;

            // 37 Z43 右から戻る ランダム変化あり
            case 37:
                AddMove(110f, Random.Range(65, 75), 1f, 0, 0f);
                AddMove(Random.Range(65, 95), Random.Range(65, 75), 0.03f, 0, 0);
                AddRandMove(1000);
                AddMove(-10f, Random.Range(60, 80), 0.01f, 0, 0);
                break;

            // 38 Z43 左から戻る
            case 38:
                AddMove(-10f, Random.Range(65, 75), 1f, 0, 0f);
                // Cases 38 and 39 follow cases 36 and 37 but put the second target on the far half
                // and pass 0.003 for it.
                AddMove(Random.Range(70, 85), Random.Range(65, 75), 0.003f, 0, 0);
                AddRandMove(1000);
                AddMove(110f, Random.Range(60, 80), 0.01f, 0, 0);
                break;

            // 39 Z43 右から戻る
            case 39:
                AddMove(110f, Random.Range(65, 75), 1f, 0, 0f);
                AddMove(Random.Range(30, 15), Random.Range(65, 75), 0.003f, 0, 0);
                AddRandMove(1000);
                AddMove(-10f, Random.Range(60, 80), 0.01f, 0, 0);
                break;

            // 40 上下から戻る よこゆれあり
            case 40:
                // Cases 40 to 42 roll every coordinate. Cases 40 and 41 start and end on opposite
                // sides at y 40 to 94, and case 42 goes from y 110 to y -10. Each calls
                // AddRandMove(300) between.
                AddMove(-10f, Random.Range(40, 95), 1f, 0, 0f);
                AddMove(Random.Range(30, 85), Random.Range(40, 95), 0.01f, 0, 0);
                AddRandMove(300);
                AddMove(110f, Random.Range(40, 95), 0.005f, 0, 0);
                break;

            // 41 上下から戻る よこゆれあり
            case 41:
                AddMove(110f, Random.Range(40, 95), 1f, 0, 0f);
                AddMove(Random.Range(15, 70), Random.Range(40, 95), 0.01f, 0, 0);
                AddRandMove(300);
                AddMove(-10f, Random.Range(40, 95), 0.005f, 0, 0);
                break;

            // 42 上下から戻る よこゆれあり
            case 42:
                AddMove(Random.Range(40, 95), 110f, 1f, 0, 0f);
                AddMove(Random.Range(40, 95), Random.Range(40, 75), 0.01f, 0, 0);
                AddRandMove(300);
                AddMove(Random.Range(40, 95), -10f, 0.005f, 0, 0);
                break;

            // 43 回り込む
            case 43:
                // Cases 43 to 45 keep one y each (85, 60, 35), start at x -10, 110 and -10, pass
                // 600 on the middle step, and end at the opposite side.
                AddMove(-10f, 85f, 1f, 0, 0f);
                AddMove(40f, 85f, 0.02f, 600, 0);
                AddMove(110f, 85f, 0.005f, 0, 0);
                break;

            // 44 回り込む
            case 44:
                AddMove(110f, 60f, 1f, 0, 0f);
                AddMove(60f, 60f, 0.02f, 600, 0);
                AddMove(-10f, 60f, 0.005f, 0, 0);
                break;

            // 45 回り込む
            case 45:
                AddMove(-10f, 35f, 1f, 0, 0f);
                AddMove(40f, 35f, 0.02f, 600, 0);
                AddMove(110f, 35f, 0.005f, 0, 0);
                break;

            // 46 Z7 上から戻る
            case 46:
                AddMove(45f, 110f, 1f, 0, 0f);
                AddMove(45f, 73, 0.02f, 240, -0.0003f);
                break;
        }
    }
}
