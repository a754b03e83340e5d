using UnityEngine;

/// <summary>
/// Cloth model and picture info.
/// </summary>
public class ClothModelMapPicInfo {

	public string goods_id;
	public string type;
	public string mod_id;
	public string ui_url;
	public string mod_url;
	public string type_name;

}
