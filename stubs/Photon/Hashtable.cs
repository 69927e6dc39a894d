// Stands in for Photon PUN (offline mode): ExitGames.Client.Photon.Hashtable, the table of custom
// player and room properties. The scripts index it by key and cast the values; a missing key reads
// as null.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object>
	{
		public new object this [object key] {
			get { return TryGetValue (key, out object value) ? value : null; }
			set { base [key] = value; }
		}
	}
}
