/*
 * Lists the platforms the Bmob SDK targets, Unity among them.
 */
using UnityEngine;

namespace cn.bmob.config
{
	/// <summary>
	/// SDK在哪个平台上使用
	/// </summary>
	public enum SDKTarget{
		WindowsDesktop,
		WindowsPhone,
		Windows81,
		Unity
	}


}
