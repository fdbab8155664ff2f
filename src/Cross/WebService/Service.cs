/*
 * Static client for the game's web service. Each request method builds a form post through
 * JsonManager.Create from a URL, three callbacks and alternating Post keys and values, then calls
 * Start on the new JsonOperation and returns it. Overloads chain from short forms, which fill in
 * Utility.GenerateId, Utility.VersionCode and similar defaults or wrap a typed result handler,
 * down to a core form taking success, failure and finally callbacks. The typed wrappers put their
 * handler in the finally slot and parse the JSON there, and the user-related ones also store the
 * parsed result in the shared static User. Core methods keyed by generateId skip the request when
 * it is null or empty: they call failure and then finally with null and return null.
 */
using System;
using UnityEngine;

namespace Cross.WebService
{
	public class Service
	{
		/// <summary>
		/// Sent as its integer value in AddStageHistoryPlay's resultType field, so renumbering
		/// members changes what the server stores; Interruption is posted as "3".
		/// </summary>
		public enum StageResultType
		{
			None = 0,
			Success = 1,
			Failure = 2,
			Interruption = 3
		}

		/// <summary>
		/// Last user parsed by the typed UserRegister, UserLogin or UpdateUserName wrappers,
		/// overwritten, possibly with null, each time one of their handlers runs; the callback-only
		/// overloads never touch it.
		/// </summary>
		public static User User { get; private set; }

		/// <summary>
		/// The result handler is null here, so the wrapped callback does nothing, and the response
		/// is only reachable through the returned JsonOperation.
		/// </summary>
		public static JsonOperation LoadMain ()
		{
			return LoadMain (null);
		}

		public static JsonOperation LoadMain (Action<Main> result)
		{
			// Guards against a null operation and then reports a null Main; a null result delegate
			// turns the whole handler into a no-op.
			Action<JsonOperation> success = (JsonOperation jo) => {
				Main value = jo == null ? null : jo.GetJson<Main> ();
				if (result != null) {
					result (value);
				}
			};

			// The handler is the third argument, so it lands in the finally slot with success and
			// failure left null.
			return LoadMain (null, null, success);
		}

		public static JsonOperation LoadMain (Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			// The literal null becomes a null params array, which the next overload turns into an
			// empty id field.
			return LoadMain (success, failure, @finally, null);
		}

		public static JsonOperation LoadMain (Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params int[] id)
		{
			// Joins the ids with underscores: {3, 7, 12} gives "3", then "3_7", then "3_7_12".
			// With no ids the empty string is still posted under Post.Id.
			string idString = string.Empty;
			if (id != null && id.Length > 0) {
				for (int i = 0, max = id.Length; i < max; i++) {
					if (string.IsNullOrEmpty (idString)) {
						idString += id [i];
					} else {
						idString += "_" + id [i];
					}
				}
			}

			string url = "https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/main/loadMain";
			// Create takes the URL, the three callbacks, then key/value pairs; Start is called
			// before returning, so callers receive an operation already started.
			JsonOperation ret = JsonManager.Create (url, success, failure, @finally, Post.Id, idString);
			ret.Start ();
			return ret;
		}

		public static JsonOperation UserRegister (Action<User> result)
		{
			Action<JsonOperation> success = (JsonOperation jo) => {
				// User is replaced even when jo is null, so this handler can clear a previously
				// stored user.
				User = jo == null ? null : jo.GetJson<User> ();
				if (result != null) {
					result (User);
				}
			};

			// As in LoadMain, the handler goes into the finally slot.
			return UserRegister (null, null, success);
		}

		public static JsonOperation UserRegister (Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			// Registers with an empty user name and Utility's country code, version code and
			// device model.
			return UserRegister (Utility.CountryCodeSim, string.Empty, Utility.VersionCode, Utility.DeviceModel, success, failure, @finally);
		}

		public static JsonOperation UserRegister (string countryCode, string userName, int appVer, string model, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			string url = "https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/user/register";
			// appVer is sent as its decimal string, for example 12 becomes "12"; all four fields
			// are posted even when userName is empty.
			JsonOperation ret = JsonManager.Create (url, success, failure, @finally, Post.CountryCode, countryCode, Post.UserName, userName, Post.AppVer, appVer.ToString (), Post.Model, model);
			ret.Start ();
			return ret;
		}

