using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each job of the play screen, started through MaLiData01.LoadGame() and the frame step, with
/// its handlers pressed as play/ presses them.
/// </summary>
public class PlayTests {
	[Fact]
	public void The_game_starts_with_the_credit_no_bets_and_the_idle_lamps_going_round(){
		Game g=Game.Start();
		Assert.Equal("5000",g.Play.Txt_Credit.text);
		Assert.Equal("0,0,0,0,0,0,0,0",g.Bets());
		Assert.Equal("Ads: 24",g.Play.Txt_AdsCnt.text);
		string ring=g.Ring();
		g.Frames(4);
		Assert.NotEqual(ring,g.Ring());
		int lit=g.Ring().IndexOf('#');
		Assert.Equal('#',g.Ring()[lit+12]);
	}
}
