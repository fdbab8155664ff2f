/*
 * Shows a list of sprite names one after another, each for its own number of seconds, and can
 * loop. Init, run on Start and on each enable, moves to the first non-null Status and, when there
 * is one, calls Reset.
 * Reset restarts that entry's timer, assigns its sprite name and can then call MakePixelPerfect.
 * Update asks the current entry whether its time is up and, if so, moves to the next non-null
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Cross
{
	// NGUIの簡単なアニメーション
	public class NGUISpriteSimpleAnimation : MonoBehaviour
	{
		public bool play;
		public bool roop;
		public bool makePixelPerfect;
		public UISprite sprite;
		public List<Status> statusList;
		public int currentIndex;
		
		[Serializable]
		public class Status
		{
			public string spriteName = string.Empty;
			[SerializeField]
			private float time;
			private float _time;
			
			/// <summary>
			/// Each read adds Time.deltaTime, so reading it more than once in a frame counts that
			/// frame again; Update reads it once per frame.
			/// </summary>
			public bool TimeLimit
			{
				get
				{
					_time += Time.deltaTime;
					return time <= _time;
				}
			}
			
			public void Init()
			{
				_time = 0;
			}
		}
		
		private void Start()
		{
			Init();
		}
		
		private void OnEnable()
		{
			Init();
		}
		
		private void Init()
		{
			this.currentIndex = 0;
			for(;this.currentIndex < this.statusList.Count; this.currentIndex++)
			{
				if(this.statusList[this.currentIndex] == null) continue;
				
				this.statusList[this.currentIndex].Init();
				break;
			}
			
			if(this.currentIndex < this.statusList.Count) Reset();
		}
		
		private void Update()
		{
			if(this.play == false) return;
			
			if(this.sprite == null) return;
			if(this.statusList == null || this.statusList.Count <= 0) return;
			if(this.currentIndex < 0 || this.currentIndex >= this.statusList.Count) return;
			if(this.statusList[this.currentIndex] == null) return;
			
			if(this.statusList[this.currentIndex].TimeLimit)
			{
				this.currentIndex++;
				if(this.currentIndex >= this.statusList.Count)
				{
					if(this.roop)
					{
						this.currentIndex = 0;
					}
					else
					{
						// Without looping, the index stays on the last entry, which keeps its
						// sprite.
						this.currentIndex--;
						return;
					}
				}

				// If all remaining entries are null, the index ends at Count, and the range check
				// at the top of Update then stops every later step.
				for(;this.currentIndex < this.statusList.Count; this.currentIndex++)
				{
					if(this.statusList[this.currentIndex] == null) continue;
					
					Reset();
					break;
				}
			}
		}
		
		public void Reset()
		{
			this.statusList[this.currentIndex].Init();
			
			string spriteName = this.sprite.spriteName;
			this.sprite.spriteName = string.Empty;
			this.sprite.spriteName = spriteName;
			
			this.sprite.spriteName = this.statusList[this.currentIndex].spriteName;
			
			if(this.makePixelPerfect)
			{
				this.sprite.MakePixelPerfect();
			}
		}
	}
}
