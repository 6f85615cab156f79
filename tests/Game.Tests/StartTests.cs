/*
 * These tests check the guest start through the loading bar and a one-minute idle run of the main
 * scene.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void GuestPlayReachesTheMainSceneThroughTheLoadingBar()
		{
			using (Play p = new Play())
			{
				// At 0.3 s the game is still in the login scene with the loading bar up. By about
				// 2.3 s it is in main and youke is saved as 1.
				p.Do("click Login youke", "wait 0.3");
				Assert.Equal("login", Engine.sceneName);
				Assert.True(Engine.Find("进度条UI", false) != null);
				p.Do("wait 2");
				Assert.Equal("main", Engine.sceneName);
				Assert.Equal(1, Play.Int("youke"));
			}
		}

		[Fact]
		public void MainSceneRunsAMinuteWithNoException()
		{
			using (Play p = new Play())
			{
				// The main scene idles for 60 s of game time without logging an exception and
				// still shows 200 yuanbao.
				p.Guest().Do("wait 60");
				Assert.Empty(p.Exceptions);
				Assert.Contains("showyaunbao/tx:   200", p.Show());
			}
		}
	}
}
