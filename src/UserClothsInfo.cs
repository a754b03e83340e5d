using System.Collections.Generic;

/// <summary>
/// Size codes with their labels, measurements and fit types, and the size for a height and weight.
/// </summary>
public class UserClothsInfo {

	public static Dictionary<string, string> clothSize;

	public static string jiankuan;
	public static string xiuchang;
	public static string xiongwei;
	public static string yaowei;
	public static string kuchang;

	static string[] sizes = { "S", "M", "L", "XL", "XXL" };
	static string[] labels = { "155/80A", "160/84A", "165/88A", "170/92A", "175/96A" };
	static string[] leixing = { "修身", "修身", "标准", "宽松", "宽松" };

	/**	<尺码字典，每次重建>*/
	public static void colthSizeDic () {
		clothSize = new Dictionary<string, string> ();
		for (int i=0; i<sizes.Length; i++) {
			clothSize.Add (sizes [i], labels [i]);
		}
	}

	/// <summary>
	/// The larger of the sizes by height (S below 160 cm, one size up each 5 cm) and by weight (S
	/// below 50 kg, one up each 5 kg): 158 cm and 45 kg give "S". Sets that size's measurements.
	/// </summary>
	public static string calSize (double height, double weight) {
		int i = System.Math.Max (SizeIndex (height, 160), SizeIndex (weight, 50));
		jiankuan = (37 + i) + "cm";
		xiuchang = (57 + i * 1.5) + "cm";
		xiongwei = (84 + i * 4) + "cm";
		yaowei = (66 + i * 4) + "cm";
		kuchang = (98 + i * 3) + "cm";
		return sizes [i];
	}

	static int SizeIndex (double value, double sLimit) {
		int i = 0;
		while (i < sizes.Length - 1 && value >= sLimit + i * 5) {
			i++;
		}
		return i;
	}

	/**	<尺码对应的版型>*/
	public static string Leixing (string size) {
		return leixing [System.Array.IndexOf (sizes, size)];
	}
}
