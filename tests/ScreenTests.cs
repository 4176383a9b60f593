/*
 * Walks the screen flow from mode selector to hero selector to picker. It checks the back key's
 * order, the settings language reload and cancel, and where the confirm popup routes. It also
 * reads the analytics lines that SceneTest captures from the console, and checks the background
 * and viewport layout.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest {
	[Fact]
	public void BackKeyClosesThePopupFirstThenLeavesTheHeroScreen()
	{
		// The hero screen's back button opens HeroPopup. The first back key closes only that
		// popup, and the second leaves for the mode selector.
		run("click ModeSelector calcButtonClicked", "click HeroSelector backButtonClicked");
		Assert.True(shown("HeroPopup"));

		run("key back");
		Assert.False(shown("HeroPopup"));
		Assert.True(shown("HeroSelector"));

		run("key back");
		Assert.True(shown("ModeSelector"));
		Assert.False(shown("HeroSelector"));
	}

	[Theory]
	[InlineData("calc", "bg_02", "Calculator")]
	[InlineData("simulator", "bg_1", "Simulator")]
	public void HeroScreenFollowsTheMode(string _mode, string _background, string _title)
	{
		run("click ModeSelector " + _mode + "ButtonClicked");
		Assert.False(shown("ModeSelector"));
		// The hero screen's background sprite and title follow the chosen mode.
		Assert.Equal(_background, find<UISprite>("HeroSelector/Bg").spriteName);
		Assert.Equal(_title, find<UILabel>("HeroSelector/Mode").text);
	}

	[Fact]
	public void LanguageOkReloadsTheSceneInThatLanguage()
	{
		run("click ModeSelector calcButtonClicked", "click HeroSelector settingButtonClicked");
		Assert.False(shown("HeroSelector"));
		Assert.Equal("English", find<UILabel>("SettingPopup/Language").text);

		// OK on a changed language reloads the scene at the mode selector. Afterwards titles, hero
		// names and finder search all use the new language.
		run("click SettingPopup languageButtonClicked", "click SettingPopup okButtonClicked");
		Assert.True(shown("ModeSelector"));
		Assert.False(shown("SettingPopup"));

		openPicker("calc", 1);
		Assert.Equal("계산기", find<UILabel>("HeroSelector/Mode").text);
		Assert.Equal("알드릭", find<UILabel>("HeroSelector/Name").text);
		run("press Calculator/Slot0", "type Finder/Search 보리");
		Assert.Single(find<CardFinder>("Finder").cardButtonList);
	}

	[Fact]
	public void LanguageCancelKeepsItAsItWas()
	{
		run("click ModeSelector calcButtonClicked", "click HeroSelector settingButtonClicked");
		// Cancel closes the popup and leaves Localization.language unchanged.
		run("click SettingPopup languageButtonClicked", "click SettingPopup cancelButtonClicked");
		Assert.True(shown("HeroSelector"));
		Assert.False(shown("SettingPopup"));
		Assert.Equal("English", Localization.language);
	}

	[Fact]
	public void HeroSelectionShowsTheHeroAndOkSlidesToThePicker()
	{
		// OK with no hero chosen does not open the picker, and no hero name is shown.
		run("click ModeSelector simulatorButtonClicked", "click HeroSelector okButtonClicked");
		Assert.False(shown("Simulator"));
		Assert.False(shown("HeroSelector/Name"));

		run("click HeroSelector/Hero2");
		Assert.Equal("Witch", find<UILabel>("HeroSelector/Class").text);
		Assert.Equal("Morwen", find<UILabel>("HeroSelector/Name").text);
		Assert.Equal(1f, find<UISprite>("HeroSelector/Hero2").alpha);

		// OK stores the hero in the picker, slides the picker to y = 0 and the hero screen to 720,
		// and logs the mode's analytics event.
		run("click HeroSelector okButtonClicked");
		Assert.Equal(EHeroType.Witch, find<CardPicker>("Simulator").heroType);
		Assert.Equal(0f, find<CardPicker>("Simulator").transform.localPosition.y);
		Assert.Equal(720f, find<HeroSelector>("HeroSelector").transform.localPosition.y);
		Assert.Contains("Flurry: event simulator_main", mOutput.ToString());
	}

	[Fact]
	public void ConfirmPopupCancelOnlyHidesAndOkGoesToItsReceiver()
	{
		openPicker("calc", 1);
		// Back in the picker opens HeroPopup. Cancel only hides it.
		run("key back", "click HeroPopup cancelButtonClicked");
		Assert.False(shown("HeroPopup"));
		Assert.True(shown("Calculator"));

		// OK instead closes the calculator and slides the hero screen back to 0 with its OK button
		// hidden.
		run("key back", "click HeroPopup okButtonClicked");
		Assert.False(shown("Calculator"));
		Assert.Equal(0f, find<HeroSelector>("HeroSelector").transform.localPosition.y);
		Assert.False(shown("HeroSelector/OkButton"));
	}

	[Fact]
	public void AnalyticsSessionStartsLogsEvery300FramesAndEnds()
	{
		Assert.Contains("Flurry: start session", mOutput.ToString());
		run("wait 10");
		// Ten waits are expected to log exactly two update events.
		Assert.Equal(2, Regex.Matches(mOutput.ToString(), "event test update").Count);

		// Loading the level again and running one frame ends the analytics session.
		Application.LoadLevel(0);
		EngineDriver.RunFrames(1);
		Assert.Contains("Flurry: end session", mOutput.ToString());
	}

	[Fact]
	public void BackgroundIsWidenedAndViewportFollowsItsCorners()
	{
		// The background sprite is widened to 1282. The viewport camera takes the centre half of
		// the screen with an orthographic size of 0.5.
		Assert.Equal(1282, find<UISprite>("Background/Sprite").width);
		Camera _camera = find<Camera>("ViewportCamera");
		Assert.Equal(new Rect(0.25f, 0.25f, 0.5f, 0.5f), _camera.rect);
		Assert.Equal(0.5f, _camera.orthographicSize);
	}
}
