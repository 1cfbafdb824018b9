// Stand-in for prime31's FacebookSessionDefaultAudience (Android Facebook plug-in): the value the scripts pass.
// Not prime31's code; written from the callers.

public enum FacebookSessionDefaultAudience
{
	Friends
}
