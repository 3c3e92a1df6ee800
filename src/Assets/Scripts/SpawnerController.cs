using UnityEngine;

// puts copies of templates at random points within radius of the spawner
public class SpawnerController : MonoBehaviour {
	// indexed by Fish.Type
	public GameObject[] templates;
	public float radius;

	public GameObject SpawnObject(int index) {
		return SpawnObject(templates[index]);
	}

	public GameObject SpawnObject(GameObject template) {
		Vector3 point = transform.position + Random.insideUnitSphere * radius;
		GameObject result = (GameObject)Instantiate(template, point, template.transform.rotation);
		result.active = true;
		return result;
	}
}
