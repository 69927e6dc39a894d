// Stands in for Photon PUN (offline mode): the PhotonView component with its view ID, owner and RPCs,
// Photon.MonoBehaviour (photonView), the [PunRPC] mark, PhotonMessageInfo, PhotonStream and
// PhotonTargets. Offline, an RPC that reaches the local player runs at once on the view's
// GameObject; one meant for other players reaches nobody, and nothing is serialized.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView> (); } }
	}
}

[AttributeUsage (AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public struct PhotonMessageInfo
{
	public readonly PhotonPlayer sender;
	public readonly double timestamp;
	public readonly PhotonView photonView;

	public PhotonMessageInfo (PhotonPlayer sender, double timestamp, PhotonView view)
	{
		this.sender = sender;
		this.timestamp = timestamp;
		photonView = view;
	}
}

public class PhotonStream
{
	readonly bool writing;
	readonly List<object> data;
	int next;

	public PhotonStream (bool write, object[] incomingData)
	{
		writing = write;
		data = incomingData == null ? new List<object> () : new List<object> (incomingData);
	}

	public bool isWriting { get { return writing; } }

	public void SendNext (object obj)
	{
		if (!writing) { UnityEngine.Debug.LogError ("PhotonStream.SendNext on a stream that is read."); return; }
		data.Add (obj);
	}

	public object ReceiveNext ()
	{
		if (writing) { UnityEngine.Debug.LogError ("PhotonStream.ReceiveNext on a stream that is written."); return null; }
		if (next >= data.Count) { UnityEngine.Debug.LogError ("PhotonStream.ReceiveNext read past the " + data.Count + " values sent."); return null; }
		return data [next++];
	}
}

public class PhotonView : Photon.MonoBehaviour
{
	static readonly Dictionary<(Type, string), MethodInfo[]> rpcCache = new Dictionary<(Type, string), MethodInfo[]> ();

	// Serialized, so Instantiate copies them like a prefab's fields: PhotonNetwork.Instantiate sets them
	// on the prefab's views while it copies the prefab.
	int id;
	internal int instantiationId;
	// Set by the constructor only: a copy made by Instantiate carries its source's, so a view whose
	// madeBy is itself was added to the scene (as the editor places scene views, it gets a scene ID).
	[NonSerialized] object madeBy;
	[NonSerialized] bool awake;

	public PhotonView () { madeBy = this; }

	public int viewID {
		get { return id; }
		set {
			PhotonNetwork.Unregister (this);
			id = value;
			if (awake) PhotonNetwork.Register (this);
		}
	}

	/// <summary>The ID without registering it (PhotonNetwork.Instantiate sets it on a prefab's views).</summary>
	internal int viewIDRaw { get { return id; } set { id = value; } }

	/// <summary>The creator's player ID (view ID / 1000); 0 for scene views.</summary>
	internal int ownerId { get { return id / PhotonNetwork.MaxViewIds; } }

	public new PhotonPlayer owner { get { return PhotonPlayer.Find (ownerId); } }

	/// <summary>Views this player instantiated, and scene views while this player is the master client (always, offline).</summary>
	public bool isMine { get { return ownerId == PhotonNetwork.player.ID || (ownerId == 0 && PhotonNetwork.isMasterClient); } }

	public static PhotonView Find (int viewID) { return PhotonNetwork.FindView (viewID); }

	void Awake ()
	{
		awake = true;
		if (id == 0 && ReferenceEquals (madeBy, this)) id = PhotonNetwork.AllocateViewId (0);
		if (id != 0) PhotonNetwork.Register (this);
	}

	void OnDestroy () { PhotonNetwork.Unregister (this); }

	public void RPC (string methodName, PhotonTargets target, params object[] parameters)
	{
		bool reachesMe = target != PhotonTargets.Others && target != PhotonTargets.OthersBuffered
			&& (target != PhotonTargets.MasterClient || PhotonNetwork.isMasterClient);
		if (reachesMe) ExecuteRpc (methodName, parameters ?? new object[0]);
	}

	public void RPC (string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		if (targetPlayer == null) {
			UnityEngine.Debug.LogError ("RPC \"" + methodName + "\" on view " + id + " was sent to no player (null).");
			return;
		}
		// Any other player is not in this process: the RPC reaches nobody.
		if (targetPlayer.ID == PhotonNetwork.player.ID) ExecuteRpc (methodName, parameters ?? new object[0]);
	}

	/// <summary>Calls the [PunRPC] method of that name whose parameters fit, on every MonoBehaviour of this GameObject.</summary>
	void ExecuteRpc (string methodName, object[] args)
	{
		bool found = false;
		foreach (UnityEngine.MonoBehaviour m in gameObject.GetComponents<UnityEngine.MonoBehaviour> ()) {
			if (m == null) continue;
			foreach (MethodInfo mi in RpcMethods (m.GetType (), methodName)) {
				ParameterInfo[] ps = mi.GetParameters ();
				object[] call;
				if (ps.Length == args.Length && Fit (ps, args)) call = args;
				else if (ps.Length == args.Length + 1 && ps [args.Length].ParameterType == typeof (PhotonMessageInfo) && Fit (ps, args))
					call = args.Concat (new object[] { new PhotonMessageInfo (PhotonNetwork.player, PhotonNetwork.time, this) }).ToArray ();
				else continue;
				found = true;
				try {
					mi.Invoke (m, call);
				} catch (TargetInvocationException e) {
					ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				}
				break;
			}
		}
		if (!found) {
			string types = string.Join (", ", args.Select (a => a == null ? "null" : a.GetType ().Name));
			UnityEngine.Debug.LogError ("RPC \"" + methodName + "\" on view " + id + " (" + gameObject.name + "): no [PunRPC] method of that name takes (" + types + ").");
		}
	}

	static bool Fit (ParameterInfo[] ps, object[] args)
	{
		for (int i = 0; i < args.Length; i++) {
			Type t = ps [i].ParameterType;
			if (args [i] == null ? t.IsValueType && Nullable.GetUnderlyingType (t) == null : !t.IsInstanceOfType (args [i])) return false;
		}
		return true;
	}

	static MethodInfo[] RpcMethods (Type type, string name)
	{
		if (!rpcCache.TryGetValue ((type, name), out MethodInfo[] found)) {
			List<MethodInfo> list = new List<MethodInfo> ();
			for (Type t = type; t != null && t != typeof (UnityEngine.MonoBehaviour); t = t.BaseType)
				list.AddRange (t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where (mi => mi.Name == name && mi.IsDefined (typeof (PunRPC), true)));
			rpcCache [(type, name)] = found = list.ToArray ();
		}
		return found;
	}
}
