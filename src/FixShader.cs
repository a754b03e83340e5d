using UnityEngine;

/// <summary>
/// Gives each material of a loaded model the player's shader of the same name, in place of the one
/// that came with the asset bundle.
/// </summary>
public class FixShader : MonoBehaviour {

	void Start () {
		Renderer[] rens = GetComponentsInChildren<Renderer> ();
		for (int i=0; i<rens.Length; i++) {
			Material[] mats = rens [i].materials;
			for (int j=0; j<mats.Length; j++) {
				mats [j].shader = Shader.Find (mats [j].shader.name);
			}
		}
	}
}
