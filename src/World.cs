/*
 * Builds the road lanes and drives the Gameplay scene: it spawns and scrolls trees, slides newly
 * opened lanes into place, spawns tanks at a rate and across a lane count that grow with
 * tanksPassed, and releases tanks and trees once they pass x -500. Each Lane holds its mesh and
 * its tanks in spawn order. TransitionTo resets lanes, bike and music when Gameplay starts.
 */
using UnityEngine;
using System.Collections.Generic;

class Lane {
	public GameObject geo;
	public GameObject side;
	public List<Tank> Tanks = new List<Tank>();

	/// <summary>
	/// Distance from the spawn point to the newest tank, e.g. a tank at x 450 gives 150; an empty
	/// lane returns float.MaxValue so it always has room.
	/// </summary>
	public float GetSpaceSinceLastTank() {
		if (Tanks.Count > 0) {
			Tank last = Tanks [Tanks.Count - 1];
			return World.LaneStart - last.transform.position.x;
		}
		return float.MaxValue;
	}


	public void Update(float dt) {
		for (int i = 0; i < Tanks.Count; i++) {
			// The index steps back after RemoveAt so the element shifted into slot i is still
			// checked.
			if (Tanks[i].transform.position.x < -500) {
				Tanks[i].Release ();
				Tanks.RemoveAt (i);
				i--;
			}
		}
	}
	public void Clear() {
		while (Tanks.Count > 0) {
			Tanks[0].Release ();
			Tanks.RemoveAt (0);
		}
	}
}

public class World : MonoBehaviour
{
	public Tank tankPrefab;
	public GameObject flatLanePrefab;
	public Foliage treePrefab;
	public AudioSource TitleMusic;
	public AudioSource GameMusic;
	public GameObject side;

	public static World inst;
	public Material[] laneMaterials = new Material[2];

	GameState state;
	static public int MaxLanes = 6;
	static public int LaneWidth = 40;
	/// <summary>
	/// LaneStart is the x where tanks and trees spawn and where inactive lanes wait.
	/// </summary>
	static public int LaneStart = 600;

	Lane[] lanes = new Lane[MaxLanes];

	float tankSpawnTime;
	float maxSpawnTime = 1f;
	float treeSpawnTime;
	public int ActiveLanes = 2;
	List<Foliage> trees = new List<Foliage>();

	/// <summary>
	/// Scroll speed for trees and for lanes sliding into place.
	/// </summary>
	float bikeSpeed = 100;
	float thwartSpawn = 1;

	void Awake() {
		inst = this;
	}
	void Start ()
	{
		for (int i = 0; i < lanes.Length; i++) {
			lanes[i] = new Lane();
			lanes[i].geo = Instantiate (flatLanePrefab) as GameObject;
			lanes[i].geo.transform.localScale = new Vector3 (600, 1f, LaneWidth);
			if (i < ActiveLanes) {
				lanes[i].geo.transform.position = new Vector3 (0, 0, i * LaneWidth);
			} else {
				// Lanes beyond ActiveLanes wait at LaneStart and slide in once they become active.
				lanes[i].geo.transform.position = new Vector3 (LaneStart, 0, i * LaneWidth);
			}

			lanes[i].geo.GetComponent <MeshRenderer> ().material = laneMaterials [i % laneMaterials.Length];
		}
	}

