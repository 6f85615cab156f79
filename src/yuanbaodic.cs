/*
 * One row of data/yuanbao.xml, filled by InitXml.yuanbaoxml: the goods sold for 元宝, with its
 * description, name, amount and price.
 */
using UnityEngine;

public class yuanbaodic : MonoBehaviour {
	public int id;
	public string des;
	public string myname;
	public int num;
	public int price;
}
