/*
 * On touching a Block, the bomb spawns another objBom at its own spot, takes one HP from that
 * block and destroys itself; touching a Bound only destroys it.
 */
using UnityEngine;

public class Bom : MonoBehaviour
{

	
	public GameObject objBom;// 仕掛け爆弾
	private GameObject objSystem;//ゲームシステム
	
	// Use this for initialization
	void Start()
	{
	}
	
	//衝突時ブロックにダメージ
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag=="Block")
		{
			//爆弾増殖
			Instantiate(objBom,transform.position,transform.rotation);
			Block component = other.gameObject.GetComponent<Block>();
			component.HP -= 1;
			//爆弾を削除
			Destroy(this.gameObject);
		}
		if(other.gameObject.tag=="Bound")
		{
			Destroy(this.gameObject);
		}
	}
	
	
}
