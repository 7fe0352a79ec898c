using System;
using PlayerIOClient;
using UnityEngine;
using Xunit;

/// <summary>
/// The game jobs that go through the backend (G2-G6, G14-G16): each from its screen's button or
/// its caller, through the game's screens and managers on the player loop, to the backend
/// stand-in and back.
/// </summary>
[Collection("Engine")]
public class BackendGameJobsTests
{
	/// <summary>Presses the button node of that name under the screen.</summary>
	static void Press(Component screen, string button)
	{
		foreach (MUIButton b in screen.GetComponentsInChildren<MUIButton>(true))
			if (b.name == button) { Assert.True(b.DoEvent(MUIEvent.Click)); return; }
		Assert.Fail("no button " + button);
	}

	/// <summary>The message of the one-button dialog while it shows, else null.</summary>
	static string Dialog()
	{
		Transform dialog = DialogManager.instance.GetPrefabInstance(DialogManager.ONE_BUTTON_DIALOG);
		if (!dialog.gameObject.activeInHierarchy) return null;
		foreach (BitmapTextRenderer text in dialog.GetComponentsInChildren<BitmapTextRenderer>())
			if (text.name == "message") return text.text;
		return null;
	}

	static void Register(string name)
	{
		EVTALIALogin.instance.RegisterSimple(name);
		GameRun.Wait(() => EVTALIALogin.loggedIn && !EVTALIALogin.IsAnonymousUser);
	}

	[Fact]
	public void G2_RegisterLogsInAsANewUserWithItsPlayerObject()
	{
		using (new GameRun())
		{
			GUILoginScreen.instance.gameObject.SetActive(true);
			GameRun.Wait(() => GameRun.Shows(GUILoginScreen.instance));
			Press(GUILoginScreen.instance, "registerButton");
			Assert.False(LoginManager.IsActive());   // an empty name is refused
			GUILoginScreen.instance.nameEntry.SetText("Kid");
			Press(GUILoginScreen.instance, "registerButton");
			GameRun.Wait(() => EVTALIALogin.loggedIn && !EVTALIALogin.IsAnonymousUser);
			Assert.Equal("Kid", EVTALIALogin.instance.displayName);
			Assert.True(SyncTime.IsSynced);
			Assert.NotNull(EVTALIALogin.MyPlayerObject);
			Assert.StartsWith("Kid-", DALVEROAccountManager.SavedSimpleAccountName);
			GameRun.Wait(() => !GameRun.Shows(GUILoginScreen.instance));
		}
	}

	[Fact]
	public void G3_FacebookRegisterThenAutoLoginFindsTheLinkedAccount()
	{
		using (new GameRun())
		{
			GUILoginScreen.instance.gameObject.SetActive(true);
			GUILoginScreen.instance.nameEntry.SetText("Kid");
			Press(GUILoginScreen.instance, "facebookButton");
			GameRun.Wait(() => EVTALIALogin.loggedIn && !EVTALIALogin.IsAnonymousUser);
			Assert.True(EVTALIALogin.facebookConnected);
			string user = EVTALIALogin.MyUserId;

			EVTALIALogin.ResetToFacebookLogin(null);
			Assert.False(EVTALIALogin.loggedIn);
			GameRun.Wait(() => EVTALIALogin.loggedIn);
			Assert.Equal(LoginType.Facebook, LoginManager.LastAccountType);
			Assert.Equal(user, EVTALIALogin.MyUserId);
			Assert.False(EVTALIALogin.IsAnonymousUser);
		}
	}

	[Fact]
	public void G3_MainScreenFacebookButtonAttachesFacebookToTheAccount()
	{
		using (new GameRun())
		{
			EVTALIALogin.instance.RegisterSimple("Kid");
			GameRun.Wait(() => EVTALIALogin.loggedIn && !EVTALIALogin.IsAnonymousUser);
			Assert.False(EVTALIALogin.facebookConnected);
			GameRun.Wait(() => GameRun.Shows(GUIMainScreen.instance.button_facebook));
			Press(GUIMainScreen.instance, "button_facebook");
			GameRun.Wait(() => EVTALIALogin.facebookConnected);
			Assert.Equal(LoginType.Facebook, LoginManager.LastAccountType);
			GameRun.Wait(() => !GameRun.Shows(GUIMainScreen.instance.button_facebook));
		}
	}

	[Fact]
	public void G4_AShareCodeMovesTheAccountToAnotherDevice()
	{
		using (GameRun first = new GameRun())
		{
			Register("Kid");
			string user = EVTALIALogin.MyUserId;
			GUITransferChoiceScreen.instance.gameObject.SetActive(true);
			Press(GUITransferChoiceScreen.instance, "transferFromButton");
			GameRun.Wait(() => Dialog() != null);
			string code = Dialog().Substring(Dialog().LastIndexOf('\n') + 1);

			using (new GameRun(true, first.server))
			{
				Assert.True(EVTALIALogin.IsAnonymousUser);
				GUITransferEntryScreen entry = GUITransferEntryScreen.instance;
				entry.gameObject.SetActive(true);
				GameRun.Wait(() => GameRun.Shows(entry));
				entry.codeEntry.SetText("WRONG" + code);
				Press(entry, "useCodeButton");
				GameRun.Wait(() => Dialog() == Util.GetLocalizedString(entry.wrongCodeTextID));
				Assert.True(EVTALIALogin.IsAnonymousUser);

				entry.codeEntry.SetText(code);
				Press(entry, "useCodeButton");
				GameRun.Wait(() => EVTALIALogin.loggedIn && !EVTALIALogin.IsAnonymousUser);
				Assert.Equal(user, EVTALIALogin.MyUserId);
				GameRun.Wait(() => !GameRun.Shows(entry));
			}
		}
	}
}
