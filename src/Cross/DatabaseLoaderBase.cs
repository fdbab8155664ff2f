///-------------------------------------------------
/// @file 	DatabaseLoaderBase.cs
///
/// DatabaseLoaderのクラス。全ての基底。
/// DatabaseLoaderは各テーブルへのアクセスを容易にします。
///
///-------------------------------------------------


namespace Cross {

	public abstract class DatabaseLoaderBase<T> {

		/// <summary>
		/// Implemented per record type to assign the text value of one named column to the record.
		/// </summary>
		public abstract void Register(T record, string column, string value);

	}
}
