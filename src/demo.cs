/*
 * Wraps the Bmob backend calls that Login uses. Resgister and Login start signup and login
 * requests whose callbacks set queryUserName, and checkReg and checklogin return that field so
 * callers can poll it. queryUserName is null while a request is pending, String.Empty after a
 * failure and the user name after success. updateData writes the stored mudsave and mudjson to the
 * logged-in user's row in the _User table, either when called directly or when Update sees the
 * savedata flag. MyGameTable and ScoreTable map table columns to fields through matching
 * readFields and write methods.
 */
using UnityEngine;
using cn.bmob.api;
using cn.bmob.io;
using cn.bmob.tools;
using cn.bmob.response;

using cn.bmob.http;
using cn.bmob.exception;
using System;
using cn.bmob.json;
/// <summary>
/// Row type for the _User table. data1 carries the value stored under mudsave and data2 the value
/// under mudjson, as updateData writes them and Login reads them back.
/// </summary>
public class MyGameTable : BmobTable
    {
        public const string TABLENAME = "_User";


        /// <summary>
        /// 玩家名
        /// </summary>
        public string playerName
        {
            get;
            set;
        }
        public string nickname
    {
        get;
        set;
    }
        /// <summary>
        /// 分数 
        /// </summary>
        public BmobInt score
        {
            get;
            set;
        }
    /// <summary>
    /// 存档的Jdon
    /// </summary>
    public string data1
    {//tempmudsave
        get;
        set;
    }
    /// <summary>
    /// 必要数据Json
    /// </summary>
    public string data2
    {
        get;
        set;
    }
        /// <summary>
        /// The column names here must match those used in write, so that a saved row reads back
        /// into the same properties.
        /// </summary>
        public override void readFields(BmobInput input)
        {
            base.readFields(input);
        this.score = input.getInt("score");
            this.playerName = input.getString("playerName");
        this.nickname = input.getString("nickname");
        this.data1 = input.getString("data1");
        this.data2 = input.getString("data2");
    }

        public override void write(BmobOutput output, bool all)
        {
            base.write(output, all);

        output.Put("score", this.score);
            output.Put("playerName", this.playerName);
        output.Put("nickname", this.nickname);
        output.Put("data1", this.data1);
        output.Put("data2", this.data2);
    }
    }
/// <summary>
/// Maps rows of the Score table; unlike MyGameTable, score is a plain int, so readFields unwraps it
/// with Get().
/// </summary>
public class ScoreTable : BmobTable
{
    //数据库表名
    public static String tableName = "Score";
    public int score;
    public String userID;
    public override String table
    {
        get { return ScoreTable.tableName; }
    }
    public override void readFields(BmobInput input)
    {
        base.readFields(input);

        //1.序列化最高分
        this.score = input.getInt("score").Get();
        //2.解析用户ID
        this.userID = input.getString("userID");

    }
    public override void write(BmobOutput output, bool all)
    {
        base.write(output, all);
        output.Put("score", this.score);
        output.Put("userID", this.userID);
    }
}

