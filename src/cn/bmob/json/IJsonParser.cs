namespace cn.bmob.json
{
	/// <summary>
	/// JSOn解析器接口
	/// </summary>
	public interface IJsonParser{
		/// <summary>
		/// 转换对象到原始JSON字符串
		/// </summary>
		/// <param name="data">源数据</param>
		/// <returns>转换的JSON字符串</returns>
		string ToRawString (object data);
		/// <summary>
		/// 转换对象到调试JSON字符串
		/// </summary>
		/// <param name="data">源数据</param>
		/// <returns>转换的JSON字符串</returns>
		string ToDebugJsonString(object data);
		
		/// <summary>
		/// 反序列化JSON字符串为对象
		/// </summary>
		/// <returns>The object.</returns>
		/// <param name="json">Json.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		T ToObject<T>(string json);
		
		/// <summary>
		/// 序列化对象到JSON字符串
		/// </summary>
		/// <returns>The json string.</returns>
		/// <param name="data">Data.</param>
		string ToJsonString(object data);
		
		/// <summary>
		/// 反序列化JSON字符串为对象
		/// </summary>
		/// <returns>The object.</returns>
		/// <param name="json">Json.</param>
		object ToObject (string json);
	}


}
