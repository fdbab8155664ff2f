/*
 * Plays frame animations on a UISprite by naming frames spriteName plus a 1-based number; for
 * example, spriteName "walk" with animationCount 3 shows walk1, walk2 and walk3. Each Pattern
 * gives the frame count, seconds per frame and whether it loops. Update adds Time.deltaTime to a
 * timer and advances one frame whenever the timer reaches the pattern's duration. With order set,
 * patterns in patternList play one after another, and at the end of the list playback either
 * restarts or stops and fires the finish callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Cross
{
	public class NGUISpriteAnimation : MonoBehaviour
	{
		public string animationName;
		public string initAnimation;

		public bool play;
		public bool order;
		public bool roop;
		public List<Pattern> patternList;

		public UISprite sprite;

		public GameObject finishGameObject;
		public string finishSendMessage;
		public Action finish;

		[SerializeField]
		private int animationCount = 0;

		/// <summary>
		/// Elapsed time within the current frame, not a speed; the pattern's animationSpeed is the
		/// duration it is compared against.
		/// </summary>
		[SerializeField]
		private float animationSpeed = 0;

		[SerializeField]
		private bool stop;

		[SerializeField]
		private bool pause;

		[SerializeField]
		private Pattern currentPattern;

		/// <summary>
		/// Index into patternList of the pattern now playing when order is set.
		/// </summary>
		[SerializeField]
		private int orderCount = 0;

		[Serializable]
		public class Pattern
		{
			public string patternName;
			public string spriteName;
			public int animationCount;
			public float animationSpeed;
			public bool roop;

			// ここに書いてあるものはpatternListに混ぜて使用した場合のみ動作する。
			public GameObject finishGameObject;
			public string finishSendMessage;
			public Action finish;

			/// <summary>
			/// Called only when order moves on to the next pattern, for the pattern that just
			/// ended.
			/// </summary>
			public void FinishSendMessage()
			{
				if(finishGameObject == null || string.IsNullOrEmpty(finishSendMessage)) return;

				finishGameObject.SendMessage(finishSendMessage, SendMessageOptions.DontRequireReceiver);
			}
		}

		private void Start()
		{
			// Start selects initAnimation here, which sets currentPattern before Update reads it.
			this.orderCount = ChangeAnimation(this.initAnimation);
		}

		private void Update()
		{
			if(this.play == false) return;
			
			if(this.pause || this.stop) return;
			
			this.animationSpeed += Time.deltaTime;

			if(this.animationSpeed >= this.currentPattern.animationSpeed)
			{
				this.animationSpeed = 0;

				this.animationCount++;

				if(this.animationCount >= this.currentPattern.animationCount)
				{
					if(this.currentPattern.roop == true)
					{
						// ループ
						this.animationCount = 0;
					}
					else if(this.order == true && this.orderCount + 1 < this.patternList.Count )
					{
						// 次のアニメーションを再生
						this.orderCount++;
						// This runs on the outgoing pattern before ChangeAnimation replaces
						// currentPattern; the last pattern in the list fires the component's own
						// finish callbacks instead.
						this.currentPattern.FinishSendMessage();
						ChangeAnimation(this.orderCount);
					}
					else if(this.order == true && this.orderCount + 1 >= this.patternList.Count )
					{
						if(roop)
						{
							// 最初のアニメーションから再生
							this.orderCount = 0;
							this.animationCount = 0;
							ChangeAnimation(this.orderCount);
						}
						else
						{
							this.play = false;
							// Holding animationCount at the last frame makes the sprite name below
							// show the final frame; for example, with count 3 it ends on frame 3.
							this.animationCount = this.currentPattern.animationCount - 1;

							if(this.finish != null)
							{
								this.finish();
							}

							if(this.finishGameObject != null && string.IsNullOrEmpty(this.finishSendMessage) == false)
							{
								this.finishGameObject.SendMessage(this.finishSendMessage, SendMessageOptions.DontRequireReceiver);
							}
						}
					}
					else
					{
						// 最後のコマで止める
						this.animationCount = this.currentPattern.animationCount - 1;
					}
				}

				// animationCount is 0-based, hence the +1 in the name.
				this.sprite.spriteName = this.currentPattern.spriteName + (this.animationCount + 1);
			}
		}

		public void Play()
		{
			this.play = true;
			this.pause = false;
			this.stop = false;
		}

		public void Pause()
		{
			this.pause = true;
		}

		/// <summary>
		/// Stop rewinds to the first frame's timing and blocks Update until Play clears it. The
		/// sprite name itself is not changed here.
		/// </summary>
		public void Stop()
		{
			this.animationCount = 0;
			this.animationSpeed = 0;
			this.stop = true;
		}

		/// <summary>
		/// Returns the index of the first pattern with this name. When none matches, it returns 0
		/// without changing the current pattern.
		/// </summary>
		public int ChangeAnimation(string patternName)
		{
			for(int i = 0; i < this.patternList.Count; i++)
			{
				if(this.patternList[i] == null) continue;

				if(this.patternList[i].patternName == patternName)
				{
					ChangeAnimation(i);
					return i;
				}
			}

			return 0;
		}

		public void ChangeAnimation(int index)
		{
			// An out-of-range index or a null entry leaves the current pattern playing.
			if(this.patternList.Count <= index || this.patternList[index] == null) return;

			this.animationCount = 0;
			this.animationSpeed = 0;

			this.currentPattern = this.patternList[index];
			
			this.sprite.spriteName = this.currentPattern.spriteName + (this.animationCount + 1);
		}

		public void SetRandomAnimationSpeed()
		{
			// Starts the frame timer at a random point between 0 and the frame duration, so the
			// first frame change comes sooner by that amount.
			this.animationSpeed = UnityEngine.Random.Range(0, this.currentPattern.animationSpeed);
		}
	}
}
