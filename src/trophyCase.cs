/*
 * Builds a trophy display when the scene starts. For each of eight levels and three difficulties
 * it reads a saved medal value from PlayerPrefs, places that level's trophy prefab at a
 * container's position, and paints it to match the medal. colorTrophy labels each copy through its
 * TrophyDetails component, swaps the materials on known child parts, and then moves it under
 * trophyParent. ColorUniques then walks the tagged children of uniquesParent, numbers them in
 * order, shows each item's collected count, and paints items with a zero count. RemoveUniques
 * clears those same counters using the same numbering, so both methods depend on the children's
 * order and tags staying the same.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class trophyCase : MonoBehaviour
{
	/// <summary>
	/// Used for trophies that were not earned and for unique items that were never collected.
	/// </summary>
	public Material phantomMaterial;
	public Material goldMaterial;
	public Material silverMaterial;
	public Material bronzeMaterial;
	/// <summary>
	/// There is one prefab per level, and each is copied three times, once for each difficulty
	/// slot.
	/// </summary>
	public GameObject trophyPrefabLevel1;
	public GameObject trophyPrefabLevel2;
	public GameObject trophyPrefabLevel3;
	public GameObject trophyPrefabLevel4;
	public GameObject trophyPrefabLevel5;
	public GameObject trophyPrefabLevel6;
	public GameObject trophyPrefabLevel7;
	public GameObject trophyPrefabLevel8;
	/// <summary>
	/// Only the position of a container is used; the trophy's rotation comes from elsewhere in
	/// Start.
	/// </summary>
	public GameObject trophyContainerLevel1Easy;
	public GameObject trophyContainerLevel1Med;
	public GameObject trophyContainerLevel1Hard;
	public GameObject trophyContainerLevel2Easy;
	public GameObject trophyContainerLevel2Med;
	public GameObject trophyContainerLevel2Hard;
	public GameObject trophyContainerLevel3Easy;
	public GameObject trophyContainerLevel3Med;
	public GameObject trophyContainerLevel3Hard;
	public GameObject trophyContainerLevel4Easy;
	public GameObject trophyContainerLevel4Med;
	public GameObject trophyContainerLevel4Hard;
	public GameObject trophyContainerLevel5Easy;
	public GameObject trophyContainerLevel5Med;
	public GameObject trophyContainerLevel5Hard;
	public GameObject trophyContainerLevel6Easy;
	public GameObject trophyContainerLevel6Med;
	public GameObject trophyContainerLevel6Hard;
	public GameObject trophyContainerLevel7Easy;
	public GameObject trophyContainerLevel7Med;
	public GameObject trophyContainerLevel7Hard;
	public GameObject trophyContainerLevel8Easy;
	public GameObject trophyContainerLevel8Med;
	public GameObject trophyContainerLevel8Hard;
	/// <summary>
	/// Every trophy made in Start is moved under this object, at the end of colorTrophy.
	/// </summary>
	public GameObject trophyParent;
	/// <summary>
	/// Only the direct children of this object that carry the "zoomable" tag count as unique items.
	/// </summary>
	public GameObject uniquesParent;
	/// <summary>
	/// Names of trophy parts that get recoloured. Each name is looked up as a direct child of the
	/// trophy, and a name the prefab lacks is simply skipped.
	/// </summary>
	private string[] trophyList;

	public trophyCase()
	{
		trophyList = (new string[] { "Skeet", "Shell", "ShellEnd", "TrophyHandle", "TrophyNatTop", "Reticle", "Guide", "LowerBarrel", "Forearm", "BarrelConnector", "shotgunButt", "UpperBarrel" });
	}

	/// <summary>
	/// The saved value for each key defaults to 0, which colorTrophy shows as not achieved. The
	/// keys use "Med" while the display names use "Medium". ColorUniques runs last, after all 24
	/// trophies have been placed.
	/// </summary>
	public virtual void Start()
	{
		GameObject gameObject = null;
		int num = 0;
		num = PlayerPrefs.GetInt("Level1EasyTrophy", 0);
		// Levels 1, 4 and 8 use fixed rotations: Euler(60,90,0) for level 1 and Euler(90,0,0) for
		// levels 4 and 8.
		gameObject = Instantiate(trophyPrefabLevel1, trophyContainerLevel1Easy.transform.position, Quaternion.Euler(60.0f, 90.0f, 0.0f));
		colorTrophy(gameObject, num, "Level1 Easy Trophy");
		num = PlayerPrefs.GetInt("Level1MedTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel1, trophyContainerLevel1Med.transform.position, Quaternion.Euler(60.0f, 90.0f, 0.0f));
		colorTrophy(gameObject, num, "Level1 Medium Trophy");
		num = PlayerPrefs.GetInt("Level1HardTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel1, trophyContainerLevel1Hard.transform.position, Quaternion.Euler(60.0f, 90.0f, 0.0f));
		colorTrophy(gameObject, num, "Level1 Hard Trophy");
		num = PlayerPrefs.GetInt("Level2EasyTrophy", 0);
		// Levels 2, 3, 5, 6 and 7 reuse the rotation stored on their prefab.
		gameObject = Instantiate(trophyPrefabLevel2, trophyContainerLevel2Easy.transform.position, trophyPrefabLevel2.transform.rotation);
		colorTrophy(gameObject, num, "Level2 Easy Trophy");
		num = PlayerPrefs.GetInt("Level2MedTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel2, trophyContainerLevel2Med.transform.position, trophyPrefabLevel2.transform.rotation);
		colorTrophy(gameObject, num, "Level2 Medium Trophy");
		num = PlayerPrefs.GetInt("Level2HardTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel2, trophyContainerLevel2Hard.transform.position, trophyPrefabLevel2.transform.rotation);
		colorTrophy(gameObject, num, "Level2 Hard Trophy");
		num = PlayerPrefs.GetInt("Level3EasyTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel3, trophyContainerLevel3Easy.transform.position, trophyPrefabLevel3.transform.rotation);
		colorTrophy(gameObject, num, "Level3 Easy Trophy");
		num = PlayerPrefs.GetInt("Level3MedTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel3, trophyContainerLevel3Med.transform.position, trophyPrefabLevel3.transform.rotation);
		colorTrophy(gameObject, num, "Level3 Medium Trophy");
		num = PlayerPrefs.GetInt("Level3HardTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel3, trophyContainerLevel3Hard.transform.position, trophyPrefabLevel3.transform.rotation);
		colorTrophy(gameObject, num, "Level3 Hard Trophy");
		num = PlayerPrefs.GetInt("Level4EasyTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel4, trophyContainerLevel4Easy.transform.position, Quaternion.Euler(90.0f, 0.0f, 0.0f));
		colorTrophy(gameObject, num, "Level4 Easy Trophy");
		num = PlayerPrefs.GetInt("Level4MedTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel4, trophyContainerLevel4Med.transform.position, Quaternion.Euler(90.0f, 0.0f, 0.0f));
		colorTrophy(gameObject, num, "Level4 Medium Trophy");
		num = PlayerPrefs.GetInt("Level4HardTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel4, trophyContainerLevel4Hard.transform.position, Quaternion.Euler(90.0f, 0.0f, 0.0f));
		colorTrophy(gameObject, num, "Level4 Hard Trophy");
		num = PlayerPrefs.GetInt("Level5EasyTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel5, trophyContainerLevel5Easy.transform.position, trophyPrefabLevel5.transform.rotation);
		colorTrophy(gameObject, num, "Level5 Easy Trophy");
		num = PlayerPrefs.GetInt("Level5MedTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel5, trophyContainerLevel5Med.transform.position, trophyPrefabLevel5.transform.rotation);
		colorTrophy(gameObject, num, "Level5 Medium Trophy");
		num = PlayerPrefs.GetInt("Level5HardTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel5, trophyContainerLevel5Hard.transform.position, trophyPrefabLevel5.transform.rotation);
		colorTrophy(gameObject, num, "Level5 Hard Trophy");
		num = PlayerPrefs.GetInt("Level6EasyTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel6, trophyContainerLevel6Easy.transform.position, trophyPrefabLevel6.transform.rotation);
		colorTrophy(gameObject, num, "Level6 Easy Trophy");
		num = PlayerPrefs.GetInt("Level6MedTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel6, trophyContainerLevel6Med.transform.position, trophyPrefabLevel6.transform.rotation);
		colorTrophy(gameObject, num, "Level6 Medium Trophy");
		num = PlayerPrefs.GetInt("Level6HardTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel6, trophyContainerLevel6Hard.transform.position, trophyPrefabLevel6.transform.rotation);
		colorTrophy(gameObject, num, "Level6 Hard Trophy");
		num = PlayerPrefs.GetInt("Level7EasyTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel7, trophyContainerLevel7Easy.transform.position, trophyPrefabLevel7.transform.rotation);
		colorTrophy(gameObject, num, "Level7 Easy Trophy");
		num = PlayerPrefs.GetInt("Level7MedTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel7, trophyContainerLevel7Med.transform.position, trophyPrefabLevel7.transform.rotation);
		colorTrophy(gameObject, num, "Level7 Medium Trophy");
		num = PlayerPrefs.GetInt("Level7HardTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel7, trophyContainerLevel7Hard.transform.position, trophyPrefabLevel7.transform.rotation);
		colorTrophy(gameObject, num, "Level7 Hard Trophy");
		num = PlayerPrefs.GetInt("Level8EasyTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel8, trophyContainerLevel8Easy.transform.position, Quaternion.Euler(90.0f, 0.0f, 0.0f));
		colorTrophy(gameObject, num, "Level8 Easy Trophy");
		num = PlayerPrefs.GetInt("Level8MedTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel8, trophyContainerLevel8Med.transform.position, Quaternion.Euler(90.0f, 0.0f, 0.0f));
		colorTrophy(gameObject, num, "Level8 Medium Trophy");
		num = PlayerPrefs.GetInt("Level8HardTrophy", 0);
		gameObject = Instantiate(trophyPrefabLevel8, trophyContainerLevel8Hard.transform.position, Quaternion.Euler(90.0f, 0.0f, 0.0f));
		colorTrophy(gameObject, num, "Level8 Hard Trophy");
		ColorUniques();
	}

	/// <summary>
	/// Maps the saved value to a look: 0 is phantom, 1 gold, 2 silver and 3 bronze. Any other value
	/// still sets the name and parent, but leaves the materials and the details text as the prefab
	/// had them. Throws if the trophy has no TrophyDetails component.
	/// </summary>
	public virtual void colorTrophy(GameObject trophy, int trophyAchieved, string trophyName)
	{
		trophy.GetComponent<TrophyDetails>().trophyName = trophyName;
		switch (trophyAchieved)
		{
			case 0:
			{
				int j = 0;
				string[] tempList = trophyList;
				// Goes through every name in trophyList; the four case branches differ only in the
				// material and the text they set.
				for (int i = tempList.Length; j < i; j++)
				{
					Transform transform = trophy.transform.FindChild(tempList[j]);
					// A part that is not found is skipped, but a part that is found and has no
					// Renderer would throw on the next line.
					if (transform)
					{
						transform.GetComponent<Renderer>().material = phantomMaterial;
					}
				}
				trophy.GetComponent<TrophyDetails>().trophyDetails = "Not achieved";
				break;
			}
			case 1:
			{
				int l = 0;
				string[] tempList2 = trophyList;
				for (int k = tempList2.Length; l < k; l++)
				{
					Transform transform2 = trophy.transform.FindChild(tempList2[l]);
					if (transform2)
					{
						transform2.GetComponent<Renderer>().material = goldMaterial;
					}
				}
				trophy.GetComponent<TrophyDetails>().trophyDetails = "Gold achieved";
				break;
			}
			case 2:
			{
				int m = 0;
				string[] tempList3 = trophyList;
				for (int n = tempList3.Length; m < n; m++)
				{
					Transform transform3 = trophy.transform.FindChild(tempList3[m]);
					if (transform3)
					{
						transform3.GetComponent<Renderer>().material = silverMaterial;
					}
				}
				trophy.GetComponent<TrophyDetails>().trophyDetails = "Silver achieved";
				break;
			}
			case 3:
			{
				int o = 0;
				string[] tempList4 = trophyList;
				for (int p = tempList4.Length; o < p; o++)
				{
					Transform transform4 = trophy.transform.FindChild(tempList4[o]);
					if (transform4)
					{
						transform4.GetComponent<Renderer>().material = bronzeMaterial;
					}
				}
				trophy.GetComponent<TrophyDetails>().trophyDetails = "Bronze achieved";
				break;
			}
		}
		// SetParent with one argument keeps the world position, so the trophy stays where it was
		// placed at the container.
		trophy.transform.SetParent(trophyParent.transform);
	}

	/// <summary>
	/// Unlike the trophies, unique items are not created here; they already sit in the scene under
	/// uniquesParent, and only their details text and materials are changed.
	/// </summary>
	public virtual void ColorUniques()
	{
		// The index grows only for tagged children, so untagged children in between do not use up
		// a key. For example, children A (tagged), B (untagged) and C (tagged) read Unique0 and
		// Unique1.
		int num = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(uniquesParent.transform);
		while (enumerator.MoveNext())
		{
			Transform transform = (Transform)enumerator.Current;
			if (transform.gameObject.CompareTag("zoomable"))
			{
				// A key that was never saved reads as 0, so the item is treated as not collected.
				int num2 = PlayerPrefs.GetInt("Unique" + num, 0);
				print("Unique item " + transform.name + ", index: " + num + ", count: " + num2);
				UnityRuntimeServices.Update(enumerator, transform);
				transform.GetComponent<TrophyDetails>().trophyDetails = "Collected: " + num2;
				UnityRuntimeServices.Update(enumerator, transform);
				// Only items with a count of zero are painted; collected items keep the materials
				// they already have.
				if (num2 == 0)
				{
					// Painting reaches the item's children and grandchildren. The item's own
					// renderer and anything deeper than two levels are left as they are.
					IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(transform);
					UnityRuntimeServices.Update(enumerator, transform);
					while (enumerator2.MoveNext())
					{
						Transform transform2 = (Transform)enumerator2.Current;
						if (transform2.GetComponent<Renderer>())
						{
							// The materials array read from the renderer is filled with
							// phantomMaterial in every slot and then assigned back, so every slot
							// is covered and not just the first one.
							Material[] materials = transform2.GetComponent<Renderer>().materials;
							UnityRuntimeServices.Update(enumerator2, transform2);
							for (int i = 0; i < materials.Length; i++)
							{
								materials[i] = phantomMaterial;
							}
							transform2.GetComponent<Renderer>().materials = materials;
							UnityRuntimeServices.Update(enumerator2, transform2);
							// This sets the first slot again to the same phantom material after
							// the whole array has been assigned.
							transform2.GetComponent<Renderer>().material = phantomMaterial;
							UnityRuntimeServices.Update(enumerator2, transform2);
						}
						IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(transform2);
						UnityRuntimeServices.Update(enumerator2, transform2);
						while (enumerator3.MoveNext())
						{
							Transform transform3 = (Transform)enumerator3.Current;
							if (transform3.GetComponent<Renderer>())
							{
								// For grandchildren the single material is set first and then
								// every slot is filled, which ends in the same state as for the
								// children.
								transform3.GetComponent<Renderer>().material = phantomMaterial;
								UnityRuntimeServices.Update(enumerator3, transform3);
								Material[] materials2 = transform3.GetComponent<Renderer>().materials;
								UnityRuntimeServices.Update(enumerator3, transform3);
								for (int j = 0; j < materials2.Length; j++)
								{
									materials2[j] = phantomMaterial;
								}
								transform3.GetComponent<Renderer>().materials = materials2;
								UnityRuntimeServices.Update(enumerator3, transform3);
							}
						}
					}
				}
				num++;
			}
		}
	}

	/// <summary>
	/// Sets every tagged unique item's counter back to 0, using the same index order as
	/// ColorUniques. It does not repaint or relabel anything, so the display only changes when
	/// ColorUniques runs again.
	/// </summary>
	public virtual void RemoveUniques()
	{
		int num = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(uniquesParent.transform);
		while (enumerator.MoveNext())
		{
			Transform transform = (Transform)enumerator.Current;
			if (transform.gameObject.CompareTag("zoomable"))
			{
				// The current count is read only for the log line below; it is overwritten right
				// after.
				int num2 = PlayerPrefs.GetInt("Unique" + num, 0);
				print("Unique item " + transform.name + ", index: " + num + ", count: " + num2);
				UnityRuntimeServices.Update(enumerator, transform);
				PlayerPrefs.SetInt("Unique" + num, 0);
				num++;
			}
		}
	}

	public virtual void Main()
	{
	}
}
