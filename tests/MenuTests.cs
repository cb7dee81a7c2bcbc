using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void M1_FirstRunWritesFreshProgressAndALaterRunCountsRuns()
	{
		string file = System.IO.Path.GetTempFileName();
		System.IO.File.Delete(file);
		Scenes.Start("menu", file);
		Assert.Equal(500, PlayerPrefs.GetInt("total_coins_collected"));
		Assert.Equal(3, PlayerPrefs.GetInt("hints_left"));
		Assert.Equal(3, PlayerPrefs.GetInt("battery_charger"));
		Assert.Equal(1, PlayerPrefs.GetInt("spins_left"));
		Assert.Equal(1, PlayerPrefs.GetInt("sfx_status"));
		Assert.Equal(1, PlayerPrefs.GetInt("music_status"));
		Assert.Equal(0, PlayerPrefs.GetInt("language"));
		Assert.Equal(0, PlayerPrefs.GetInt("iap_noads"));
		Assert.Equal(0, PlayerPrefs.GetInt("starter_pack"));
		Assert.Equal("video.mp4 Hidden", Handheld.Played.Last());
		int reminder = PlayerPrefs.GetInt("notif_id_missing_charge");
		Assert.Equal("Little charges are missing you!", EtceteraAndroid.Pending[reminder].Key);
		PlayerPrefs.Save();

		Scenes.Start("menu", file);
		Assert.Equal(2, PlayerPrefs.GetInt("run_count"));
		Assert.False(EtceteraAndroid.Pending.ContainsKey(reminder));
		Assert.True(EtceteraAndroid.Pending.ContainsKey(PlayerPrefs.GetInt("notif_id_missing_charge")));
		Assert.Equal("video.mp4 CancelOnInput", Handheld.Played.Last());
		System.IO.File.Delete(file);
	}
}