		public static JsonOperation UserLogin (Action<User> result)
		{
			// Uses Utility.GenerateId, which can be empty; the core overload then skips the
			// request.
			return UserLogin (Utility.GenerateId, Utility.VersionCode, result);
		}

		public static JsonOperation UserLogin (string generateId, Action<User> result)
		{
			return UserLogin (generateId, Utility.VersionCode, result);
		}

		public static JsonOperation UserLogin (string generateId, int appVer, Action<User> result)
		{
			// When the core overload skips the request because generateId is empty, it calls this
			// handler with null, so User becomes null and result receives null.
			Action<JsonOperation> success = (JsonOperation jo) => {
				User = jo == null ? null : jo.GetJson<User> ();
				if (result != null) {
					result (User);
				}
			};

			// Handler passed in the finally slot, with success and failure null.
			return UserLogin (generateId, appVer, null, null, success);
		}

		public static JsonOperation UserLogin (Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UserLogin (Utility.GenerateId, Utility.VersionCode, success, failure, @finally);
		}

		/// <summary>
		/// Without a generateId no request is made: failure and then finally run with null, in that
		/// order, and null is returned, so callers must check the return value before using it.
		/// </summary>
		public static JsonOperation UserLogin (string generateId, int appVer, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			JsonOperation ret = null;
			if (string.IsNullOrEmpty (generateId)) {
				if (failure != null) {
					failure (null);
				}
				if (@finally != null) {
					@finally (null);
				}
			} else {
				string url = "https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/user/login";
				// Posts generateId and the version as strings.
				ret = JsonManager.Create (url, success, failure, @finally, Post.GenerateId, generateId, Post.AppVer, appVer.ToString ());
				ret.Start ();
			}
			return ret;
		}

		public static JsonOperation UpdateUserName (string userName, Action<User> result)
		{
			// Same handler shape as UserLogin's: User is overwritten with the parsed response, or
			// with null on the empty-id path.
			Action<JsonOperation> success = (JsonOperation jo) => {
				User = jo == null ? null : jo.GetJson<User> ();
				if (result != null) {
					result (User);
				}
			};

			// Handler goes into the finally slot.
			return UpdateUserName (userName, null, null, success);
		}

		public static JsonOperation UpdateUserName (string userName, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			// userName is passed through unchecked; only generateId is tested in the core
			// overload.
			return UpdateUserName (Utility.GenerateId, userName, success, failure, @finally);
		}

		public static JsonOperation UpdateUserName (string generateId, string userName, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			JsonOperation ret = null;
			// Same empty-id rule as UserLogin: failure then finally with null, no request, null
			// returned.
			if (string.IsNullOrEmpty (generateId)) {
				if (failure != null) {
					failure (null);
				}
				if (@finally != null) {
					@finally (null);
				}
			} else {
				string url = "https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/user/updateUserName";
				ret = JsonManager.Create (url, success, failure, @finally, Post.GenerateId, generateId, Post.UserName, userName);
				ret.Start ();
			}
			return ret;
		}

