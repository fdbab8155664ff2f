/*
 * Provides one clickable page indicator that PivotMove creates for each page. In play mode every
 * live point subscribes to the static selection event. A click broadcasts its page so that every
 * point recolours and resizes, then asks PivotMove to jump to that page. A one-second cooldown and
 * PivotMove's Admit flag gate the clicks; in edit mode the class only fills in its sprite
 * reference.
 */
using UnityEngine;

[ExecuteInEditMode]
/// <summary>
/// ピボットの移動ポイント
/// </summary>
public class PivotMovePoint : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance and invoked with a page number by PivotMove and by clicks.
    /// </summary>
    public static System.Action<int> selection = null;

    /// <summary>
    /// 移動間隔
    /// </summary>
    private const float Span = 1.0f;

    /// <summary>
    /// 移動後、大きさを大きくします
    /// </summary>
    [SerializeField] private Vector2 scale = new Vector2(1.1f, 1.1f);

    [SerializeField] private UISprite sprite = null;

    [SerializeField] private Color onColor = default(Color);

    [SerializeField] private Color offColor = default(Color);

    private PivotMove pivotMove = null;

    private int page = 0;

    private float time = 0.0f;

    private Vector2 dimensions = default(Vector2);

    private void Init()
    {
        if (Application.isPlaying)
        {
            return;
        }

        if (sprite == null)
        {
            sprite = gameObject.GetComponent<UISprite>();
        }
    }

    private void OnValidate()
    {
        if (Application.isPlaying)
        {
            return;
        }

        Init();
    }

    // Use this for initialization
    private void Start()
    {
        if (Application.isPlaying)
        {
            // Subscribes only in play mode. OnDestroy removes the handler so destroyed points are
            // not called.
            selection += Selection;
        }
        else
        {
            Init();
        }
    }

    private void OnDestroy()
    {
        selection -= Selection;
    }

    private void Update()
    {
        if (Application.isPlaying)
        {
            // Counts up to Span seconds since the last accepted click, then stops.
            if (Span > time)
            {
                time += Time.deltaTime;
            }
        }
    }

    public void Set(PivotMove pivotMove, int currentPage, int myPage)
    {
        this.pivotMove = pivotMove;
        page = myPage;

        // Applies the highlight for the given page straight away.
        Selection(currentPage);
    }

    private void OnClick()
    {
        if (pivotMove == null || pivotMove.Admit == false)
        {
            return;
        }
        
        // Clicks within Span seconds of the last accepted one are ignored. time starts at 0, so a
        // new point also waits a second.
        if (Span > time)
        {
            return;
        }

        time = 0.0f;
        // Every point updates its highlight before the move begins.
        selection(page);
        pivotMove.MoveFromPage(page);
    }

    private void Selection(int page)
    {
        if(sprite == null)
        {
            return;
        }

        // Caches the sprite's drawn size once. The zero default means it has not been measured
        // yet.
        if (dimensions == default(Vector2))
        {
            dimensions = new Vector2
            (
                sprite.drawingDimensions.z - sprite.drawingDimensions.x,
                sprite.drawingDimensions.w - sprite.drawingDimensions.y
            );
        }

        if (this.page == page)
        {
            sprite.color = onColor;
            // The selected point is enlarged: 40 by 40 at scale 1.1 becomes 44 by 44, truncated to
            // whole pixels.
            sprite.SetDimensions((int)(dimensions.x * scale.x), (int)(dimensions.y * scale.y));
        }
        else
        {
            sprite.color = offColor;
            sprite.SetDimensions((int)dimensions.x, (int)dimensions.y);
        }
    }
}
