/*
 * The log-in scene as the scripts imply it: one object with Login, demo and BmobUnity, the
 * register and log-in panels with their fields and messages, the loading bar and a closable panel.
 */
using UnityEngine;
using UnityEngine.UI;
using cn.bmob.api;
using static Player.SceneKit;

namespace Player
{
	static class LoginScene
	{
		public static void Build()
		{
			GameObject canvas = Node("Canvas");
			GameObject ui = Node("Login", canvas, true, typeof(Login), typeof(demo), typeof(BmobUnity));
			GameObject reg = Node("注册UI", canvas);
			foreach (string f in new[] { "nicknameReg", "usernameReg", "userpwdReg", "userpwdReg2" })
				Node(f, reg, true, typeof(InputField));
			Label("regMsg", reg);
			GameObject log = Node("登录UI", canvas);
			foreach (string f in new[] { "username", "userpwd" })
				Node(f, log, true, typeof(InputField));
			Label("loginMsg", log);
			GameObject bar = Node("进度条UI", canvas, false);
			Node("进度", bar, true, typeof(Image), typeof(加载场景));
			Node("loadPanel", canvas);
			Node("公告", canvas, true, typeof(login));
			AutoWire();
			bar.transform.GetChild(0).gameObject.GetComponent<加载场景>().loginui = ui;
		}
	}
}
