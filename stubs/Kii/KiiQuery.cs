// Stand-in for Kii Cloud's KiiQuery and KiiClause (KiiCorp.Cloud.Storage): Equals(key, value) and Or(clauses).
// Not Kii's code; written from the callers (KiiCloundManager).
using System;
using System.Collections.Generic;

namespace KiiCorp.Cloud.Storage
{
	public class KiiQuery
	{
		internal readonly KiiClause clause;

		public KiiQuery(KiiClause clause) { this.clause = clause; }
	}

	public class KiiClause
	{
		readonly Func<Dictionary<string, object>, bool> test;

		KiiClause(Func<Dictionary<string, object>, bool> test) { this.test = test; }

		internal bool Matches(Dictionary<string, object> fields) { return test(fields); }

		/// <summary>Objects whose field key holds value.</summary>
		public static KiiClause Equals(string key, object value)
		{
			return new KiiClause(fields => fields.ContainsKey(key) && object.Equals(fields[key], value));
		}

		/// <summary>Objects matching any of the clauses.</summary>
		public static KiiClause Or(params KiiClause[] clauses)
		{
			return new KiiClause(fields => Array.Exists(clauses, c => c.Matches(fields)));
		}
	}
}
