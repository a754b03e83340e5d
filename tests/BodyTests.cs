/*
 * Runs a fresh example process for each test through Example.Run, scripting slide, send, key, wait
 * and show commands, then reads body-panel labels, bone scales and size texts back from the
 * printed lines. Texts, RowLabels and Scale all take the last matching lines, so a later show wins
 * and earlier states must be checked with Assert.Contains over all output. TheSampleBodyIsSizeS
 * alone calls UserClothsInfo in-process instead.
 */
using Xunit;

public class BodyTests
{
	/// <summary>
	/// A row's slider path is a prefix, then the row name, then "/Slider"; in these tests shengao
	/// and jiankuan sit under Content1, while datui, tuichang and bichang sit under Content2.
	/// </summary>
	const string C1 = "slide canshu_body/Content1/", C2 = "slide canshu_body/Content2/";
	/// <summary>
	/// The order matters: RowLabels joins one label per row in this order, and the expected strings
	/// follow it.
	/// </summary>
	static readonly string[] rows = { "shengao", "yaowei", "xiongwei", "tunwei", "jiankuan", "bichang", "datui", "tuichang", "tizhong" };

	// The last `n` label texts of the children of `parent`, as `show` printed them.
	static string Texts (string[] o, string parent, int n = 5)
	{
		// Matches lines holding "parent=X | label=", keeps the last n and cuts each one after
		// "label=", dropping the quotes; a line ending label="158.0" yields 158.0.
		return string.Join (" ", o.Where (l => l.Contains ("parent=" + parent + " | label=")).TakeLast (n).Select (l => l.Split ("label=") [1].Trim ('"')));
	}

	static string RowLabels (string[] o) { return string.Join (" ", rows.Select (r => Texts (o, r, 1))); }

	/// <summary>
	/// Field 4 of a show line is "scale=x,y,z", and Substring(6) drops "scale=", so "... |
	/// pos=0.00,0.00,0.00 | scale=1.00,1.00,1.00 | parent=-" gives 1.00,1.00,1.00.
	/// </summary>
	static string Scale (string[] o, string name) { return Example.Line (o, name).Split (" | ") [4].Substring (6); }

	[Fact]
	public void BodyFromTheAppIsAppliedWhenTheFigureLoadsAndTheBannerPlays ()
	{
		string[] o = Example.Run ("send 3DRoom RecieveBodyRegisterInfo " + Example.SampleBody + "\nwait 1\nshow\nwait 5\nshow FlashRoot\n");
		Assert.Equal ("158.0", Texts (o, "shengao", 1));
		Assert.Equal ("0.99,0.99,0.99", Scale (o, "HumanModel"));
		Assert.Equal ("155/80A S 155/80A S 修身", Texts (o, "tieshi"));
		Assert.Equal ("155/80A S 155/80A S", Texts (o, "UIFlash", 4));
		Assert.Contains (o, l => l.TrimStart ().StartsWith ("flashBG | inactive"));
		Assert.Contains ("flashBG | active", Example.Line (o, "flashBG"));
		Assert.DoesNotContain ("pos=600.00,", Example.Line (o, "UIFlash"));
	}

	[Fact]
	public void ASliderRescalesItsBonesFromTheOriginalsAndShowsTheValueAlsoAfterSpace ()
	{
		// Slider 0.75 gives 185.0 and 0.25 gives 155.0, which fits 140 + 60 × value; the expected
		// figure scales fit height / 160 (185 → 1.16, 155 → 0.97, and 158 → 0.99 above).
		string[] o = Example.Run ("wait 1\n" + C1 + "shengao/Slider 0.75\nshow canshu_body\nshow HumanModel\nkey space\n" + C1 + "shengao/Slider 0.25\nshow canshu_body\nshow HumanModel\n");
		Assert.Contains (o, l => l.Contains ("parent=shengao | label=\"185.0\""));
		Assert.Contains (o, l => l.StartsWith ("HumanModel | ") && l.Contains ("scale=1.16,1.16,1.16"));
		Assert.Equal ("155.0", Texts (o, "shengao", 1));
		Assert.Equal ("0.97,0.97,0.97", Scale (o, "HumanModel"));
	}

