/*
 * Fills the attached GUIText with a fixed credits message when it starts, even in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AuthorInfo : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		guiText.text = ("Made in 48 hours by\n" +
						"Alex Sample (@alex_sample)\n" +
						"Ludum Dare #28\n" +
						"13-15 Dic 2013");
	}
}
