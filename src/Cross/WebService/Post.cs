/*
 * Holds the form-field names that Service passes to JsonManager.Create, each key followed by its
 * value, for example Post.GenerateId and then the id string. Several names also appear as fields
 * of User and Main.Data, such as userName, generateId and int01. Every value is a plain lowercase
 * string, so renaming a constant's value changes the field the server receives.
 */
using UnityEngine;

namespace Cross.WebService
{
	public class Post
	{
		/// <summary>
		/// Int01 to Int30 all key InsertCommonHistory values, while Int01 to Int10 also name the
		/// single field sent by the UpdateInt requests.
		/// </summary>
		public const string
			Id = "id",
			GenerateId = "generateId",
			PublicId = "publicId",
			CountryCode = "countryCode",
			UserName = "userName",
			AppVer = "appVer",
			Model = "model",
			StageId = "stageId",
			StageVer = "stageVer",
			PlayTime = "playTime",
			ResultType = "resultType",
			Type = "type",
			String01 = "string01",
			String02 = "string02",
			String03 = "string03",
			Int01 = "int01",
			Int02 = "int02",
			Int03 = "int03",
			Int04 = "int04",
			Int05 = "int05",
			Int06 = "int06",
			Int07 = "int07",
			Int08 = "int08",
			Int09 = "int09",
			Int10 = "int10",
			Int11 = "int11",
			Int12 = "int12",
			Int13 = "int13",
			Int14 = "int14",
			Int15 = "int15",
			Int16 = "int16",
			Int17 = "int17",
			Int18 = "int18",
			Int19 = "int19",
			Int20 = "int20",
			Int21 = "int21",
			Int22 = "int22",
			Int23 = "int23",
			Int24 = "int24",
			Int25 = "int25",
			Int26 = "int26",
			Int27 = "int27",
			Int28 = "int28",
			Int29 = "int29",
			Int30 = "int30";
	}
}
