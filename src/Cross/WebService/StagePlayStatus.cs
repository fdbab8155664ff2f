/*
 * Tracks one stage play for the server. Play stores the stage and resets the timer. While
 * subscribed, the update delegate adds frame time each frame. Finish is the normal end: it runs
 * the subclass FinishExecute, then InsertCommonHistory, with the elapsed seconds truncated to int.
 * If the object is destroyed, disabled or the app quits while the play flag is still set,
 * Interruption sends an Interruption play record instead. The play and interruption flags make
 * sure each Play produces one end report.
 */
using UnityEngine;

namespace Cross.WebService
{
	public abstract class StagePlayStatus : MonoBehaviour
	{
		protected int stageId;
		protected int stageVer;
		/// <summary>
		/// Elapsed seconds of the current play. It grows only while Timer is subscribed to update.
		/// </summary>
		protected float time;

		abstract protected void FinishExecute (
			Service.StageResultType resultType,
			string string02,
			string string03,
			int? int03,
			int? int04,
			int? int05,
			int? int06,
			int? int07,
			int? int08,
			int? int09,
			int? int10,
			int? int11,
			int? int12,
			int? int13,
			int? int14,
			int? int15,
			int? int16,
			int? int17,
			int? int18,
			int? int19,
			int? int20,
			int? int21,
			int? int22,
			int? int23,
			int? int24,
			int? int25,
			int? int26,
			int? int27,
			int? int28,
			int? int29,
			int? int30,

			System.Action<JsonOperation> success,
			System.Action<JsonOperation> failure,
			System.Action<JsonOperation> @finally
		);

		/// <summary>
		/// Called from Update each frame. Play, Pause and Resume add or remove Timer here, and
		/// Finish clears it.
		/// </summary>
		protected System.Action update;

		public virtual void Play (int stageId, int stageVer)
		{
			this.stageId = stageId;
			this.stageVer = stageVer;
			time = 0f;
			// Clears the flag so a new play can send its own interruption record.
			interruption = false;

			// Removing before adding keeps Timer subscribed exactly once, so a repeated Play does
			// not make time run twice as fast.
			update -= Timer;
			update += Timer;

			play = true;
		}

		private void Update ()
		{
			if (update != null) {
				update ();
			}
		}

		private void Timer ()
		{
			time += Time.deltaTime;
		}

		public void Pause ()
		{
			// Stops time from growing. The play flag stays set, so a later Finish or Interruption
			// still reports.
			update -= Timer;
		}

		public void Resume ()
		{
			// The same remove-then-add keeps Resume idempotent when called without a prior Pause.
			update -= Timer;
			update += Timer;
		}

		protected virtual void AddStageHistoryPlay (Service.StageResultType resultType, int? int01, int? int02, int? int03, int? int04, int? int05,
			System.Action<JsonOperation> success,
			System.Action<JsonOperation> failure,
			System.Action<JsonOperation> @finally)
		{
			// Sends the stage, its version and the whole elapsed seconds, so 42.9 seconds is
			// reported as 42.
			Service.AddStageHistoryPlay (
				stageId,
				stageVer,
				(int)time,
				resultType,
				int01,
				int02,
				int03,
				int04,
				int05,
				success,
				failure,
				@finally
			);
		}

