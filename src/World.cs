/*
 * Planet of a stage-select world that the player spins by dragging, with inertia after release.
 * Update runs the base update, then the slide-in (FirstLerp) or slide-out (NextLerp) when their
 * flags are set, then the drag rotation. Other methods compute the rotation that turns a stage
 * button toward a target, play the advent effect on the highest matching stage button, and show or
 * hide buttons by stage id.
 */
using UnityEngine;
using System;
using Cross;
using System.Collections.Generic;

public class World : WorldBase
{
    public Transform target;

    private float prevX;
    private float prevY;

    public bool down = false;
    public float inertia;
    private bool rotateFlg = false;

    private Vector2 delta = new Vector2(0, 0);

    /// <summary>
    /// Upper bound on the release speed used for inertia, as applied in SelfRotate.
    /// </summary>
    private float limit = 10f;

    public bool lerpFlg;
    private Vector3 firstPosition;
    public Quaternion lerpTarget1;

    private float time = 0.0f;
    /// <summary>
    /// FirstLerp ends at defaultPosition; NextLerp moves from it to leftLimit when vec is 1 and to
    /// rightLimit otherwise.
    /// </summary>
    private Vector3 defaultPosition = new Vector3(0, 30f, 350f);
    private Vector3 leftLimit       = new Vector3(-1000f, 30f, 350f);
    private Vector3 rightLimit      = new Vector3(1000f, 30f, 350f);

    /// <summary>
    /// time grows by deltaTime times this value, so each slide takes half a second.
    /// </summary>
    private float moveSpeed = 2f;

    public bool firstFlg  = false;
    public bool nextFlg   = false;
    public int vec;

    /// <summary>
    /// ワールドの初期化
    /// </summary>
    /// <param name="worldStageData">ワールドに保存されているのステージ情報</param>
    /// <param name="myCamera">見せているカメラ</param>
    /// <param name="onClick">ボタンが押された際の処理</param>
    public override void Initialize(List<StageDto> worldStageData, UICamera myCamera, Action<int> onClick)
    {
        base.Initialize(worldStageData, myCamera, onClick);
        // Rotation is applied to target, which falls back to this world's own transform.
        if (this.target == null)
        {
            this.target = this.transform;
        }
    }

    protected override void Update()
    {
        base.Update();
        if (this.firstFlg)
        {
            this.FirstLerp();
        }
        if (this.nextFlg)
        {
            this.NextLerp();
        }
        this.SelfRotate();
    }

    private void SelfRotate()
    {
        if (this.target == null)
        {
            return;
        }

        // A drag starts only when the press lands on a collider tagged Planet. Its delta is
        // cleared so the release check sees only this drag's movement.
        if (Input.GetMouseButtonDown(0) && this.Raycast() )
        {
            this.rotateFlg = true;
            this.delta.x = 0;
            this.delta.y = 0;
            this.prevX = Input.mousePosition.x;
            this.prevY = Input.mousePosition.y;
            down = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (this.rotateFlg)
            {
                rotateFlg = false;
                down = false;
                // A flick counts only if the last frame's movement exceeded 8 pixels. Its speed is
                // capped by clamping the squared length to limit and rescaling the direction, so a
                // (3, 9) move (squared length 90) becomes length 10. Otherwise inertia keeps its
                // previous value.
                if (this.delta.magnitude > 8)
                {
                    var magnitude = Mathf.Clamp(this.delta.sqrMagnitude, 0, this.limit);
                    this.delta.Normalize();
                    this.delta *= magnitude;
                    inertia = 1;
                }
            }
        }

        if (down && this.rotateFlg)
        {
            // Rotation follows the pointer's movement since the previous frame, scaled by 0.3:
            // horizontal movement turns the world around y, vertical movement around x.
            this.delta.x = this.prevX - Input.mousePosition.x;
            this.delta.y = this.prevY - Input.mousePosition.y;
            this.prevX = Input.mousePosition.x;
            this.prevY = Input.mousePosition.y;
            var vector = new Vector3(-this.delta.y * 0.3f, this.delta.x * 0.3f, 0);
            this.target.Rotate(vector, Space.World);
        }
        else if (inertia >= 0)
        {
            // After release the spin decays by 3% per frame and stops below 0.005, about 174
            // frames after a flick that starts at 1.
            inertia *= 0.97f;
            if (inertia > 0.005f)
            {
                var vector = new Vector3(-this.delta.y * inertia, this.delta.x * inertia, 0);
                this.target.Rotate(vector, Space.World);
            }
            else
            {
                inertia = 0f;
            }
        }
    }


    private bool Raycast()
    {
        var ray = this.MyCamera.camera.ScreenPointToRay(Input.mousePosition);
        var  hit = new RaycastHit();

        if (Physics.Raycast(ray, out hit))
        {
            // Only the nearest hit is checked, so another collider in front of the planet prevents
            // the drag.
            if(hit.collider.gameObject.tag == "Planet") {
                return true;
            }
        }

        return false;
    }

