/*
 * Fits a camera's viewport rectangle to a fixed width:height ratio, 9:16 unless the inspector or
 * caller gives another, centring it and leaving bars on the spare sides. The component reapplies
 * the fit whenever it is enabled or its serialized values change, in the editor as well. The
 * static Adjust overloads let other code fit any camera. The Camera and GameObject overloads all
 * end in Adjust(Camera, float, float), which does the arithmetic and writes Camera.rect.
 */
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// アスペクト比を調整
    /// 基準は9:16
    /// </summary>
    [ExecuteInEditMode]
    public class AdjustAspect : MonoBehaviour
    {
        public const float Width = 9f;
        public const float Height = 16f;

        /// <summary>
        /// Camera to fit; when left empty, Reset falls back to the camera on this same GameObject.
        /// </summary>
        public Camera target;

        /// <summary>
        /// Only the ratio of width to height matters, so 9 and 16 behave the same as 450 and 800.
        /// </summary>
        public float width = Width;
        public float height = Height;

        Vector2 oldScreenSize;

        void OnEnable() { Reset(); }
        /// <summary>
        /// Runs after inspector edits, so changing width or height refits the camera at once.
        /// </summary>
        void OnValidate() { Reset(); }
        void Update() { }

        public void Reset()
        {
            if (target == null)
            {
                target = gameObject.camera;
            }
            Adjust(target, width, height);
        }

        /// <summary>
        /// ゲームのアスペクト比を変更
        /// </summary>
        /// <param name="camera">カメラ</param>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        public static void Adjust(Camera camera, float width, float height)
        {
            if (camera == null)
            {
                Debug.Log("cameraが設定されていません。");
                return;
            }
            // z holds the short side divided by the long side, so it measures how close to square
            // the target is regardless of orientation; 9:16 gives 0.5625.
            Vector3 fixAspect = Vector3.zero;
            if (width > height)
            {
                fixAspect.Set(width, height, height / width);
            }
            else
            {
                fixAspect.Set(width, height, width / height);
            }
            // The screen gets the same measure, e.g. 1080x2400 gives z = 0.45 and 1920x1080 gives
            // 0.5625.
            Vector3 screen = Vector3.zero;
            if (Screen.width > Screen.height)
            {
                screen.Set(Screen.width, Screen.height, (float)Screen.height / (float)Screen.width);
            }
            else
            {
                screen.Set(Screen.width, Screen.height, (float)Screen.width / (float)Screen.height);
            }
            Vector2 result = Vector2.zero;
            // A larger target z means the target is squarer than the screen, so the screen's long
            // axis is trimmed; 9:16 on 1080x2400 takes the portrait branch with height
            // 1080/9*16/2400 = 0.8.
            if (fixAspect.z > screen.z)
            {
                if (screen.x > screen.y)
                {
                    result.Set(screen.y / fixAspect.y * fixAspect.x / screen.x, 1);
                }
                else
                {
                    result.Set(1, screen.x / fixAspect.x * fixAspect.y / screen.y);
                }
            }
            else if (fixAspect.x > fixAspect.y)
            {
                // A landscape target keeps full width and scales the height to match.
                result.Set(1, screen.x / fixAspect.x * fixAspect.y / screen.y);
            }
            else if (fixAspect.x < fixAspect.y)
            {
                // A portrait target keeps full height; 9:16 on 1920x1080 gets width 1080/16*9/1920
                // ≈ 0.316.
                result.Set(screen.y / fixAspect.y * fixAspect.x / screen.x, 1);
            }
            // Half the leftover is used as the offset, so width 0.316 starts at x ≈ 0.342, leaving
            // equal bars on both sides in normalized viewport coordinates.
            camera.rect = new Rect((1f - result.x) * .5f, (1f - result.y) * .5f, result.x, result.y);
        }

        /// <summary>
        /// ゲームのアスペクト比を変更
        /// 基準9：16
        /// </summary>
        /// <param name="camera">カメラ</param>
        public static void Adjust(Camera camera)
        {
            if (camera == null)
            {
                Debug.Log("cameraが設定されていません。");
                return;
            }
            Adjust(camera, Width, Height);
        }

        /// <summary>
        /// ゲームのアスペクト比を変更
        /// 基準9：16
        /// </summary>
        /// <param name="camera">Cameraがついたゲームオブジェクト</param>
        public static void Adjust(GameObject camera)
        {
            if (camera == null)
            {
                Debug.Log("cameraが設定されていません。");
                return;
            }
            var cameraComponent = camera.GetComponent<Camera>();
            if (cameraComponent == null)
            {
                Debug.Log("gameObjectにCameraのComponentが付いていません。");
                return;
            }
            // Passes the GameObject, not the found Camera, so the call lands in the GameObject
            // overload below, which looks the Camera up again before fitting.
            Adjust(camera, Width, Height);
        }

        /// <summary>
        /// ゲームのアスペクト比を変更
        /// </summary>
        /// <param name="camera">Cameraがついたゲームオブジェクト</param>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        public static void Adjust(GameObject camera, float width, float height)
        {
            if (camera == null)
            {
                Debug.Log("cameraが設定されていません。");
                return;
            }
            var cameraComponent = camera.GetComponent<Camera>();
            if (cameraComponent == null)
            {
                Debug.Log("gameObjectにCameraのComponentが付いていません。");
                return;
            }
            Adjust(cameraComponent, width, height);
        }
    }
}
