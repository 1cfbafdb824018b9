// Stand-in for Kii Cloud's KiiBucket (KiiCorp.Cloud.Storage): a named set of objects; queries answer at once
// with copies of the matching saved objects. Not Kii's code; written from the callers (KiiCloundManager).
using System;
using System.Collections.Generic;

namespace KiiCorp.Cloud.Storage
{
	public delegate void KiiQueryCallback<T>(KiiQueryResult<T> result, Exception exception);

	public class KiiQueryResult<T> : List<T> { }

	public class KiiBucket
	{
		readonly string bucketName;

		internal KiiBucket(string bucketName) { this.bucketName = bucketName; }

		internal string UriPrefix { get { return "kiicloud://buckets/" + bucketName + "/objects/"; } }

		public KiiObject NewKiiObject() { return new KiiObject(this); }

		public void Query(KiiQuery query, KiiQueryCallback<KiiObject> callback)
		{
			KiiQueryResult<KiiObject> result = new KiiQueryResult<KiiObject>();
			foreach (KeyValuePair<string, Dictionary<string, object>> entry in Kii.objects)
				if (entry.Key.StartsWith(UriPrefix) && query.clause.Matches(entry.Value))
					result.Add(KiiObject.Copy(new Uri(entry.Key), entry.Value));
			callback(result, null);
		}
	}
}
