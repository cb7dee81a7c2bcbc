using UnityEngine;

/// <summary>
/// Keeps m_isAvailable true while the device has a network; purchases, ads and the review page
/// read it first.
/// </summary>
public class InternetChecker : MonoBehaviour
{
	const float		CHECK_INTERVAL = 1f;

	public static bool m_isAvailable;

	void Awake ()
	{
		CheckInternet();
	}

	void Start ()
	{
		InvokeRepeating("CheckInternet", CHECK_INTERVAL, CHECK_INTERVAL);
	}

	void CheckInternet()
	{
		m_isAvailable = Application.internetReachability != NetworkReachability.NotReachable;
	}
}
