using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Match3LevelListTests
{
	const string TILE = "Match3LvlListWindowController/scrollV/Match3LvlListItem_0/lvlTile_";

	[Fact]
	public void ShowListsOpenAndClosedTiles()
	{
		Play.NewGame();
		Match3LvlListWindowController.Instance.Show();
		Assert.Equal("1", Play.Get<Text>(TILE + "1/lvlNumText").text);
		Assert.True(Play.Shown(TILE + "1/scoreIconGO"));
		Assert.False(Play.Shown(TILE + "2/lvlNumText"));
		Assert.False(Play.Get<Button>(TILE + "2/tileButton").enabled);
	}
}
