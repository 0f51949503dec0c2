/*
 * Four field constants, implicitly numbered 0 through 3 in declaration order.
 */
namespace TORNEVAN
{
    /// <summary>
    /// BGM編集フィールドの列挙型
    /// </summary>
    internal enum BGMPLEditFields
	{
		Id,
        FileNo,
		Volume,
        Blank
	}
}
