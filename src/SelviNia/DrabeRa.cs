/*
 * Keeps one instance alive across scenes. Its public methods create a fresh request object per
 * call, point its parent here and start it. Login state is read from the static
 * ServiceInit.member, not from this object. Results reach the caller only when Update drains the
 * shared queue, so callbacks wait for the next frame on the main thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;

namespace SelviNia
{
	/// <summary>
	/// The SDK's object in the game, kept across scenes. Requests answer on RestSharp's threads and
	/// queue their callbacks in ExecuteOnMainThread, which Update runs on the main thread.
	/// </summary>
	public class DrabeRa : MonoBehaviour
	{
		public static DrabeRa Instance;
		public static readonly ConcurrentQueue<Action> ExecuteOnMainThread = new ConcurrentQueue<Action>();

		public string location = string.Empty;
		public string extIP = string.Empty;
		public string country = string.Empty;

		void Awake()
		{
			// When a later scene brings another copy, that copy destroys itself, so Instance keeps
			// the first object and its fields.
			if(Instance != null && Instance != this)
			{
				Destroy(this.gameObject);
				return;
			}
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}

		void Update()
		{
			Action action;
			// The loop drains until the queue is empty, so a callback queued while this loop runs
			// also runs in the same frame.
			while(ExecuteOnMainThread.TryDequeue(out action))
			{
				action();
			}
		}

		public void loginAsGuest(string appId, DrabeRaDelegate cbf)
		{
			GuestLogin guestLogin = new GuestLogin();
			guestLogin.parent = this;
			guestLogin.appId = appId;
			guestLogin.login(cbf);
		}

		public bool isLoggedIn()
		{
			// Logged in means the session's member has a non-empty aaid. A member object with a
			// null or empty aaid counts as logged out.
			return ServiceInit.member != null && ServiceInit.member.aaid != null && ServiceInit.member.aaid.Length > 0;
		}

		public bool isGuestLogin()
		{
			// Only the exact string "Y" marks a guest, so a null or any other isGuest value counts
			// as a full member.
			return isLoggedIn() && "Y".Equals(ServiceInit.member.isGuest);
		}

		public void submitMemberCategoryStatus(string appId, Dictionary<string, string> list, DrabeRaDelegate cbf)
		{
			SubmitMemberCategory submit = new SubmitMemberCategory();
			submit.parent = this;
			submit.submit(appId, list, cbf);
		}

		public void retrieveMemberCategoryStatus(string appId, DrabeRaDelegate cbf)
		{
			RetrieveMemberCategory retrieve = new RetrieveMemberCategory();
			retrieve.parent = this;
			retrieve.retrieve(appId, cbf);
		}
	}
}
