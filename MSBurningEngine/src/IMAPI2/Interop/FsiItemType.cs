/*
 * What an image holds at a path: nothing, a directory or a file.
 */
namespace IMAPI2.Interop
{
    public enum FsiItemType
    {
        FsiItemNotFound = 0,
        FsiItemDirectory = 1,
        FsiItemFile = 2
    }
}
