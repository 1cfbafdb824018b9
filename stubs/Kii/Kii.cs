// Stand-in for Kii Cloud's Kii class (KiiCorp.Cloud.Storage): a small working replacement kept in memory
// (per process): users by name and password, buckets of objects. Not Kii's code; written from the callers
// (KiiCloundManager).
using System.Collections.Generic;

namespace KiiCorp.Cloud.Storage
{
	public static class Kii
	{
		public enum Site { US }

		/// <summary>Registered users: name to password.</summary>
		internal static readonly Dictionary<string, string> users = new Dictionary<string, string>();

		/// <summary>Saved objects: uri to fields, in the order they were made.</summary>
		internal static readonly Dictionary<string, Dictionary<string, object>> objects = new Dictionary<string, Dictionary<string, object>>();

		public static void Initialize(string appId, string appKey, Site site) { }

		public static KiiBucket Bucket(string bucketName) { return new KiiBucket(bucketName); }

		/// <summary>For tests: forgets every user and object.</summary>
		public static void ResetForTest()
		{
			users.Clear();
			objects.Clear();
		}
	}
}
