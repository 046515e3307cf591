using DS_ServerClient;

// Refine EXP bonus for the pairing of target and material categories.
public static class ItemRefineHelper
{
	const float SAME_CATEGORY_BONUS = 1.5f;

	/// <summary>
	/// A material of the target's own category feeds 1.5 times the EXP; any other feeds it as is.
	/// </summary>
	public static float GetRefineCategoryBonusExp(ItemCategory target, ItemCategory material)
	{
		return target == material ? SAME_CATEGORY_BONUS : 1f;
	}
}
