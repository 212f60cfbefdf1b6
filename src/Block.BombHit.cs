/*
 * When an object tagged Bom touches the block, 100 points go to the scene's Game, HP drops by one,
 * a sound plays, and at zero HP the block flashes, may drop a bonus and is destroyed.
 */
using UnityEngine;

public partial class Block : MonoBehaviour
{
	public GameObject[] objBloke;
	public GameObject Heart;

	public GameObject bonusLife;
	public GameObject bonusBomb;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag=="Bom")
		{
			Game Sys = GameObject.FindObjectOfType(typeof(Game)) as Game;
			Sys.Score=Sys.Score+100;
			//ブロックを消す
			this.HP--;
			if(this.HP==2)
				this.GetComponent<SpriteRenderer>().sprite=Heart.GetComponent<SpriteRenderer>().sprite;
			//効果音
			GameObject se = (GameObject)Resources.Load("SE");
			se.GetComponent<AudioSource>().clip = se.GetComponent<DeleteBlockSE>().clips;
			Instantiate(se.gameObject,transform.position,transform.rotation);
			
			if(this.HP==0){
				//火花エフェクト
				GameObject effect = (GameObject)Resources.Load("BlockFlash");
				Instantiate(effect,transform.position,transform.rotation);
			
			
			//アイテムを落とす
				if(transform.position.x==4f)
				{
					// Integer Random.Range excludes the upper bound, so i is 1 to 11; 2 drops a
					// life and 5 a bomb, each one chance in 11.
					int i=Random.Range(1,12);
					if(i==2)
						Instantiate(bonusLife,transform.position,transform.rotation);
					if(i==5)
						Instantiate(bonusBomb,transform.position,transform.rotation);
				}
			
				Destroy(this.gameObject);
			}
		}
		
	}
}
