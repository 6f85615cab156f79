/*
 * Local stand-in for the Bmob SDK and its cloud: the data classes. A row travels as a JSON object;
 * BmobTable and BmobUser read it through BmobInput and write into it through BmobOutput.
 * Built on the game's own IBmobWritable and IBmobValue<int> (src/System/BmobIO.cs).
 */
using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace cn.bmob.io
{
	/// <summary>Reads the fields of one row.</summary>
	public class BmobInput
	{
		readonly JsonObject row;

		internal BmobInput(JsonObject row) { this.row = row ?? new JsonObject(); }

		JsonValue Value(string name)
		{
			return row.TryGetPropertyValue(name, out JsonNode node) ? node as JsonValue : null;
		}

		/// <summary>The field as a string; null when the row lacks it.</summary>
		public string getString(string name)
		{
			JsonValue v = Value(name);
			if (v == null) return null;
			return v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : v.ToJsonString();
		}

		/// <summary>The field as a BmobInt; null when the row lacks it.</summary>
		public BmobInt getInt(string name)
		{
			JsonValue v = Value(name);
			if (v == null) return null;
			if (v.GetValueKind() == JsonValueKind.Number) return new BmobInt(v.GetValue<int>());
			return new BmobInt(int.Parse(v.GetValue<string>(), CultureInfo.InvariantCulture));
		}
	}

	/// <summary>Collects the fields to send. A null value is not sent, so the stored field keeps its value.</summary>
	public class BmobOutput
	{
		internal readonly JsonObject row = new JsonObject();

		public void Put(string name, string value)
		{
			if (value != null) row[name] = value;
		}

		public void Put(string name, int value)
		{
			row[name] = value;
		}

		public void Put(string name, BmobInt value)
		{
			if (value != null) row[name] = value.Get();
		}
	}

	/// <summary>An int column value.</summary>
	public class BmobInt : IBmobValue<int>
	{
		int value;

		public BmobInt() { }
		public BmobInt(int value) { this.value = value; }

		public int Get() { return value; }

		public void Set(object data) { value = Convert.ToInt32(data, CultureInfo.InvariantCulture); }

		public static implicit operator BmobInt(int value) { return new BmobInt(value); }

		public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
	}

	/// <summary>A row of a cloud table. Subclasses read and write their own columns after the base's.</summary>
	public class BmobTable : IBmobWritable
	{
		public string objectId { get; set; }
		public string createdAt { get; set; }
		public string updatedAt { get; set; }

		/// <summary>The cloud table's name; the class name unless overridden.</summary>
		public virtual string table { get { return GetType().Name; } }

		public virtual string _type { get { return table; } }

		/// <summary>Reads the cloud-kept fields: objectId, createdAt, updatedAt.</summary>
		public virtual void readFields(BmobInput input)
		{
			objectId = input.getString("objectId");
			createdAt = input.getString("createdAt");
			updatedAt = input.getString("updatedAt");
		}

		/// <summary>The cloud-kept fields go out only when all is asked (the cloud ignores them anyway).</summary>
		public virtual void write(BmobOutput output, bool all)
		{
			if (!all) return;
			output.Put("objectId", objectId);
			output.Put("createdAt", createdAt);
			output.Put("updatedAt", updatedAt);
		}
	}

	/// <summary>An account in the cloud's _User table.</summary>
	public class BmobUser : BmobTable
	{
		public const string TABLE = "_User";

		/// <summary>The user of the last successful log-in.</summary>
		public static BmobUser CurrentUser { get; internal set; }

		public string username { get; set; }
		public string password { get; set; }
		public string nickname { get; set; }
		public string data1 { get; set; }
		public string data2 { get; set; }

		public override string table { get { return TABLE; } }

		public override void readFields(BmobInput input)
		{
			base.readFields(input);
			username = input.getString("username");
			password = input.getString("password");
			nickname = input.getString("nickname");
			data1 = input.getString("data1");
			data2 = input.getString("data2");
		}

		public override void write(BmobOutput output, bool all)
		{
			base.write(output, all);
			output.Put("username", username);
			output.Put("password", password);
			output.Put("nickname", nickname);
			output.Put("data1", data1);
			output.Put("data2", data2);
		}
	}

	/// <summary>A set of rows for a relation column, as IBmobOperator names it.</summary>
	public class BmobRelation<T> where T : BmobTable
	{
	}
}
