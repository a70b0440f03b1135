/// Which prefab group a prefab locator shows (prefab.InitPrefab; A is shown for every id).
public enum e_prefabID
{
	A, B, C, D, E, F
}
