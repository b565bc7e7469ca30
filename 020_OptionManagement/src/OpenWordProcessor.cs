/*
 * Names the two ways of opening a word processor, codes 1 and 2.
 */
namespace OptionManagement
{
    public enum OpenWordProcessor
    {
        SprcifiedWordProcessor = 0x0001,
        UsingDocumentTemplate = 0x0002
    }
}
