/*
 * Posts a LINE send-message request to the game server with device id and type as form fields,
 * starts it at once, and returns the operation.
 */
using UnityEngine;

using System;

namespace Cross
{
	/// <summary>
	/// LINE
	/// </summary>
	public static class LineService
	{
		/// <summary>
		/// ライン送信
		/// </summary>
		public static JsonOperation SendMessage(string deviceId, int type, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			// type is sent as its decimal string, so 3 becomes "3".
			var operation = JsonManager.Create("https://game-server.example:8080/PuzzliensWeb/rest/line/sendMessage",
				success,
				failure,
				@finally,
				"device_id", deviceId,
				"type", type.ToString());
			operation.Start();

			return operation;
		}
	}
}
