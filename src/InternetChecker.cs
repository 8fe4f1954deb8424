/*
 * Reports the link's state through OnInternetCheckerStatus: CHECKING at once, then available or
 * unavailable once one HTTP GET to url ends or times out. checkInternetConnectivity starts the
 * check, and the coroutine polls the request once per frame instead of blocking.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

public enum INTERNET_STATUS {
	CHECKING,
	INTERNET_AVAILABLE,
	INTERNET_UNAVAILABLE
}

public class InternetCheckerArgs : EventArgs {
	public INTERNET_STATUS EventType;

	public InternetCheckerArgs (INTERNET_STATUS eventType) {
		EventType = eventType;
	}
}

/// <summary>
/// Checks the connection by asking the address in url (a setting); any answer means online. The
/// result is reported on the main thread.
/// </summary>
public class InternetChecker : MonoBehaviour {

	public string url = "http://127.0.0.1:8085/";
	public float timeoutSeconds = 3f;

	public delegate void InternetCheckerStatusHandler (object sender, InternetCheckerArgs e);
	public event InternetCheckerStatusHandler OnInternetCheckerStatus;

	public void checkInternetConnectivity () {
		Report(INTERNET_STATUS.CHECKING);
		StartCoroutine(Check());
	}

	IEnumerator Check () {
		HttpClient client = new HttpClient();
		client.Timeout = TimeSpan.FromSeconds(timeoutSeconds);
		Task<HttpResponseMessage> request = client.GetAsync(url);
		while (!request.IsCompleted) {
			yield return null;
		}
		// An HTTP error status still completes the task and counts as online; only a timeout,
		// refused connection or other fault leaves it cancelled or faulted and reports
		// unavailable.
		Report(request.Status == TaskStatus.RanToCompletion ? INTERNET_STATUS.INTERNET_AVAILABLE : INTERNET_STATUS.INTERNET_UNAVAILABLE);
		client.Dispose();
	}

	void Report (INTERNET_STATUS status) {
		if (OnInternetCheckerStatus != null) {
			OnInternetCheckerStatus(this, new InternetCheckerArgs(status));
		}
	}
}
