using UnityEngine;

public class guangqiu : MonoBehaviour {

    private int i;
    public Texture[] ani = new Texture[14];
    public float rotateSpeed = 1;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(0, 0, 2*rotateSpeed);
    }

    void OnAni()
    {
        Debug.LogError("OnAni ... is here");
        if (i == ani.Length)
            i = 0;
        transform.GetComponent<Renderer>().material.mainTexture = ani[i];        
        i++;
    }
}
