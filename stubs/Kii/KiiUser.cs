// Stand-in for Kii Cloud's KiiUser (KiiCorp.Cloud.Storage): Register adds the name with its password (throws if
// taken), LogIn answers through the callback, with an exception for an unknown name or a wrong password.
// Not Kii's code; written from the callers (KiiCloundManager).
using System;

namespace KiiCorp.Cloud.Storage
{
	public delegate void KiiUserCallback(KiiUser user, Exception exception);

	public class KiiUser
	{
		public class Builder
		{
			readonly string userName;

			internal Builder(string userName) { this.userName = userName; }

			public KiiUser Build() { return new KiiUser(userName); }
		}

		readonly string userName;

		KiiUser(string userName) { this.userName = userName; }

		public static Builder BuilderWithName(string userName)
		{
			if (string.IsNullOrEmpty(userName)) throw new ArgumentException("Kii: the user name is empty");
			return new Builder(userName);
		}

		public void Register(string password)
		{
			if (Kii.users.ContainsKey(userName)) throw new InvalidOperationException("Kii: user " + userName + " already exists");
			Kii.users[userName] = password;
		}

		public static void LogIn(string userName, string password, KiiUserCallback callback)
		{
			string kept;
			if (userName == null || !Kii.users.TryGetValue(userName, out kept))
				callback(null, new InvalidOperationException("Kii: no user " + userName));
			else if (kept != password)
				callback(null, new InvalidOperationException("Kii: wrong password for " + userName));
			else
				callback(new KiiUser(userName), null);
		}
	}
}