	public void TransitionTo(GameState s) {
		state = s;
		switch (state) {
		case GameState.Gameplay:
			ActiveLanes = 2;
			Bike.inst.Reset ();
			Vector3 pos = side.transform.position;
			pos.x = ActiveLanes * LaneWidth;
			side.transform.position = pos;
			TitleMusic.Stop ();
			GameMusic.Play ();
			for (int i = 0; i < lanes.Length; i++) {
				lanes [i].Clear ();
				if (i < ActiveLanes) {
					lanes [i].geo.transform.position = new Vector3 (0, 0, i * LaneWidth);
				} else {
					lanes [i].geo.transform.position = new Vector3 (LaneStart, 0, i * LaneWidth);
				}
			}
			break;
		case GameState.Title:
			TitleMusic.Play ();
			GameMusic.Stop ();
			break;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch (state) {
		case GameState.Gameplay:
			treeSpawnTime -= Time.deltaTime;
			if (treeSpawnTime < 0) {
				treeSpawnTime = Random.Range (0.1f, .5f);
				Foliage newTree = treePrefab.Create ();
				int laneOffset = Random.Range (1, 3);
				bool farSide = Random.Range (0, 2) == 0;
				if (farSide) {
					// Trees land one or two lanes beyond the road: with 2 active lanes the far
					// side gives z 100 or 140, the near side -40 or -80.
					newTree.transform.position = new Vector3 (LaneStart, 0, (ActiveLanes + laneOffset) * LaneWidth - LaneWidth / 2);
				} else {
					newTree.transform.position = new Vector3 (LaneStart, 0, -laneOffset * LaneWidth);
				}
				trees.Add (newTree);
			}

			for (int i = 0; i < trees.Count; i++) {
				Vector3 pos = trees [i].transform.position;
				pos.x -= bikeSpeed * Time.deltaTime;
				trees [i].transform.position = pos;

				if (pos.x < -500) {
					trees [i].Release ();
					trees.RemoveAt (i);
					i--;
				}
			}

			for (int i = 0; i < lanes.Length; i++) {
				if (i < ActiveLanes) {
					Vector3 pos = lanes[i].geo.transform.position;
					// A lane stops moving once its x is no longer above 0.
					if (pos.x > 0) {
						pos.x -= Time.deltaTime * bikeSpeed;
					}
					lanes[i].geo.transform.position = pos;
				}
			}

			Vector3 sidepos = side.transform.position;
			sidepos.z = (ActiveLanes + 1) * LaneWidth + LaneWidth / 2 + 30;
			side.transform.position = sidepos;

			tankSpawnTime += Time.deltaTime;
			if (tankSpawnTime > maxSpawnTime) {
 				// For example 4 tanks passed with 3 lanes gives 0.6, the cap, so the next interval
 				// is drawn from 0.4 to 1.28 s.
 				float tankmod = GameUI.inst.tanksPassed * 0.05f * ActiveLanes;
				tankmod = Mathf.Clamp(tankmod, 0f, .6f);
				maxSpawnTime = Random.Range (1f-tankmod, 2f-tankmod*1.2f);
				tankSpawnTime = 0;
				// The lane count only rises during a run; TransitionTo sets it back to 2.
				if (GameUI.inst.tanksPassed > 3) {
					ActiveLanes = 3;
				}
				if (GameUI.inst.tanksPassed > 10) {
					ActiveLanes = 4;
				}
				if (GameUI.inst.tanksPassed > 30) {
					ActiveLanes = 5;
				}

				int clusterLanes = 1;
				// Integer Random.Range(10,50) yields 10 to 49, so clusters start once tanksPassed
				// exceeds 10 and are certain from 50; sizes are 2 with three lanes, 2 to 3 with
				// four, 2 to 4 with five.
				if (Random.Range(10,50) < GameUI.inst.tanksPassed) {
					if (ActiveLanes == 3) clusterLanes = 2;
					if (ActiveLanes == 4) clusterLanes = Random.Range(2, 4);
					if (ActiveLanes == 5) clusterLanes = Random.Range(2, 5);
				}
				// Up to ActiveLanes*10 random picks look for a lane whose newest tank is over 120
				// units from the spawn point; the cluster then fills that lane and the ones above
				// it that also have room, stopping after the first success.
				for (int attempt = 0; attempt < ActiveLanes*10; attempt++) {
					int lane = Random.Range(0, ActiveLanes);
					if (lanes[lane].GetSpaceSinceLastTank() > LaneWidth * 3) {
						for (int cluster = 0; cluster < clusterLanes; cluster++) {
							if (lane + cluster < ActiveLanes && lanes[lane + cluster].GetSpaceSinceLastTank() > LaneWidth * 3) {
								Tank newTank = tankPrefab.Create (new Vector3 (LaneStart, 0, (lane + cluster) * LaneWidth));
								lanes [lane + cluster].Tanks.Add (newTank);
							}
						}
						break;
					}
				}

			}
			
			// With three or more lanes a tank spawns at the bike's z every 3 s, since integer
			// Random.Range(3,4) yields 3; it is listed under lane 0 whatever its z, so lane 0's
			// update releases it.
			if (ActiveLanes >= 3) {
				thwartSpawn -= Time.deltaTime;
				if (thwartSpawn < 0) {
					thwartSpawn = Random.Range (3, 4);

					Tank t = tankPrefab.Create (new Vector3 (LaneStart, 0, Bike.inst.transform.position.z));
					lanes [0].Tanks.Add (t);
				}
			}

			for (int i = 0; i < lanes.Length; i++) {
				lanes[i].Update (Time.deltaTime);
			}

			
			break;
		}

	}
}
