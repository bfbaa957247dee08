/*
 * Declares the Alignment and FileType enums used by MemberProperties and FileProperties, each with
 * an undefined member at zero.
 */
namespace IxreTec.Diagnostic {
  #region Enums

  public enum Alignment {
    UndefinedAlignment = 0,
    LeftAlignment = 1,
    RightAlignment = 2,
    CenterAlignment = 3
  }
  public enum FileType {
    UndefinedFileType = 0,
    BlockFile = 1,
    CharacterDevice = 2,
    Directory = 3,
    FIFO = 4,
    RegularFile = 5,
    Socket = 6,
    SymbolicLink = 7
  }
  #endregion
}
