/*
 * Drives a looping carousel of stage groups. A fixed set of link objects slides so that one link
 * eases onto the pivot's local position, and the link left behind is moved to the far side, so
 * scrolling never runs out. LateUpdate reads a touch or mouse flick, chooses a target link and
 * steps MoveToPivot each frame. RotationIndex then notices when the nearest link changes, recycles
 * the trailing link, updates currentPage, and tells the rotation callback which link needs which
 * page's content. Set builds one PivotMovePoint per page, and those points start page jumps
 * through MoveFromPage until MoveComplete ends them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 三つのピボットを移動させているので専用です。
/// </summary>
[ExecuteInEditMode]
public class PivotMove : MonoBehaviour
{
    /// <summary>
    /// リンクの近くを計算に使うリンク数
    /// </summary>
    public const int LinkCount = 3;

    /// <summary>
    /// ピボット
    /// </summary>
    [SerializeField] private GameObject pivot = null;

    /// <summary>
    /// ベースになるピボットの移動ポイント
    /// </summary>
    [SerializeField] private PivotMovePoint basePivotMovePoint = null;

    /// <summary>
    /// 基になるリンク
    /// </summary>
    [SerializeField] private GameObject[] link = new GameObject[LinkCount];

    /// <summary>
    /// ピボットが目指す速さの割合
    /// </summary>
    [SerializeField] private Cross.SpeedPerTime speedPertime = new Cross.SpeedPerTime(1.0f, 10.0f);

    /// <summary>
    /// ピボットが目指すリンクと認める最小の距離
    /// </summary>
    [SerializeField] private float limitDistance = 0.1f;

    /// <summary>
    /// キューピットを動かし始める最大の距離
    /// </summary>
    [SerializeField] private float admitDistance = 50.0f;

    /// <summary>
    /// フリックと認識する最小の速さ
    /// </summary>
    [SerializeField] private Vector3 limitFlickSpeed = Vector3.right * 1.0f;

    /// <summary>
    /// フリックと認識する最小の時間
    /// </summary>
    [SerializeField] private float limitFlickTime = 0.5f;

    /// <summary>
    /// ピボットの間隔
    /// </summary>
    [SerializeField] private Vector3 pivotSpace = Vector3.right * 10;

    /// <summary>
    /// リンクの間隔
    /// </summary>
    [SerializeField] private Vector3 lineOffset = new Vector3(450.0f, 0.0f, 0.0f);

    /// <summary>
    /// ピボット
    /// </summary>
    [SerializeField] private GameObject pivotArea = null;

    /// <summary>
    /// ベースになるステージグループ
    /// </summary>
    [SerializeField] private GameObject baseStageGroup = null;

    /// <summary>
    /// フィルター
    /// </summary>
    [SerializeField] private GameObject filter = null;

    /// <summary>
    /// 次に目指すリンクのオブジェクト
    /// </summary>
    private GameObject near = null;

    /// <summary>
    /// 指定したリンクのオブジェクト
    /// </summary>
    private GameObject designation = null;

    /// <summary>
    /// フリックの終了時間
    /// </summary>
    private float flickTime = 0;

    /// <summary>
    /// ピボットのスピード
    /// </summary>
    private Vector3 flickSpeed = Vector3.zero;

    /// <summary>
    /// 前回のタッチ位置を保持
    /// </summary>
    private Vector3 oldTouchPosition = Vector3.zero;

    /// <summary>
    /// ピボットの移動ポイント一覧
    /// </summary>
    private List<PivotMovePoint> pivotMovePointList = null;

    /// <summary>
    /// ページ
    /// </summary>
    private int page = 0;

    /// <summary>
    /// ステージ
    /// </summary>
    private int stage = 0;

    /// <summary>
    /// 現在のページ
    /// </summary>
    private int currentPage = 0;

    /// <summary>
    /// 回転
    /// </summary>
    private System.Action<int, int> rotation = null;

    /// <summary>
    /// 古いリンクインデックス
    /// </summary>
    private int oldIndex = 0;

    /// <summary>
    /// 許可
    /// </summary>
    private bool admit = false;

    /// <summary>
    /// 指定したページから移動
    /// </summary>
    private bool isMoveFrom = false;

    /// <summary>
    /// リセット
    /// </summary>
    [SerializeField] private bool reset = false;

    /// <summary>
    /// 許可
    /// </summary>
    public bool Admit
    {
        // Set by LateUpdate. It is true when the moved link ended the frame within admitDistance
        // of the pivot, or when nothing moved (MoveToPivot returned 0). PivotMovePoint ignores
        // clicks while it is false.
        get
        {
            return admit;
        }
    }

    /// <summary>
    /// True from MoveFrom until MoveComplete. While it is set, LateUpdate ignores touch and mouse
    /// input and keeps steering toward designation.
    /// </summary>
    public bool IsMoveFrom
    {
        get
        {
            return isMoveFrom;
        }
    }

    /// <summary>
    /// 現在のリンクのインデックス
    /// </summary>
    public int CurrentIndex
    {
        // Finds the link nearest the pivot and returns its slot in link, not its rank by distance.
        // It returns 0 when there are no links or no match, so that case looks the same as slot 0.
        get
        {
            if (link == null || link.Length <= 0)
            {
                return 0;
            }

            var current = SearchNearGameObject(pivot, 0, link);

            if (current != null)
            {
                for (int i = 0, max = link.Length; i < max; i++)
                {
                    if (link[i] == null)
                    {
                        continue;
                    }

                    if (current == link[i].gameObject)
                    {
                        return i;
                    }
                }
            }

            return 0;
        }
    }

    /// <summary>
    /// 現在のリンク
    /// </summary>
    public GameObject CurrentLink
    {
        get
        {
            // The slot is resolved first and the bounds are checked again, so an empty array gives
            // null instead of an index error.
            var index = CurrentIndex;

            if (link == null || link.Length <= 0 || link.Length <= index)
            {
                return null;
            }

            return link[index];
        }
    }

    private void LateUpdate()
    {
        // The class runs in edit mode too, so carousel motion is limited to play mode. Edit-mode
        // work happens in Reset through Update.
        if (Application.isPlaying == false)
        {
            return;
        }

        if (pivot == null || link == null || link.Length <= 0)
        {
            return;
        }

        // Touch is checked before mouse. None of the input branches runs while isMoveFrom is set.
        // While a finger is down, the easing branch at the end is skipped, so links stay still
        // until release.
        if(isMoveFrom == false && Input.touchCount > 0)
        {
            switch (Input.GetTouch(0).phase)
            {
                case TouchPhase.Began:
                    // A new touch cancels any flick or page-jump target and records the start time
                    // and position. Moved phases do not update them, so the release measures
                    // displacement from the touch start.
                    flickSpeed = Vector3.zero;
                    designation = null;
                    flickTime = Time.realtimeSinceStartup;
                    oldTouchPosition = Input.GetTouch(0).position;
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    //フリック終了
					if (Time.realtimeSinceStartup - flickTime <= limitFlickTime)
                    {

						// This is the whole touch displacement in pixels, not a speed per second.
						flickSpeed = Input.GetTouch(0).position - (Vector2)oldTouchPosition;

						if (Mathf.Abs(limitFlickSpeed.x) <= Mathf.Abs(flickSpeed.x))
                        {
                            int index = CurrentIndex;

                            // A leftward flick picks the next slot and a rightward flick the
                            // previous one, wrapping around. With 3 links, flicking left from slot
                            // 2 gives 3, which wraps to 0.
                            if (flickSpeed.x < 0.0f)
                            {
                                ++index;

                                if (link.Length <= index)
                                {
                                    index = 0;
                                }
                            }
                            else if (flickSpeed.x > 0.0f)
                            {
                                --index;

                                if (index < 0)
                                {
                                    index = link.Length - 1;
                                }
                            }

                            near = link[index];

                            // Only one step is taken on release. Later frames keep easing through
                            // the no-input branch below, because flickSpeed stays above the
                            // threshold.
                            admit = Mathf.Abs(MoveToPivot(pivot, near, speedPertime.Speed(), limitDistance, MoveComplete, link)) <= admitDistance;                                
                        }
                        else
                        {
                            near = null;
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        else if (isMoveFrom == false && Input.GetMouseButton(0))
        {
            // A press clears the flick state. While the button is held, the position is sampled
            // every frame, so the release measures only the last frame's movement.
            if (Input.GetMouseButtonDown(0))
            {
                flickSpeed = Vector3.zero;
                designation = null;
            }

            oldTouchPosition = Input.mousePosition;
        }
        else if (isMoveFrom == false && Input.GetMouseButtonUp(0))
        {
            // Mouse releases have no time limit and no direction. A large enough final movement
            // targets the second-nearest link.
            flickSpeed = Input.mousePosition - oldTouchPosition;
            oldTouchPosition = Input.mousePosition;

            if (Mathf.Abs(limitFlickSpeed.x) <= Mathf.Abs(flickSpeed.x))
            {
                near = SearchNearGameObject(pivot, 1, link);
            }
            else
            {
                near = null;
            }
        }
        else
        {
            //フリックが行われていない場合
            if (designation == null)
            {
                // After a flick, near is kept while it is still the second-nearest link. Once it
                // passes the nearest one and is within admitDistance, near becomes the nearest
                // link and flickSpeed is cleared, which ends the flick.
                if (Mathf.Abs(limitFlickSpeed.x) <= Mathf.Abs(flickSpeed.x))
                {
                    //近いものを記録
                    GameObject n = SearchNearGameObject(pivot, 1, link);

                    if (n != near)
                    {
                        float distance = Mathf.Abs(pivot.transform.localPosition.x - near.transform.localPosition.x);

                        if (distance <= admitDistance)
                        {
                            near = SearchNearGameObject(pivot, 0, link);

                            flickSpeed = Vector3.zero;
                        }
                    }
                }
                else
                {
                    // Without a flick the nearest link is eased onto the pivot, so a link left
                    // between positions settles back.
                    near = SearchNearGameObject(pivot, 0, link);
                }
            }
            else if (IsMoveFrom || Mathf.Abs(Vector3.Distance(pivot.transform.position, designation.transform.position)) > admitDistance)
            {
                near = designation;
            }
            else
            {
                designation = null;
                near = null;
            }

            // Steps the chosen link one fraction closer each frame. A null near makes MoveToPivot
            // return 0, which counts as admitted.
            admit = Mathf.Abs(MoveToPivot(pivot, near, speedPertime.Speed(), limitDistance, MoveComplete, link)) <= admitDistance;

        }

        // Runs after the move so that link recycling and page numbering follow the positions just
        // set.
        RotationIndex();
    }

    /// <summary>
    /// セット
    /// </summary>
    /// <param name="pageIconCount">ページアイコンのカウント</param>
    /// <param name="visibleStage">表示するステージ</param>
    /// <param name="currentPage">現在のページ</param>
    public void Set(int pageIconCount, int visibleStage, int currentPage, System.Action<int, int> rotation)
    {
        // Negative inputs are ignored. The division below also needs a nonzero pageIconCount.
        if(pageIconCount < 0 || visibleStage < 0 || currentPage < 0)
        {
            return;
        }

        stage = visibleStage;
        // Rounds up: 10 visible stages with 4 icons per page gives 10 % 4 = 2, so 10 / 4 + 1 = 3
        // pages. 8 stages gives exactly 2.
        page = stage % pageIconCount > 0 ? (stage / pageIconCount) + 1 : stage / pageIconCount;
        this.currentPage = currentPage;
        // Handlers accumulate, so each call adds another listener for link-content updates.
        this.rotation += rotation;
        CreatePivotMovePoint(page, currentPage);

        if(filter != null && filter.activeSelf)
        {
            filter.SetActive(false);
        }
    }

    /// <summary>
    /// オブジェクトに向かって移動
    /// </summary>
    /// <param name="pivot">ピボットオブジェクト</param>
    /// <param name="target">目指す対象</param>
    /// <param name="moveRate">移動割合 0.0fを渡すとこのメソッドは0の値を返す</param>
    /// <param name="limitDistance">限界の距離</param>
    /// <param name="complete">完了</param>
    /// <param name="link">ピボットと同じ分だけ移動</param>
    /// <returns>限界距離</returns>
    private float MoveToPivot(GameObject pivot, GameObject target, float moveRate, float limitDistance, System.Action complete, params GameObject[] link)
    {
        // Returns 0 without moving when there is no target, the target already sits on the pivot,
        // or the rate is 0. After a snap, the equal positions stop complete from firing again.
        if(pivot == null || target == null  || target.transform.localPosition == pivot.transform.localPosition || moveRate == 0)
        {
            return 0.0f;
        }

        // The target moves, not the pivot, by a fraction of its offset capped at 1. An offset of
        // 100 at rate 0.1 moves 10 and leaves 90, so motion eases out over frames.
        Vector3 s = (target.transform.localPosition - pivot.transform.localPosition) * (moveRate > 1.0f ? 1.0f : moveRate);

        target.transform.localPosition -= s;

        // Every other link shifts by the same vector, so the spacing between links is kept.
        for(int i = 0, max = link.Length; i < max; i++)
        {
            if(link[i] == null || link[i] == target)
            {
                continue;
            }

            link[i].transform.localPosition -= s;
        }

        // This is the distance after this step. It is returned for the admit check even when the
        // snap below brings it to 0.
        float distance = Vector3.Distance(pivot.transform.localPosition, target.transform.localPosition);

        // Within limitDistance the target is placed exactly on the pivot, the other links follow
        // by the same amount, and complete runs once.
        if (distance < limitDistance)
        {
            //ピボットから出た角度で発射してもいいけどそうする必要がないから終了するまで
            Vector3 f = pivot.transform.localPosition - target.transform.localPosition;
            target.transform.localPosition += f;

			for (int i = 0, max = link.Length; i < max; i++) {

				if (link [i] == null || link [i] == target) {
					continue;
				}

				link [i].transform.localPosition += f;
			}

			if (null != complete) {
				complete ();
			}

		}

        return distance;
    }

    /// <summary>
    /// 近くへのゲームオブジェクト
    /// </summary>
    /// <param name="pivot">ピボットのゲームオブジェクト</param>
    /// <param name="index">何番目か</param>
    /// <param name="array">近くのオブジェクトを探すゲームオブジェクト</param>
    /// <returns>一番近くのオブジェクト</returns>
    private GameObject SearchNearGameObject(GameObject pivot, int index, params GameObject[] array)
    {
        // Index 0 asks for the nearest object and 1 for the second-nearest. An index past the
        // array gives null.
        if (pivot == null || index < 0 || array == null || array.Length <= index)
        {
            return null;
        }

        //近いものを求める前に setPositionすると比較対象が同じ位置にので必ず選ばれない要素が出てくる

        //本当に近いを求められない
        //左にフリックした際にフリック地点から近くに求めながら描画していると古いフリック地点がターゲットになることがある

        GameObject[] g = new GameObject[array.Length];

        //ハード的にな方法だけど一度参照を切っておく
        //なぜかソートが動かないことがあった
        //Where()でも同じ結果になった
        for (int i = 0, max = array.Length; i < max; i++)
        {
            // A copy is sorted so that link's slot order stays intact, which CurrentIndex and the
            // rotation callback depend on.
            g[i] = array[i];
        }

        // Bubble sort by local distance to the pivot, in ascending order. A null left-hand element
        // is skipped rather than compared.
        for (int i = 0, max = g.Length; i < max; i++)
        {
            for (int j = 0, max2 = g.Length - 1; j < max2; j++)
            {
                if (g[j] == null)
                {
                    continue;
                }

                float aa = Vector3.Distance(pivot.transform.localPosition, g[j].transform.localPosition);
                float bb = Vector3.Distance(pivot.transform.localPosition, g[j + 1].transform.localPosition);

                if (aa > bb)
                {
                    GameObject gg = g[j];

                    g[j] = g[j + 1];
                    g[j + 1] = gg;
                }
            }
        }

        return g[index];
    }
 
    /// <summary>
    /// target の ローカル位置を adjust と adjust に相対する exception を残して調整
    /// </summary>
    /// <param name="target">ターゲットゲームオブジェクト</param>
    /// <param name="adjust">調整位置</param>
    /// <param name="exception">除外オブジェクト</param>
    private void AdjustPosition(GameObject target, Vector3 adjust, params GameObject[] exception)
    {
        // Does nothing when the target is missing, already at adjust, or the exception list is
        // empty.
        if(target == null || target.transform.localPosition == adjust || exception == null || exception.Length <= 0)
        {
            return;
        }

        Transform[] parent = new Transform[exception.Length];

        for(int i = 0, max = exception.Length; i < max; i++)
        {
            if(exception[i] == null)
            {
                continue;
            }

            // Unparenting keeps each excluded child's world position, so moving the target leaves
            // them in place. Each parent is remembered by slot and restored afterward.
            parent[i] = exception[i].transform.parent;
            exception[i].transform.parent = null;
        }
        
        target.transform.localPosition = adjust;

        for (int i = 0, max = exception.Length; i < max; i++)
        {
            if (exception[i] == null)
            {
                continue;
            }

            exception[i].transform.parent = parent[i];
        }
    }

    /// <summary>
    /// ページから移動
    /// </summary>
    /// <param name="page">移動するページ</param>
    public void MoveFromPage(int page)
    {
        // Needs at least LinkCount links. Asking for the page already shown does nothing.
        if(link == null || link.Length < LinkCount || currentPage == page)
        {
            return;
        }

        int d = 0;
        int index = CurrentIndex;

        // currentPage is set one short of the request, and the neighbouring slot in that direction
        // becomes the target. When RotationIndex sees the move, stepping currentPage by one lands
        // on the requested page. Example: currentPage 2, page 5 and slot 1 give currentPage 4 and
        // target slot 2, then 5 after the move.
        if(currentPage < page)
        {
            currentPage = page - 1;
            d = index + 1;
        }
        else if(currentPage > page)
        {
            currentPage = page + 1;
            d = index - 1;
        }

        // Keeps currentPage within 1 to this.page, wrapping past either end.
        if(currentPage < 1)
        {
            currentPage = this.page;
        }
        else if(currentPage > this.page)
        {
            currentPage = 1;
        }

        // The slot index wraps as well: moving back from slot 0 targets the last slot.
        if(d < 0)
        {
            d = link.Length - 1;
        }

        else if(d >= link.Length)
        {
            d = 0;
        }

        // The target slot gets the requested page's content before the move starts.
        rotation(d, page);
        MoveFrom(d);
    }

    /// <summary>
    /// 指定したインデックスのリンクから近くのゲームオブジェクトを参照ください
    /// </summary>
    /// <param name="index">リンクのインデックス</param>
    public void MoveFrom(int index)
    {
        // An index past the end is ignored.
        if (link == null || link.Length <= index)
        {
            return;
        }

        MoveFrom(link[index]);
    }

    /// <summary>
    /// 指定したリンクのゲームオブジェクト
    /// </summary>
    /// <param name="target">リンクを対象</param>
    public void MoveFrom(GameObject target)
    {
        // Blocks flick input until MoveComplete runs. LateUpdate steers toward designation every
        // frame meanwhile.
        designation = target;
        isMoveFrom = true;

        // The filter stays active until MoveComplete or Set hides it.
        if (filter != null && filter.activeSelf == false)
        {
            filter.SetActive(true);
        }
    }

    /// <summary>
    /// ピボットの移動ポイント作成
    /// </summary>
    /// <param name="page">ページ数</param>
    /// <param name="current">選択されているページ</param>
    private void CreatePivotMovePoint(int page, int current)
    {
        // Zero pages, or a missing template or layout area, leaves the existing points in place.
        if(page == 0 || basePivotMovePoint == null || pivotArea == null)
        {
            return;
        }

        float x = 0.0f;
        float spx = 0.0f;
        float y = 0.0f;
        float spy = 0.0f;
        float z = 0.0f;
        float spz = 0.0f;
        int n = page - 1;

        // On each axis, points are spaced by pivotSpace and centred on pivotArea, unless that span
        // is larger than the area's scale, in which case they spread exactly across it. Example: 5
        // pages gives n = 4. With pivotSpace.x 10 and width 100, spacing is 10, starting 20 left
        // of centre. With width 30 (less than 40), spacing is 7.5, starting 15 left of centre.
        if (pivotArea.transform.localScale.x < pivotSpace.x * n)
        {
            spx = pivotArea.transform.localScale.x / n;
            x = pivotArea.transform.localPosition.x - pivotArea.transform.localScale.x * 0.5f;
        }
        else
        {
            spx = pivotSpace.x;
            x = pivotArea.transform.localPosition.x - spx * n * 0.5f;
        }

        if (pivotArea.transform.localScale.y < pivotSpace.y * n)
        {
            spy = pivotArea.transform.localScale.y / n;
            y = pivotArea.transform.localPosition.y - pivotArea.transform.localScale.y * 0.5f;
        }
        else
        {
            spy = pivotSpace.y;
            y = pivotArea.transform.localPosition.y - spy * n * 0.5f;
        }

        if (pivotArea.transform.localScale.z < pivotSpace.z * n)
        {
            spz = pivotArea.transform.localScale.z / n;
            z = pivotArea.transform.localPosition.z - pivotArea.transform.localScale.z * 0.5f;
        }
        else
        {
            spz = pivotSpace.z;
            z = pivotArea.transform.localPosition.z - spz * n * 0.5f;
        }

        // Old points are destroyed before the new list is built, so calling Set again replaces
        // them.
        if (pivotMovePointList != null && pivotMovePointList.Count > 0)
        {
            for(int i = 0, max = pivotMovePointList.Count; i < max; i++)
            {
                if(pivotMovePointList[i] == null)
                {
                    continue;
                }

                Cross.GameObjectCustom.Destroy(pivotMovePointList[i].gameObject);
            }
        }

        pivotMovePointList = new List<PivotMovePoint>();

        for (int i = 0; i < page; i++)
        {
            PivotMovePoint p = Cross.GameObjectCustom.Clone(basePivotMovePoint.gameObject).GetComponent<PivotMovePoint>();

            p.name = p.name + " " + i;
            // Points are numbered from 1 to match currentPage.
            p.Set(this, current, i + 1);
            Cross.TransformCustom.SetLocalPosition(p.transform, x + spx * i, y + spy * i, z + spz * i);

            if (p.gameObject.activeSelf == false)
            {
                p.gameObject.SetActive(true);
            }

            pivotMovePointList.Add(p);
        }

        // Broadcasts the current page so every point, including the new ones, updates its
        // highlight.
        if (PivotMovePoint.selection != null)
        {
            PivotMovePoint.selection(current);
        }

        // The template and the layout area are hidden once they have been copied and measured.
        if (basePivotMovePoint.gameObject.activeSelf)
        {
            basePivotMovePoint.gameObject.SetActive(false);
        }

        if (pivotArea.activeSelf)
        {
            pivotArea.SetActive(false);
        }
    }

    /// <summary>
    /// リンクから選択インデックスを計算するステージを移動させたときに Projector が起動するのでその関数
    /// </summary>
    private void RotationIndex()
    {
        // Does nothing until the link nearest the pivot changes.
        if (link == null || link.Length <= 0 || oldIndex == CurrentIndex)
        {
            return;
        }

        int ci = CurrentIndex;
        int i = 0;
        float sign = 0.0f;
        // left handles a move to the next slot. The slot behind the old one (oldIndex - 1,
        // wrapping) will be moved ahead, and currentPage advances, wrapping from page to 1. right
        // does the mirror image.
        var left = new System.Action(()=> {

            sign = 1.0f;
            i = oldIndex - 1;

            if (i < 0)
            {
                i = link.Length - 1;
            }

            ++currentPage;

            if (page < currentPage)
            {
                currentPage = 1;
            }
        });

        var right = new System.Action(() => {

            sign = -1.0f;
            i = oldIndex + 1;

            if (link.Length <= i)
            {
                i = 0;
            }

            --currentPage;

            if (currentPage < 1)
            {
                currentPage = page;
            }
        });

        // The wrap cases are checked first, so going from the last slot to 0 counts as forward and
        // from 0 to the last slot as backward, despite the numeric order.
        if (ci == 0 && oldIndex == link.Length - 1)
        {
            left();
        }
        else if (ci == link.Length - 1 && oldIndex == 0)
        {
            right();
        }
        else if (oldIndex < ci)
        {
            left();
        }
        else if (oldIndex > ci)
        {
            right();
        }

        // Places the trailing link one lineOffset beyond the new current link. With 3 links,
        // oldIndex 0 and ci 1, i is 2, so link 2 is placed at link 1 plus 450 on x.
        link[i].transform.localPosition = link[ci].transform.localPosition + lineOffset * sign;

        if (rotation != null)
        {
            // Tells the callback which page the recycled link now shows. That is the page after
            // currentPage for a forward move and the page before it for a backward move, each
            // wrapping within 1 to page.
            rotation(i, sign < 0.0f ? (1 > currentPage - 1 ? page : currentPage - 1) : (page < currentPage + 1 ? 1 : currentPage + 1));
        }

        if (PivotMovePoint.selection != null)
        {
            PivotMovePoint.selection(currentPage);
        }

        oldIndex = ci;
    }

    /// <summary>
    /// 移動完了
    /// </summary>
    private void MoveComplete()
    {
        // On arrival, both neighbours of the current slot are refreshed with wrapping: the next
        // slot gets the next page and the previous slot the previous page. With 3 links, ci 2,
        // currentPage 1 and 4 pages, the calls are (0, 2) and (1, 4).
        if (rotation != null && link != null && link.Length > 0)
        {
            var ci = CurrentIndex;

            rotation
            (
                (ci + 1 >= link.Length ? 0 : ci + 1),
                (currentPage + 1 > page ? 1 : currentPage + 1)
            );

            rotation
            (
                (ci - 1 < 0 ? link.Length - 1 : ci - 1),
                (currentPage - 1 < 1 ? page : currentPage - 1)
            );
        }

        // Ends the page jump so input is accepted again.
        isMoveFrom = false;

        if(filter != null && filter.activeSelf)
        {
            filter.SetActive(false);
        }
    }

    private void Update()
    {
        // Runs in edit mode too because of ExecuteInEditMode, so ticking reset in the inspector
        // rebuilds the links.
        Reset();
    }

    /// <summary>
    /// Unity also calls a method named Reset when the component is reset in the editor. The flag
    /// checks below make such calls return unless the reset box is ticked.
    /// </summary>
    private void Reset ()
    {
        if (Application.isPlaying)
        {
            return;
        }

        if (reset == false)
        {
            return;
        }

        if (baseStageGroup == null)
        {
            return;
        }

        // Cleared first so that the rebuild happens once per tick of the box.
        reset = false;

        for (int i = 0, max = link.Length; i < max; i++)
        {
            if (link [i] == null)
            {
                continue;
            }

            Cross.GameObjectCustom.Destroy(link [i]);
        }

        // Always rebuilds exactly LinkCount links, whatever the old array length was.
        link = new GameObject[LinkCount];

        for (int i = 0, max = link.Length; i < max; i++) {

            link [i] = Cross.GameObjectCustom.Clone (baseStageGroup);
            link [i].gameObject.name = link [i].gameObject.name + string.Empty + (i + 1);

            if (i > 0)
            {
                // Clones alternate right and left of the template: slot 1 goes to +lineOffset,
                // slot 2 to -lineOffset, and a fourth would go to +2 × lineOffset.
                float s = i % 2 == 0 ? -1.0f : 1.0f;

                link [i].transform.localPosition += lineOffset * s * (((i + 1) / 2));
            }

            if(link[i].gameObject.activeSelf == false)
            {
                link[i].gameObject.SetActive(true);
            }
        }

        // Syncs oldIndex with the new layout so that RotationIndex does not treat the rebuild as a
        // move.
        oldIndex = CurrentIndex;

        if (baseStageGroup.gameObject.activeSelf)
        {
            baseStageGroup.gameObject.SetActive(false);
        }
    }
}
