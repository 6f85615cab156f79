/*
 * Adds the six-argument Func delegate, which the .NET 3.5 profile lacks, to the System namespace.
 * Also declares the Bmob I/O contracts: writable objects read and write their fields through
 * BmobInput and BmobOutput and report a _type, value wrappers pair an untyped Set with a typed
 * Get, and column operators return IBmobOperator so calls can be chained.
 */
using System;
using System.Collections.Generic;


namespace System
{
	public delegate TResult Func<T1, T2, T3, T4, T5, T6, TResult>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6);
}


namespace cn.bmob.io
{
	/// <summary>
	/// 数据可写性接口
	/// </summary>
	public interface IBmobWritable
	{
		
		/// <summary>
		/// 从输入内读取字段数据
		/// </summary>
		/// <param name="input">输入数据</param>
		void readFields (BmobInput input);
		/// <summary>
		/// 写数据字段数据至输出
		/// </summary>
		/// <param name="output">输出数据</param>
		/// <param name="all">是否完整同步数据</param>
		void write (BmobOutput output, bool all);
		/// <summary>
		/// 类型
		/// </summary>
		string _type {get;}

	}
	

	/// <summary>
	/// The non-generic base lets any wrapper be set from an untyped object without knowing its type
	/// argument.
	/// </summary>
	public interface IBmobValue
	{
		void Set(object data);
	}
	
	
	public interface IBmobValue<T> : IBmobValue
	{
		T Get ();
	}

	/// <summary>
	/// 操作符接口
	/// </summary>
	public interface IBmobOperator
	{
		IBmobOperator Increment(string column);
		
		IBmobOperator Increment(string column, int amount);
		
		IBmobOperator Add<T>(string column, List<T> values);
		
		IBmobOperator AddUnique<T>(string column, List<T> values);
		
		IBmobOperator Remove<T>(string column, List<T> values);
		
		/// <summary>
		/// The BmobTable constraint limits relation changes to table types.
		/// </summary>
		IBmobOperator AddRelation<T>(string column, BmobRelation<T> values) where T : BmobTable;
		
		IBmobOperator RemoveRelation<T>(string column, BmobRelation<T> values) where T : BmobTable;
	}

	
	
}
