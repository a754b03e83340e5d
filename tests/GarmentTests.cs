using System.Text.RegularExpressions;
using Xunit;

/// <summary>Jobs 4 to 7 (garment lists, trying on and taking off, the app's garment, the function buttons), then the rules they rest on.</summary>
public class GarmentTests
{
	const string B = Example.Bundle;
	const string Type1 = "click type1\nwait 1\n", Type2 = "click type2\nwait 1\n";
	/// <summary>Shows what the figure wears and the count; read back by Worn.</summary>
	const string S = "show HumanModel\nshow clothCountLabel\n";

	static string T (string garment) { return "click " + B + garment + ".txt\nwait 0.1\n"; }

	/// <summary>The output cut at each `show` ("level N" line).</summary>
	static List<List<string>> Blocks (string[] o)
	{
		return Example.Shows (o).Select (b => b.Skip (1).ToList ()).ToList ();
	}

	/// <summary>The garments (file names without .txt) at depth 1 of a shown object: worn ones, or thumbnails.</summary>
	static List<string> Names (List<string> block)
	{
		return block.Where (l => l.StartsWith ("  " + B)).Select (l => l.Substring (2 + B.Length, l.IndexOf (".txt |") - 2 - B.Length)).ToList ();
	}

	/// <summary>For each S: "top1+skirt 2" (worn, in order, and the count label), "- 0" when nothing is worn.</summary>
	static string[] Worn (string[] o)
	{
		List<string> r = new List<string> ();
		string worn = null;
		foreach (List<string> b in Blocks (o)) {
			if (b.Count > 0 && b [0].StartsWith ("HumanModel | ")) worn = string.Join ("+", Names (b));
			else if (worn != null && b.Count > 0 && b [0].StartsWith ("clothCountLabel | ")) {
				r.Add ((worn == "" ? "-" : worn) + " " + b [0].Split ('"') [1]);
				worn = null;
			}
		}
		return r.ToArray ();
	}

	static string[] Activity (string[] o) { return o.Where (l => l.StartsWith ("activity: ")).ToArray (); }

	static void NoErrors (string[] o) { Assert.DoesNotContain (o, l => l.StartsWith ("error") || l.StartsWith ("not found")); }

	[Fact]
	public void Job4_TypeButtonFillsTheGridOneThumbnailAtATime_EmptyTypeShowsBackgroundNull_BottomAsksAgain ()
	{
		string[] o = Example.Run ("wait 1\nclick type1\n" + string.Concat (Enumerable.Repeat ("show UIGrid\nwait 0.02\n", 8))
			+ "show UIGrid\nslide ScrollBar 1\nslide ScrollBar 0.5\nslide ScrollBar 1\nwait 1\nshow UIGrid\n"
			+ T ("dress") + "click liulan\nclick type3\nwait 1\nshow Window Panel\n");
		List<List<string>> grids = Blocks (o).Select (Names).ToList ();
		int[] counts = grids.Take (9).Select (g => g.Count).ToArray ();
		Assert.Equal (0, counts [0]);
		for (int i = 1; i < counts.Length; i++) Assert.InRange (counts [i] - counts [i - 1], 0, 1);
		Assert.Equal (new[] { "top1", "top2", "dress", "bag" }, grids [8]);
		// At the bottom it asks once for all garments (type ""), and not again while they load.
		Assert.Equal (new[] { "top1", "top2", "dress", "bag", "top1", "top2", "skirt", "dress", "shoe", "sandal", "bag" }, grids [9]);
		// The thumbnail carries its garment's UIPictureInfo: the worn dress is goods 78.
		Assert.Equal (new[] { "activity: currentGoodsList(78)" }, Activity (o));
		List<string> window = Blocks (o) [10];
		Assert.Empty (Names (window));
		Assert.StartsWith ("  backgroundNull | active |", window [1]);
		Assert.StartsWith ("  background1 | inactive |", window [2]);
		NoErrors (o);
	}

