namespace Cross
{
	/// <summary>
	/// 広告のテーブル.
	/// </summary>
	public class AdTable
	{
		/// <summary>
		/// The list.
		/// </summary>
		public Status[] list;
		/// <summary>
		/// The status.
		/// </summary>
		public bool status;
		/// <summary>
		/// The eof.
		/// </summary>
		public bool eof;

		public AdTable(){}
		public AdTable( params Status[] status ){ list = status; }

		/// <summary>
		/// ステータス.
		/// </summary>
		public class Status
		{
			/// <summary>
			/// ID.
			/// </summary>
			public int id;
			/// <summary>
			/// アクティブ状態.
			/// </summary>
			public int active;
			/// <summary>
			/// スイッチ.
			/// </summary>
			public int state01;
			/// <summary>
			/// スイッチ.
			/// </summary>
			public int state02;
			/// <summary>
			/// スイッチ.
			/// </summary>
			public int state03;
			/// <summary>
			/// スイッチ.
			/// </summary>
			public int state04;
			/// <summary>
			/// スイッチ.
			/// </summary>
			public int state05;
			/// <summary>
			/// スイッチ.
			/// </summary>
			public int state06;
			/// <summary>
			/// スイッチ.
			/// </summary>
			public int state07;
			/// <summary>
			/// スイッチ.
			/// </summary>
			public int state08;
			/// <summary>
			/// スイッチ.
			/// </summary>
			public int state09;
			/// <summary>
			/// スイッチ.
			/// </summary>
			public int state10;
			/// <summary>
			/// The string01.
			/// </summary>
			public string string01;
			/// <summary>
			/// The string02.
			/// </summary>
			public string string02;
			/// <summary>
			/// The string03.
			/// </summary>
			public string string03;
			/// <summary>
			/// The string04.
			/// </summary>
			public string string04;
			/// <summary>
			/// The string05.
			/// </summary>
			public string string05;

			public Status(){}
			public Status( int id, int active, int state01, int state02, int state03, int state04, int state05, string string01, string string02, string string03, string string04, string string05 )
			{
				this.id = id;
				this.active = active;
				this.state01 = state01;
				this.state02 = state02;
				this.state03 = state03;
				this.state04 = state04;
				this.state05 = state05;
				this.string01 = string01;
				this.string02 = string02;
				this.string03 = string03;
				this.string04 = string04;
				this.string05 = string05;
			}
		}
    }
}
