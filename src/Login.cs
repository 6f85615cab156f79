/*
 * Drives the login and registration screens. register checks the form fields in order and hands
 * them to the demo component on the same GameObject; OnLogin does the same with the login fields.
 * Both then poll through Invoke until demo stops returning null, which happens only after its
 * server callback has set a result: checkReg runs every second, and checkLogin runs first after
 * three seconds and then every second. A successful login reconciles locally stored progress with
 * the account's server copy and loads main two seconds later. youke instead starts a guest load of
 * main that waits for yibuover to allow activation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

using System.IO;      //對文件IO進行操作
using System.Net.Sockets;    //連接網路伺服器用的類 
using UnityEngine.UI;
using System.Text.RegularExpressions;
using cn.bmob.api;
using cn.bmob.io;
using cn.bmob.tools;
public class Login : MonoBehaviour {
    public GameObject loadPanel;
    public GameObject 注册UI;
    public GameObject 登录UI;
    public GameObject 进度条UI;
    public Text regMsg;
    public Text loginMsg;
    public InputField username;
    public InputField userpwd;
    public InputField nicknameReg;
    public InputField usernameReg;
    public InputField userpwdReg;
    public InputField userpwdReg2;
    /// <summary>
    /// Set only by LoadScene; yibuover dereferences it, so yibuover must not run before youke has
    /// started the load.
    /// </summary>
    public AsyncOperation async;

    /// <summary>   
    /// 注册处理信息 
    /// </summary>  
    public void register() {
        // The checks below run in order, and the first failure writes its message to regMsg and
        // returns, so only one error shows at a time and nothing is sent until every check passes.
        string user_name = usernameReg.GetComponent<InputField>().text;
        string upwd = userpwdReg.GetComponent<InputField>().text;
        string upwd2 = userpwdReg2.GetComponent<InputField>().text;
        string nickname = nicknameReg.GetComponent<InputField>().text;
        if (nickname == string.Empty) {
            Debug.Log("user name is empty");
            regMsg.text = "昵称不能为空";
            return;
        }
        // hanzi rejects any char outside the ideograph range, so a nickname like Tom fails here
        // before the length check is reached.
        if(!hanzi(nickname)) {
            regMsg.text = "中文名请输入汉字";
            return;
        }
        // Every char has already passed hanzi, so this requires at least two ideographs.
        if (nickname.Length < 2) {
            regMsg.text = "中文至少两个字";
            return;
        }

        if (user_name == string.Empty) {
            Debug.Log("user name is empty");
            regMsg.text = "手机号不能为空";
            return;
        }
        // The account name must look like an 11-digit mobile number, for example 13812345678.
        if (!IsHandset(user_name)) {
            regMsg.text = "手机号码填写错误";
            return;
        }
       
        // Only ASCII letters and digits pass; \d in IsHandset can also match non-ASCII Unicode
        // digits, which this check rejects.
        Regex r = new Regex("^[A-Za-z0-9]+$");
        if (!r.IsMatch(user_name)) {
            regMsg.text = "用户名为英文/数字类型";
            return;
        }


        if (upwd == string.Empty) {
            Debug.Log("user upwd is empty");
            regMsg.text = "密码不能为空";
            return;
        }

        // A password of exactly six characters is accepted; five or fewer stop here.
        if (upwd.Length <6) {
            Debug.Log("user upwd is empty");
            regMsg.text = "密码不能少于6位";
            return;
        }
        if (upwd2 == string.Empty) {
            Debug.Log("user upwd is empty");
            regMsg.text = "两次密码输入不一致";
            return;
        }
        if (upwd != upwd2) {
            regMsg.text = "两次密码输入不一致";
            return;
        }
        //注册方法
        this.GetComponent<demo>().Resgister(user_name, upwd, nickname);
        // The signup result arrives through a callback, so checkReg is polled one second later and
        // reschedules itself while demo still reports null.
        Invoke("checkReg", 1.0f);





    }
    //汉字检查
    bool hanzi(string text) {
        // Each char must lie in U+4E00 to U+9FFF, the CJK Unified Ideographs block, so 张三 passes
        // while A (0x41) is logged and fails. An empty string passes, which is why register tests
        // for empty first.
        for (int i = 0; i < text.Length; i++) {
            if (text[i] < 0x4e00 || text[i] > 0x9fff) {
                Debug.LogError(text[i]+"="+ (int)text[i]);
                return false;
            }
        }
        return true;
    }
    //游客方法
    public void youke() {

        // Guest flag that checkLogin reads later to decide whether local progress is kept.
        me.SetInt("youke", 1);
        StartCoroutine(LoadScene());
        进度条UI.SetActive(true);
        loadPanel.SetActive(true);
    }
    //进度条
    IEnumerator LoadScene() {

        //设置为false，场景读取完成后也不会主动跳转场景
        async = SceneManager.LoadSceneAsync("main");
        // With activation disabled, the operation does not complete until yibuover sets
        // allowSceneActivation to true, so the yield below keeps the coroutine waiting until then.
        async.allowSceneActivation = false;
       
        yield return async;


    }
    //判断手机号
    public bool IsHandset(string str_handset) {
        // Matches exactly 11 characters: a 1, one character from the class, then nine digits;
        // 13812345678 matches, while 12812345678 fails on its second character.
        return Regex.IsMatch(str_handset, @"^[1][3,4,5,7,8]\d{9}$");
    }



    /// <summary>   
    /// 登录处理信息 
    /// </summary>  
    public void OnLogin() {
        Debug.LogError("此时 MUD JSON为" + me.GetInt(""));
        string user_name = username.GetComponent<InputField>().text;
        string upwd = userpwd.GetComponent<InputField>().text;
        // Empty fields return silently, without writing to loginMsg.
        if (user_name == string.Empty) {
            Debug.Log("user name is empty");
            return;
        }
        if (upwd == string.Empty) {
            Debug.Log("user upwd is empty");
            return;
        }

        // demo resets its result to null before contacting the server, so the polling below cannot
        // read a previous answer.
        string returnData = this.GetComponent<demo>().Login(user_name, upwd);
        // The credentials are stored now so checkLogin can read them back before it wipes
        // PlayerPrefs and restore them afterwards.
        me.SetString("用户名", user_name);
        me.SetString("密码", upwd);
        // The first check waits three seconds; retries scheduled inside checkLogin come every
        // second.
        Invoke("checkLogin", 3.0f);
    }


    public void checkReg() {
        
        string data = this.GetComponent<demo>().checkReg();
        // null means the Signup callback has not run, String.Empty means it failed and a name
        // means success, so Length > 1 separates the last two cases.
        if (data == null) { Invoke("checkReg", 1.0f); return; }
        if (data.Length >1) {
            Debug.LogError(data + "注册成功");
            regMsg.text = "注册成功";

            // Moving the panel to x = -1000 hides it off-screen rather than deactivating it.
            注册UI.transform.localPosition = new Vector2(-1000, 0);
            登录UI.gameObject.SetActive(true);

            //注册后自动写用户名密码
            me.SetString("用户名", usernameReg.GetComponent<InputField>().text);
            me.SetString("密码", userpwdReg.GetComponent<InputField>().text);
            me.SetString("nickname", nicknameReg.GetComponent<InputField>().text);


            //注册后自动保存数据
            this.GetComponent<demo>().updateData();
            //登录框自动填写账号密码
            username.GetComponent<InputField>().text = usernameReg.GetComponent<InputField>().text;
            userpwd.GetComponent<InputField>().text = userpwdReg.GetComponent<InputField>().text;
        } else {
            regMsg.text = "该用户名已被占用";
            Debug.LogError("中文名/用户名已被占用");
        }
    }
    /// <summary>   
    /// 数据库保存登录用户名密码检查
    /// </summary>  
    public void checkLogin() {


        string data = this.GetComponent<demo>().checklogin();
        // Keeps polling every second while demo has no answer, with no retry limit.
        if (data == null) { Invoke("checkLogin", 1.0f); return; }





        // The login counts as failed unless the callback stored an object ID longer than two
        // characters.
        if (me.GetString("queryUserID") == string.Empty || me.GetString("queryUserID") ==null || me.GetString("queryUserID").Length<=2) {
            string msg = string.Empty;
            if (me.GetString("queryUserID") == string.Empty) {
                msg = msg + "用户ID为空!";
            }
            else if (me.GetString("queryUserID") == null) {
                msg = msg + "用户ID不可为空!";
            }
            else if (me.GetString("queryUserID").Length <= 2) {
                msg = msg + "用户ID不能为空!";
            }
            loginMsg.text = "登录失败";
            return;
        }
        if (data.Length>1) {
            loginMsg.text = "登录成功，请等待";
            Debug.LogError(data + "登录成功");
            // && binds tighter than ||, so the reset runs either when exp and yuanbao are both 0
            // or when this account differs from the last one that logged in.
            if (me.GetInt("exp") == 0 && me.GetInt("yuanbao") == 0 || me.GetString("queryUserID") != me.GetString("最后用户名")) {
                Debug.LogError("mudsave reset");
                // These values are read before PlayerPrefs.DeleteAll so they can be written back
                // afterwards.
                string queryID = me.GetString("queryUserID");
                string tempmudsave= me.GetString("tempmudsave");
                string tempmudjson = me.GetString("tempmudjson");
                string username = me.GetString("用户名");
                string userpwd = me.GetString("密码");
                // An account login always replaces local data with the server copy. A guest keeps
                // local progress unless the server's mudjson is longer than 50 characters.
                if(me.GetInt("youke")==0)
                {
                    PlayerPrefs.DeleteAll();
                    me.SetString("mudjson", tempmudjson);
                    me.SetString("mudsave", tempmudsave);
                }
                else
                {
                    Debug.LogError("我用游客身份登录，我的账户上的数据是" +tempmudjson);
                    if(tempmudjson.Length>50)
                    {
                        PlayerPrefs.DeleteAll();
                        me.SetString("mudjson", tempmudjson);
                        me.SetString("mudsave", tempmudsave); 
                    }
                    // Removing youke ends guest mode after this login.
                    PlayerPrefs.DeleteKey("youke");
                }
                
                me.SetString("queryUserID", queryID);
                me.SetString("最后用户名", queryID);
                me.SetString("用户名", username);
                me.SetString("密码", userpwd);



                // mudjson must be a JSON object whose values all parse as int; for example
                // {"exp":120} sets exp to 120, and a non-integer value makes int.Parse throw.
                // Strings of five characters or fewer are skipped.
                string strdata = PlayerPrefs.GetString("mudjson");
                if (strdata.Length>5)
                {
                    LitJson.JsonData jsondata = LitJson.JsonMapper.ToObject(strdata);
                    System.Collections.IDictionary Names = (System.Collections.IDictionary)jsondata;
                    Debug.LogError("strdata=="+strdata);
                    foreach (string Names_ID in Names.Keys)
                    {
                        me.SetInt(Names_ID, int.Parse(Names[Names_ID]+""));
                        
                    }
                }

            }
            else
            {
                Debug.LogError("mudsave reset error");
                Debug.LogError("mudsave reset error me.GetString(queryUserID)=" + me.GetString("queryUserID") + "--" + me.GetString("最后用户名"));
            }
            // Recording the ID here means the next login by the same account skips the reset
            // unless exp and yuanbao are both 0.
            me.SetString("最后用户名", me.GetString("queryUserID"));
            Invoke("senceload", 2.0f);
            return;
        } else {
            loginMsg.text = "登录失败";
            Debug.LogError("登录失败");
        }
    }
    /// <summary>
    /// Loads main synchronously, separately from the async load that youke starts.
    /// </summary>
    void senceload() {
        Debug.LogError("此时tempmudsave的数据为"+ me.GetString("tempmudsave"));
        Debug.LogError("此时mudsave的数据为" + me.GetString("mudsave"));
        //自动加载场景
        SceneManager.LoadScene("main");
    }
    void Start() {
        loadPanel.SetActive(false);

        // Prefills only when both a saved name and a saved password exist; the registration panel
        // is then moved off-screen so the login form shows.
        if (me.GetString("用户名").Length>0&& me.GetString("密码").Length > 0) {
            username.GetComponent<InputField>().text = me.GetString("用户名");
            userpwd.GetComponent<InputField>().text = me.GetString("密码");

            注册UI.transform.localPosition = new Vector2(-1000, 0);
        }
    }
    //异步调用
    public void yibuover() {


        // Lets the load started by youke finish and switch to main.
        async.allowSceneActivation = true;
    }

    public void closeaAReg() {
        注册UI.transform.localPosition = new Vector2(-1000, 0);
    }

    void Update() {

    }




}
