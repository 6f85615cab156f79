/*
 * ResponseStatus names a network request's outcome. BmobCallback<T> receives the typed response
 * together with a BmobException.
 */
using cn.bmob.exception;
namespace cn.bmob.http
{
	/// <summary>
	/// 网络请求状态
	/// </summary>
	public enum ResponseStatus
	{
		None,
		Completed,
		Error,
		TimedOut,
		Aborted,
	}
	
	/// <summary>
	/// Bmob回调封装类
	/// </summary>
	public delegate void BmobCallback<T>(T response, BmobException exception);
	
}
