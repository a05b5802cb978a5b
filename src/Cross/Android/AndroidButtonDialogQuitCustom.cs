/*
 * Extends the Android quit dialog so that its positive choice quits through MainManager.
 */
using UnityEngine;

namespace Cross.Android
{
	[ExecuteInEditMode]
	public class AndroidButtonDialogQuitCustom : AndroidButtonDialogQuit
	{
		private void Positive()
		{
			MainManager.instance.ApplicationQuit();
		}
	}
}
