/*
 * A standalone test monster. It fires a prefab arrow every shootDelay seconds and climbs at the
 * camera scroll speed once the player is within 80 units below it. It loses one health per ENTER
 * trigger from a MyMissile or SpecialMissile root, and at zero it adds 1024 score, spawns a coin
 * and destroys itself. Dropping more than 10 pixels below the screen bottom also destroys it; it
 * uses Instantiate and Destroy rather than pooling.
 */
using UnityEngine;

public class MonsterSample : MonoBehaviour
{
	public GUIText consoleText;
	public SmoothMoves.BoneAnimation monster;
	
	private float curTime;
	public float shootDelay = 5.0f;
	
	public GameObject arrowPerfab;
	
	public GameObject Coin;

	public MonsterSpawnManager manager;
	
	public int healthPoint = 60;
	
	void Start()
	{
		monster.RegisterColliderTriggerDelegate( OnDamaged );
	}
	
	void Update()
	{
		curTime += Time.deltaTime;
		if(curTime >= shootDelay)
		{
			MakeMissile();
			curTime = 0.0f;
		}
		
		Vector3 playerPosition = GameManager.Instance.GetPlayerPosition();
		if(playerPosition.y + 80.0f > this.transform.position.y)
		{
			MainCamera camera = GameManager.Instance.GetMainCameraObject();
			this.transform.Translate(new Vector3(0.0f, Time.deltaTime * camera.GetscrollSpeed()));
		}
		
		CheckScreenOut();
		
		if(healthPoint <= 0)
		{
			DropCoin();
			GameObject.Destroy(this.gameObject);
		}
	}

	void CheckScreenOut()
	{
		if( GameManager.Instance.GetMainCamera().WorldToScreenPoint(this.transform.position).y < -10.0f )
		{
			GameObject.Destroy(this.gameObject);
		}
	}
	
	void MakeMissile()
	{
		Vector3 spawnPosition = this.transform.position;
		// Spawned objects sit 0.1 further along z than the monster.
		spawnPosition.z += 0.1f;
		GameObject.Instantiate(arrowPerfab, spawnPosition, arrowPerfab.transform.rotation);
	}
	
	void DropCoin()
	{
		GameManager.Instance.AddScore(1024);
		Vector3 spawnPosition = this.transform.position;
		spawnPosition.z += 0.1f;
		GameObject.Instantiate(Coin, spawnPosition, Quaternion.identity);
	}

	public void OnDamaged( SmoothMoves.ColliderTriggerEvent triggerEvent )
	{
		if(triggerEvent.triggerType != SmoothMoves.ColliderTriggerEvent.TRIGGER_TYPE.ENTER)
		{
			return;
		}
		
		string tag = triggerEvent.otherCollider.transform.root.tag;
		if( tag == "MyMissile" || tag == "SpecialMissile" )
		{
			--healthPoint;
			monster.Blend("Damaged");
			consoleText.text = healthPoint.ToString();
		}		
	}
}
