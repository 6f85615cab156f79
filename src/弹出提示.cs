/*
 * A floating tip: settxt sets its text, and each frame it moves down 0.5 units with x pinned to 0,
 * destroying itself once y drops below -50.
 */
using UnityEngine;
using UnityEngine.UI;

public class 弹出提示 : MonoBehaviour {
    public Text tx;

    void Start()
    {

    }
    public void settxt(string arg)
    {
        tx.text = arg;
    }

    void  Update()
    {
        transform.localPosition = new Vector2(0, transform.localPosition.y-0.5f); 
        if(transform.localPosition.y<-50f)
        {
            Destroy(this.gameObject);
        }
    }
}
