/*
 * Local stand-in for the Bmob SDK and its cloud: BmobUnity, the component the game calls, and
 * BmobCloud, the cloud itself kept as a JSON file in Application.persistentDataPath. Each request
 * is answered at once against the file, and its callback is delivered from Update, on the next
 * frame, as a network answer would be.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;
using cn.bmob.exception;
using cn.bmob.http;
using cn.bmob.io;
using cn.bmob.response;
using cn.bmob.tools;

namespace cn.bmob.api
{
	/// <summary>The Bmob client component: sign-up, log-in and row updates.</summary>
	public class BmobUnity : MonoBehaviour
	{
		readonly Queue<Action> answers = new Queue<Action>();

		/// <summary>Creates the account; refuses an empty or taken user name, or an empty password.</summary>
		public void Signup(BmobUser user, BmobCallback<BmobUser> callback)
		{
			BmobDebug.Log(BmobDebug.Level.TRACE, "signup " + user.username);
			BmobUser answer = null;
			BmobException refusal = null;
			try
			{
				BmobOutput output = new BmobOutput();
				user.write(output, true);
				JsonObject row = BmobCloud.Signup(output.row);
				answer = new BmobUser();
				answer.readFields(new BmobInput(row));
			}
			catch (BmobException e) { refusal = e; }
			Answer(callback, answer, refusal);
		}

		/// <summary>Logs in; on success BmobUser.CurrentUser is read from the stored row.</summary>
		public void Login(string username, string password, BmobCallback<BmobUser> callback)
		{
			BmobDebug.Log(BmobDebug.Level.TRACE, "login " + username);
			BmobUser answer = null;
			BmobException refusal = null;
			try
			{
				JsonObject row = BmobCloud.Login(username, password);
				answer = new BmobUser();
				answer.readFields(new BmobInput(row));
			}
			catch (BmobException e) { refusal = e; }
			// CurrentUser changes when the answer arrives, like the rest of the answer.
			Answer(callback, answer, refusal, () => { if (answer != null) BmobUser.CurrentUser = answer; });
		}

		/// <summary>Writes what data.write(output, false) puts into the row objectId of tableName.</summary>
		public void Update(string tableName, string objectId, IBmobWritable data, BmobCallback<UpdateCallbackData> callback)
		{
			BmobDebug.Log(BmobDebug.Level.TRACE, "update " + tableName + "/" + objectId);
			UpdateCallbackData answer = null;
			BmobException refusal = null;
			try
			{
				BmobOutput output = new BmobOutput();
				data.write(output, false);
				answer = new UpdateCallbackData { updatedAt = BmobCloud.Update(tableName, objectId, output.row) };
			}
			catch (BmobException e) { refusal = e; }
			Answer(callback, answer, refusal);
		}

		void Answer<T>(BmobCallback<T> callback, T answer, BmobException refusal, Action before = null)
		{
			if (refusal != null) BmobDebug.Log(BmobDebug.Level.TRACE, "refused: " + refusal.Message);
			answers.Enqueue(() =>
			{
				if (before != null) before();
				if (callback != null) callback(refusal == null ? answer : default(T), refusal);
			});
		}

		/// <summary>Delivers the answers that were waiting when this frame began.</summary>
		void Update()
		{
			// One at a time: a callback that throws leaves the rest for the next frame.
			for (int n = answers.Count; n > 0 && answers.Count > 0; n--)
				answers.Dequeue()();
		}
	}

	/// <summary>
	/// The cloud: bmob-cloud.json in Application.persistentDataPath, read afresh and rewritten on
	/// every request. It maps table name to objectId to row, a row being a JSON object of columns
	/// with objectId, createdAt and updatedAt kept by the cloud.
	/// </summary>
	static class BmobCloud
	{
		public const string FileName = "bmob-cloud.json";

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

		static readonly string[] Kept = { "objectId", "createdAt", "updatedAt" };

		static JsonObject Read()
		{
			string path = FilePath;
			if (!File.Exists(path)) return new JsonObject();
			return JsonNode.Parse(File.ReadAllText(path)) as JsonObject ?? new JsonObject();
		}

		static void Write(JsonObject cloud)
		{
			string path = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			string temp = path + ".tmp";
			File.WriteAllText(temp, cloud.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
			File.Move(temp, path, true);
		}

		static JsonObject Table(JsonObject cloud, string name)
		{
			if (!(cloud[name] is JsonObject table)) cloud[name] = table = new JsonObject();
			return table;
		}

		static string Now() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); }

		static string Text(JsonObject row, string name)
		{
			return row[name] is JsonValue v && v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : null;
		}

		static JsonObject FindUser(JsonObject users, string username)
		{
			foreach (KeyValuePair<string, JsonNode> entry in users)
				if (entry.Value is JsonObject row && Text(row, "username") == username) return row;
			return null;
		}

		/// <summary>A copy of the row as the cloud answers it: never the password.</summary>
		static JsonObject Answer(JsonObject row)
		{
			JsonObject copy = (JsonObject)row.DeepClone();
			copy.Remove("password");
			return copy;
		}

		public static JsonObject Signup(JsonObject fields)
		{
			string username = Text(fields, "username");
			if (string.IsNullOrEmpty(username)) throw new BmobException("username is missing.");
			if (string.IsNullOrEmpty(Text(fields, "password"))) throw new BmobException("password is missing.");
			JsonObject cloud = Read();
			JsonObject users = Table(cloud, BmobUser.TABLE);
			if (FindUser(users, username) != null) throw new BmobException("username '" + username + "' already taken.");

			string id;
			do id = Guid.NewGuid().ToString("N").Substring(0, 10); while (users.ContainsKey(id));
			string now = Now();
			JsonObject row = new JsonObject { ["objectId"] = id, ["createdAt"] = now, ["updatedAt"] = now };
			Merge(row, fields);
			users[id] = row;
			Write(cloud);
			return Answer(row);
		}

		public static JsonObject Login(string username, string password)
		{
			JsonObject row = FindUser(Table(Read(), BmobUser.TABLE), username);
			if (row == null || password == null || Text(row, "password") != password)
				throw new BmobException("username or password incorrect.");
			return Answer(row);
		}

		public static string Update(string tableName, string objectId, JsonObject fields)
		{
			JsonObject cloud = Read();
			if (objectId == null || !(Table(cloud, tableName)[objectId] is JsonObject row))
				throw new BmobException("object not found for " + tableName + "/" + objectId + ".");
			Merge(row, fields);
			string now = Now();
			row["updatedAt"] = now;
			Write(cloud);
			return now;
		}

		/// <summary>Copies the sent columns into the row, leaving the cloud-kept ones alone.</summary>
		static void Merge(JsonObject row, JsonObject fields)
		{
			foreach (KeyValuePair<string, JsonNode> field in fields)
				if (Array.IndexOf(Kept, field.Key) < 0) row[field.Key] = field.Value == null ? null : field.Value.DeepClone();
		}
	}
}
