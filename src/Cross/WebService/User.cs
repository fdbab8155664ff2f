/*
 * Serializable JSON shape of a user, parsed by Service's register, login and updateUserName
 * wrappers and kept in the static Service.User.
 */
using System;

namespace Cross.WebService
{
	[Serializable]
	public class User : UtilityJsonObject
	{
		public int userId;
		public string generateId;
		public string publicId;
		public string countryCode;
		public string userName;
		public int int01;
		public int int02;
		public int int03;
		public int int04;
		public int int05;
		public int int06;
		public int int07;
		public int int08;
		public int int09;
		public int int10;
		public string resisteredId;
	}
}
