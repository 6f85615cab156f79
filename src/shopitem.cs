/*
 * One shop entry: it shows name, price and description, opens the confirm panel through the `shop`
 * on the object named 商城, and on `buy` trades `Price` yuanbao for `Num` units stored under `Name`.
 */
using UnityEngine;
using UnityEngine.UI;
public class shopitem : MonoBehaviour {
	
	public Text itemName;
	
	public Text itemPrice;
	
	public Text itemDes;
	
	public string Name;
	
	public string Des;
	
	public int Price;
	
	public int Num;

	
	public void buy () {
		int yuanbao = me.GetInt ("元宝");
		// An exact balance is enough; a shortfall leaves everything unchanged apart from the
		// message.
		if (yuanbao < Price) {
			
			PlayerPrefs.SetString ("tishiwenzi2", "你的元宝数量不足!");
			return;
		}

		me.AddInt("元宝",-Price);
		PlayerPrefs.SetString ("tishiwenzi2", "你购买了" + itemName.text);
		me.AddInt (Name, Num);


		
	}
	
	public void buyPre () {
		GameObject tempob = GameObject.Find ("商城");
		tempob.GetComponent<shop> ().调用购买面板 (itemDes.text, this.gameObject);
		
	}
	public void setName(string arg)
	{
		Debug.LogError ("我的名字被设置为" + arg);
		itemName.text = arg;
	}
	public void setPrice(int price)
	{
		Price = price;
		itemPrice.text = string.Empty + price;
		
	}
	public void setDes(string arg)
	{
		Des = arg;
		itemDes.text =  arg;
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