		protected virtual void InsertCommonHistory (
			string string02,
			string string03,
			int? int03,
			int? int04,
			int? int05,
			int? int06,
			int? int07,
			int? int08,
			int? int09,
			int? int10,
			int? int11,
			int? int12,
			int? int13,
			int? int14,
			int? int15,
			int? int16,
			int? int17,
			int? int18,
			int? int19,
			int? int20,
			int? int21,
			int? int22,
			int? int23,
			int? int24,
			int? int25,
			int? int26,
			int? int27,
			int? int28,
			int? int29,
			int? int30,

			System.Action<JsonOperation> success,
			System.Action<JsonOperation> failure,
			System.Action<JsonOperation> @finally
		)
		{
			// Sends the constant 1, a generated id and two nulls, then stageId and stageVer, then
			// int03 to int30 and the callbacks.
			Service.InsertCommonHistory (
				1,
				Utility.GenerateId,
				null,
				null,
				stageId,
				stageVer,
				int03,
				int04,
				int05,
				int06,
				int07,
				int08,
				int09,
				int10,
				int11,
				int12,
				int13,
				int14,
				int15,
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

		public virtual void Finish (
			Service.StageResultType resultType,
			string string02,
			string string03,
			int? int03,
			int? int04,
			int? int05,
			int? int06,
			int? int07,
			int? int08,
			int? int09,
			int? int10,
			int? int11,
			int? int12,
			int? int13,
			int? int14,
			int? int15,
			int? int16,
			int? int17,
			int? int18,
			int? int19,
			int? int20,
			int? int21,
			int? int22,
			int? int23,
			int? int24,
			int? int25,
			int? int26,
			int? int27,
			int? int28,
			int? int29,
			int? int30,

			System.Action<JsonOperation> success,
			System.Action<JsonOperation> failure,
			System.Action<JsonOperation> @finally
		)
		{
			// Only the first Finish after a Play does anything; later calls and the lifecycle
			// hooks below see play as false.
			if (!play) {
				return;
			}

			play = false;
			// Clearing the delegate stops the timer before the reports read time.
			update = null;

			// The subclass record is sent first, then the common history with the same values.
			FinishExecute (
				resultType,
				string02,
				string03,
				int03,
				int04,
				int05,
				int06,
				int07,
				int08,
				int09,
				int10,
				int11,
				int12,
				int13,
				int14,
				int15,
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

			InsertCommonHistory (
				string02,
				string03,
				int03,
				int04,
				int05,
				int06,
				int07,
				int08,
				int09,
				int10,
				int11,
				int12,
				int13,
				int14,
				int15,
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

		protected bool interruption;
		protected bool play;

		public virtual void Interruption ()
		{
			// Does nothing after Finish or before any Play, so the three Unity hooks below report
			// only an unfinished play.
			if (!play) {
				return;
			}

			play = false;

			// Several hooks can fire for one object, for example OnDisable then OnDestroy. This
			// flag and play limit it to one record per Play.
			if (interruption) {
				return;
			}
			
			interruption = true;

			// Sends a record with zero values and no callbacks, so no result of this request
			// reaches the caller.
			Service.AddStageHistoryPlay (
				stageId,
				stageVer,
				(int)time,
				Service.StageResultType.Interruption,
				0,
				0,
				0,
				0,
				0,
				null,
				null,
				null
			);
		}

		void OnDestroy ()
		{
			Interruption ();
		}

		void OnDisable ()
		{
			Interruption ();
		}

		void OnApplicationQuit ()
		{
			Interruption ();
		}
	}

	/// <summary>
	/// Puzzle version that turns score, achievement, moves and retry into the daily and achievement
	/// slots before the base Finish.
	/// </summary>
	public class StagePlayStatusPuzzle : StagePlayStatus
	{
		public void Finish (
			Service.StageResultType resultType,
			int? score,
			int? achievement,
			int? usableMove,
			int? usedMove,
			int? retry,

			System.Action<JsonOperation> success,
			System.Action<JsonOperation> failure,
			System.Action<JsonOperation> @finally
		)
		{
			// Fills the long form with nulls. The call has 34 arguments, so it resolves to the
			// override below.
			Finish (resultType, null, null, score, achievement, usableMove, usedMove, retry, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, success, failure, @finally);
		}

		public override void Finish (Service.StageResultType resultType, string string02, string string03, int? score, int? achievement, int? usableMove, int? usedMove, int? retry, int? int08, int? int09, int? int10, int? int11, int? int12, int? int13, int? int14, int? int15, int? int16, int? int17, int? int18, int? int19, int? int20, int? int21, int? int22, int? int23, int? int24, int? int25, int? int26, int? int27, int? int28, int? int29, int? int30, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			// Turns achievement into three flags; achievement 2 gives 0, 1, 0, and null or any
			// other value gives all zeros.
			int stageAchievement1 = achievement == 1 ? 1 : 0;
			int stageAchievement2 = achievement == 2 ? 1 : 0;
			int stageAchievement3 = achievement == 3 ? 1 : 0;

			int dailyStageClearCount = 0;
			int dailyStageFailureCount = 0;
			int dailyStageInterruptionCount = 0;
			// The whole play time counts for every result type. Only the matching per-result count
			// and time are filled in the switch below.
			int dailyStagePlayTime = (int)time;

			int dailyStageClearTime = 0;
			int dailyStageFailureTime = 0;
			int dailyStageInterruptionTime = 0;

			// For Success after 42.7 seconds, the clear count is 1, clear time is 42 and the
			// failure and interruption values stay 0. For None, all counts stay 0.
			switch (resultType) {
			case Service.StageResultType.None:
				break;
			case Service.StageResultType.Success:
				dailyStageClearCount = 1;
				dailyStageClearTime = dailyStagePlayTime;
				break;
			case Service.StageResultType.Failure:
				dailyStageFailureCount = 1;
				dailyStageFailureTime = dailyStagePlayTime;
				break;
			case Service.StageResultType.Interruption:
				dailyStageInterruptionCount = 1;
				dailyStageInterruptionTime = dailyStagePlayTime;
				break;
			}

			// The values move into fixed slots. The three counts go to int03 to int05, and the
			// four times to int06 to int09. Score takes int10, the achievement flags int11 to
			// int13, then retry, usableMove and usedMove fill int14 to int16.
			base.Finish (resultType, string02, string03, dailyStageClearCount, dailyStageFailureCount, dailyStageInterruptionCount, dailyStagePlayTime, dailyStageClearTime, dailyStageFailureTime, dailyStageInterruptionTime, score, stageAchievement1, stageAchievement2, stageAchievement3, retry, usableMove, usedMove, int08, int09, int10, int11, int12, int13, int14, int15, int16, int26, int27, int28, int29, int30, success, failure, @finally);
		}

		protected override void FinishExecute (
			Service.StageResultType resultType,
			string string02,
			string string03,
			int? int03,
			int? int04,
			int? int05,
			int? int06,
			int? int07,
			int? int08,
			int? int09,
			int? int10,
			int? int11,
			int? int12,
			int? int13,
			int? int14,
			int? int15,
			int? int16,
			int? int17,
			int? int18,
			int? int19,
			int? int20,
			int? int21,
			int? int22,
			int? int23,
			int? int24,
			int? int25,
			int? int26,
			int? int27,
			int? int28,
			int? int29,
			int? int30,

			System.Action<JsonOperation> success,
			System.Action<JsonOperation> failure,
			System.Action<JsonOperation> @finally
		)
		{
			// After the remap in Finish, int11 to int13 hold the three achievement flags. They go
			// out as the play record's first three values, with no callbacks.
			AddStageHistoryPlay (
				resultType,
				int11,
				int12,
				int13,
				null,
				null,
				null,
				null,
				null
			);
		}
	}
}
