/*
 * Names the two advanced download choices: SpecificFolder is 1 and AuthorID is 2.
 */
namespace OptionManagement
{
    public enum AdvancedDownload
    {
        SpecificFolder = 0x0001,
        AuthorID = 0x0002
    };


}
