/*
 * Counts a lifetime down each frame and then clears the cell manager's skill-effect flag. When
 * tutorial mode is on in stage 1 it moves the alien tutorial on, and finally it destroys itself.
 */
using UnityEngine;

public class SkillEffect : MonoBehaviour
{

    [SerializeField]
    private CellManager cellManager;

    [SerializeField]
    private float destroyTime = 5.0f;

    void Update()
    {

        destroyTime -= Time.deltaTime;
        if (destroyTime < 0.0f)
        {
            if (cellManager.TutorialFlg && GameManager.StageId == 1)
            {
                cellManager.AlienTutorialNext();
            }
            cellManager.skillEffectFlg = false;
            Destroy(this.gameObject);
        }
    }
}
