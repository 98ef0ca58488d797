using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TextEffectsTest : SceneTest
{
	[Fact]
	public void X5_counts_enlarged_then_types_letter_by_letter ()
	{
		GameObject holder = SceneBuilder.Obj ("Counter");
		Text text = SceneBuilder.Label ("Count", holder);
		LetterTyping counter = SceneBuilder.Add<LetterTyping> (holder, c => c.MyText = text);
		counter.startPrinting (10);
		Host.Run (0.06f);
		Assert.Equal ("0", text.text);
		Assert.Equal (1.6f, text.transform.localScale.x);
		Host.Run (0.4f);
		Assert.Equal ("5", text.text);
		Host.Run (0.4f);
		Assert.Equal ("9", text.text);
		Assert.Equal (1f, text.transform.localScale.x);

		Text typed = SceneBuilder.Label ("Typed", holder);
		LetterTyping_Handler typer = SceneBuilder.Add<LetterTyping_Handler> (holder, t => t.MyText = typed);
		typer.startPrinting ("Mom");
		Assert.Equal ("M", typed.text);
		Host.Run (0.08f);
		Assert.Equal ("Mo", typed.text);
		Host.Run (0.1f);
		Assert.Equal ("Mom", typed.text);
		Assert.Empty (Host.Errors);
	}
}
