/*
 * Shows one world at a time and turns its planet. ChangeWorld instantiates the prefab indexed by
 * the WorldName value, so the list must follow WorldName order. It also flags the old world to
 * leave. RotatePlanet stores a start rotation and a target, which Update slerps. Update calls each
 * stored finish callback once: the change callback after the new world clears firstFlg, and the
 * rotate callback when the slerp completes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ステージ選択のワールドを管理する
/// </summary>
public class WorldManager : MonoBehaviour
{
    /// <summary>ワールドのプレハブ(WorldName順)</summary>
    [SerializeField]
    private List<World> worldPrefabList;

    [SerializeField]
    private UICamera myCamera;

    [SerializeField]
    private StageSelectManager stageSelectManager;

    /// <summary>惑星を回す速さ(2で0.5秒かけて回る)</summary>
    [SerializeField]
    private float rotateSpeed = 2f;

    private Action changeFinish;
    private Action rotateFinish;
    private Quaternion rotateStart;
    private float rotateTime;

    /// <summary>表示中のワールド</summary>
    public World CurrentWorld { get; private set; }

    /// <summary>
    /// ワールドを切り替える
    /// </summary>
    public void ChangeWorld(List<StageDto> worldStageData, WorldName worldName, Action finish)
    {
        var x = 0f;
        if (this.CurrentWorld != null)
        {
            // 今のワールドは反対側へ抜けて消える
            this.CurrentWorld.vec = worldName > this.CurrentWorld.WorldName ? 1 : -1;
            this.CurrentWorld.nextFlg = true;
            x = worldName > this.CurrentWorld.WorldName ? 1000f : -1000f;
        }

        this.CurrentWorld = (World)Instantiate(this.worldPrefabList[(int)worldName]);
        this.CurrentWorld.transform.parent = this.transform;
        this.CurrentWorld.transform.localScale = Vector3.one;
        this.CurrentWorld.transform.localPosition = new Vector3(x, 30f, 350f);
        this.CurrentWorld.gameObject.SetActive(true);
        this.CurrentWorld.Initialize(worldStageData, this.myCamera, this.stageSelectManager.CursorChange);
        this.CurrentWorld.firstFlg = true;
        this.changeFinish = finish;
    }

    /// <summary>
    /// 惑星を回してステージをカメラに向ける
    /// </summary>
    public void RotatePlanet(int stageId, Action finish)
    {
        if (this.CurrentWorld == null)
        {
            return;
        }

        // Stage ids are matched against each button's Index, and the position found is what
        // LookAtValue receives.
        int index = this.CurrentWorld.StageButtonList.FindIndex(button => button.Index == stageId);
        if (index < 0)
        {
            // このワールドにないステージは回さない
            finish();
            return;
        }

        // A call made during a rotation restarts from the current angle and replaces the pending
        // finish callback, so the earlier callback is never called.
        this.rotateStart = this.CurrentWorld.target.localRotation;
        this.rotateTime = 0f;
        this.rotateFinish = finish;
        this.CurrentWorld.lerpTarget1 = this.CurrentWorld.LookAtValue(index, this.myCamera.transform);
        this.CurrentWorld.lerpFlg = true;
    }

    private void Update()
    {
        if (this.CurrentWorld == null)
        {
            return;
        }

        if (this.changeFinish != null && !this.CurrentWorld.firstFlg)
        {
            // The field is cleared before the call so that a callback which starts another change
            // keeps its new callback.
            var finish = this.changeFinish;
            this.changeFinish = null;
            finish();
        }

        if (this.CurrentWorld.lerpFlg)
        {
            // With rotateSpeed 2, the fraction reaches 1 after 0.5 s; at 60 fps each frame adds
            // about 0.033.
            this.rotateTime += Time.deltaTime * this.rotateSpeed;
            this.CurrentWorld.target.localRotation = Quaternion.Slerp(this.rotateStart, this.CurrentWorld.lerpTarget1, this.rotateTime);
            if (this.rotateTime >= 1f)
            {
                this.CurrentWorld.lerpFlg = false;
                var finish = this.rotateFinish;
                this.rotateFinish = null;
                finish();
            }
        }
    }
}
