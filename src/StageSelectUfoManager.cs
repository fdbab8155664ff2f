/*
 * Shows the deck's character icons on three sprites: deck slot 0 on the left, slot 1 in the center
 * and slot 2 on the right.
 */
using UnityEngine;

/// <summary>
/// ステージセレクトの右、左、センターの UFO を管理するスクリプト
/// </summary>
public class StageSelectUfoManager : MonoBehaviour
{
    [SerializeField]
    private UI2DSprite center = null;
    [SerializeField]
    private UI2DSprite left = null;
    [SerializeField]
    private UI2DSprite right = null;

    protected CharacterDto[] Deck { get; private set; }

    public void Initialize(CharacterDto[] deck)
    {
        this.Deck = deck;
        // A null or empty deck is stored but leaves the sprites untouched.
        if (Deck == null || Deck.Length <= 0)
        {
            return;
        }

        var sprites = new UI2DSprite[] { left, center, right };

        for( int i = 0 , imax = Deck.Length; i < imax ; i ++ ) {
            if( sprites[i] == null ) {
                continue;
            }

            // Each slot loads its icon from Resources by character id, so id 12 gives
            // Character/chara_icon_12. An empty or id-less slot gets the empty icon, and an
            // unassigned sprite is skipped.
            if( Deck[i] == null || Deck[i].master == null || Deck[i].master.Id.HasValue == false ) {
                var path = "Character/chara_icon_empty";
                sprites[i].sprite2D = Resources.Load<Sprite>( path );
            } else {
                var path = "Character/chara_icon_" + Deck[i].master.Id;
                sprites[i].sprite2D = Resources.Load<Sprite>( path );
            }
        }
    }
}
