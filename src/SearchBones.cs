using UnityEngine;
using System.Collections.Generic;

namespace SearchBones
{
	/// <summary>
	/// Finds the bones of a loaded model and maps them by name.
	/// </summary>
	public class Search : MonoBehaviour {

		/// <summary>
		/// Every transform under tran, tran itself first.
		/// </summary>
		public static Transform[] GetBoneTranArr (Transform tran) {
			return tran.GetComponentsInChildren<Transform> ();
		}

		/// <summary>
		/// Bone name to transform; of two bones with one name the later one is kept.
		/// </summary>
		public static Dictionary<string, Transform> GetBoneDic (Transform[] bones) {
			Dictionary<string, Transform> dic = new Dictionary<string, Transform> ();
			for (int i=0; i<bones.Length; i++) {
				dic [bones [i].name] = bones [i];
			}
			return dic;
		}
	}
}
