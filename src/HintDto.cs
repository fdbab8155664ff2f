/*
 * Holds one hint's master columns. Transfer fills them one column at a time, parsing id as an
 * integer and keeping description as text.
 */
using UnityEngine;
using Cross;

public class HintDto : DataTransferObject<HintDto> {
    
    // // // // // // // // // // // // // // // // // //
    // マスター情報

    /// <summary>マスター情報</summary>
    public Master master = new Master();

    public HintDto() : base() {}

    public override void Transfer(HintDto dto, string column, string value) {
        // Columns other than id and description are ignored, and a non-numeric id makes int.Parse
        // throw.
        switch (column) {
            case "id" : { dto.master.Id = int.Parse(value); } return;
            case "description" : { dto.master.Description = value; } return;
        }
    }

    /// <summary>マスター情報</summary>
    public class Master {
        public Master() {}

        public int? Id { get; set; }
        public string Description { get; set; }
    }
}
