using Xunit;

public class StartTests
{
	[Fact]
	public void Level0LoadsTheFigureAndRecordsItsBones ()
	{
		string[] output = Example.Run ("wait 1\nshow HumanModel\n");
		Assert.Contains (output, l => l.StartsWith ("HumanModel | active"));
		Assert.Contains (output, l => l.Contains ("Bone041 | active"));
	}
}
