namespace BelneLia.Common.Library
{
    /// <summary>
    /// The answer given in ReplaceFileDlg. Callers use three vocabularies; names with one meaning share a value.
    /// </summary>
    public enum ReplaceFileResult
    {
        /// <summary>Keep this file; ask again for the next</summary>
        No = 0,
        /// <summary>Replace this file</summary>
        Yes = 1,
        /// <summary>Replace this and every later file</summary>
        YesAll = 2,
        /// <summary>Keep this and every later file</summary>
        NoAll = 3,
        YesToAll = YesAll,
        NoToAll = NoAll,
        Replace = Yes,
        ReplaceAll = YesAll,
        IgnoreAll = NoAll,
        /// <summary>Nothing decided yet: ask for each file</summary>
        AskForEach = 4
    }
}