public class demo : MonoBehaviour {
    /// <summary>
    /// Set inside the Login callback; Login returns based on its value at the moment Bmob.Login
    /// returns.
    /// </summary>
    public bool denglu;
    /// <summary>
    /// Assigned in Start, so Login, Resgister and updateData need Start to have run first.
    /// </summary>
    BmobUnity Bmob;
    /// <summary>
    /// Refreshed from the stored queryUserID on every updateData call.
    /// </summary>
    string queryUserID;
    /// <summary>
    /// One result slot shared by signup and login; each new request resets it to null.
    /// </summary>
    string queryUserName;
    // Use this for initialization
    void Start () {

        // Routes Bmob's log output through print at the most verbose TRACE level.
        BmobDebug.Register(print);
        BmobDebug.level = BmobDebug.Level.TRACE;

        //获取BmobCloud_Method组件
         Bmob = this.GetComponent<BmobUnity>();

    }
    /// <summary>
    /// 判断注册是否成功
    /// </summary>
    /// <returns>回调未到时为null</returns>
    public string checkReg() {
        return queryUserName;
    }
    /// <summary>
    /// 判断登录是否成功
    /// </summary>
    /// <returns>回调未到时为null</returns>
    public string checklogin()
    {
        // Reads the same field as checkReg, so a reading is only meaningful while a single request
        // is in flight.
        return queryUserName;
    }
    /// <summary>
    /// 保存进度-数据
    /// </summary>
    public void savedata()
    {
        Debug.LogError("savedata is start" + UnityEngine.Random.Range(1, 9899));
        updateData();
    }
    /// <summary>
    /// 登录-处理信息
    /// </summary>
    /// <param name="name"></param>
    /// <param name="pwd"></param>
    /// <returns></returns>
    public string Login(string name, string pwd)
    {

        // Reset before the request so that pollers wait for this callback's answer rather than
        // reading an earlier one.
        queryUserName = null;
        denglu = false;
        Bmob.Login(name, pwd, delegate(BmobUser resp, BmobException excp)
        { 
        if (excp != null) {
                //查询出错
                print("locin faild:" + excp.Message);
                queryUserName = String.Empty;
                denglu = false;
            } else {
                
                //成功
                print("login sucess ,username!" + BmobUser.CurrentUser.objectId);

                // Login.checkLogin reads these keys: the object ID to validate the login, and the
                // temp data to replace or merge local progress.
                me.SetString("queryUserID", BmobUser.CurrentUser.objectId);
                me.SetString("tempmudsave", BmobUser.CurrentUser.data1);
                me.SetString("tempmudjson", BmobUser.CurrentUser.data2);
                me.SetString("nickname", BmobUser.CurrentUser.nickname);
                queryUserName = BmobUser.CurrentUser.username;
                Debug.LogError("nickname == " + BmobUser.CurrentUser.nickname);

                denglu = true;

            }
        });


        // Reports denglu as it stands when Bmob.Login returns.
        if (denglu) {
            
            return "登录成功!";
        }
        return "登录失败!";
    }
    /// <summary>
    /// 保存数据
    /// </summary>
    public void InsertData() {

    }
    /// <summary>
    /// 更新
    /// </summary>
    public void updateData()
    {
        Debug.LogError("updateData ..now" + UnityEngine.Random.Range(1, 9999) + "  queryUserName==" + me.GetString("用户名"));
        queryUserID = me.GetString("queryUserID");
        Debug.LogError("update queryUserID="+ queryUserID);
        // Without a stored ID of at least two characters there is no row to update, so nothing is
        // sent.
        if (queryUserID == null || queryUserID.Length<2)
        {
            return;
        }
        else
        {
            Debug.LogError("updateData()...Start queryUserID=="+ queryUserID);
            MyGameTable gameTable = new MyGameTable();
            // Random.Range with ints excludes its upper bound, so score lands between 1200 and
            // 11197.
            gameTable.score = 1199 + UnityEngine.Random.Range(1, 9999);
            gameTable.data1 = me.GetString("mudsave");
            gameTable.data2 = me.GetString("mudjson");
            // Updates the existing row whose objectId is queryUserID; the callback only prints, so
            // callers get no success signal.
            Bmob.Update(MyGameTable.TABLENAME, queryUserID, gameTable, delegate (UpdateCallbackData resp, BmobException exception) {
                //如果exception不为空说明保存异常
                if (exception != null)
                {
                    print("保存失败, 失败原因为： " + exception.Message);
                    return;
                }
                //保存成功，可能为部分数据保存成功
                print("保存成功, @" + resp.updatedAt);
            });

        }

    }
    /// <summary>
    /// 注册-传递用户名密码等信息到bmob
    /// </summary>
    /// <param name="name"></param>
    /// <param name="pwd"></param>
    public void Resgister(string name, string pwd, string nickname) {
        BmobUser bu = new BmobUser();
        bu.username = name;
        bu.password = pwd;
        bu.nickname = nickname;
        // Cleared so that Login.checkReg keeps polling until this signup's callback runs.
        queryUserName = null;
        Bmob.Signup(bu, delegate (BmobUser resp, BmobException excp) {
            if (excp != null) {
                //注册失败
                queryUserName = String.Empty;
                print("Signup faild:" + excp.Message);
            } else {
                // When called from Login.register, name is an 11-digit phone number, so its Length
                // > 1 and checkReg reads it as success.
                queryUserName = name;
                //表注册成功
                PlayerPrefs.SetString("queryUserName", queryUserName);
                print("Signup sucess ,username!");
            }
        });
    }
  
    /// <summary>
    /// 手动删除玩家数据-注销
    /// </summary>
    public void deleteALL()
    {
        // Removes every PlayerPrefs key at once.
        PlayerPrefs.DeleteAll();
            

    }
    // Update is called once per frame
    void Update () {

     
        // Checked every frame, so setting savedata to 1 triggers an upload; the savedata key is
        // deleted right after updateData starts.
        if (me.GetInt("savedata") == 1)
        {
            updateData();
            PlayerPrefs.DeleteKey("savedata");
        }


    }
}
