using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartLoadsTheConfigsAndShowsTheLoginPage()
	{
		Steps.Boot();
		ConfigManager config = ConfigManager.GetInstance();
		Assert.Equal(10, config.carsConfig.cars.Count);
		Assert.Equal(12, config.levelsConfig.GetCount());
		Assert.NotEmpty(config.cjsConfig.cjs);
		Assert.Equal(Enum.GetNames(typeof(PageType)).Length, config.pagesConfig.pages.Count);
		Assert.NotEmpty(config.aicarsConfig.aicars);
		Assert.True(config.itemsConfig.GetCount() > 0);
		Assert.True(config.qianghuasConfig.GetCount() > 0);
		Assert.NotNull(config.pvpsConfig);
		Assert.NotEmpty(TaskManager.Instance.timeTask);
		Assert.NotEmpty(TaskManager.Instance.chengjiuTask);
		Assert.Equal(GameState.Login, GameFacadeManager.Instance.stateList[0]);
		Assert.NotNull(Play.Find("login(Clone)/startBtn"));
		Assert.Contains("login(Clone)", Play.Show());
	}

	// The example's commands typed without their argument print the command list and the session goes on.
	[Fact]
	public void ExampleCommandsWithoutTheirArgumentGoOn()
	{
		Steps.Boot();
		foreach (string command in new[] { "click", "key", "touch left", "tilt", "type", "wait" })
			Assert.True(Play.Command(command));
		Assert.Contains("login(Clone)", Play.Show());
	}

	[Fact]
	public void LoginPageGoesWithItsSceneAndComesBackWithIt()
	{
		Steps.Boot();
		Application.LoadLevelAsync("cheku");
		Play.Frames(3);
		Assert.Null(Play.Find("login(Clone)"));
		Assert.NotNull(GameFacadeManager.Instance);
		Application.LoadLevelAsync("login");
		Play.Frames(3);
		Assert.NotNull(Play.Find("login(Clone)"));
	}
}
