/*
 * Holds the serializable shape of the Facebook invite reward list. Each entry carries a row id, a
 * type and a Facebook id, and the entries are held in one List.
 */
using System;
using System.Collections.Generic;

namespace Cross
{
	public class FacebookReceiver : CommonJsonObject
	{
		#region FacebookInviteRewardList
		[Serializable]
		public class FacebookInviteRewardList
		{
			public class Data
			{
				public int rowId;
				public int type;
				public string facebookId;
			}
			public List<Data> list;
		}
		#endregion
	}
}