    /// <summary>惑星の回転値</summary>
    /// <param name="buttonIndex">ボタンのインデックス</param>
    /// <param name="target">カメラ：UICamera</param>
    public Quaternion LookAtValue(int buttonIndex, Transform target)
    {
        // A missing target or button list, or an index out of range, returns a default Quaternion.
        if (target == null || this.StageButtonList == null || this.StageButtonList.Count <= buttonIndex || buttonIndex < 0 )
        {
            return new Quaternion();
        }

        var defaultRotation = this.transform.localRotation;
        var returnValue = new Quaternion();

        var button = this.StageButtonList[buttonIndex];

        // A temporary pivot takes the button's orientation, moves to the world's center and is
        // reparented beside the world. The world is then hung under it while the pivot looks at
        // target, so the button's forward axis points at target. The resulting local rotation is
        // read, the original one is put back and the pivot is destroyed.
        var buttonPoint = new GameObject();
        buttonPoint.transform.parent = button.transform;
        buttonPoint.transform.localPosition = Vector3.zero;
        buttonPoint.transform.localEulerAngles = Vector3.zero;

        buttonPoint.transform.parent = this.transform;
        buttonPoint.transform.localPosition = Vector3.zero;
        buttonPoint.transform.parent = this.transform.parent;

        this.transform.parent = buttonPoint.transform;
        buttonPoint.transform.LookAt(target, Vector3.up);
        this.transform.parent = buttonPoint.transform.parent;

        returnValue = this.transform.localRotation;
        this.transform.localRotation = defaultRotation;

        GameObjectCustom.Destroy(buttonPoint);

        return returnValue;
    }

    private void FirstLerp(){

        // The start position is captured on the first frame of a slide, while time is still 0.
        if( time <= 0 ) {
            firstPosition = transform.localPosition;
        }
        time += Time.deltaTime * moveSpeed;
        if( time > 1f ) {
            time = 1f;
        }
        transform.localPosition = Vector3.Lerp( firstPosition, defaultPosition, time );

        // Resetting time lets the next slide start from 0, since both moves share this field.
        if( time >= 1f ) {
            firstFlg = false;
            time = 0.0f;
        }
    }

    private void NextLerp() {
        time += Time.deltaTime * moveSpeed;
        if( time > 1f ) {
            time = 1f;
        }

        // The slide-out always starts from defaultPosition rather than the current position, and
        // the world destroys itself when it arrives.
        if( vec == 1 ) {
            transform.localPosition = Vector3.Lerp( defaultPosition, leftLimit, time );
        } else {
            transform.localPosition = Vector3.Lerp( defaultPosition, rightLimit, time );
        }

        if( time >= 1f ) {
            nextFlg = false;
            time = 0.0f;
            Destroy( gameObject );
        }
    }

    /// <summary>
    /// 指定したボタンに爆発などを起こさせたりします
    /// </summary>
    /// <param name="finish">メソッドを抜けた後に実行したい処理</param>
    /// <param name="table">任意の start 情報</param>
    public void AdventStageButton(Action finish, params StageDto[] table)
    {
        if (table == null || table.Length <= 0 || this.StageButtonList == null || this.StageButtonList.Count <= 0)
        {
            return;
        }

        int hitIndex = -1;
        int index = 0;

        for (int i = 0, imax = table.Length; i < imax; i++)
        {
            if (table[i] == null || !table[i].table.StageId.HasValue)
            {
                continue;
            }

            for (int k = 0, kmax = this.StageButtonList.Count; k < kmax; k++)
            {
                if (this.StageButtonList[k] == null)
                {
                    continue;
                }

                // Keeps the button whose stage id is highest among the given stages, because a
                // match must exceed index, which starts at 0. For example, ids 3, 7 and 5 pick the
                // button for 7, and ids of 0 or less never match.
                if (this.StageButtonList[k].Index == table[i].table.StageId.Value && index < this.StageButtonList[k].Index) {
                    index = this.StageButtonList[k].Index;
                    hitIndex = k;
                    break;
                }
            }
        }

        // Only that one button runs Advent with finish; when nothing matched, finish is never
        // called.
        if (hitIndex >= 0 && hitIndex < this.StageButtonList.Count && this.StageButtonList[hitIndex] != null)
        {
            this.StageButtonList[hitIndex].Advent(finish);
        }
    }

    /// <summary>
    /// 指定のブロックを Active する
    /// </summary>
    /// <param name="active">Active にするかどうか</param>
    /// <param name="stageId">対象ステージ番号</param>
    public void ActiveButton(bool active, params int[] stageId)
    {
        if (stageId == null || stageId.Length <= 0 || this.StageButtonList == null || this.StageButtonList.Count <= 0)
        {
            return;
        }

        for (int i = 0, imax = stageId.Length; i < imax; i++)
        {
            for (int k = 0, kmax = this.StageButtonList.Count; k < kmax; k++)
            {
                if (this.StageButtonList[k] == null)
                {
                    continue;
                }

                // Only the first button with each stage id is toggled, and ids without a button
                // are ignored.
                if (this.StageButtonList[k].Index == stageId[i])
                {
                    this.StageButtonList[k].gameObject.SetActive( active );
                    break;
                }
            }
        }
    }
}
