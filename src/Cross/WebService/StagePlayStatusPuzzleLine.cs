/*
 * Adapts the puzzle play status finish request to line puzzles, which report only the counters
 * from score through getClearPairBlock. The short Finish overload accepts just those counters and
 * the callbacks. It forwards them to the full base overload, passing null for string02, string03
 * and int16 through int30. The full overload is overridden here only to pass every argument
 * through to the base.
 */
using Cross;
using System;
using UnityEngine;

namespace Cross.WebService {
	/// <summary>
	/// #Webサービス クラス
	/// </summary>
	public class StagePlayStatusPuzzleLine : StagePlayStatusPuzzle {
		public StagePlayStatusPuzzleLine() : base() {
		}
		/// <summary>
		/// プレイ結果を送信して終了するリクエスト専用
		/// 続ける・リトライ(コンティニューなど)した場合は、継続を選択した時点で呼び出した方がよい
		/// </summary>
  		public virtual void Finish(Service.StageResultType resultType, int? score, int? achievement, int? usableMove, int? usedMove, int? retry, int? clearScore, int? clearTime, int? clearPanel, int? getClearPanel, int? clearBlock, int? getClearBlock, int? clearPairBlock, int? getClearPairBlock, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally) {
			// base.Finish is a non-virtual call, so this goes straight to StagePlayStatusPuzzle's
			// implementation. It skips the override below and any subclass override of the full
			// overload. The seventeen nulls after getClearPairBlock fill int16 to int30.
			base.Finish(resultType, null, null, score, achievement, usableMove, usedMove, retry, clearScore, clearTime, clearPanel, getClearPanel, clearBlock, getClearBlock, clearPairBlock, getClearPairBlock, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, success, failure, @finally);
		}
		/// <summary>
		/// プレイ結果を送信して終了するリクエスト専用
		/// 続ける・リトライ(コンティニューなど)した場合は、継続を選択した時点で呼び出した方がよい
		/// </summary>
		public override void Finish(Service.StageResultType resultType, string string02, string string03, int? score, int? achievement, int? usableMove, int? usedMove, int? retry, int? clearScore, int? clearTime, int? clearPanel, int? getClearPanel, int? clearBlock, int? getClearBlock, int? clearPairBlock, int? getClearPairBlock, int? int16, int? int17, int? int18, int? int19, int? int20, int? int21, int? int22, int? int23, int? int24, int? int25, int? int26, int? int27, int? int28, int? int29, int? int30, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally) {
			// Arguments are passed in the declared order and unchanged, so calling this override
			// behaves like calling the base directly.
			base.Finish(resultType, 
				string02, 
				string03, 
				score, 
				achievement, 
				usableMove, 
				usedMove, 
				retry,
				clearScore,
				clearTime,
				clearPanel,
				getClearPanel,
				clearBlock,
				getClearBlock,
				clearPairBlock,
				getClearPairBlock,
				int16,
				int17,
				int18,
				int19,
				int20,
				int21,
				int22,
				int23,
				int24,
				int25,
				int26,
				int27,
				int28,
				int29,
				int30,
				success, 
				failure, 
				@finally
			);
		}
	}
}
