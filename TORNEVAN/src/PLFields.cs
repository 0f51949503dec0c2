namespace TORNEVAN
{
    /// <summary>
    /// PLフィールドの列挙型
    /// </summary>
    internal enum PLFields
	{
		/// <summary>
		/// Values follow declaration order from zero, so new fields belong at the end to keep
		/// existing numbers.
		/// </summary>
		Id,
		Name,
		Volume,
		BlankTime,
		EditLnk
	}
}
