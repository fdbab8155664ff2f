using UnityEngine;
using System;

/// <summary>
/// Main manager base.
/// </summary>
public abstract class MainManagerBase : Cross.SingletonDontDestroy<MainManagerBase>
{
	#region Abstract Version

	/// <summary>
	/// Initialize events.
	/// </summary>
	protected abstract void Initialize();

	#endregion

	/// <summary>
	/// Whether initialized.
	/// </summary>
	bool init = true;
	

	#region Virtual Version
	


	/// <summary>
	/// Update this instance.
	/// </summary>
	protected virtual void Update()
	{
		if (init)
		{
			init = false;
			Initialize();
		}
	}
	#endregion
}
