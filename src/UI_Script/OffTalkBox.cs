/*
 * Forwards the call to the assigned character, ignoring an unassigned one.
 */
using UnityEngine;
namespace UI_Script
{
	public class OffTalkBox : MonoBehaviour
	{
		[SerializeField] Page_Characters Character = null;

		public void Set_OffTalkBox()
		{
			if (Character != null)
			{
				Character.Set_OffTalkBox();
			}
		}
	}
}
