/*
 * Spawns enemy waves from a generator object: once its x is at or left of m_transLimit, it jumps
 * back to m_transGen and spawns a wave chosen by the manager's m_game_level. Levels 0 to 2 spawn
 * one enemy from a small prefab pool. Higher levels spawn one to three stacked blocks, and
 * generate_block scales their size, speed and limit with level through SendMessage. m_bCreate and
 * m_steptime form a one-second cooldown between waves. Each enemy gets the generator's parent and
 * receives sset_start after all other setup.
 */
using UnityEngine;

[AddComponentMenu("Game 5 Scripts/Enemy Generate")]
public class G5EnemyGenerate : MonoBehaviour {
	public GameObject		m_manager;
	public GameObject[] 	m_prefabEnemy;
	public Transform		m_transGen;
	public Transform		m_transLimit;
	public float			m_fDev = 1.0f;
	private G5Manager		m_pManager;
	private bool			m_bCreate;
	private float			m_curtime;
	private float			m_steptime;

	// event
	// Use this for initialization
	void Start () {
		// m_manager must carry a G5Manager, since every wave reads its m_game_level. Clearing
		// m_bCreate after the first wave lets the first wrap spawn without waiting out the
		// cooldown.
		m_pManager = m_manager.GetComponent<G5Manager>();
		reset_object();
		m_bCreate = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Cached before the wrap check because reset_object stamps this value into m_steptime.
		this.m_curtime = Time.time;
		if (this.transform.position.x <= m_transLimit.position.x) {
			this.transform.position = m_transGen.position;
			if (!m_bCreate)
				reset_object();
		}
		if (m_bCreate) {
			// Example: a wave at 10.0s sets m_steptime to 10.0. A wrap at 10.8s only repositions,
			// and m_bCreate clears once the time passes 11.0s.
			if (m_curtime - m_steptime > 1.0f)
				m_bCreate = false;
		}
	}

	// method
	void reset_object() {
		if (m_pManager.m_game_level == 0) {
			// Enemy for tutorial
			generate_level_1();
		}
		else if (m_pManager.m_game_level == 1) {
			// Enemy for level up
			generate_level_2();
		}
		else if (m_pManager.m_game_level == 2) {
			// Enemy for base-jump
			generate_level_3();
		}
		else {
			// Only levels 3 and above reach here. The odds are 30% single, 30% double and 40%
			// triple. The second block sits in slot 1, and a third in slot 2 is added only above
			// level 5.
			float chance = Random.value;
			if (chance < 0.3f) {
				// Create single block
				generate_block(2, 0);
			}
			else if (chance < 0.6f) {
				// Create double block
				generate_block(1, 0);
				chance = Random.value;
				if (chance < 0.5f)
					generate_block(1, 1);
				else
					generate_block(0, 1);
			}
			else {
				// Create triple block
				generate_block(0, 0);
				chance = Random.value;
				if (chance < 0.5f) {
					generate_block(1, 1);
				}
				else {
					generate_block(0, 1);
					if (m_pManager.m_game_level > 5)
						generate_block(0, 2);
				}
			}
		}
		m_bCreate = true;
		m_steptime = m_curtime;
	}

	void generate_level_1() {
		GameObject inst;
		Vector3 pos;
		float range;
		// apply position
		range = m_fDev;
		// Example: with m_fDev 1 at (20, 3), x falls in [19, 21] and y in [2.34, 3.66].
		pos = this.transform.position;	// x position from end
		pos.x = Random.Range(this.transform.position.x - range, this.transform.position.x + range);
		pos.y = Random.Range(this.transform.position.y - range * 0.66f, this.transform.position.y + range * 0.66f);
		// create
		inst = (GameObject)Instantiate(m_prefabEnemy[0], pos, Quaternion.identity);
		inst.transform.parent = this.transform.parent;
		inst.SendMessage("sset_start");
	}

	void generate_level_2() {
		GameObject inst;
		Vector3 pos;
		float range;
		int idx;
		// apply position
		range = m_fDev;
		pos = this.transform.position;	// x position from end
		pos.x = Random.Range(this.transform.position.x - range, this.transform.position.x + range);
		pos.y = Random.Range(this.transform.position.y - range * 0.66f, this.transform.position.y + range * 0.66f);
		// select enemy
		range = Random.value;
		// Each of the two prefabs has even odds, so m_prefabEnemy needs at least two entries here.
		if (range < 0.5f)
			idx = 0;
		else
			idx = 1;
		// create
		inst = (GameObject)Instantiate(m_prefabEnemy[idx], pos, Quaternion.identity);
		inst.transform.parent = this.transform.parent;
		inst.SendMessage("sset_start");
	}

