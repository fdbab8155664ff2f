/*
 * Sets a target's local scale each LateUpdate so its scale follows an origin's scale times rate,
 * per axis, skipping play mode when editor is set.
 */
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// サイズを合わせる
    /// </summary>
    [ExecuteInEditMode]
    public class LinkScale : MonoBehaviour
    {
        [SerializeField]
        GameObject origin;
        [SerializeField]
        GameObject target;
        Transform parent;

        [SerializeField]
        Vector3 rate = Vector3.one;
        [SerializeField]
        bool editor = true;

        Vector3 size = Vector3.zero;
        void Start()
        {
            if (!Application.isPlaying && target == null)
                target = gameObject;
        }

        void LateUpdate()
        {
            if (editor && Application.isPlaying)
                return;

            if (origin == null || target == null)
                return;

            // size is the origin scale the target's current scale implies; an axis with zero rate
            // expects zero.
            if (rate.x == 0)
                size.x = 0;
            else
                size.x = target.transform.lossyScale.x / rate.x;

            if (rate.y == 0)
                size.y = 0;
            else
                size.y = target.transform.lossyScale.y / rate.y;

            if (rate.z == 0)
                size.z = 0;
            else
                size.z = target.transform.lossyScale.z / rate.z;

            if (origin.transform.lossyScale == size)
                return;

            // origin is moved under target's parent for a moment so its localScale is in the same
            // space as target's; origin local 1 with rate 2 gives target 2, and parent only holds
            // origin's real parent until it is restored.
            parent = origin.transform.parent;
            origin.transform.parent = target.transform.parent;
            size.x = origin.transform.localScale.x * rate.x;
            size.y = origin.transform.localScale.y * rate.y;
            size.z = origin.transform.localScale.z * rate.z;
            target.transform.localScale = size;
            origin.transform.parent = parent;
        }
    }
}
