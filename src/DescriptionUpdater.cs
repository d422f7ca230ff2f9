/*
 * Sets descriptionText to descriptions[index] when OnSelected receives that index.
 */
using UnityEngine;
using TMPro;

public class DescriptionUpdater : MonoBehaviour {

	public Sprite[] levelSprites;
	public string[] descriptions;
	public TextMeshPro descriptionText;

	public void OnSelected(int index) {
		descriptionText.text = descriptions[index];
	}
}
