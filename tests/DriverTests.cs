/*
 * Runs one menu session through text commands sent to Driver.Execute, checking the reply text:
 * open the spin wheel, spin, leave with Escape, reopen the back-key popup and confirm quitting.
 */
using UnityEngine;
using Xunit;

public class DriverTests
{
	[Fact]
	public void ReadmeSessionSpinsTheWheelAndQuitsThroughTheBackKeyPopup()
	{
		Play.Start("menu");
		string Run(string line) { return Driver.Execute(line); }
		Run("call SpinsManager.OnSpinMainmenuClick");
		Run("wait 1.5");
		Assert.StartsWith("SpinsManager/m_spinWheelScreen_GO: active", Run("show SpinsManager/m_spinWheelScreen_GO"));
		Run("call SpinsManager.OnClickSpinBtn");
		Run("wait 7");
		Assert.Contains("triggers=[spin, ", Run("show SpinsManager/m_animGlowDots"));
		Assert.Matches("^spins_left = [012]\n", Run("prefs spins"));
		Run("key Escape");
		Run("wait 1.5");
		Assert.StartsWith("SpinsManager/m_spinWheelScreen_GO: inactive", Run("show SpinsManager/m_spinWheelScreen_GO"));
		Run("key Escape");
		Run("wait 0.5");
		Assert.Contains("\"" + LocalisationManager.Instance.m_strPopupQuitGame + "\"", Run("show PopupWindow/m_text"));
		Run("call PopupWindow.OnClickYes");
		Run("wait 1");
		// Application.Quit saves PlayerPrefs and sets Host.QuitRequested without changing scene,
		// so the scene command still answers "menu".
		Assert.True(Host.QuitRequested);
		Assert.Equal("menu\n", Run("scene"));
		// An unknown handler comes back as an "error: no method" reply instead of throwing.
		Assert.StartsWith("error: no method", Run("call Menu.NoSuchHandler"));
		Assert.Equal("error: no method IAP.Invoke\n", Run("call IAP.Invoke PurchaseStarterpack 0"));
	}
}
