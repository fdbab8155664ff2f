/*
 * Shows up to three stars by turning each star's front sprite on or off; the back sprite is never
 * changed.
 */
using UnityEngine;

using Cross;

public class StageIconStar : MonoBehaviourCustom
{
    [System.Serializable]
    public class Star
    {
        [SerializeField]
        protected UISprite      front       = null;

        [SerializeField]
        protected UISprite      back        = null;

        public void Active( bool active )
        {
            if( front == null )
            {
                return;
            }

            front.gameObject.SetActive( active );
        }
    }

    [SerializeField]
    protected Star          center          = null;

    [SerializeField]
    protected Star          left            = null;

    [SerializeField]
    protected Star          right           = null;

    public int Count
    {
        get;
        private set;
    }

    public void Initialize( int count )
    {
        Count       = count;

        // Stars fill in the order left, center, right. Count 2 shows left and center, count 0
        // shows none, and any count above 3 shows all three.
        Star[]          setStar     = new Star[]{ left, center, right };

        for( int i = 0, max = setStar.Length; i < max; i++ )
        {
            if( setStar[ i ] == null )
            {
                continue;
            }

            setStar[ i ].Active( count > i );
        }
    }
}
