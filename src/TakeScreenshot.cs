/*
 * Component with only an inspector integer, superSize, defaulting to 2, and no behaviour.
 */
using UnityEngine;

public class TakeScreenshot : MonoBehaviour 
{
	public int superSize = 2;
}
