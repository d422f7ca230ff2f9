/*
 * Serializable inspector record pairing one Platform with a direction sprite and four
 * action-button sprites, which PlatformManager returns by ControlType.
 */
using UnityEngine;

[System.Serializable]
public class PlatformSprite {
	[SerializeField]
	public Platform platform;

	[SerializeField]
	public Sprite direction;

	[SerializeField]
	public Sprite Action1;

	[SerializeField]
	public Sprite Action2;

	[SerializeField]
	public Sprite Action3;

	[SerializeField]
	public Sprite Action4;
}
