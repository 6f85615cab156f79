/*
 * Runs the register and log-in screens against the cloud service behind BmobUnity, checking
 * messages, scene changes and what a restart on the same p.Folder keeps. Register and LogIn type
 * into the named fields and click, and LogIn adds a 3 s wait. CloudAnswers lets a test look at the
 * screen before the cloud has replied.
 */
using UnityEngine;
using Xunit;
using cn.bmob.api;

namespace Game.Tests
{
	public class LoginTests
	{
		static void Register(Play p, string nick, string user, string pwd, string pwd2)
		{
			p.Do("type nicknameReg " + nick, "type usernameReg " + user, "type userpwdReg " + pwd, "type userpwdReg2 " + pwd2, "click Login register");
		}

		static void LogIn(Play p, string user, string pwd)
		{
			p.Do("type username " + user, "type userpwd " + pwd, "click Login OnLogin", "wait 3");
		}

		/// <summary>Holds the cloud's answers back, as a slow network would, until set true again.</summary>
		static void CloudAnswers(bool on) { Engine.Find("Login", true).GetComponent<BmobUnity>().enabled = on; }

		[Fact]
		public void RegisterMakesTheAccountAndFillsTheLogInFields()
		{
			using (Play p = new Play())
			{
				// While answers are held, the check after 2 s sees the screen before any reply.
				// Success appears only once they are released.
				CloudAnswers(false);
				Register(p, "张三", "13812345678", "123456", "123456");
				p.Do("wait 2");
				Assert.DoesNotContain("该用户名已被占用", p.Show());
				CloudAnswers(true);
				p.Do("wait 1");
				string screen = p.Show();
				Assert.Contains("注册UI/regMsg: 注册成功", screen);
				// A successful register copies the account into the log-in fields.
				Assert.Contains("登录UI/username: 13812345678", screen);
				Assert.Contains("登录UI/userpwd: 123456", screen);
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void LogInLoadsTheMainSceneAndARestartPrefillsTheAccount()
		{
			string folder;
			using (Play p = new Play())
			{
				folder = p.Folder;
				Register(p, "张三", "13812345678", "123456", "123456");
				p.Do("wait 1");
				CloudAnswers(false);
				LogIn(p, "13812345678", "123456");
				// Held answers keep any refusal off the screen. Once released, the screen shows
				// the wait text and loads main 2 s later.
				Assert.DoesNotContain("登录失败", p.Show());
				CloudAnswers(true);
				p.Do("wait 1");
				Assert.Contains("登录UI/loginMsg: 登录成功，请等待", p.Show());
				p.Do("wait 2");
				Assert.Equal("main", Engine.sceneName);
				Assert.Empty(p.Exceptions);
			}
			// A new session on the same folder starts with the account already in the log-in
			// fields.
			using (Play p = new Play(folder))
			{
				string screen = p.Show();
				Assert.Contains("登录UI/username: 13812345678", screen);
				Assert.Contains("登录UI/userpwd: 123456", screen);
			}
		}

		[Fact]
		public void CloudSaveComesBackOnALogInAfterTheLocalDataIsCleared()
		{
			string folder, bag;
			int exp;
			using (Play p = new Play())
			{
				folder = p.Folder;
				Register(p, "张三", "13812345678", "123456", "123456");
				p.Do("wait 1");
				LogIn(p, "13812345678", "123456");
				// The first task gives exp and createItem 1 puts an item in the bag, so there is
				// data to restore.
				p.Do("wait 2", "click 任务 open", "click 任务/滚动视图/jobshow/任务条(Clone) OnClick", "click gridbag createItem 1");
				exp = Play.Int("exp");
				bag = p.Show("gridbag");
				Assert.True(exp > 0);
				Assert.NotEmpty(bag);
				// savedata runs before qingkong so the save exists when the local data is cleared,
				// which exp 0 then confirms.
				p.Do("click \"Main Camera\" savedata", "wait 1", "click qingkong onclick", "wait 0.1");
				Assert.Equal(0, Play.Int("exp"));
			}
			using (Play p = new Play(folder))
			{
				LogIn(p, "13812345678", "123456");
				p.Do("wait 2");
				Assert.Equal("main", Engine.sceneName);
				// Logging in on the cleared folder brings back the same exp and bag text.
				Assert.Equal(exp, Play.Int("exp"));
				Assert.Equal(bag, p.Show("gridbag"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void RegisterAndLogInRefusalsShowTheirMessages()
		{
			string folder;
			using (Play p = new Play())
			{
				folder = p.Folder;
				(string nick, string user, string pwd, string pwd2, string msg)[] cases =
				{
					("", "13812345678", "123456", "123456", "昵称不能为空"),
					("zhang", "13812345678", "123456", "123456", "中文名请输入汉字"),
					("张", "13812345678", "123456", "123456", "中文至少两个字"),
					("张三", "", "123456", "123456", "手机号不能为空"),
					("张三", "12345", "123456", "123456", "手机号码填写错误"),
					("张三", "13812345678", "", "", "密码不能为空"),
					("张三", "13812345678", "12345", "12345", "密码不能少于6位"),
					("张三", "13812345678", "123456", "123457", "两次密码输入不一致"),
				};
				foreach (var c in cases)
				{
					Register(p, c.nick, c.user, c.pwd, c.pwd2);
					// Each bad form gives exactly its message. Show returns the object's path, its
					// text and a trailing newline.
					Assert.Equal("Canvas/注册UI/regMsg: " + c.msg + "\n", p.Show("regMsg"));
				}
				Register(p, "张三", "13812345678", "123456", "123456");
				p.Do("wait 1");
				// A second register with the same number is refused, even though the name and
				// password differ.
				Register(p, "李四", "13812345678", "654321", "654321");
				p.Do("wait 1");
				Assert.Contains("regMsg: 该用户名已被占用", p.Show());

				// A wrong password leaves the game on the login scene.
				LogIn(p, "13812345678", "111111");
				p.Do("wait 2");
				Assert.Contains("loginMsg: 登录失败", p.Show());
				Assert.Equal("login", Engine.sceneName);
				LogIn(p, "13812345678", "123456");
				p.Do("wait 2");
			}
			// A restart on the folder where the right password logged in still refuses the wrong
			// one.
			using (Play p = new Play(folder))
			{
				LogIn(p, "13812345678", "111111");
				p.Do("wait 2");
				Assert.Contains("loginMsg: 登录失败", p.Show());
				Assert.Equal("login", Engine.sceneName);
			}
			// A fresh session trying an unregistered number is refused as well.
			using (Play p = new Play())
			{
				LogIn(p, "13700000000", "123456");
				p.Do("wait 2");
				Assert.Contains("loginMsg: 登录失败", p.Show());
				Assert.Equal("login", Engine.sceneName);
			}
		}
	}
}
