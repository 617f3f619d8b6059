/*
 * Checks the pure display rules: gold amounts get thousands separators and keep their sign, long
 * amounts shrink to K or M, full-width text converts back to half-width, and font color tags
 * become bracketed hex tags. Test parallelization is off for the whole assembly because the tests
 * share one static world.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The pure rules that the hall, table and chat jobs show their figures with.
public class RulesTests
{
	[Fact]
	public void GoldsAreShownWithThousandsSeparatorsAndTheirSign()
	{
		Assert.Equal("1,234,567", NumberUtil.formatAddDou("1234567"));
		Assert.Equal("-12,345", NumberUtil.formatAddDou("-12345"));
		Assert.Equal("999", NumberUtil.formatAddDou("999"));
	}

	[Fact]
	public void LongGoldsShrinkToKAndMWithinTheLabelLimit()
	{
		Assert.Equal("1,234K", NumberUtil.formatLongNumber("1234567"));
		Assert.Equal("1,234M", NumberUtil.formatLongNumber("1234567890"));
		// The limit of 4 forces the M form here.
		Assert.Equal("12M", NumberUtil.formatLongNumber("12345678", 4));
	}

	[Fact]
	public void FullWidthChatTextTurnsBackIntoHalfWidth()
	{
		string wide = BanjiaoQuanjiaoTool.ToSBC("Hi 9!");
		// The wide form must differ, or the round trip below would prove nothing.
		Assert.NotEqual("Hi 9!", wide);
		Assert.Equal("Hi 9!", BanjiaoQuanjiaoTool.ToDBC(wide));
		Assert.Equal("[ff0000]hi[-]", HtmlTools.ReplaceColortagStrWithHex("<font color='#ff0000'>hi</font>"));
	}
}
