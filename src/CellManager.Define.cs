/*
 * Declares the keys for a stage's parameters and the separator characters used to split stage
 * text, and builds preview objects that show what slash or ring a chain would create. Both preview
 * builders first destroy whatever is held in ringContainer and slashContainer, so a new preview
 * replaces the old one, and then they store the new object in the matching field.
 * SpecialStageTimeCount counts a timer down by Time.deltaTime and spends one move each time the
 * timer drops below zero.
 */
using UnityEngine;

using Cross;

public partial class CellManager : CellManagerBase
{
	#region Define
	/// <summary>ステージの各パラメータ</summary>
	public enum StageParameter
	{
		Map,
		StageNumber,
		Moves,
		TargetScore,
		Star2,
		Star3,
		Color1,
		Color2,
		Color3,
		Color4,
		Ufo,
	}
	/// <summary>ステージデータの文字列変換の分解文字</summary>
	public static class SplitChar
	{
		/// <summary>ステージの区切り</summary>
		public const char Stage = ',';
		/// <summary>アイテムの区切り</summary>
		public const char Item = '#';
		/// <summary>添え字の区切り</summary>
		public const char Index = '-';
		/// <summary>セルの区切り</summary>
		public const char Cell = '/';
		/// <summary>セルの構成要素の区切り</summary>
		public const char CellElement = ':';
		/// <summary>データ内の区切り</summary>
		public const char ElementData = '_';
	}
	#endregion

	/// <summary>
	/// スラッシュのダミー生成
	/// </summary>
	public void SlashDummyGenerate(int slashType, Block block)
	{
		if (ringContainer != null)
		{
			Destroy(ringContainer);
		}

		if (slashContainer != null)
		{
			Destroy(slashContainer);
		}

		// Flags, rockets and blocks that already carry a slash or ring (slash != 0) get no
		// preview, although any old preview has already been removed above.
		if (block.SpecialType == Block.Special.Flag ||
			block.SpecialType == Block.Special.Rocket ||
			block.slash != 0)
		{
			return;
		}

		// The dummy first takes the real slash's parent so that its local scale of 1 matches the
		// real slash. Setting transform.parent keeps the world transform, so re-parenting it to
		// the block keeps that size.
		var obj = Instantiate(dummySlash) as GameObject;
		obj.transform.parent = slash.transform.parent;
		// Type 1 keeps the prefab's rotation. Types 2 and 3 turn it by twice barRotate in opposite
		// directions: a barRotate of 30 gives -60 and +60 degrees. Any other value leaves the
		// rotation as it is.
		switch(slashType)
		{
			case 1:
				break;
			case 2:
				obj.transform.localRotation = Quaternion.Euler(0, 0, - barRotate * 2);
				break;
			case 3:
				obj.transform.localRotation = Quaternion.Euler(0, 0, -(- barRotate) * 2);
				break;
		}
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.transform.parent = block.transform;
		obj.transform.localPosition = new Vector3(-1.5f, 0.2f, 0);
		obj.SetActive(true);

		this.slashContainer = obj;
	}
	/// <summary>
	/// リングのダミー生成
	/// </summary>
	public void RingDummyGenerate(int slashType, Block block)
	{
		if (ringContainer != null)
		{
			Destroy(ringContainer);
		}

		if (slashContainer != null)
		{
			Destroy(slashContainer);
		}

		if (block.SpecialType == Block.Special.Flag ||
			block.SpecialType == Block.Special.Rocket ||
			block.slash != 0)
		{
			return;
		}

		var obj = Instantiate(dummyRing) as GameObject;
		obj.transform.parent = slash.transform.parent;
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.transform.parent = block.transform;
		obj.transform.localPosition = new Vector3(-1.52f, 1.65f, 0);
		obj.SetActive(true);

		this.ringContainer = obj;
	}

	/// <summary>
	/// 特定ステージだけの各操作間の時間制限の判定
	/// </summary>
	private void SpecialStageTimeCount()
	{
		if(!skillUsingFlg &&
			!pauseFlg)
		{
			// The timer runs down only while no skill is in use and the game is not paused.
			this.specialTimer -= Time.deltaTime;
		}

		if (stageJudge.Moves.Rest > 0 &&
			this.specialTimer < 0)
		{
			// Raising Count spends one move, and the timer restarts at one second. An idle player
			// therefore loses about one move per second until Rest reaches zero.
			this.stageJudge.Moves.Count++;
			this.specialTimer = 1;
		}
	}
}
