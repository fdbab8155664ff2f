/*
 * Shows a stage button's star rating with three stars (left, center, right), each switching
 * between an on object and an off object.
 */
using UnityEngine;

public class StageButtonStar : MonoBehaviour
{
    [SerializeField]
    protected Star center;

    [SerializeField]
    protected Star left;

    [SerializeField]
    protected Star right;

    public int Count
    {
        get;
        private set;
    }

    public void Initialize(int count)
    {
        Count = count;

        Star[] stars = new Star[] { left, center, right };
        for (int i = 0, max = stars.Length; i < max; i++)
        {
            if (stars[i] == null)
            {
                continue;
            }

            // Stars light in left, center, right order while the count exceeds their index. For
            // example, a count of 2 lights left and center, and a count of 0 or less lights none.
            stars[i].Active(count > i);
        }

        gameObject.SetActive(true);
    }

    [System.Serializable]
    public class Star
    {
        [SerializeField]
        protected GameObject on;

        [SerializeField]
        protected GameObject off;

        public void Active(bool active)
        {
            if (on != null) on.SetActive(active);
            if (off != null) off.SetActive(!active);
        }
    }
}