	[Fact]
	public void Job5_ThumbnailPutsTheGarmentOnItsBonesCountsAndSwaysIt_SecondClickTakesItOff ()
	{
		string[] o = Example.Run ("wait 1\n" + Type1 + T ("top1") + S + "wait 3.5\nshow clothCountLabel\nwait 1\n" + T ("top1") + S);
		Assert.Equal (new[] { "top1 1", "- 0" }, Worn (o));
		List<string> on = Blocks (o) [0].Select (l => l.Trim ()).ToList ();
		Assert.Contains (B + "top1.txt | active | Top | pos=0.00,0.00,0.00 | scale=1.00,1.00,1.00 | parent=HumanModel", on);
		// Bones named like the figure's sit on them; the others keep their place on the garment's Bip001.
		Assert.Contains ("Bip001 | active | Untagged | pos=0.00,0.00,0.00 | scale=1.00,1.00,1.00 | parent=Bip001", on);
		Assert.Contains ("Bip001 L Clavicle | active | Untagged | pos=0.00,0.00,0.00 | scale=1.00,1.00,1.00 | parent=Bip001 L Clavicle", on);
		Assert.Contains ("top1_hem01 | active | Untagged | pos=0.00,0.05,0.10 | scale=1.00,1.00,1.00 | parent=Bip001", on);
		// The sway is cleared 4 s after it went on: after the show at 3.5 s, before the second click.
		int levels = 0, cleared = -1;
		foreach (string l in o) {
			if (l.StartsWith ("level ")) levels++;
			if (l == "消除衣服效果") cleared = levels;
		}
		Assert.Single (o, l => l == "消除衣服效果");
		Assert.Equal (3, cleared);
		NoErrors (o);
	}

	[Fact]
	public void Job6_GarmentSentByTheAppGoesOnOnceTheFigureExists_AndOnlyOnce ()
	{
		string json = "{\"goods_id\":\"56\",\"type\":\"2\",\"mod_id\":\"3\",\"ui_url\":\"" + B + "skirt_ui.txt\",\"mod_url\":\"" + B + "skirt.txt\",\"type_name\":\"skirt\"}";
		string[] o = Example.Run ("send 3DRoom RecieveSingleGoods " + json + "\nshow HumanModel\nwait 2\n" + S + "click liulan\n");
		Assert.Contains ("not found: HumanModel", o);
		Assert.Equal (new[] { "skirt 1" }, Worn (o));
		Assert.Equal (new[] { "activity: currentGoodsList(56)" }, Activity (o));
		Assert.DoesNotContain (o, l => l.StartsWith ("error"));
	}

	[Fact]
	public void Job7_FunctionAndPanelButtons ()
	{
		string[] o = Example.Run ("wait 1\n" + Type1 + T ("top1") + Type2 + T ("skirt") + "click liulan\nclick tuo\n" + S
			+ "click btnUi3\nshow yichuBtn\nclick btnClothSizeInfo\nshow yichuBtn\nshow ClothSizeInfo\n"
			+ "click tixing\nshow yichuBtn\nshow canshu_body\nclick btnUi3\nclick btnUi1\nshow yichuBtn\n"
			+ "click backHomePage\nclick backMobile\nshow\n");
		Assert.Equal (new[] { "activity: currentGoodsList(12,56)", "activity: BackHomePage()" }, Activity (o));
		Assert.Equal (new[] { "- 0" }, Worn (o));
		// ui3 hides the outfit button (the ui1 panel), ClothSizeInfo leaves it, tixing and ui1 show it.
		Assert.Equal (new[] { "inactive", "inactive", "active", "active" },
			o.Where (l => l.StartsWith ("yichuBtn | ")).Select (l => l.Split (" | ") [1]));
		Assert.StartsWith ("ClothSizeInfo | active |", Example.Line (o, "ClothSizeInfo"));
		Assert.StartsWith ("canshu_body | active |", Example.Line (o, "canshu_body"));
		Assert.Equal ("quit", o.Last (l => l != ""));
		NoErrors (o);
	}

