namespace InstantFileWriter
{
    /// <summary>
    /// Status codes shown in the status labels; the MESSAGE_* codes are the help texts of the info
    /// icons, MESSAGE_PROGRAM_HELP their caption.
    /// </summary>
    public enum ErrorAndStatus
    {
        OPEN_FILE_ERROR,
        LOAD_EXAMPLES_SUCCESSFUL,
        LOAD_EXAMPLES_ERROR,
        CONTENT_EMPTY,
        SUCCESSFULLY_SAVED,
        SUCCESSFULLY_SAVED_WITH_DIR,
        FILE_WRITE_ERROR,
        NO_READ,
        READ_EXAMPLE_ERROR,
        PATH_ERROR,
        MAX_FILE_NUMBER_REACHED,
        FILE_NAME_ERROR,
        NO_VALID_EXAMPLE,
        UNEXPECTED_ERROR,
        MESSAGE_DIRECT_BROWSE_FILE,
        MESSAGE_DIRECT_GENERATE_FILE_NAME,
        MESSAGE_DIRECT_SAVE_BUTTON,
        MESSAGE_FILE_BROWSE_EXAMPLE,
        MESSAGE_FILE_BROWSE_FILE,
        MESSAGE_FILE_SAVE_BUTTON,
        MESSAGE_PROGRAM_HELP
    }
}
