/*
 * Draws a button that takes objects from a pool into a list, plus one button per listed object
 * that gives it back to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class Main : MonoBehaviour {

	CGameObjectPool<GameObject> monster_pool;

	List<GameObject> monsters;

	List<GameObject> remove_list;

	void Start () {

		int number = 0;
		monster_pool = new CGameObjectPool<GameObject> (5, ()=>{
			++number;
			GameObject obj = new GameObject ("monster" + number);
			return obj;
		});

		monsters = new List<GameObject> ();
		remove_list = new List<GameObject>();

	}

	void OnGUI(){
		if (GUI.Button (new Rect (200, 100, 100, 50), "Generate")) {
			GameObject monster = monster_pool.pop ();
			monsters.Add (monster);
		}

		int index = 0;
		monsters.ForEach (obj=>{
			if(GUI.Button (new Rect (0, index * 50, 100, 50), obj.name)) {
				remove_list.Add(obj);
				monster_pool.push( obj );
			}
			++index;
		});

		// Removals are collected and applied here, after ForEach has finished walking monsters, so
		// the list is not changed mid-walk.
		if (remove_list.Count > 0) {
			remove_list.ForEach (obj=>{
				monsters.Remove(obj);
			});
			remove_list.Clear();
		}
	}
}