		/// <summary>
		/// Unlike the other core methods this needs no generateId and never skips the request.
		/// type, the three strings and int01 are positional and required, while int02 to int30 and
		/// the callbacks default to null, so callers usually name what they set, such as int05: 9,
		/// success: onDone.
		/// </summary>
		public static JsonOperation InsertCommonHistory (
			int? type,
			string string01,
			string string02,
			string string03,
			int? int01,
			int? int02 = null,
			int? int03 = null,
			int? int04 = null,
			int? int05 = null,
			int? int06 = null,
			int? int07 = null,
			int? int08 = null,
			int? int09 = null,
			int? int10 = null,
			int? int11 = null,
			int? int12 = null,
			int? int13 = null,
			int? int14 = null,
			int? int15 = null,
			int? int16 = null,
			int? int17 = null,
			int? int18 = null,
			int? int19 = null,
			int? int20 = null,
			int? int21 = null,
			int? int22 = null,
			int? int23 = null,
			int? int24 = null,
			int? int25 = null,
			int? int26 = null,
			int? int27 = null,
			int? int28 = null,
			int? int29 = null,
			int? int30 = null,
			Action<JsonOperation> success = null,
			Action<JsonOperation> failure = null,
			Action<JsonOperation> @finally = null
		)
		{
			string url = "https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/history/insertCommonHistory";
			// The nullable values go to Create unconverted, unlike the ToString calls elsewhere,
			// so how a null int or string is encoded depends on JsonManager.Create.
			JsonOperation ret = JsonManager.Create (url, success, failure, @finally,
				Post.Type, type,
				Post.String01, string01,
				Post.String02, string02,
				Post.String03, string03,
				Post.Int01, int01,
				Post.Int02, int02,
				Post.Int03, int03,
				Post.Int04, int04,
				Post.Int05, int05,
				Post.Int06, int06,
				Post.Int07, int07,
				Post.Int08, int08,
				Post.Int09, int09,
				Post.Int10, int10,
				Post.Int11, int11,
				Post.Int12, int12,
				Post.Int13, int13,
				Post.Int14, int14,
				Post.Int15, int15,
				Post.Int16, int16,
				Post.Int17, int17,
				Post.Int18, int18,
				Post.Int19, int19,
				Post.Int20, int20,
				Post.Int21, int21,
				Post.Int22, int22,
				Post.Int23, int23,
				Post.Int24, int24,
				Post.Int25, int25,
				Post.Int26, int26,
				Post.Int27, int27,
				Post.Int28, int28,
				Post.Int29, int29,
				Post.Int30, int30
			);
			// Started at once like every other request here.
			ret.Start ();
			return ret;
		}

		/// <summary>
		/// Every parameter is required, including the five extra ints and all three callbacks; pass
		/// null for those not used.
		/// </summary>
		public static JsonOperation AddStageHistoryPlay (
			int stageId,
			int stageVer,
			int playTime,
			StageResultType resultType,
			int? int01,
			int? int02,
			int? int03,
			int? int04,
			int? int05,
			Action<JsonOperation> success,
			Action<JsonOperation> failure,
			Action<JsonOperation> @finally
		)
		{
			string url = "https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/history/addStageHistoryPlay";
			// resultType is the only value turned into a string here, as its enum number, so
			// Failure posts "2"; stageId, stageVer and playTime go through as ints.
			JsonOperation ret = JsonManager.Create (url, success, failure, @finally,
				Post.StageId, stageId,
				Post.StageVer, stageVer,
				Post.PlayTime, playTime,
				Post.ResultType, ((int)resultType).ToString (),
				Post.Int01, int01,
				Post.Int02, int02,
				Post.Int03, int03,
				Post.Int04, int04,
				Post.Int05, int05
			);
			ret.Start ();
			return ret;
		}

		public static JsonOperation UpdateStageHistoryContinue (int stageId, int stageVer, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			string url = "https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/history/updateStageHistoryContinue";
			// Unlike AddStageHistoryPlay, stageId and stageVer are converted to strings before
			// being passed.
			JsonOperation ret = JsonManager.Create (url, success, failure, @finally, Post.StageId, stageId.ToString (), Post.StageVer, stageVer.ToString ());
			ret.Start ();
			return ret;
		}

		/// <summary>
		/// All callbacks are optional, so a bare call posts Utility.GenerateId with no callbacks.
		/// </summary>
		public static JsonOperation UpdateUserDailyHistory (Action<JsonOperation> success = null, Action<JsonOperation> failure = null, Action<JsonOperation> @finally = null)
		{
			return UpdateUserDailyHistory (Utility.GenerateId, success, failure, @finally);
		}

		public static JsonOperation UpdateUserDailyHistory (string generateId, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			JsonOperation ret = null;
			// Empty-id rule as in UserLogin: no request, failure then finally with null, null
			// returned.
			if (string.IsNullOrEmpty (generateId)) {
				if (failure != null) {
					failure (null);
				}
				if (@finally != null) {
					@finally (null);
				}
			} else {
				string url = "https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/history/updateUserDailyHistory";
				ret = JsonManager.Create (url, success, failure, @finally, Post.GenerateId, generateId);
				ret.Start ();
			}
			return ret;
		}

