/*
 * Runs scripted sessions of the example and checks what each `show` prints: the walk in level 1
 * and the return to level 0, taps and drags, hair loading, the spinner and shadow, and the
 * development scene started with --dev. Show picks the n-th block that Example.Shows cuts at
 * "level " lines, so the index counts show commands, with the first at 0. Example.Line then finds
 * one object's line inside that block.
 */
using Xunit;

/// <summary>Jobs 8 to 10: the T-show, taps, drags and hair, the spinner, tweens and the development scene.</summary>
public class SceneTests
{
	const string Top = Example.Bundle + "top1.txt";

	/// <summary>The lines of the n-th `show` (from its "level" line to the next).</summary>
	static string[] Show (string[] output, int n) { return Example.Shows (output) [n]; }

	[Fact]
	public void TitaiWalksTheDressedFigureInLevel1AndBringsItBack ()
	{
		string[] o = Example.Run ("wait 1\nclick type1\nwait 1\nclick " + Top + "\nwait 1\nslide yaowei 1\nshow Bone041\nclick titai\nwait 5\nshow HumanModel\nwait 5.5\nshow\ndrag 100 0\nshow Main Camera\n");
		// With yaowei at 1, Bone041 scales to 1.47 in level 0, while in the walk it is back at
		// 1.00.
		Assert.Contains ("scale=1.47,1.47,1.47", Example.Line (Show (o, 0), "Bone041"));
		string[] walk = Show (o, 1);
		Assert.Equal ("level 1", walk [0]);
		Assert.Contains ("pos=1.29,0.00,3.00 | scale=1.00,1.00,1.00 | parent=- | clip=wolk | rot=0.00,90.00,0.00", Example.Line (walk, "HumanModel"));
		Assert.Contains ("scale=1.00,1.00,1.00", Example.Line (walk, "Bone041"));
		Assert.EndsWith ("parent=HumanModel", Example.Line (walk, Top));
		string[] back = Show (o, 2);
		Assert.Equal ("level 0", back [0]);
		// Returning to level 0 must leave a single figure, still wearing the top, with the count
		// at 1.
		Assert.Single (back, l => l.StartsWith ("HumanModel | "));
		Assert.Equal ("HumanModel | active | Untagged | pos=0.00,0.00,0.00 | scale=1.00,1.00,1.00 | parent=- | clip=Ideal0", Example.Line (back, "HumanModel"));
		Assert.EndsWith ("active | Top | pos=0.00,0.00,0.00 | scale=1.00,1.00,1.00 | parent=HumanModel", Example.Line (back, Top));
		Assert.EndsWith ("label=\"1\"", Example.Line (back, "clothCountLabel"));
		Assert.Contains ("pos=0.00,1.00,-4.00", Example.Line (back, "Main Camera"));
		// A 100-pixel drag after the return moves the camera to the same point that such a drag
		// reaches from the start in the next test.
		Assert.Contains ("pos=-3.06,1.00,-2.57", Example.Line (Show (o, 3), "Main Camera"));
	}

	[Fact]
	public void ATapPlaysIdle1ADragOrbitsTheCameraAndTheHairGoesOnTheHead ()
	{
		string[] o = Example.Run ("wait 1\nsend 3DRoom RecieveBodyRegisterInfo " + Example.SampleBody + "\nshow shengao\ntap\nshow HumanModel\ndrag 100 0\nshow Main Camera\n"
			+ "send GameManager GetToufaModel " + Example.Bundle + "figure.txt@" + Example.Bundle + "hair.txt\nwait 0.1\nshow shengao\nshow HumanModel\n");
		// A body sent after the figure has loaded still shows the default 160 here; 158.0 appears
		// only after GetToufaModel, which gets the figure and hair URLs joined by '@'.
		Assert.EndsWith ("label=\"160\"", Example.Line (Show (o, 0), "countLabel"));
		Assert.EndsWith ("parent=- | clip=Ideal1", Example.Line (Show (o, 1), "HumanModel"));
		Assert.Contains ("pos=-3.06,1.00,-2.57", Example.Line (Show (o, 2), "Main Camera"));
		Assert.EndsWith ("label=\"158.0\"", Example.Line (Show (o, 3), "countLabel"));
		string[] hair = Show (o, 4);
		// The hair clone hangs under HumanModel, and its head bone sits on the figure's Bip001
		// Head.
		Assert.Equal ("  hair(Clone) | active | Untagged | pos=0.00,0.00,0.00 | scale=1.00,1.00,1.00 | parent=HumanModel", Example.Line (hair, "hair(Clone)"));
		Assert.Contains (hair, l => l.EndsWith ("Bip001 Head | active | Untagged | pos=0.00,0.00,0.00 | scale=1.00,1.00,1.00 | parent=Bip001 Head"));
	}

