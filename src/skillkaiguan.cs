/*
 * Opens a fresh instance of the skill panel prefab under this object, destroying any previous
 * instance first, and shows itself and the close button; close reverses this.
 */
using UnityEngine;

public class skillkaiguan : MonoBehaviour {
    public GameObject skillPanelPrefab;
    public GameObject tempOB;
    public GameObject closeBtn;
	public void open()
    {
        
        if (tempOB != null)
        {
            Destroy(tempOB);
        }
        GameObject h = Instantiate(skillPanelPrefab);
        // Parent first, then local position and scale, so the panel sits centred at unit scale in
        // this object's space.
        h.transform.SetParent(gameObject.transform);
        h.transform.localPosition = new Vector2(0, 0);
        h.transform.localScale = new Vector2(1, 1);
        tempOB = h;
        gameObject.SetActive(true);
        closeBtn.SetActive(true);

    }
    public void close()
    {


        Destroy(tempOB);
        closeBtn.SetActive(false);
        gameObject.SetActive(false);

    }
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
