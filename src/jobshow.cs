/*
 * Builds the job list at start from the InitXml job dictionary on the Save object, instantiating
 * one prefab per entry and copying its name, rewards, cooldown and exp requirement into the
 * prefab's jobmsg.
 */
using System.Collections.Generic;
using UnityEngine;

public class jobshow : MonoBehaviour {
    public GameObject jobPrefab;

    // Use this for initialization
    void Start () {
        GameObject Save = GameObject.Find("Save");
        Dictionary<int, jobdic> dic = Save.GetComponent<InitXml>().get_job_dic();
        // Keys are read as 1 through Count, so ids must be contiguous from 1 or a lookup throws.
        for (int i = 1; i <= dic.Count; i++) {
            GameObject jobprefabOb = GameObject.Instantiate(jobPrefab);
            jobprefabOb.transform.SetParent(this.transform);
            // Scale is reset to 1 after parenting under this transform.
            jobprefabOb.transform.localScale = new Vector2(1f, 1f);
            jobprefabOb.GetComponent<jobmsg>().Name.text = dic[i].jobname;
            jobprefabOb.GetComponent<jobmsg>().exptx.text = "经验:" + dic[i].exp;
            jobprefabOb.GetComponent<jobmsg>().qiangnengtx.text = "潜能:" + dic[i].qianneng;
            jobprefabOb.GetComponent<jobmsg>().exp = dic[i].exp;
            jobprefabOb.GetComponent<jobmsg>().qianneng = dic[i].qianneng;
            jobprefabOb.GetComponent<jobmsg>().冷却时间 = dic[i].costtime;
            jobprefabOb.GetComponent<jobmsg>().needexp = dic[i].needexp;
        }
    }

    public void lixianjob() {
    }

    // Update is called once per frame
    void Update () {
		
	}
}
