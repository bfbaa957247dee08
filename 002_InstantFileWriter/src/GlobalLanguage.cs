namespace InstantFileWriter
{
    /// <summary>
    /// Languages the form can show; the flags switch between them.
    /// </summary>
    public enum GlobalLanguage
    {
        DE,
        EN
    }
}
