/*
 * Inventory slot that shows an item as name X count, opens the shared item info box for it, and
 * consumes it. showItemUI stores this slot in the box as 当前物品, so the box's use button later calls
 * back into useItem here.
 */
using UnityEngine;
using UnityEngine.UI;
public class item : MonoBehaviour {
    public itemdic dic;
    public string itemName;
    public int itemNum;
    public Text itemTxt;
    public GameObject 物品信息框;
    public void show(string name, int num) {
        this.itemName = name;
        this.itemNum = num;
        itemTxt.text = name + "X" + num;
    }
    public void showItemUI() {
        物品信息框 = GameObject.Find("背包").GetComponent<beibao>().物品信息框;
        物品信息框.GetComponent<itemmsg>().当前物品 = this.gameObject;
        物品信息框.GetComponent<itemmsg>().show(this.dic);
        物品信息框.transform.localPosition = new Vector2(216f, 物品信息框.transform.localPosition.y);
        Debug.LogError("这个展示的信息是showItemUI" + Random.Range(1, 9999) + "itemNum==" + itemNum);
    }

    public void useItem() {
        //消耗品
        PlayerPrefs.SetString("tishiwenzi", "你使用了" + itemName);
        // Using an item writes 100 to the value keyed by the item's own name through me, then
        // destroys the slot.
        me.SetInt(itemName,100);
        Debug.LogError("此处应该设置技能了");
        Destroy(this.gameObject);
    }
    // Use this for initialization
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        
    }
}