		/// <summary>
		/// UpdateInt01 to UpdateInt03 make the callbacks optional; from UpdateInt04 on, the short
		/// overloads require all three, even if null.
		/// </summary>
		public static JsonOperation UpdateInt01 (int value, Action<JsonOperation> success = null, Action<JsonOperation> failure = null, Action<JsonOperation> @finally = null)
		{
			return UpdateInt01 (Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt01 (string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			// Delegates by index; UpdateInt maps 1 to the updateInt01 endpoint and the Post.Int01
			// key.
			return UpdateInt (1, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt02 (int value, Action<JsonOperation> success = null, Action<JsonOperation> failure = null, Action<JsonOperation> @finally = null)
		{
			return UpdateInt02 (Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt02 (string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UpdateInt (2, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt03 (int value, Action<JsonOperation> success = null, Action<JsonOperation> failure = null, Action<JsonOperation> @finally = null)
		{
			return UpdateInt03 (Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt03 (string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UpdateInt (3, generateId, value, success, failure, @finally);
		}

		/// <summary>
		/// From here the short overloads have no default callbacks.
		/// </summary>
		public static JsonOperation UpdateInt04 (int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UpdateInt04 (Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt04 (string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UpdateInt (4, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt05 (int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UpdateInt05 (Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt05 (string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UpdateInt (5, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt06 (int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UpdateInt06 (Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt06 (string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UpdateInt (6, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt07 (int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UpdateInt07 (Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt07 (string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UpdateInt (7, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt08 (int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UpdateInt08 (Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt08 (string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UpdateInt (8, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt09 (int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UpdateInt09 (Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt09 (string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UpdateInt (9, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt10 (int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UpdateInt10 (Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt10 (string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return UpdateInt (10, generateId, value, success, failure, @finally);
		}

		/// <summary>
		/// Maps index 1 to 10 to its endpoint and field key. Any other index, such as 0 or 11,
		/// returns null without calling failure or finally, unlike the empty-generateId case.
		/// </summary>
		public static JsonOperation UpdateInt (int index, string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			switch (index) {
			case 1: return UpdateInt ("https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/user/updateInt01", Post.Int01, generateId, value, success, failure, @finally);
			case 2: return UpdateInt ("https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/user/updateInt02", Post.Int02, generateId, value, success, failure, @finally);
			case 3: return UpdateInt ("https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/user/updateInt03", Post.Int03, generateId, value, success, failure, @finally);
			case 4: return UpdateInt ("https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/user/updateInt04", Post.Int04, generateId, value, success, failure, @finally);
			case 5: return UpdateInt ("https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/user/updateInt05", Post.Int05, generateId, value, success, failure, @finally);
			case 6: return UpdateInt ("https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/user/updateInt06", Post.Int06, generateId, value, success, failure, @finally);
			case 7: return UpdateInt ("https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/user/updateInt07", Post.Int07, generateId, value, success, failure, @finally);
			case 8: return UpdateInt ("https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/user/updateInt08", Post.Int08, generateId, value, success, failure, @finally);
			case 9: return UpdateInt ("https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/user/updateInt09", Post.Int09, generateId, value, success, failure, @finally);
			case 10: return UpdateInt ("https://app5.puzzle-server.example:8080/PuzzliensWeb/rest/user/updateInt10", Post.Int10, generateId, value, success, failure, @finally);
			}
			return null;
		}

		/// <summary>
		/// Posts generateId plus one field whose key the caller chooses: index 3 with value 42
		/// pairs Post.Int03 with "42".
		/// </summary>
		public static JsonOperation UpdateInt (string url, string post, string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			JsonOperation ret = null;
			// Empty-id rule as in the other core methods: callbacks run with null, no request,
			// null returned.
			if (string.IsNullOrEmpty (generateId)) {
				if (failure != null) {
					failure (null);
				}
				if (@finally != null) {
					@finally (null);
				}
			} else {
				ret = JsonManager.Create (url, success, failure, @finally, Post.GenerateId, generateId, post, value.ToString ());
				ret.Start ();
			}
			return ret;
		}
	}
}
