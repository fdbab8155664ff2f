/*
 * Caches the gameObject, transform, collider and renderer lookups of a MonoBehaviour in private
 * fields, returning null once the component itself has been destroyed.
 */
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// MonoBehaviourを拡張
    /// </summary>
    public class MonoBehaviourCustom : MonoBehaviour
    {
        private GameObject _gameObject;
        private Transform _transform;
        private Collider _collider;
        private Renderer _renderer;


        /// <summary>
        /// Declared with new, these hide the base properties only when the object is used through
        /// this type or a subclass; a plain MonoBehaviour reference still reaches the base ones.
        /// </summary>
        new public GameObject gameObject
        {
            get
            {
                if (!this)
                    return null;
                if (_gameObject == null)
                    _gameObject = base.gameObject;
                return _gameObject;
            }
        }

        new public Transform transform
        {
            get
            {
                if (!this)
                    return null;
                if (_transform == null)
                    _transform = base.transform;
                return _transform;
            }
        }

        new public Collider collider
        {
            get
            {
                if (!this)
                    return null;
                // A missing Collider stays null in the cache, so the lookup repeats on every
                // access until one exists.
                if (_collider == null)
                    _collider = base.collider;
                return _collider;
            }
        }

        new public Renderer renderer
        {
            get
            {
                if (!this)
                    return null;
                if (_renderer == null)
                    _renderer = base.renderer;
                return _renderer;
            }
        }
    }
}
