using UnityEngine;

public class donghua : MonoBehaviour {

	public Sprite[] Sprites;
	public float speed;
	private SpriteRenderer spriterenderer;
	
	// Use this for initialization
	void Start () {
		spriterenderer= GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		int index=(int) (Time.time*speed)% Sprites.Length;
		spriterenderer.sprite=Sprites[index];
	}
}
