/*
 * Serializable JSON shape of the loadMain response, read by Service.LoadMain through
 * GetJson<Main>. Its data array holds generic rows. Each row has a nullable id, ten nullable ints,
 * ten strings and three non-nullable DateTime values.
 */
using System;

namespace Cross.WebService
{
	[Serializable]
	public class Main : UtilityJsonObject
	{
		public Data[] data;

		public class Data
		{
			public int? id;
			public int? int01;
			public int? int02;
			public int? int03;
			public int? int04;
			public int? int05;
			public int? int06;
			public int? int07;
			public int? int08;
			public int? int09;
			public int? int10;
			public string string01;
			public string string02;
			public string string03;
			public string string04;
			public string string05;
			public string string06;
			public string string07;
			public string string08;
			public string string09;
			public string string10;
			public DateTime datetime01;
			public DateTime datetime02;
			public DateTime datetime03;
		}
	}
}