	void generate_level_3() {
		GameObject inst;
		Vector3 pos;
		float range;
		int idx;
		// apply position
		range = m_fDev;
		pos = this.transform.position;	// x position from end
		pos.x = Random.Range(this.transform.position.x - range, this.transform.position.x + range);
		pos.y = Random.Range(this.transform.position.y - range * 0.66f, this.transform.position.y + range * 0.66f);
		// select enemy
		range = Random.value;
		// 30% prefab 1, 30% prefab 2, 40% prefab 0, so three entries are needed.
		if (range < 0.3f)
			idx = 1;
		else if (range < 0.6f)
			idx = 2;
		else
			idx = 0;
		// create
		inst = (GameObject)Instantiate(m_prefabEnemy[idx], pos, Quaternion.identity);
		inst.transform.parent = this.transform.parent;
		// The int overload returns 10 to 19, so the 5 values below 15 give a 50% chance of size
		// 1.1.
		range = Random.Range(10, 20);
		if (range < 15.0f) {
			inst.SendMessage("sset_size", 1.1f);
		}
		inst.SendMessage("sset_start");
	}

	void generate_block(int idx, int pos) {
		GameObject inst;
		Vector3 cpos;
		float range;
		// apply position
		range = m_fDev;
		cpos = this.transform.position;	// x position from end
		cpos.x = Random.Range(this.transform.position.x - range, this.transform.position.x + range);
		cpos.y = Random.Range(this.transform.position.y - range * 0.66f, this.transform.position.y + range * 0.66f);
		// create
		inst = (GameObject)Instantiate(m_prefabEnemy[idx], cpos, Quaternion.identity);
		inst.transform.parent = this.transform.parent;
		// set y position by type
		if (idx == 0) {
			// block
			if (pos == 1) {
				// Prefab 0 rises 4 per slot (0, 4, 8). Prefab 1 rises 6 in slot 1 and 1 otherwise.
				// Other indices keep the random y.
				cpos.y += 4;
			}
			else if (pos == 2) {
				cpos.y += 8;
			}
		}
		else if (idx == 1) {
			// floating
			if (pos == 1) {
				cpos.y += 6;
			}
			else {
				cpos.y += 1;
			}
		}
		inst.transform.position = cpos;
		// change status
		range = Random.value;
		// Higher tiers give more and larger enlargements. At level 8 and above, 80% of blocks
		// grow. Since reset_object calls this only from level 3, the "> 1" tier covers just level
		// 3.
		if (m_pManager.m_game_level > 7) {
			if (range < 0.2f)
				inst.SendMessage("sset_size", 1.4f);
			else if (range < 0.4f)
				inst.SendMessage("sset_size", 1.3f);
			else if (range < 0.6f)
				inst.SendMessage("sset_size", 1.2f);
			else if (range < 0.8f)
				inst.SendMessage("sset_size", 1.1f);
		}
		else if (m_pManager.m_game_level > 5) {
			if (range < 0.25f)
				inst.SendMessage("sset_size", 1.3f);
			else if (range < 0.5f)
				inst.SendMessage("sset_size", 1.2f);
			else if (range < 0.75f)
				inst.SendMessage("sset_size", 1.1f);
		}
		else if (m_pManager.m_game_level > 3) {
			if (range < 0.3f)
				inst.SendMessage("sset_size", 1.2f);
			else if (range < 0.6f)
				inst.SendMessage("sset_size", 1.1f);
		}
		else if (m_pManager.m_game_level > 1) {
			if (range < 0.5f)
				inst.SendMessage("sset_size", 1.1f);
		}
		range = Random.value;
		// Above level 8 every block speeds up by at least 1.2. Levels 3 and 4 give 60% of blocks
		// 1.1.
		if (m_pManager.m_game_level > 8) {
			if (range < 0.3f)
				inst.SendMessage("sset_speed", 1.4f);
			else if (range < 0.6f)
				inst.SendMessage("sset_speed", 1.3f);
			else
				inst.SendMessage("sset_speed", 1.2f);
		}
		else if (m_pManager.m_game_level > 6) {
			if (range < 0.3f)
				inst.SendMessage("sset_speed", 1.3f);
			else if (range < 0.6f)
				inst.SendMessage("sset_speed", 1.2f);
			else
				inst.SendMessage("sset_speed", 1.1f);
		}
		else if (m_pManager.m_game_level > 4) {
			if (range < 0.3f)
				inst.SendMessage("sset_speed", 1.2f);
			else if (range < 0.6f)
				inst.SendMessage("sset_speed", 1.1f);
		}
		else if (m_pManager.m_game_level > 2) {
			if (range < 0.6f)
				inst.SendMessage("sset_speed", 1.1f);
		}
		range = Random.value;
		// Re-read because position was overwritten above. The limit lift of 3 or 4 adds to the
		// slot offset. At levels 4 to 7, 70% of blocks get it, and level 3 never does.
		cpos = inst.transform.position;
		if (m_pManager.m_game_level > 7) {
			if (range < 0.5f) {
				inst.SendMessage("sset_limit", 1.2f);
				cpos.y += 4;
			}
			else {
				inst.SendMessage("sset_limit", 1.1f);
				cpos.y += 3;
			}
		}
		else if (m_pManager.m_game_level > 3) {
			if (range < 0.7f) {
				inst.SendMessage("sset_limit", 1.1f);
				cpos.y += 3;
			}
		}
		inst.transform.position = cpos;
		inst.SendMessage("sset_start");
	}
}
