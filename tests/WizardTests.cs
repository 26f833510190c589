using Xunit;

// One class: the stand-ins' state is static.
public class WizardTests {
	static string Step(string line) {return Program.Step(line);}
	
	[Fact]
	public void Pad() {
		Program.Build("Player2");
		Assert.StartsWith("(0.00, 0.00, 0.00)", Step("1 20 0 1 0 0 0 0"));
		Assert.StartsWith("(0.00, 0.00, 2.18)", Step("2 20 0 1 0 0 0 0"));
	}
	
	[Fact]
	public void Walk() {
		Program.Build();
		Step("1 60 0 1 0 0 0 0");
		Assert.StartsWith("(0.00, 0.00, 9.36) grounded", Step("1 1 0 1 0 0 0 0"));
		Assert.StartsWith("(0.00, 0.00, 10.79)", Step("1 10 0 0.5 0 0 0 0"));
	}
	
	[Fact]
	public void Jump() {
		Program.Build();
		// None in the first 0.1 s, then rising 0.48 and 0.46: no second jump in the air.
		Assert.StartsWith("(0.00, 0.94, 0.00) in the air", Step("1 8 0 0 0 0 0 0 RB"));
		Assert.True(Program.wizard.audio.isPlaying);
	}
	
	[Fact]
	public void Look() {
		Program.Build();
		Assert.Contains("heading 30.7 pitch 320.0", Step("1 100 0 0 0.1 1 0 0"));
		Assert.Contains("pitch 75.0 fov 88.2", Step("1 200 0 1 0 -1 0 0"));
	}
	
	[Fact]
	public void Aim() {
		Program.Build();
		Assert.Contains("3.90) green", Step("1 10 0 0 0 0 0 0"));
		// On the kinematic box, then up at nothing within 20.
		Assert.Contains("(-4.90, 1.00, 1.90) red", Step("1 30 0 0 -1 0 0 0"));
		Assert.Contains("(-11.65, 11.05, -0.22) red", Step("1 100 0 0 0 1 0 0"));
	}
	
	[Fact]
	public void Fire() {
		Program.Build();
		Assert.Contains("projectiles 1 (7.23, 7.23, 28.20)", Step("1 11 0 0 0 0 0 0 LB"));
		Assert.Contains("projectiles 2 ", Step("1 55 0 0 0 0 0 0 LB"));
	}
	
	[Fact]
	public void PushAndPull() {
		Program.Build();
		Step("1 10 0 0 0 0 0 0");
		Assert.Contains("(0.24, 0.24, 0.94), emission 40, push 1.00", Step("1 1 0 0 0 0 0.5 0"));
		Assert.Contains("(-0.24, -0.24, -0.94), emission 80, pull 1.50", Step("1 1 0 0 0 0 0 1"));
		// Both: no push; the volume fades.
		Assert.Contains("(-0.24, -0.24, -0.94), emission 40, pull 1.35", Step("1 1 0 0 0 0 0.5 1"));
	}
}
