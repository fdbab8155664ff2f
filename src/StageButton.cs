/*
 * Shows a stage number and its earned stars on a button, and passes the stage index to a callback
 * when clicked. Advent hides the visible parts and queues a delegate that Update runs a frame
 * later; that delegate scales the button up along the curve, then re-enables clicks and calls
 * finish.
 */
using UnityEngine;

/// <summary>
/// ステージボタン.
/// </summary>
[ExecuteInEditMode]
public class StageButton : Cross.MonoBehaviourCustom
{
	/// <summary>
	/// The index of the stage.
	/// </summary>
	[SerializeField]
	protected int index;

	/// <summary>
	/// The text.
	/// </summary>
	[SerializeField]
	protected StageButtonText text;

	/// <summary>
	/// The animation.
	/// </summary>
	[SerializeField]
	protected Cross.AnimationCurveCustom animation;

	/// <summary>
	/// The stage button star.
	/// </summary>
	[SerializeField]
	protected StageButtonStar stageButtonStar;

	/// <summary>
	/// クリック時のコールバック.
	/// </summary>
	private System.Action<int> onClick;

	private System.Action advent;
	/// <summary>
	/// Frames Update waits before running advent: from 1 it drops to 0 on the first frame and runs
	/// on the next; it is never reset.
	/// </summary>
	private int count = 1;

	/// <summary>
	/// Gets or sets the index of the stage.
	/// </summary>
	/// <value>The index of the stage.</value>
	public int Index
	{
		get
		{
			return this.index;
		}
		// The setter is private, so the label changes only through Initialize and always matches
		// the index.
		private set
		{
			this.index = value;
			if(this.text != null)
			{
				this.text.Text = this.index.ToString();
			}
		}
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="index">クエストのインデックス</param>
	/// <param name="active">Whether the button is shown.</param>
	/// <param name="star">Star.</param>
	/// <param name="onClick">ボタンが押された時に反応</param>
	public virtual void Initialize(int index, bool active, int star, System.Action<int> onClick)
	{
		// インデックスセット
		this.gameObject.name = "Stage Button " + index;
		this.Index = index;

		// アクティブにする
		this.gameObject.SetActive(active);

		// コールバック設定
		this.onClick = onClick;

		// 星を用意する
		if(this.stageButtonStar != null)
		{
			this.stageButtonStar.Initialize(star);
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	protected virtual void Update()
	{
		if(this.advent != null)
		{
			if(this.count <= 0)
			{
				this.advent();
				this.advent = null;
			}
			this.count--;
		}
	}

	/// <summary>
	/// 出現演出.
	/// </summary>
	/// <param name="finish">Finish.</param>
	public virtual void Advent(System.Action finish)
	{
		this.gameObject.SetActive(true);
		if(this.animation != null)
		{
			// Captured once so every animation step scales from the original size; value 0.5 gives
			// half size, and the finish callback restores it exactly.
			Vector3 scale = this.transform.localScale;
			// Clicks stay disabled until the scale animation finishes, so OnClick cannot fire
			// during the effect.
			this.collider.enabled = false;
			this.renderer.enabled = false;
			if(this.text != null)
			{
				this.text.gameObject.SetActive(false);
			}
			if (this.stageButtonStar != null) {
				this.stageButtonStar.gameObject.SetActive (false);
			}

			// 1F後にアニメーションを実行する
			this.advent = delegate() {
				this.renderer.enabled = true;

				if(this.text != null)
				{
					this.text.gameObject.SetActive(true);
				}

				if (this.stageButtonStar != null) {
					this.stageButtonStar.gameObject.SetActive (true);
				}
				SoundManager.Play(Sound.SeStageRelease, SoundType.SE);
				this.animation.Play(delegate(float value) {
					this.transform.localScale = scale * value;
				}, delegate(float value) {
					this.transform.localScale = scale;
					this.collider.enabled = true;
					if(finish != null)
					{
						finish();
					}
				});
			};
		}
	}

	/// <summary>
	/// NGUI calls this on click; it reports Index to the callback set in Initialize and does
	/// nothing if none was set.
	/// </summary>
	protected virtual void OnClick()
	{
		if(this.onClick != null)
		{
			this.onClick(this.Index);
		}
	}
}
