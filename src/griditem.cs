/*
 * Builds a grid of 20 item slots and shows which of five keyed items are held. Start adds the five
 * key strings, instantiates the slots under this transform and calls show. show keeps the keys
 * whose me.GetInt value is above zero, writes them into the first slots in key order and hides the
 * rest. OnEnable repeats show on each activation.
 */
using System.Collections.Generic;
using UnityEngine;

public class griditem : MonoBehaviour
{
    public GameObject itemPrefab;
    public List<string> itemkeylist;
    public List<GameObject> itemlist;
    // Use this for initialization
    void Start()
    {
        itemkeylist.Add("白玉石");
        itemkeylist.Add("绿玉石");
        itemkeylist.Add("蓝玉石");
        itemkeylist.Add("紫玉石");
        itemkeylist.Add("金玉石");
        // The slot count is fixed at 20, so held keys past the twentieth would have no slot.
        for (int i = 0; i < 20; i++)
        {
            GameObject itemlistone = GameObject.Instantiate(itemPrefab);
            itemlistone.transform.SetParent(transform);
            // SetParent keeps world scale by default, so the local scale is reset to 1 for each
            // slot.
            itemlistone.transform.localScale = new Vector2(1f, 1f);
            itemlist.Add(itemlistone);
        }
        show();
    }

    /// <summary>
    /// On the first activation OnEnable runs before Start, so this show only sees slots already in
    /// itemlist; Start calls show again once the slots exist.
    /// </summary>
    void OnEnable()
    {
        show();
    }
    public void open()
    {
        gameObject.SetActive(true);
    }
    public void close() {
        gameObject.SetActive(false);
    }

    public void show() {
        List<string> showkeylist = new List<string>();
        for (int i = 0; i < itemkeylist.Count; i++)
        {
            string key = itemkeylist[i];
            if (me.GetInt(key) > 0)
            {
                showkeylist.Add(key);
            }
        }
        int showlength = showkeylist.Count;
        for (int i = 0; i < itemlist.Count; i++)
        {
            if (i < showlength)
            {
                Debug.LogError("griditem i ==" + i);
                // The label is the key, an X, then the count, for example 白玉石X3.
                string str = showkeylist[i] + "X" + me.GetInt(showkeylist[i]);
                itemlist[i].GetComponent<itemprefabShow>().setTx(str);
                itemlist[i].SetActive(true);
            }
            else
            {
                itemlist[i].SetActive(false);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
