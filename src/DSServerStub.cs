/*
 * Sends request packets through GALRALIX.Server.Send and waits frame by frame for the matching
 * answer on one scene-wide instance. Awake turns each inspector ReqAnsPair's name strings into
 * PacketIdEnum values. Send and the static SendAndWait find the pair by the outgoing packet's ID,
 * store the packet and the handler or callback on it, and start the private coroutine, which polls
 * the pair's ansPacket until it is set or the wait times out.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DS_ServerClient;

public class DSServerStub : MonoBehaviour
{
	private static DSServerStub instance = null;
	/// <summary>
	/// Shared by all pairs, so it reflects the wait started last, and any finishing wait clears it;
	/// the Send methods still go ahead when it is set.
	/// </summary>
	private bool isWaitingAnswer = false;
	private string waitingAnswer = string.Empty;

	/// <summary>
	/// Seconds of Time.realtimeSinceStartup, so the time scale does not stretch it; Send returns it
	/// to callers.
	/// </summary>
	public float timeOut = 10;

	#region ReqAnsPair subclass
	[Serializable]
	public class ReqAnsPair
	{
		public string reqIDStr;
		public string ansIDStr;

		// Set automatically at RAPEnumParse()
		[HideInInspector]
		public PacketIdEnum reqID;
		[HideInInspector]
		public PacketIdEnum ansID;

		[HideInInspector]
		public GameObject ansHandler;
		[HideInInspector]
		public PacketBase reqPacket;
		[HideInInspector]
		public PacketBase ansPacket;

		// Action type answer handling
		[HideInInspector]
		public Action<PacketBase> ansPacketAction;
	}
	#endregion

	/// <summary>
	/// Searched in list order by reqID, so with duplicate request IDs only the first pair is used.
	/// </summary>
	public List<ReqAnsPair> reqAnsPairs = new List<ReqAnsPair>();

	public static DSServerStub Instance
	{
		get
		{
			if (instance == null)
			{
				// Needs an object named exactly UIRoot that carries this component, such as the
				// one DSUIRoot.Instance names.
				instance = GameObject.Find("UIRoot").GetComponent<DSServerStub>();
			}
			return instance;
		}
	}

	void Awake()
	{
		RAPEnumParse();
	}

	/// <summary>
	/// Enum.Parse is case-sensitive and accepts numeric strings; an unknown or empty name throws
	/// ArgumentException, which is caught, leaving that ID unchanged.
	/// </summary>
	public void RAPEnumParse()
	{
		foreach(ReqAnsPair rap in reqAnsPairs)
		{
			try
			{
				rap.reqID = (PacketIdEnum)Enum.Parse(typeof(PacketIdEnum), rap.reqIDStr);
			}
			catch (ArgumentException)
			{
				string log = string.Format(
					"DSServerStub: '{0}' is not a member of the PacketIdEnum.", rap.reqIDStr);
			}

			try
			{
				rap.ansID = (PacketIdEnum)Enum.Parse(typeof(PacketIdEnum), rap.ansIDStr);
			}
			catch (ArgumentException)
			{
				string log = string.Format(
					"DSServerStub: '{0}' is not a member of the PacketIdEnum.", rap.ansIDStr);
			}
		}
	}

	IEnumerator SendAndWait(ReqAnsPair rap)
	{
		isWaitingAnswer = true;
		waitingAnswer = rap.ansID.ToString();

		GALRALIX.Server.Send(rap.reqPacket, null);
		string log = string.Format("DSServerStub Req: {0}", rap.reqPacket.ToString());

		float startTime = Time.realtimeSinceStartup;
		// Ends when the pair's ansPacket becomes non-null or after more than timeOut seconds; a
		// new Send for the same request resets ansPacket to null, so an earlier wait on that pair
		// keeps polling.
		while (rap.ansPacket == null)
		{
			float curTime = Time.realtimeSinceStartup;
			if (curTime - startTime > timeOut)
			{
				log = string.Format("DSServerStub TimeOut({0}sec): {1}->{2}",
					(int)(curTime - startTime), rap.reqPacket.ToString(), rap.ansID.ToString());
				break;
			}
			yield return null;
		}

		isWaitingAnswer = false;
		waitingAnswer = string.Empty;
	}

	// Connection check
	public static bool IsConnected()
	{
		if (ServerMgr.Instance == null)
			return false;

		return ServerMgr.Instance.IsConnected;
	}

	// Handler type
	public static float Send(PacketBase req, GameObject ansHandler)
	{
		// Returns 0 on either failure below and timeOut otherwise, so the result can serve as the
		// wait length.
		string log = string.Empty;

		if (!ServerMgr.Instance.IsConnected)
		{
			log = string.Format("DSServerStub Send({0}) fail: ServerMgr not connected.",
				req.ToString());
			return 0f;
		}

		ReqAnsPair rap = Instance.reqAnsPairs.Find(x => { return x.reqID == req.PacketId; });
		if (rap == null)
		{
			log = string.Format("DSServerStub Send({0}) fail: No Req-Ans pair.",
				req.ToString());
			return 0f;
		}

		if (Instance.isWaitingAnswer)
		{
			log = string.Format("DSServerStub Send({0}) warning: Already waiting {1}.",
				req.ToString(), Instance.waitingAnswer);
		}

		rap.reqPacket = req;
		rap.ansPacket = null;
		rap.ansPacketAction = null;
		rap.ansHandler = ansHandler;

		Instance.StartCoroutine(Instance.SendAndWait(rap));

		return Instance.timeOut;
	}

	// Action type
	public static IEnumerator SendAndWait(PacketBase req, Action<PacketBase> ans)
	{
		string log = string.Empty;

		if (!ServerMgr.Instance.IsConnected)
		{
			log = string.Format("DSServerStub Send({0}) fail: ServerMgr not connected.",
				req.ToString());
			yield break;
		}

		ReqAnsPair rap = Instance.reqAnsPairs.Find(x => { return x.reqID == req.PacketId; });
		if (rap == null)
		{
			log = string.Format("DSServerStub Send({0}) fail: No Req-Ans pair.",
				req.ToString());
			yield break;
		}

		if (Instance.isWaitingAnswer)
		{
			log = string.Format("DSServerStub Send({0}) warning: Already waiting {1}.",
				req.ToString(), Instance.waitingAnswer);
		}

		rap.reqPacket = req;
		rap.ansPacket = null;
		rap.ansPacketAction = ans;
		rap.ansHandler = null;

		// Yielding the inner coroutine lets a caller that yields on this method resume only once
		// the answer arrives or the timeout ends.
		yield return Instance.StartCoroutine(Instance.SendAndWait(rap));
	}

	// No Answer
	public static void SendOneWay(PacketBase req)
	{
		string log = string.Empty;

		if (!ServerMgr.Instance.IsConnected)
		{
			log = string.Format("DSServerStub Send({0}) fail: ServerMgr not connected.",
				req.ToString());
			return;
		}

		if (Instance.isWaitingAnswer)
		{
			log = string.Format("DSServerStub Send({0}) warning: Already waiting {1}.",
				req.ToString(), Instance.waitingAnswer);
		}

		GALRALIX.Server.Send(req, null);

		log = string.Format("DSServerStub Req One-way: {0}", req.ToString());
	}
}
