/*
 * Half a second after Start, unless human or cloths is missing or isStart is off, adds the
 * model-management script, makes cloths a child of human and gives each object its hip component
 * if it lacks one.
 */
using UnityEngine;

/// <summary>
/// 添加脚本
/// </summary>
public class test : MonoBehaviour
{
		public GameObject human;
		public GameObject cloths;
		public bool isStart = true;
		void Start ()
		{
				if (null == human || null == cloths || !isStart) {
						return;
				}

				Invoke ("AddScripHoldTime", 0.5f);
		}

		void AddScripHoldTime ()
		{
				//添加modelmanage脚本
				UIManager.AddModelManageScript ();

				HumanHip script1 = human.GetComponent<HumanHip> ();
				if (null == script1) {
						human.AddComponent<HumanHip> ();
				}

				// Reparenting comes first, so a newly added ClothHip already has human as its
				// parent.
				cloths.transform.parent = human.transform;
				ClothHip script2 = cloths.GetComponent<ClothHip> ();
				if (null == script2) {
						cloths.AddComponent<ClothHip> ();
				}
		}
}
