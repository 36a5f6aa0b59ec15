/*
 * Names kinds of blocks, numbered 0 to 3.
 */
namespace LanguageValidator
{
    internal enum BlockKind
    {
        OtherBlock = 0,
        /// <summary>
        /// Shares the value 0 with OtherBlock, so the two compare equal.
        /// </summary>
        StartFile = 0,
        DictionaryStart = 1,
        DictionaryEnd = 2,
        InfoBlock = 3,
    }
}