	// Sent once the figure is there (RecieveSaveBodyInfo): applied at once, every row from its JSON field.
	[Fact]
	public void SavedBodyJsonSetsSlidersLabelsBonesAndSizes ()
	{
		string body = "{\"mod_waist\": 70,\"mod_id\": 1,\"mod_size\": \"XL\",\"mod_bust\": 90,\"mod_thigh\": 55,\"u_id\": 10001,\"u_sex\": \"男\",\"mod_shoulder\": 40,\"arm_len\": 55,\"mod_hip\": 95,\"mod_weight\": 60,\"mod_height\": 170,\"leg_len\": 80}";
		string[] o = Example.Run ("wait 1\nsend GameManager RecieveSaveBodyInfo " + body + "\nshow\n");
		// All nine rows are set from the JSON here; tizhong prints without a decimal ("60"), while
		// the other rows print one.
		Assert.Equal ("170.0 70.0 90.0 95.0 40.0 55.0 55.0 80.0 60", RowLabels (o));
		Assert.Equal ("1.06,1.06,1.06", Scale (o, "HumanModel"));
		Assert.Equal ("1.03,1.03,1.03", Scale (o, "Bone041"));
		Assert.Equal ("1.10,1.10,1.10", Scale (o, "Bone015"));
		Assert.Equal ("1.09,1.09,1.09", Scale (o, "Bip02 R hip"));
		Assert.Equal ("0.89,1.00,0.89", Scale (o, "Bip001 L Clavicle"));
		Assert.Equal ("1.70,1.70,1.70", Scale (o, "Bip02 R Thigh"));
		Assert.Equal ("0.98,1.00,1.00", Scale (o, "Bip02 L Leg"));
		Assert.Equal ("40cm 61.5cm 96cm 78cm 107cm", Texts (o, "cloth"));
		Assert.Equal ("170/92A XL 170/92A XL 宽松", Texts (o, "tieshi"));
		Assert.Equal ("170/92A XL 170/92A XL", Texts (o, "UIFlash", 4));
	}

	[Fact]
	public void TheSampleBodyIsSizeS ()
	{
		// This test is static and in-process, without Example.Run; colthSizeDic runs before the
		// lookups below.
		UserClothsInfo.colthSizeDic ();
		// The sample body's height 158 and weight 45 pick S, which matches its mod_size.
		Assert.Equal ("S", UserClothsInfo.calSize (158, 45));
		Assert.Equal ("155/80A", UserClothsInfo.clothSize ["S"]);
		Assert.Equal ("修身", UserClothsInfo.Leixing ("S"));
		Assert.Equal ("37cm 57cm 84cm 66cm 98cm", string.Join (" ", UserClothsInfo.jiankuan, UserClothsInfo.xiuchang, UserClothsInfo.xiongwei, UserClothsInfo.yaowei, UserClothsInfo.kuchang));
	}

	// ModelManage: datui 0.5 gives bones 1.4 and label 1.0 x 50; leg length scales the thighs' parents in x;
	// shoulder width (x) and arm length (z) keep each other's axis.
	[Fact]
	public void SliderValuesGiveTheBoneScalesAndLabelsModelManageStates ()
	{
		string[] o = Example.Run ("wait 1\n" + C2 + "datui/Slider 0\n" + C2 + "datui/Slider 0.5\n" + C2 + "tuichang/Slider 1\n"
			+ C1 + "jiankuan/Slider 0\n" + C2 + "bichang/Slider 1\nshow\n");
		// Moved rows print one decimal (jiankuan 0 → 30.0, bichang 1 → 60.0, datui 0.5 → 50.0,
		// tuichang 1 → 90.0); untouched rows keep their whole-number defaults, and the unmoved
		// height leaves the figure at scale 1.
		Assert.Equal ("160 68 84 88 30.0 60.0 50.0 90.0 50", RowLabels (o));
		Assert.Equal ("1.40,1.40,1.40", Scale (o, "Bip02 L Thigh"));
		Assert.Equal ("1.03,1.00,1.00", Scale (o, "Bip02 R Leg"));
		Assert.Equal ("0.94,1.00,0.90", Scale (o, "Bip001 R Clavicle"));
		Assert.Equal ("1.00,1.00,1.00", Scale (o, "HumanModel"));
	}

	// The app asks for the figure again: the sliders then reshape the new figure.
	[Fact]
	public void ASecondFigureIsReshapedBySliders ()
	{
		string[] o = Example.Run ("wait 1\nsend GameManager RecieveModleInfo\nwait 1\n" + C1 + "shengao/Slider 0.75\nshow\n");
		// There are two HumanModel lines because the first figure stays when the second joins it;
		// Scale reads the last of the two.
		Assert.Equal (2, o.Count (l => l.StartsWith ("HumanModel | ")));
		Assert.Equal ("1.16,1.16,1.16", Scale (o, "HumanModel"));
		Assert.DoesNotContain (o, l => l.StartsWith ("error"));
	}
}
