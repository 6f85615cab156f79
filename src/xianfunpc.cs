/*
 * Backs one NPC card. setName shows the name and loads the sprite meinv plus npcid from
 * Resources/UI/xiuxian/dongfu. fanpaizi stores the name in PlayerPrefs and passes the id and name
 * to the dongfu component on the object named 洞府.
 */
using UnityEngine;
using UnityEngine.UI;
public class xianfunpc : MonoBehaviour
{
    public Text npcName;
    public int npcid;
    public void setName(string arg)
    {
        
        npcName.text = arg;
        loadImage(gameObject, npcid);
    }
    public void fanpaizi()
    {


        Debug.LogError("你翻了" + npcName.text + "的牌子");
        PlayerPrefs.SetString("tishiwenzi", "<color=#2f832d>" + "你翻了" + npcName.text + "的牌子</color>");
        PlayerPrefs.SetString("翻牌子宫女", npcName.text);
        GameObject.Find("洞府").GetComponent<dongfu>().opengongdian();
        GameObject.Find("洞府").GetComponent<dongfu>().setImagePinfei(npcid);
        GameObject.Find("洞府").GetComponent<dongfu>().setpinfeiname(npcName.text);
    }
    public void loadImage(GameObject ob, int id)
    {
        // If no such sprite exists the result is null, and the Image falls back to its own sprite.
        ob.GetComponent<Image>().overrideSprite = Resources.Load("UI/xiuxian/dongfu/" + "meinv" + id, typeof(Sprite)) as Sprite;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
