/*
 * Pins a target to a fixed position every LateUpdate, in world space or relative to a parent.
 */
using UnityEngine;

namespace Cross
{
    [ExecuteInEditMode]
    public class FixPosition : MonoBehaviour
    {
        [SerializeField]
        GameObject target;
        [SerializeField]
        Transform parent;

        [SerializeField]
        Vector3 fix = default(Vector3);
        [SerializeField]
        bool editor = true;

        /// <summary>
        /// Defaults are filled only in edit mode, so in play mode an unset target stays null and
        /// LateUpdate does nothing.
        /// </summary>
        void Start()
        {
            if (Application.isPlaying)
                return;
            if (target == null)
                target = gameObject;
            if (parent == null)
                parent = transform.parent;
        }

        void LateUpdate()
        {
            // With editor set, play mode is skipped, so the pin only acts while editing.
            if (editor && Application.isPlaying)
                return;

            if (target == null)
                return;
            if (parent == null)
            {
                if (fix != target.transform.position)
                {
                    target.transform.position = fix;
                }
            }
            else
            {
                // fix is local to parent here: a parent at (10, 0, 0) with no rotation or scale
                // and fix (1, 2, 0) gives (11, 2, 0).
                var pos = parent.TransformPoint(fix);
                if (pos != target.transform.position)
                {
                    target.transform.position = pos;
                }
            }
        }
    }
}
