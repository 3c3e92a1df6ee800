/*
 * Spawns location items over time. Start creates one pool per template, sized from count, and
 * subscribes to a FixedTimer. Each time the timer fires, at most one empty slot per pool is filled
 * through the spawner with the same index.
 */
using UnityEngine;

public class LocationItemController : MonoBehaviour {
	public Item[] itemsTemplate;
	public int[] count;
	public SpawnerController[] spawners;
	public float deltaTime;

	private Item[][] itemsPool;

	private void Start() {
		// itemsTemplate and spawners are read with the same index as count, so each needs at least
		// count.Length entries.
		itemsPool = new Item[count.Length][];
		for(int i = 0; i < count.Length; i++) {
			itemsPool[i] = new Item[count[i]];
		}

		FixedTimer casual = Timer.Create<FixedTimer>(this.gameObject);
		casual.SetTime(deltaTime);
		casual.OnTimeIsUp += OnTimerIsUp;
	}

	private void OnTimerIsUp(Timer t) {
		for(int i = 0; i < itemsPool.Length; i++) {
			for(int j = 0; j < itemsPool[i].Length; j++) {
				// A destroyed Unity object compares equal to null, so its slot counts as empty and
				// is refilled.
				if(itemsPool[i][j] == null) {
					itemsPool[i][j] = spawners[i].SpawnObject(itemsTemplate[i].gameObject).GetComponent<Item>();
					itemsPool[i][j].transform.parent = this.transform;
					break;
				}
			}
		}
	}
}
