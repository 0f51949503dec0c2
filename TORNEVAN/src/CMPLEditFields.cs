/*
 * Four field constants, implicitly numbered 0 through 3 in declaration order.
 */
namespace TORNEVAN
{
    /// <summary>
    /// CM編集フィールドの列挙型
    /// </summary>
    internal enum CMPLEditFields
	{
		Id,
        FileNo,
		Volume,
        Blank
	}
}
