/*
 * Holds a title and help text for display in the editor; the "Unlock editing" context menu item
 * clears Locked.
 */
using UnityEngine;

public class CFX_InspectorHelp : MonoBehaviour
{
	public bool Locked = false;
	public string Title;
	public string HelpText;
	public int MsgType = 0;

	[ContextMenu ("Unlock editing")]
	void Unlock ()
	{
		Locked = false;
	}
}