	// The service lacks top2's thumbnail and top1's model, and names no type_name: the list and the app's garment still go on.
	[Fact]
	public void FailedDownloadsAreSkippedOrTriedAgain_MissingKeysReadEmpty ()
	{
		string data = Directory.CreateTempSubdirectory ().FullName;
		foreach (string f in Directory.GetFiles (Path.Combine (Example.Root, "stubs", "FittingService", "data")))
			File.Copy (f, Path.Combine (data, Path.GetFileName (f)));
		File.Delete (Path.Combine (data, "top2_ui.txt"));
		File.Delete (Path.Combine (data, "top1.txt"));
		File.WriteAllText (Path.Combine (data, "garments.json"), Regex.Replace (File.ReadAllText (Path.Combine (data, "garments.json")), ",\"type_name\":\"[^\"]*\"", ""));
		int port = Example.FreePort ();
		using System.Net.HttpListener service = Service.Start (port, data);
		string json = "{\"goods_id\":\"56\",\"type\":\"2\",\"mod_url\":\"" + B + "skirt.txt\"}";
		string[] o = Example.Run ("wait 1\n" + Type1 + "show UIGrid\nslide ScrollBar 1\nwait 1\nshow UIGrid\n" + T ("top1") + T ("top1") + T ("dress") + S
			+ "send 3DRoom RecieveSingleGoods " + json + "\nwait 1\n" + S, port: port);
		Assert.Equal (new[] { "top1", "dress", "bag" }, Names (Blocks (o) [0]));
		Assert.Equal (new[] { "top1", "dress", "bag", "top1", "skirt", "dress", "shoe", "sandal", "bag" }, Names (Blocks (o) [1]));
		Assert.Equal (new[] { "dress 1", "skirt 1" }, Worn (o));
		Assert.DoesNotContain (o, l => l.Contains ("Exception"));
	}

	[Fact]
	public void AListThatCantBeHadFillsNothing ()
	{
		string[] o = Example.Run ("click type1\nwait 1\nshow Window Panel\n", service: false);
		Assert.Empty (Names (Blocks (o) [0]));
		Assert.DoesNotContain (o, l => l.StartsWith ("error"));
	}

	[Fact]
	public void ClashingGarmentsComeOff_UntaggedOnesAreNeverCounted ()
	{
		string[] o = Example.Run ("wait 1\n" + Type1 + T ("top1") + S + T ("top2") + S + T ("dress") + S + T ("top1") + S
			+ Type2 + T ("skirt") + S + Type1 + T ("dress") + S + Type2 + T ("shoe") + S + T ("sandal") + S + Type1 + T ("bag") + S);
		Assert.Equal (new[] {
			"top1 1", "top2 1",           // same tag
			"dress 1", "top1 1",          // TopBottom holds Top, both ways
			"top1+skirt 2", "dress 1",    // TopBottom holds Top and Bottom
			"dress+shoe 2", "dress+sandal 2", // Shoe and Sandal both have "S"
			"dress+sandal+bag 2",         // the untagged bag goes on uncounted
		}, Worn (o));
		NoErrors (o);
	}

	[Fact]
	public void SameThumbnail_SecondClickTakesOff_ThirdPutsOn_AlsoAfterAnotherType ()
	{
		string[] o = Example.Run ("wait 1\n" + Type1 + T ("top1") + S + T ("top1") + S + T ("top1") + S
			+ Type2 + T ("skirt") + S + Type1 + T ("top1") + S + T ("top1") + S);
		// After type1 lists again with top1 worn, the click must reach the new thumbnail, not the worn garment of the same name.
		Assert.Equal (new[] { "top1 1", "- 0", "top1 1", "top1+skirt 2", "skirt 1", "skirt+top1 2" }, Worn (o));
		NoErrors (o);
	}

	[Fact]
	public void ChuliBtnOnAnObjectWithoutPictureInfoLeavesTheWornGarmentsAlone ()
	{
		// No object a user can click lacks UIPictureInfo (every "model" button is a thumbnail made with one), so the call is direct.
		ClothedCheckType check = new ClothedCheckType ();
		UnityEngine.GameObject worn = new UnityEngine.GameObject (B + "top1.txt");
		check.clothObjByStyle.Add ("Top", worn);
		check.modURLBYModelType.Add (B + "top1.txt", "Top");
		check.ChuliBtn (new UnityEngine.GameObject ("plain"));
		Assert.Same (worn, Assert.Single (check.clothObjByStyle).Value);
		Assert.Equal ("Top", Assert.Single (check.modURLBYModelType).Value);
	}

	[Fact]
	public void LiulanWithNothingWornTellsTheActivityNothing ()
	{
		string[] o = Example.Run ("click liulan\nwait 1\n" + Type1 + T ("top1") + T ("top1") + "click liulan\n" + T ("top1") + "click tuo\nclick liulan\n");
		Assert.Empty (Activity (o));
		NoErrors (o);
	}
}
