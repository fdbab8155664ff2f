/*
 * Opens or closes a group of option buttons on click, using a one-second cooldown and ignoring
 * clicks while the map marker moves. Opening assigns each switch the open controller, activates it
 * and raises panel depths to 6. Closing assigns the close controller and lowers the depths to 1.
 * Each frame, SetDisable deactivates switches whose close animation has finished. openList and
 * closeList are read by the same index as switchList.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptionSwitch : MonoBehaviour
{
	[SerializeField]
	private List<Animator> switchList;
	[SerializeField]
	private List<Animator> openList;
	[SerializeField]
	private List<Animator> closeList;
	[SerializeField]
	private GameObject bgFilter;

	private AnimatorStateInfo animInfo;
	/// <summary>
	/// Starts at 0, so the first click only counts after one Update has pushed the timer below
	/// zero.
	/// </summary>
	private float timer = 0;
	private float coolTime = 1.0f;

	private void OnClick()
	{
		if (NewStageButtonController.MachineMoveFlg) return;

		if (this.timer < 0.0f)
		{
			// The first switch's active state decides the direction, so switchList must not be
			// empty.
			if (!switchList[0].gameObject.activeSelf) this.Open();
			else this.Close();
		}
		else return;

		this.timer = this.coolTime;
	}

	private void Update()
	{
		this.SetDisable();
		this.timer -= Time.deltaTime;
	}

	private void Open()
	{
		for (int i = 0, count = switchList.Count; i < count; i++)
		{
			if (switchList[i] == null) continue;

			switchList[i].runtimeAnimatorController = openList[i].runtimeAnimatorController;
			switchList[i].gameObject.SetActive(true);
			switchList[i].GetComponent<UIPanel>().depth = 6;
		}

		this.gameObject.GetComponent<UIPanel>().depth = 6;
		this.bgFilter.SetActive(true);
	}

	private void Close()
	{
		for (int i = 0, count = switchList.Count; i < count; i++)
		{
			if (switchList[i] == null) continue;

			switchList[i].runtimeAnimatorController = closeList[i].runtimeAnimatorController;
			switchList[i].GetComponent<UIPanel>().depth = 1;
		}

		this.gameObject.GetComponent<UIPanel>().depth = 1;
		this.bgFilter.SetActive(false);
	}

	private void SetDisable()
	{
		for (int i = 0, count = switchList.Count; i < count; i++)
		{
			if (switchList[i] == null) continue;

			if (switchList[i] != null && switchList[i].runtimeAnimatorController != null)
			{
				// Stops at the first switch whose controller is not the close one, so while the
				// menu is open nothing gets hidden.
				if (switchList[i].runtimeAnimatorController != this.closeList[i].runtimeAnimatorController)
				{
					return;
				}

				animInfo = switchList[i].GetCurrentAnimatorStateInfo(0);
				if (animInfo.normalizedTime >= 1.0f)
				{
					switchList[i].gameObject.SetActive(false);
				}
			}
		}
	}
}
