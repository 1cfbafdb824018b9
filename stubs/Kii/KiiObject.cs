// Stand-in for Kii Cloud's KiiObject (KiiCorp.Cloud.Storage): fields by key; Save merges them into the kept
// object (made, with its Uri, on the first save), SaveAllFields replaces them. Callbacks run at once.
// Not Kii's code; written from the callers (KiiCloundManager).
using System;
using System.Collections.Generic;

namespace KiiCorp.Cloud.Storage
{
	public delegate void KiiObjectCallback(KiiObject obj, Exception exception);

	public class KiiObject
	{
		static int lastId;

		readonly KiiBucket bucket;
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();
		Uri uri;

		internal KiiObject(KiiBucket bucket) { this.bucket = bucket; }

		KiiObject(Uri uri) { this.uri = uri; }

		/// <summary>Null until the object is first saved.</summary>
		public Uri Uri { get { return uri; } }

		/// <summary>Reading a key the object doesn't hold throws (check with Has).</summary>
		public object this[string key]
		{
			get
			{
				object value;
				if (!fields.TryGetValue(key, out value)) throw new KeyNotFoundException("Kii: the object has no field " + key);
				return value;
			}
			set { fields[key] = value; }
		}

		public bool Has(string key) { return fields.ContainsKey(key); }

		/// <summary>An object for that uri holding no fields (the kept ones are not read).</summary>
		public static KiiObject CreateByUri(Uri uri) { return new KiiObject(uri); }

		internal static KiiObject Copy(Uri uri, Dictionary<string, object> kept)
		{
			KiiObject copy = new KiiObject(uri);
			foreach (KeyValuePair<string, object> field in kept) copy.fields[field.Key] = field.Value;
			return copy;
		}

		public void Save(KiiObjectCallback callback) { Store(false, callback); }

		public void Save(bool overwrite, KiiObjectCallback callback) { Store(false, callback); }

		public void SaveAllFields(bool overwrite, KiiObjectCallback callback) { Store(true, callback); }

		void Store(bool replace, KiiObjectCallback callback)
		{
			if (uri == null) uri = new Uri(bucket.UriPrefix + (++lastId));
			Dictionary<string, object> kept;
			if (!Kii.objects.TryGetValue(uri.OriginalString, out kept))
			{
				if (bucket == null)
				{
					callback(this, new InvalidOperationException("Kii: no object at " + uri));
					return;
				}
				kept = new Dictionary<string, object>();
				Kii.objects[uri.OriginalString] = kept;
			}
			if (replace) kept.Clear();
			foreach (KeyValuePair<string, object> field in fields) kept[field.Key] = field.Value;
			callback(this, null);
		}
	}
}
