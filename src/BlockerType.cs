/// <summary>
/// Two blocker kinds: BLOCKER_2 is 0 and BLOCKER_4 is 1.
/// </summary>
public enum BlockerType
{
	BLOCKER_2,
	BLOCKER_4,
}
