/*
 * Builds a resolution picker by hand inside a PlayerLoop scene and checks that its two
 * ResolutionBtn components step through the list both ways, wrapping at each end. The assembly
 * attribute makes xUnit run tests one at a time, since they share static state such as Play.Log,
 * the console writers, the current culture and the engine's loaded scene.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class OptionsTests
{
	[Fact]
	public void ResolutionPickerStepsBothWaysAndWraps()
	{
		PlayerLoop.BeginScene();
		GameObject picker = new GameObject("Resolution");
		ResolutionOptions options = picker.AddComponent<ResolutionOptions>();
		options.ResolutionDisplay = new GameObject("ResolutionText").AddComponent<TextMesh>();
		options.Resolutions = new[] { new Vector2(800, 600), new Vector2(1024, 768), new Vector2(1920, 1080) };
		GameObject next = new GameObject("Next"), prev = new GameObject("Prev");
		// Only the Next button sets NextBtn; Prev keeps the default false, so it steps backward.
		next.AddComponent<ResolutionBtn>().ResOptionsObj = picker;
		next.GetComponent<ResolutionBtn>().NextBtn = true;
		prev.AddComponent<ResolutionBtn>().ResOptionsObj = picker;
		PlayerLoop.EndScene();
		PlayerLoop.Step();
		Assert.Equal("800 x 600", options.ResolutionDisplay.text);

		// From the first entry Prev wraps to the last, and Next from the last wraps back to the
		// first.
		PlayerLoop.Send(prev, "OnMouseDown", null);
		Assert.Equal("1920 x 1080", options.ResolutionDisplay.text);
		PlayerLoop.Send(next, "OnMouseDown", null);
		Assert.Equal("800 x 600", options.ResolutionDisplay.text);
		PlayerLoop.Send(next, "OnMouseDown", null);
		Assert.Equal("1024 x 768", options.ResolutionDisplay.text);
		Assert.Equal(new Vector2(1024, 768), options.GetResolution());
	}
}
