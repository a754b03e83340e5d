/*
 * Holds one grid item's goods, type and model identifiers and URLs.
 */
using UnityEngine;

public class UIPictureInfo : MonoBehaviour {

	public string goods_id;
	public string type;
	public string mod_id;
	public string ui_url;
	public string mod_url;
	public string type_name;
}