	[Fact]
	public void DevSceneTestDressesTheFigureAfterHalfASecondTestAnimatSwitchesIdlesAndAPressPlaysTheTweens ()
	{
		// The positional true keeps the stub service, and "--dev" starts the development scene;
		// top1 is still unparented at 0.4 s and is on the figure at 0.6 s.
		string[] o = Example.Run ("wait 0.4\nshow top1\nwait 0.2\nshow figure\ntap\nshow figure\ntap\nwait 0.5\nshow figure\nshow TweenRoot\n", true, "--dev");
		Assert.EndsWith ("parent=-", Example.Line (Show (o, 0), "top1"));
		string[] dressed = Show (o, 1);
		Assert.EndsWith ("| Top | pos=0.00,0.00,0.00 | scale=1.00,1.00,1.00 | parent=figure", Example.Line (dressed, "top1"));
		Assert.EndsWith ("parent=Bip001 L Clavicle", Example.Line (dressed, "Bip001 L Clavicle"));
		// Taps alternate: the first plays Ideal1 and the second plays Ideal0.
		Assert.EndsWith ("parent=- | clip=Ideal1", Example.Line (Show (o, 2), "figure"));
		Assert.EndsWith ("parent=- | clip=Ideal0", Example.Line (Show (o, 3), "figure"));
		Assert.Contains ("pos=-300.00,0.00,0.00", Example.Line (Show (o, 4), "tweenLeft"));
		Assert.Contains ("pos=300.00,0.00,0.00", Example.Line (Show (o, 4), "tweenRight"));
	}

	[Fact]
	public void APressThatMovesBeforeReleasePlaysNoClip ()
	{
		// Even a one-pixel move between press and release counts as a drag, so no clip= field
		// follows parent=-.
		string[] o = Example.Run ("wait 1\ndrag 1 0\nwait 1\nshow HumanModel\n");
		Assert.EndsWith ("| parent=-", Example.Line (o, "HumanModel"));
	}

	[Fact]
	public void TheWalksOncompleteBringsLevel0BackOnce ()
	{
		// titai is pressed again at 10.5 s, after the first walk has ended, then 13 s pass for the
		// second walk; each walk prints one 开始 line and one 性别:女 line.
		string[] o = Example.Run ("send 3DRoom RecieveBodyRegisterInfo " + Example.SampleBody + "\nwait 1\nclick titai\nwait 10.5\nclick titai\nwait 13\nshow HumanModel\n");
		string[] shows = o.SkipWhile (l => !l.StartsWith ("开始")).ToArray ();
		Assert.Equal (2, shows.Count (l => l.StartsWith ("开始")));
		Assert.Equal (2, shows.Count (l => l == "性别:女"));
		Assert.Equal ("level 0", Show (o, 0) [0]);
		Assert.Contains ("pos=0.00,0.00,0.00", Example.Line (o, "HumanModel"));
		Assert.EndsWith ("clip=Ideal0", Example.Line (o, "HumanModel"));
	}

	[Fact]
	public void TheSpinnerTurnsOnlyWhilePanelPingbiShowsAndTheShadowShowsInLevel0Only ()
	{
		string[] o = Example.Run ("wait 1\nshow loading\nwait 1\nshow loading\nclick type1\nwait 1\nshow loading\nshow shadow\nclick titai\nwait 1\nshow shadow\nwait 10\nshow shadow\n");
		// The angle stays at 354 from 1 s to 2 s, so the spinner is still during that time; after
		// type1 it has turned to 330.
		Assert.EndsWith ("parent=Panel_pingbi | rot=0.00,0.00,354.00", Example.Line (Show (o, 0), "loading"));
		Assert.EndsWith ("parent=Panel_pingbi | rot=0.00,0.00,354.00", Example.Line (Show (o, 1), "loading"));
		Assert.EndsWith ("parent=Panel_pingbi | rot=0.00,0.00,330.00", Example.Line (Show (o, 2), "loading"));
		Assert.EndsWith ("parent=HumanModel", Example.Line (Show (o, 3), "shadow"));
		Assert.Equal ("level 1", Show (o, 4) [0]);
		// In level 1 the shadow's renderer is off; back in level 0 the renderer= field is gone
		// again.
		Assert.EndsWith ("parent=HumanModel | renderer=off", Example.Line (Show (o, 4), "shadow"));
		Assert.Equal ("level 0", Show (o, 5) [0]);
		Assert.EndsWith ("parent=HumanModel", Example.Line (Show (o, 5), "shadow"));
	}
}
