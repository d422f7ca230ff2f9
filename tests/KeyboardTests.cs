using UnityEngine;
using Xunit;

public class KeyboardTests : GameTest
{
	[Fact]
	public void BothPlayersPlayTheirOwnKeysOnADesktop()
	{
		Host.Load("01_GameNormalGoals");
		Host.Run(1.5f);
		Vector3 p1 = P(Player.P01).transform.position, p2 = P(Player.P02).transform.position;
		Hold(KeyCode.S, 0.5f);
		Hold(KeyCode.RightArrow, 0.5f);
		Assert.True(P(Player.P01).transform.position.x < p1.x - 1f);
		Assert.True(P(Player.P02).transform.position.x > p2.x + 1f);
		System.Console.WriteLine(P(Player.P01).transform.position + " " + P(Player.P02).transform.position);
	}
}
